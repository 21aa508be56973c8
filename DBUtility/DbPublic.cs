using System;
using System.IO;
using System.Data;
using System.Text.RegularExpressions;
using System.Xml;
using MySqlConnector;

namespace draleviaCommon
{
    /// <summary>
    /// The one helper that opens connections and runs SQL. It reads the first connection string of
    /// the application's configuration file (web.config, where install step 2 writes it) from the file
    /// itself, so a new connection string counts at once. Values of new SQL go in as parameters: pairs
    /// of name and value after the SQL, e.g. ExecuteSqlQuery("select * from t where id=@id", "@id", 5).
    /// </summary>
    public static class DbPublic
    {
        static string connectionString;
        static DateTime readAt;

        public static string ConnectionString
        {
            get
            {
                string file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                if (!File.Exists(file))
                    file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "web.config");
                DateTime changed = File.GetLastWriteTimeUtc(file);
                if (connectionString == null || changed != readAt)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(file);
                    connectionString = doc.SelectSingleNode("/configuration/connectionStrings/add").Attributes["connectionString"].Value;
                    readAt = changed;
                }
                return connectionString;
            }
        }

        static MySqlCommand Command(MySqlConnection conn, string sql, object[] parms)
        {
            MySqlCommand cmd = new MySqlCommand(sql, conn);
            for (int i = 0; i + 1 < parms.Length; i += 2)
                cmd.Parameters.AddWithValue((string)parms[i], parms[i + 1] ?? DBNull.Value);
            return cmd;
        }

        public static int ExecuteSqlNoneQuery(string sql, params object[] parms)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                conn.Open();
                return Command(conn, sql, parms).ExecuteNonQuery();
            }
        }

        public static object ExecuteScalar(string sql, params object[] parms)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                conn.Open();
                object o = Command(conn, sql, parms).ExecuteScalar();
                return o == DBNull.Value ? null : o;
            }
        }

        /// <summary>Runs an insert and returns the identity it made.</summary>
        public static long Insert(string sql, params object[] parms)
        {
            return Convert.ToInt64(ExecuteScalar(sql + "; select last_insert_id()", parms));
        }

        public static DataTable ExecuteSqlQuery(string sql, params object[] parms)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                conn.Open();
                DataTable dt = new DataTable();
                new MySqlDataAdapter(Command(conn, sql, parms)).Fill(dt);
                return dt;
            }
        }

        /// <summary>A reader that closes its connection when it is closed.</summary>
        public static IDataReader ExecuteReader(string sql, params object[] parms)
        {
            MySqlConnection conn = new MySqlConnection(ConnectionString);
            conn.Open();
            try
            {
                return Command(conn, sql, parms).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                conn.Close();
                throw;
            }
        }

        /// <summary>Runs a script one statement at a time, split on its GO lines; parts with only comments are skipped.</summary>
        public static void ExecuteSqlNoneQueryForGO(string sql)
        {
            foreach (string part in Regex.Split(sql, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (Regex.Replace(part, @"^\s*--.*$", "", RegexOptions.Multiline).Trim() != "")
                    ExecuteSqlNoneQuery(part);
            }
        }
    }
}
