using System.Data;

namespace IDAL
{
    /// <summary>
    /// Data access for MachiningType, created by DALFactory.DataAccess.
    /// </summary>
    public interface IMachiningType
    {
        DataTable GetDataTable(string strWhere, string strOrder);
        Model.MachiningTypeInfo GetMachiningType(long MT_ID);
        string GetMachiningTypeName(long MT_ID);
        int Insert(Model.MachiningTypeInfo model);
        int Update(Model.MachiningTypeInfo model);
        int Delete(string ids);
        int IsHaveSonType(string ids);
    }
}
