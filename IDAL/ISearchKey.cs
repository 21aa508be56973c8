using System.Data;

namespace IDAL
{
    /// <summary>
    /// Data access for SearchKey, created by DALFactory.DataAccess.
    /// </summary>
    public interface ISearchKey
    {
        DataTable GetTopDataTable(string module);
    }
}
