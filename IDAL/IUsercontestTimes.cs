using System.Data;

namespace IDAL
{
    /// <summary>
    /// Data access for UsercontestTimes, created by DALFactory.DataAccess.
    /// </summary>
    public interface IUsercontestTimes
    {
        DataTable GetTopDataTable(string strWhere, string strOrder, string fields, int top);
        DataTable GetAbortedKeyWordTimesID(string sql);
        DataTable GetJoinNowDataTable(string sql);
        DataTable GetSuccessTable(string strWhere, string strOrder);
    }
}
