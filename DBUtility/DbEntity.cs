using System;
using System.Data;
using System.Reflection;

namespace draleviaCommon
{
    /// <summary>
    /// Entities to and from rows: a property and a column of the same name belong together.
    /// cols is a comma separated list of property (and column) names, without spaces.
    /// </summary>
    public static class DbEntity
    {
        /// <summary>The first row of the query as a T (columns without a property, and NULLs, are skipped); null when there is no row.</summary>
        public static T Get<T>(string sql, params object[] parms) where T : class, new()
        {
            DataTable dt = DbPublic.ExecuteSqlQuery(sql, parms);
            if (dt.Rows.Count == 0)
                return null;
            T e = new T();
            foreach (PropertyInfo p in typeof(T).GetProperties())
                if (dt.Columns.Contains(p.Name) && dt.Rows[0][p.Name] != DBNull.Value)
                    p.SetValue(e, Convert.ChangeType(dt.Rows[0][p.Name], p.PropertyType), null);
            return e;
        }

        /// <summary>An id list such as "1,2,3" for an "in (...)", each id read as a number (a non-number throws).</summary>
        public static string IdList(string ids)
        {
            return string.Join(",", Array.ConvertAll(ids.Split(','), s => long.Parse(s.Trim()).ToString()));
        }

        static object[] Pairs(object e, string cols)
        {
            string[] names = cols.Split(',');
            object[] parms = new object[names.Length * 2];
            for (int i = 0; i < names.Length; i++)
            {
                parms[2 * i] = "@" + names[i];
                parms[2 * i + 1] = e.GetType().GetProperty(names[i]).GetValue(e, null);
            }
            return parms;
        }

        /// <summary>Inserts the named properties of e into table; returns the new identity.</summary>
        public static long Insert(string table, object e, string cols)
        {
            return DbPublic.Insert("insert into " + table + " (" + cols + ") values (@" + cols.Replace(",", ",@") + ")", Pairs(e, cols));
        }

        /// <summary>"a,b" as "a=@a,b=@b", or with and for a where clause.</summary>
        static string Set(string cols, string and = ",")
        {
            return System.Text.RegularExpressions.Regex.Replace(cols, @"\w+", "$0=@$0").Replace(",", and);
        }

        /// <summary>Whether table has a row whose named columns equal e's properties of those names.</summary>
        public static bool Exists(string table, object e, string keys)
        {
            return Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from " + table + " where " + Set(keys, " and "), Pairs(e, keys))) > 0;
        }

        /// <summary>Sets the named properties of e on the rows whose key columns (keys, comma separated) equal e's key properties; returns the rows found.</summary>
        public static int Update(string table, object e, string cols, string keys)
        {
            return DbPublic.ExecuteSqlNoneQuery("update " + table + " set " + Set(cols) + " where " + Set(keys, " and "), Pairs(e, cols + "," + keys));
        }
    }
}
