/*
 * Data-access contract for exhibition listings. BLL.Show forwards to it one call per method. Ids
 * are longs, list filters are SQL text, and Insert reports the new id through an out parameter.
 */
using System.Data;

namespace IDAL
{
    /// <summary>
    /// Data access for Show, created by DALFactory.DataAccess.
    /// </summary>
    public interface IShow
    {
        DataTable GetDataTable(string strWhere, string strOrder);
        Model.ShowInfo GetCooperateInfo(long SHI_ID);
        int Insert(Model.ShowInfo model, out long SHI_ID);
        int Update(Model.ShowInfo model);
        int Delete(string ids);
        int SetIsCommend(long SHI_ID, bool isCommend);
        int AddIsAditing(long SHI_ID, bool isAudited, string reason, string advice);
        int SetIsAuditing(long A_ID, long SHI_ID, bool isAudited, string reason, string advice);
    }
}
