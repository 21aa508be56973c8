using System;
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 新闻（n_News）。
    /// </summary>
    public class EFNewsFactory
    {
        /// <summary>
        /// 编号为 NS_ID 的新闻；没有时为 null 。
        /// </summary>
        public static News GetNews(long NS_ID)
        {
            DataTable dt = DbPublic.ExecuteSqlQuery("select * from n_News where NS_ID=@id", "@id", NS_ID);
            if (dt.Rows.Count == 0)
                return null;
            DataRow r = dt.Rows[0];
            News model = new News();
            model.NT_ID = Convert.ToInt32(r["NT_ID"]);
            model.NS_NewsName = r["NS_NewsName"].ToString();
            model.NS_NewsAuthor = r["NS_NewsAuthor"].ToString();
            model.NS_NewsOrigin = r["NS_NewsOrigin"].ToString();
            model.NS_NewsLess = r["NS_NewsLess"].ToString();
            model.NS_KeyWord = r["NS_KeyWord"].ToString();
            model.NS_NewsNote = r["NS_NewsNote"].ToString();
            model.NS_AddTime = Convert.ToDateTime(r["NS_AddTime"]);
            return model;
        }
    }
}
