/*
 * Builds MySQL statements from table names, field lists and where/order fragments that callers
 * supply, and runs them through DbPublic, which opens a new connection for each call. It also
 * saves fetched pages as static files and looks for a licence file. The methods share no state, so
 * each call stands alone. Where and order fragments are pasted in exactly as given. Only
 * GetDataTable's pairs, UpdateColumuByWhere's value and findpassword's inputs travel as
 * parameters.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;

namespace draleviaCommon
{
    /// <summary>
    /// 通用数据函数：查询、分页、计数、批量更新、生成静态页、授权验证。
    /// where 与 order 串由调用者拼好（带 where / order by 关键字）。
    /// </summary>
    public class Function
    {
        public static DataTable GetDataTable(string strWhere, string strOrder, string tableName, params object[] parms)
        {
            // parms are name/value pairs that must match @names written inside strWhere.
            return DbPublic.ExecuteSqlQuery("select * from " + tableName + " " + strWhere + " " + strOrder, parms);
        }

        public static DataTable GetDataTableForTop(int top, string fields, string tableName, string strWhere, string strOrder)
        {
            // A negative top is clamped to 0, so "limit 0" returns an empty table that still has
            // its columns. For example, top -5 becomes limit 0.
            return DbPublic.ExecuteSqlQuery("select " + fields + " from " + tableName + " " + strWhere + " " + strOrder + " limit " + Math.Max(top, 0));
        }

        public static int GetRows(string tableName, string key, string strWhere)
        {
            // count(key) counts only rows whose key is not NULL, so a nullable key can give fewer
            // than the matching rows.
            return Convert.ToInt32(DbPublic.ExecuteScalar("select count(" + key + ") from " + tableName + " " + strWhere));
        }

        /// <summary>
        /// 第 pageIndex 页（从 1 起）的 pageSize 条记录；没有排序时按主键倒序。
        /// </summary>
        public static DataTable GetPages(int pageSize, int pageIndex, string strWhere, string strOrder, string tableName, string fields, string key)
        {
            // Pages below 1 are forced to page 1, so the offset can never go negative.
            if (pageIndex < 1)
                pageIndex = 1;
            if (strOrder == null || strOrder.Trim() == "")
                strOrder = " order by " + key + " desc";
            // The offset is computed as a long, so large page numbers cannot overflow int. For
            // example, pageIndex 3 and pageSize 20 give "limit 40,20".
            return DbPublic.ExecuteSqlQuery("select " + fields + " from " + tableName + " " + strWhere + " " + strOrder
                + " limit " + ((long)(pageIndex - 1) * pageSize) + "," + pageSize);
        }

        /// <summary>
        /// 暂停/恢复等批量更新：update 表 set 字段 where 条件，返回影响的行数。
        /// </summary>
        public static int UpdateSD_Pause(string tableName, string strWhere, string strSet)
        {
            return DbPublic.ExecuteSqlNoneQuery("update " + tableName + " set " + strSet + " " + strWhere);
        }

        /// <summary>
        /// 刷新信息（更新发布时间等），返回影响的行数。
        /// </summary>
        public static int UpdateSD_refurbish(string tableName, string strWhere, string strSet)
        {
            // Runs exactly the same update as UpdateSD_Pause; only the name differs.
            return UpdateSD_Pause(tableName, strWhere, strSet);
        }

        /// <summary>
        /// 模板标签的前缀：模板里的标签写作 {XY_名称}。
        /// </summary>
        public const string LabelPrefix = "XY_";

        /// <summary>
        /// 把表中符合条件的行的一列设为 value ，返回影响的行数。
        /// </summary>
        public static int UpdateColumuByWhere(string column, string value, string strWhere, string tableName)
        {
            // Only the value is a parameter; column, table and where are pasted in as text.
            return DbPublic.ExecuteSqlNoneQuery("update " + tableName + " set " + column + "=@value " + strWhere, "@value", value);
        }

        /// <summary>
        /// 删除文件（生成过的静态页）；文件不在时什么也不做。
        /// </summary>
        public static void DeleteByFile(string path)
        {
            // File.Exists is also false when the directory is missing, so the call never reaches
            // Delete with a bad folder.
            if (File.Exists(path))
                File.Delete(path);
        }

        /// <summary>
        /// 点击数加一。
        /// </summary>
        public static int Updateinfo(string strWhere, string tableName, string field)
        {
            // ifnull counts a NULL counter as 0, so the first click stores 1 instead of leaving
            // NULL.
            return DbPublic.ExecuteSqlNoneQuery("update " + tableName + " set " + field + "=ifnull(" + field + ",0)+1 " + strWhere);
        }

        /// <summary>
        /// 用密码提示问题和答案找回密码：对上时设置新密码（已加密）并令 result 为 1，对不上为 -1，没有该会员为 -2 。
        /// </summary>
        public static void findpassword(string userName, string question, string answer, string newPassword, ref int result)
        {
            // This is two separate queries. A missing user gives -2. Otherwise the update must
            // match name, question and answer together, and no row changed means -1. newPassword
            // is stored as passed in.
            result = Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from u_User where U_Name=@name", "@name", userName)) == 0 ? -2 : DbPublic.ExecuteSqlNoneQuery(
                "update u_User set U_PassWord=@pwd where U_Name=@name and U_Question=@question and U_Answer=@answer",
                "@pwd", newPassword, "@name", userName, "@question", question, "@answer", answer) > 0 ? 1 : -1;
        }

        /// <summary>
        /// 取得 url 的页面，存为 savePath/module/fileName（module 为空时存在 savePath 下）。
        /// </summary>
        public static bool CreateHTMLPage(string module, string savePath, string url, string fileName)
        {
            try
            {
                // An empty module saves directly under savePath; a null module makes Path.Combine
                // throw, which the catch turns into false.
                string dir = module == "" ? savePath : Path.Combine(savePath, module);
                Directory.CreateDirectory(dir);
                using (WebClient client = new WebClient())
                {
                    // The downloaded text is decoded as UTF-8 and written back as UTF-8.
                    client.Encoding = Encoding.UTF8;
                    // The download finishes before WriteAllText runs, so a failed download leaves
                    // no file.
                    File.WriteAllText(Path.Combine(dir, fileName), client.DownloadString(url), Encoding.UTF8);
                }
                return true;
            }
            catch
            {
                // Any network, path or IO error ends here as false; nothing is thrown to the
                // caller.
                return false;
            }
        }

        /// <summary>
        /// 授权验证。没有授权文件为 0；有授权文件却无法验证为 1（不可读或不是授权文件）或 2（无法核对签名）。
        /// 本程序不带授权密钥，所以没有一份授权文件能通过验证。
        /// </summary>
        public static int IsLicenceExist(string path)
        {
            string file = path;
            if (Directory.Exists(path))
            {
                // For a directory, only the first file that GetFiles lists is checked; an empty
                // directory gives 0.
                string[] files = Directory.GetFiles(path);
                file = files.Length > 0 ? files[0] : null;
            }
            if (file == null || !File.Exists(file))
                return 0;
            try
            {
                string text = File.ReadAllText(file).Trim();
                if (text == "")
                    return 1;
                // The decoded bytes are discarded; this line only tests that the text is valid
                // Base64, and a FormatException falls to 1.
                Convert.FromBase64String(text);
            }
            catch
            {
                return 1;
            }
            // Any non-empty Base64 text reaches 2.
            return 2;
        }
    }
}
