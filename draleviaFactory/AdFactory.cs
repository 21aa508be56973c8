using System;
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

        static object[] Pairs(Ad m)
        {
            return new object[] { "@ap", m.AP_ID, "@name", m.AD_Name, "@link", m.AD_LinkURL, "@open", m.AD_OpenType, "@alt", m.AD_Alt,
                "@type", m.AD_Type, "@note", m.AD_NoteText, "@font", m.AD_Font, "@color", m.AD_Color, "@size", m.AD_Size,
                "@pic", m.AD_PicURL, "@letter", m.AD_Letter, "@js", m.AD_JSname, "@width", m.AD_Width, "@high", m.AD_High, "@id", m.AD_ID };
        }

        /// <summary>
        /// 已有同名广告条时返回 -1，否则返回新广告条的编号（也放在 id 里）。
        /// </summary>
        public static int Add(Ad model, out int id)
        {
            id = 0;
            if (Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from b_AdInfo where AD_Name=@name", "@name", model.AD_Name)) > 0)
                return -1;
            id = (int)DbPublic.Insert("insert into b_AdInfo (AP_ID, AD_Name, AD_LinkURL, AD_OpenType, AD_Alt, AD_Type, AD_NoteText, AD_Font, AD_Color, AD_Size, AD_PicURL, AD_Letter, AD_JSname, AD_Width, AD_High)"
                + " values (@ap, @name, @link, @open, @alt, @type, @note, @font, @color, @size, @pic, @letter, @js, @width, @high)", Pairs(model));
            return id;
        }

        public static int Update(Ad model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update b_AdInfo set AP_ID=@ap, AD_Name=@name, AD_LinkURL=@link, AD_OpenType=@open, AD_Alt=@alt, AD_Type=@type, AD_NoteText=@note,"
                + " AD_Font=@font, AD_Color=@color, AD_Size=@size, AD_PicURL=@pic, AD_Letter=@letter, AD_JSname=@js, AD_Width=@width, AD_High=@high where AD_ID=@id", Pairs(model));
        }

        /// <summary>
        /// 删除广告条，ids 如 "1,2,3"。
        /// </summary>
        public static int Delete(string ids)
        {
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
