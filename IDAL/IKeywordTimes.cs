using System.Data;

namespace IDAL
{
    /// <summary>
    /// Data access for KeywordTimes, created by DALFactory.DataAccess.
    /// </summary>
    public interface IKeywordTimes
    {
        DataTable GetDataTable(string strWhere, string strOrder);
        DataTable GetTopDataTable(string strWhere, string strOrder, string fields, int top);
    }
}
