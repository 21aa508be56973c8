using System.Data;

namespace IDAL
{
    /// <summary>
    /// Data access for InviteBusinessType, created by DALFactory.DataAccess.
    /// </summary>
    public interface IInviteBusinessType
    {
        DataTable GetDataTable(string strWhere, string strOrder);
        Model.InviteBusinessTypeInfo GetInviteBusinessType(long IT_ID);
        string GetInviteBusinessTypeName(long IT_ID);
        int Insert(Model.InviteBusinessTypeInfo model);
        int Update(Model.InviteBusinessTypeInfo model);
        int Delete(string ids);
        int IsHaveSonType(string ids);
    }
}
