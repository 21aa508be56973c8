/*
 * Reads members' bids on keyword bidding periods. Two of the methods run SQL that the caller
 * supplies.
 */
using System.Data;
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 会员对关键词竞价期的出价（u_UsercontestTimes）。
    /// </summary>
    public class UsercontestTimes : IDAL.IUsercontestTimes
    {
        public DataTable GetTopDataTable(string strWhere, string strOrder, string fields, int top)
        {
            // Reads from uv_Userforkeywordtimes; top is appended as the row limit.
            return DbPublic.ExecuteSqlQuery("select " + fields + " from uv_Userforkeywordtimes " + strWhere + " " + strOrder + " limit " + top);
        }

        public DataTable GetAbortedKeyWordTimesID(string sql)
        {
            // Runs the given sql text unchanged; GetJoinNowDataTable does the same.
            return DbPublic.ExecuteSqlQuery(sql);
        }

        public DataTable GetJoinNowDataTable(string sql)
        {
            return DbPublic.ExecuteSqlQuery(sql);
        }

        /// <summary>
        /// 会员竞价成功（是竞价期前三名之一）的竞价期编号 KT_ID 。
        /// </summary>
        public DataTable GetSuccessTable(string strWhere, string strOrder)
        {
            // strWhere must start with where, because " and ..." follows it. strOrder comes after
            // group by. Grouping on KT_ID lists each period once, even when the member fills more
            // than one of the top three slots.
            return DbPublic.ExecuteSqlQuery("select KT_ID from uv_abortedkeywordinfo " + strWhere
                + " and U_ID in (U_ID1, U_ID2, U_ID3) group by KT_ID " + strOrder);
        }
    }
}
