using System.Data;

namespace IDAL
{
    /// <summary>
    /// Data access for ShowType, created by DALFactory.DataAccess.
    /// </summary>
    public interface IShowType
    {
        DataTable GetDataTable(string strWhere, string strOrder);
        Model.ShowTypeInfo GetShowType(long SHT_ID);
        string GetShowTypeName(long SHT_ID);
        int Insert(Model.ShowTypeInfo model);
        int Update(Model.ShowTypeInfo model);
        int Delete(string ids);
        int IsHaveSonType(string ids);
    }
}
