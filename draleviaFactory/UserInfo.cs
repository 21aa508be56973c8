/*
 * Stores a company member's profile in u_UserInfo and reads it back in two joined shapes. One is a
 * full entity with region, type and grade names; the other is a table keyed on u_User that still
 * has a row for members without a profile. Add and Update share Cols, and editsex clears one
 * field.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 企业会员的公司资料（u_UserInfo）。
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// These columns are written by both Add and Update; U_ID is added only on insert and is
        /// the match key on update. Two sets of region ids appear: Province_ID, C_ID and Area_ID,
        /// and also P_ID, UC_ID and AC_ID.
        /// </summary>
        const string Cols = "C_ID,Province_ID,Area_ID,P_ID,UC_ID,AC_ID,UI_Name,UI_Area,UI_Character,UI_Fax,UI_FaxGuoBao,UI_FHaoMa,UI_FJiHao,UI_HomePage,UI_License,UI_LinkMan,UI_LinkTelephone,UI_LinkQuHao,UI_LinkCard,UI_LinkFenJiHao,UI_Mobil,UI_Email,UI_Number,UI_Postcode,UI_Synopsis,UI_Sex,UT_ID,U_Type,U_BuyProduct,U_SupplyProduct,U_Post,U_Section,U_Way,U_Mode,U_Money,U_MoneyType,U_Year,U_PType,U_Address";

        public int Add(EUserInfo model)
        {
            DbEntity.Insert("u_UserInfo", model, "U_ID," + Cols);
            // Always returns 1.
            return 1;
        }

        public int Update(EUserInfo model)
        {
            return DbEntity.Update("u_UserInfo", model, Cols, "U_ID");
        }

        /// <summary>公司资料与各地区名称、企业类型、会员等级；没有公司资料（个人会员）时为空的 EUserInfo（文字为 ""）。</summary>
        public EUserInfo GetEUserInfo(long U_ID)
        {
            // The second region set is joined under the aliases p2, c2 and a2 and returned as P_N,
            // C_N and A_N, so it does not clash with Province_Name, C_Name and Area_Name. The
            // inner join to u_User drops a profile with no member row. Left joins keep a profile
            // whose names are missing, and no row gives a new EUserInfo.
            return DbEntity.Get<EUserInfo>("select i.*, u.U_HtmlPage, g.UG_Name, t.UT_Type, p.Province_Name, c.C_Name, a.Area_Name, p2.Province_Name P_N, c2.C_Name C_N, a2.Area_Name A_N"
                + " from u_UserInfo i join u_User u on u.U_ID=i.U_ID left join b_UserGrade g on g.UG_ID=u.UG_ID left join u_UserType t on t.UT_ID=i.UT_ID"
                + " left join b_Province p on p.Province_ID=i.Province_ID left join b_City c on c.C_ID=i.C_ID left join b_Area a on a.Area_ID=i.Area_ID"
                + " left join b_Province p2 on p2.Province_ID=i.P_ID left join b_City c2 on c2.C_ID=i.UC_ID left join b_Area a2 on a2.Area_ID=i.AC_ID where i.U_ID=@id", "@id", U_ID) ?? new EUserInfo();
        }

        /// <summary>该会员的行：会员与视图 uv_userinfo 中的公司资料、地区与类型名称、审核状态（没有公司资料时这些为空）。</summary>
        public DataTable GetDatalist(long U_ID)
        {
            // Starting from u_User with a left join keeps the member row even when uv_userinfo has
            // nothing for it; the profile columns are then null.
            return DbPublic.ExecuteSqlQuery("select t.*, v.UI_Name, v.UI_Character, v.UI_Sex, v.UT_ID, v.U_Type, v.U_Way, v.Province_ID, v.C_ID, v.Area_ID, v.Province_Name, v.C_Name, v.Area_Name, v.UT_Type, v.A_ID, v.A_IsAudited"
                + " from u_User t left join uv_userinfo v on v.U_ID=t.U_ID where t.U_ID=@id", "@id", U_ID);
        }

        /// <summary>性别设为未填（注册时的公司资料）。</summary>
        public static void editsex(long U_ID)
        {
            // Null marks the field as not filled in.
            DbPublic.ExecuteSqlNoneQuery("update u_UserInfo set UI_Sex=null where U_ID=@id", "@id", U_ID);
        }
    }
}
