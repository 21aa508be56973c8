/*
 * Reads and writes advertisement rows. Reads go through the uv_b_AdInfo view so lists carry place
 * and picture details. Add and Update pass Ad objects to DbEntity with a fixed column list. Delete
 * and UpdateForIsUse take comma-separated id lists, which DbEntity.IdList turns into the SQL in
 * (...) list.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 广告条（b_AdInfo）。
    /// </summary>
    public class AdFactory
    {
        /// <summary>
        /// 广告条连同广告位名称、上传的图片（At_ID、At_Path）与其服务器地址（S_URL），取自 uv_b_AdInfo 。
        /// </summary>
        public static DataTable GetAdInfo(string strWhere, string strOrder)
        {
            return Function.GetDataTable(strWhere, strOrder, "uv_b_AdInfo");
        }

        /// <summary>
        /// These are the columns written by Add and Update. AD_ID stays out because it is the key,
        /// and AD_IsUse is only changed through UpdateForIsUse.
        /// </summary>
        const string Cols = "AP_ID,AD_Name,AD_LinkURL,AD_OpenType,AD_Alt,AD_Type,AD_NoteText,AD_Font,AD_Color,AD_Size,AD_PicURL,AD_Letter,AD_JSname,AD_Width,AD_High";

        /// <summary>
        /// 已有同名广告条时返回 -1，否则返回新广告条的编号（也放在 id 里）。
        /// </summary>
        public static int Add(Ad model, out int id)
        {
            id = 0;
            // The duplicate check looks only at AD_Name. The -1 returned here cannot collide with
            // a real id, and id stays 0.
            if (DbEntity.Exists("b_AdInfo", model, "AD_Name"))
                return -1;
            id = (int)DbEntity.Insert("b_AdInfo", model, Cols);
            return id;
        }

        public static int Update(Ad model)
        {
            return DbEntity.Update("b_AdInfo", model, Cols, "AD_ID");
        }

        /// <summary>
        /// 删除广告条，ids 如 "1,2,3"。
        /// </summary>
        public static int Delete(string ids)
        {
            // The id string is passed through DbEntity.IdList before it is put into the SQL text.
            return DbPublic.ExecuteSqlNoneQuery("delete from b_AdInfo where AD_ID in (" + DbEntity.IdList(ids) + ")");
        }

        /// <summary>
        /// 启用或停用广告条，ids 如 "1,2,3"。
        /// </summary>
        public static int UpdateForIsUse(string ids, bool isUse)
        {
            return DbPublic.ExecuteSqlNoneQuery("update b_AdInfo set AD_IsUse=@use where AD_ID in (" + DbEntity.IdList(ids) + ")", "@use", isUse);
        }
    }
}
