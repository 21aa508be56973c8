using System;
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 网站基本设置（b_WebInfo 的一行）。
    /// </summary>
    public class WebInfoFactory
    {
        public static DataTable GetWebInfo()
        {
            return DbPublic.ExecuteSqlQuery("select * from b_WebInfo");
        }

        /// <summary>
        /// 网站设置中一个字段的值；没有设置时为 null 。
        /// </summary>
        public static object GetField(string field)
        {
            DataTable dt = GetWebInfo();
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
            if (o == null || o.ToString() == "")
                return false;
            moneytype = o.ToString();
            return true;
        }
    }
}
