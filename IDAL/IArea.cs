using System.Data;

namespace IDAL
{
    /// <summary>
    /// Data access for Area, created by DALFactory.DataAccess.
    /// </summary>
    public interface IArea
    {
        DataTable ProvinceTable();
        DataTable CityTable(int Province_ID);
        DataTable AreaTable(int C_ID);
        Model.AreaInfo GetArea(int A_ID);
    }
}
