/*
 * Reads b_Province rows ordered by Province_ID; passing -1 makes the @id=-1 test true for every
 * row, so the same query returns either one province or all of them.
 */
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
            return DbPublic.ExecuteSqlQuery("select * from b_Province where @id=-1 or Province_ID=@id order by Province_ID", "@id", Province_ID);
        }
    }
}
