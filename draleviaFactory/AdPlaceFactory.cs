/*
 * Reads and writes advertisement places. Add and Update map AdPlace objects through one column
 * list. Update turns zero changed rows into -2, so callers can tell a missing place apart from
 * Add's -1 duplicate result. Enabling works on one id, while Delete takes a list.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 广告位（b_AdPlaceInfo）。
    /// </summary>
    public class AdPlaceFactory
    {
        const string Cols = "AP_Name,AT_ID,AP_Alt,AP_IsUse";

        public static DataTable GetAdPlace(string strWhere, string strOrder)
        {
            return Function.GetDataTable(strWhere, strOrder, "b_AdPlaceInfo");
        }

        /// <summary>
        /// 已有同名广告位时返回 -1，否则返回新广告位的编号。
        /// </summary>
        public static int Add(AdPlace model)
        {
            if (DbEntity.Exists("b_AdPlaceInfo", model, "AP_Name"))
                return -1;
            // The inserted id is cast to int, the type this method returns.
            return (int)DbEntity.Insert("b_AdPlaceInfo", model, Cols);
        }

        /// <summary>
        /// 修改了的行数；没有这个广告位时为 -2 。
        /// </summary>
        public static int Update(AdPlace model)
        {
            int n = DbEntity.Update("b_AdPlaceInfo", model, Cols, "AP_ID");
            // For example, an AP_ID with no row changes 0 rows and is reported as -2.
            return n > 0 ? n : -2;
        }

        /// <summary>
        /// 删除广告位，ids 如 "1,2,3"。
        /// </summary>
        public static int Delete(string ids)
        {
            return DbPublic.ExecuteSqlNoneQuery("delete from b_AdPlaceInfo where AP_ID in (" + DbEntity.IdList(ids) + ")");
        }

        public static int UpdateForIsUse(int id, bool isUse)
        {
            return DbPublic.ExecuteSqlNoneQuery("update b_AdPlaceInfo set AP_IsUse=@use where AP_ID=@id", "@use", isUse, "@id", id);
        }
    }
}
