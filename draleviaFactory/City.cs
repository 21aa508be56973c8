/*
 * Gives city lists by delegating to BLL.Area.
 */
using System.Data;

namespace draleviaFactory
{
    /// <summary>
    /// 城市（b_City）。
    /// </summary>
    public class City
    {
        /// <summary>该省份的城市。</summary>
        public static DataTable Select(int Province_ID)
        {
            return new BLL.Area().CityTable(Province_ID);
        }
    }
}
