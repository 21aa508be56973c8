/*
 * Static helpers that run SQL text against SQL Server, each call opening and disposing its own
 * connection built from the given connection string. The GetDataSet overloads fill a DataSet whose
 * single table is named "ds", so callers read Tables[0]. The ExecuteSqlNoneQuery overloads return
 * the affected-row count. The parameterised overloads bind the caller's SqlParameter objects to
 * the command before it runs.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
namespace lanriLia.BBS
{
	public class SQLServer
	{
		#region 执行SQL语句返回DataSet
		/// <summary>
		/// 执行SQL语句返回DataSet
		/// </summary>
		/// <param name="SQLString">SQL语句</param>
		/// <param name="connectionString">链接串</param>
		public static DataSet GetDataSet(string SQLString,string connectionString)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				DataSet ds = new DataSet();
				try
				{
					connection.Open();
					SqlDataAdapter command = new SqlDataAdapter(SQLString, connection);
					command.Fill(ds,"ds");
				}
				catch(SqlException ex)
				{
					// Only SqlException is caught, and it is rethrown as a plain Exception
					// carrying the same message, so callers see Exception rather than
					// SqlException; other exception types pass through as they are.
					throw new Exception(ex.Message);
				}
				// Reached only when Fill succeeded; the using block disposes the connection after
				// the DataSet is returned.
				return ds;
			}
		}

		/// <summary>
		/// 执行带参数的SQL语句返回DataSet
		/// </summary>
		/// <param name="SQLString">SQL语句</param>
		/// <param name="connectionString">链接串</param>
		/// <param name="cmdParms">参数</param>
		public static DataSet GetDataSet(string SQLString,string connectionString,params SqlParameter[] cmdParms)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				DataSet ds = new DataSet();
				try
				{
					connection.Open();
					SqlCommand cmd = new SqlCommand(SQLString, connection);
					// An explicitly passed null array skips binding, and an empty params list adds
					// nothing.
					if(cmdParms!=null) cmd.Parameters.AddRange(cmdParms);
					// The adapter is built from the command rather than the SQL text, so Fill runs
					// with the bound parameters.
					SqlDataAdapter command = new SqlDataAdapter(cmd);
					command.Fill(ds,"ds");
				}
				catch(SqlException ex)
				{
					throw new Exception(ex.Message);
				}
				return ds;
			}
		}
		#endregion

		#region 执行SQL语句不含返回值
		/// <summary>
		/// 执行SQL语句不含返回值
		/// </summary>
		/// <param name="SQLString">SQL语句</param>
		/// <param name="connectionString">链接串</param>
		public static int ExecuteSqlNoneQuery(string SQLString,string connectionString)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{				
				// The command is bound to the outer connection, which is the one opened just
				// before execution.
				SqlCommand cmd = new SqlCommand(SQLString, connection);
				using(SqlConnection cont = new SqlConnection(connectionString))
				{
					cmd.CommandType = CommandType.Text;
					connection.Open();
					// ExecuteNonQuery gives the rows affected for INSERT, UPDATE and DELETE, and
					// -1 for other statements.
					int count = cmd.ExecuteNonQuery();
					return count;
				}				
			}
		}

		/// <summary>
		/// 执行带参数的SQL语句不含返回值
		/// </summary>
		/// <param name="SQLString">SQL语句</param>
		/// <param name="connectionString">链接串</param>
		/// <param name="cmdParms">参数</param>
		public static int ExecuteSqlNoneQuery(string SQLString,string connectionString,params SqlParameter[] cmdParms)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				SqlCommand cmd = new SqlCommand(SQLString, connection);
				cmd.CommandType = CommandType.Text;
				// Parameters are attached before the connection opens and the statement executes.
				if(cmdParms!=null) cmd.Parameters.AddRange(cmdParms);
				connection.Open();
				int count = cmd.ExecuteNonQuery();
				return count;
			}
		}
		#endregion
	}

}
