using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 省份（b_Province）。
    /// </summary>
    public class Province
    {
        /// <summary>该省份；-1 为全部省份。</summary>
        public DataTable GetProvince(int Province_ID)
        {
            return Province_ID == -1 ? new BLL.Area().ProvinceTable()
                : DbPublic.ExecuteSqlQuery("select * from b_Province where Province_ID=@id", "@id", Province_ID);
        }
    }
}
