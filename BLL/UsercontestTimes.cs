/*
 * Reads members' keyword bids. It gives top-N lists, successful bids, and two queries built from
 * SQL text the caller supplies.
 */
using System.Data;

namespace BLL
{
    /// <summary>
    /// 会员的关键词竞价出价。
    /// </summary>
    public class UsercontestTimes
    {
        private readonly IDAL.IUsercontestTimes dal = DALFactory.DataAccess.CreateUsercontestTimes();

        public DataTable GetTopDataTable(string strWhere, string strOrder, string fields, int top)
        {
            return dal.GetTopDataTable(strWhere, strOrder, fields, top);
        }

        /// <summary>
        /// sql is handed to the data layer as given, and nothing is added to it here.
        /// </summary>
        public DataTable GetAbortedKeyWordTimesID(string sql)
        {
            return dal.GetAbortedKeyWordTimesID(sql);
        }

        /// <summary>
        /// Also takes ready-made SQL from the caller.
        /// </summary>
        public DataTable GetJoinNowDataTable(string sql)
        {
            return dal.GetJoinNowDataTable(sql);
        }

        /// <summary>
        /// Lists successful bids, filtered and sorted by the caller's SQL fragments.
        /// </summary>
        public DataTable GetSuccessTable(string strWhere, string strOrder)
        {
            return dal.GetSuccessTable(strWhere, strOrder);
        }
    }
}
