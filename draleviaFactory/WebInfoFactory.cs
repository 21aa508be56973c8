/*
 * Reads the site settings row together with its watermark image location, and offers access to a
 * single field on top of that. Every GetField or GetMoney call reruns the full query.
 */
using System;
using System.Data;
using System.IO;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 网站基本设置（b_WebInfo 的一行）。
    /// </summary>
    public class WebInfoFactory
    {
        /// <summary>
        /// 网站设置，带水印图片（表 b_WebInfo 的最新一个附件）的 At_Path 和它所在文件服务器的 S_Path ；
        /// S_Path 是相对站点根目录的路径时换成站点里的路径，同 Server.GetDataReader 。
        /// </summary>
        public static DataTable GetWebInfo()
        {
            // The subquery takes the highest At_ID attached to this settings row, so only the
            // newest attachment is joined; with no attachment, At_Path and S_Path are DBNull.
            DataTable dt = DbPublic.ExecuteSqlQuery("select w.*, s.S_Path, a.At_Path from b_WebInfo w"
                + " left join b_Attachment a on a.At_ID=(select max(At_ID) from b_Attachment where DescTabName=@tab and DescTabID=w.WI_ID)"
                + " left join b_Server s on s.S_ID=a.S_ID", "@tab", "b_WebInfo");
            // Relative server paths are made absolute row by row, using the same rule as
            // Server.GetDataReader.
            foreach (DataRow row in dt.Rows)
                if (row["S_Path"] != DBNull.Value && !Path.IsPathRooted(row["S_Path"].ToString()))
                    row["S_Path"] = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, row["S_Path"].ToString());
            return dt;
        }

        /// <summary>
        /// 网站设置中一个字段的值；没有设置时为 null 。
        /// </summary>
        public static object GetField(string field)
        {
            DataTable dt = GetWebInfo();
            // Only the first row is used, and both DBNull and an empty table give null. An unknown
            // field name makes the DataRow indexer throw.
            if (dt.Rows.Count == 0 || dt.Rows[0][field] == DBNull.Value)
                return null;
            return dt.Rows[0][field];
        }

        /// <summary>
        /// 取得虚拟货币名称；已设置时返回 true 。
        /// </summary>
        public static bool GetMoney(ref string moneytype)
        {
            object o = GetField("WI_WebMoney");
            // An empty name counts as not set and leaves moneytype unchanged.
            if (o == null || o.ToString() == "")
                return false;
            moneytype = o.ToString();
            return true;
        }
    }
}
