using System.Data;

namespace IDAL
{
    /// <summary>
    /// Data access for ServiceType, created by DALFactory.DataAccess.
    /// </summary>
    public interface IServiceType
    {
        DataTable GetDataTable(string strWhere, string strOrder);
        Model.ServiceTypeInfo GetServiceType(long ST_ID);
        string GetServiceTypeName(long ST_ID);
        int Insert(Model.ServiceTypeInfo model);
        int Update(Model.ServiceTypeInfo model);
        int Delete(string ids);
        int IsHaveSonType(string ids);
    }
}
