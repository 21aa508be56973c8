/*
 * Reads keyword bidding periods from the view uv_KeywordTimesInfo; callers supply the where, order
 * and column text whole.
 */
using System.Data;
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 关键词的竞价期（b_KeywordTimes），经 uv_KeywordTimesInfo 读出。
    /// </summary>
    public class KeywordTimes : IDAL.IKeywordTimes
    {
        public DataTable GetDataTable(string strWhere, string strOrder)
        {
            // strWhere and strOrder must carry their own where and order by keywords; empty
            // strings return every row of the view.
            return DbPublic.ExecuteSqlQuery("select * from uv_KeywordTimesInfo " + strWhere + " " + strOrder);
        }

        public DataTable GetTopDataTable(string strWhere, string strOrder, string fields, int top)
        {
            // top is appended as the row limit, so top 5 gives "limit 5".
            return DbPublic.ExecuteSqlQuery("select " + fields + " from uv_KeywordTimesInfo " + strWhere + " " + strOrder + " limit " + top);
        }
    }
}
