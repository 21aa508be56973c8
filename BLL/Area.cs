/*
 * Gives province, city and district lookups for cascading pickers. Each list is narrowed by the id
 * chosen in the list before it: province, then city, then district.
 */
using System.Data;

namespace BLL
{
    /// <summary>
    /// 省份、城市与区。
    /// </summary>
    public class Area
    {
        /// <summary>
        /// Created once for each instance by DALFactory, and every method below only forwards to
        /// it.
        /// </summary>
        private readonly IDAL.IArea dal = DALFactory.DataAccess.CreateArea();

        public DataTable ProvinceTable()
        {
            return dal.ProvinceTable();
        }

        /// <summary>该省份的城市。</summary>
        public DataTable CityTable(int Province_ID)
        {
            return dal.CityTable(Province_ID);
        }

        /// <summary>该城市的区。</summary>
        public DataTable AreaTable(int C_ID)
        {
            return dal.AreaTable(C_ID);
        }

        /// <summary>
        /// Returns one district together with the names and ids of its city and province.
        /// </summary>
        public Model.AreaInfo GetArea(int A_ID)
        {
            return dal.GetArea(A_ID);
        }
    }
}
