using System.Data;

namespace IDAL
{
    /// <summary>
    /// Data access shared by the category tables (IShowType, IServiceType, IInviteBusinessType, IMachiningType).
    /// </summary>
    public interface ITypeTable<T>
    {
        DataTable GetDataTable(string strWhere, string strOrder);
        int Insert(T model);
        int Update(T model);
        int Delete(string ids);
        int IsHaveSonType(string ids);
    }
}
