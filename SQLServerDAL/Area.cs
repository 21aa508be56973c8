/*
 * SQL Server lookups for the province, city and district tables. Each list is filtered by its
 * parent id and ordered by its own id, and GetArea joins all three.
 */
using System.Data;
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 省份（b_Province）、城市（b_City）与区（b_Area）。
    /// </summary>
    public class Area : IDAL.IArea
    {
        public DataTable ProvinceTable()
        {
            // Returns every province with all of its columns.
            return DbPublic.ExecuteSqlQuery("select * from b_Province order by Province_ID");
        }

        public DataTable CityTable(int Province_ID)
        {
            // Province_ID is sent as the @id parameter, not pasted into the SQL.
            return DbPublic.ExecuteSqlQuery("select * from b_City where Province_ID=@id order by C_ID", "@id", Province_ID);
        }

        public DataTable AreaTable(int C_ID)
        {
            return DbPublic.ExecuteSqlQuery("select * from b_Area where C_ID=@id order by Area_ID", "@id", C_ID);
        }

        /// <summary>该区与其城市、省份；没有该区时各项为空。</summary>
        public Model.AreaInfo GetArea(int A_ID)
        {
            // Columns are aliased to the AreaInfo property names, such as Area_ID as A_ID. Because
            // the joins are inner, a district whose city or province is missing also gives the
            // empty AreaInfo.
            return DbEntity.Get<Model.AreaInfo>("select a.Area_ID A_ID, a.Area_Name A_Name, c.C_ID, c.C_Name, p.Province_ID P_ID, p.Province_Name P_Name"
                + " from b_Area a join b_City c on c.C_ID=a.C_ID join b_Province p on p.Province_ID=c.Province_ID where a.Area_ID=@id", "@id", A_ID)
                ?? new Model.AreaInfo();
        }
    }
}
