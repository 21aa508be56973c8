/*
 * A company profile row plus display names added on read. Two separate place triples are kept: one
 * for where the company is and one for the contact address. Strings start as "", so unset fields
 * stay empty rather than null.
 */
namespace draleviaFactory
{
    /// <summary>
    /// 企业会员的公司资料（u_UserInfo）。Province_ID/C_ID/Area_ID 是公司所在地，P_ID/UC_ID/AC_ID 是联系地址所在地；
    /// 读取时带上各地区名称、企业类型（UT_Type）、会员等级名称与 u_User 的 U_HtmlPage 。
    /// </summary>
    public class EUserInfo
    {
        public long U_ID { get; set; }
        public string UI_Name { get; set; } = "";
        public string UI_Area { get; set; } = "";
        public string UI_Character { get; set; } = "";
        public string UI_Fax { get; set; } = "";
        public string UI_FaxGuoBao { get; set; } = "";
        public string UI_FHaoMa { get; set; } = "";
        public string UI_FJiHao { get; set; } = "";
        public string UI_HomePage { get; set; } = "";
        public string UI_License { get; set; } = "";
        public string UI_LinkMan { get; set; } = "";
        public string UI_LinkTelephone { get; set; } = "";
        public string UI_LinkQuHao { get; set; } = "";
        public string UI_LinkCard { get; set; } = "";
        public string UI_LinkFenJiHao { get; set; } = "";
        public string UI_Mobil { get; set; } = "";
        public string UI_Email { get; set; } = "";
        public string UI_Number { get; set; } = "";
        public string UI_Postcode { get; set; } = "";
        public string UI_Synopsis { get; set; } = "";
        public bool UI_Sex { get; set; }
        /// <summary>
        /// Key of the company type; UT_Type below holds its name.
        /// </summary>
        public long UT_ID { get; set; }
        public int Province_ID { get; set; }
        public int C_ID { get; set; }
        public int Area_ID { get; set; }
        public int P_ID { get; set; }
        public int UC_ID { get; set; }
        public int AC_ID { get; set; }
        public int U_Type { get; set; }
        public string U_BuyProduct { get; set; } = "";
        public string U_SupplyProduct { get; set; } = "";
        public string U_Post { get; set; } = "";
        public string U_Section { get; set; } = "";
        public int U_Way { get; set; }
        /// <summary>经营模式。</summary>
        public string U_Mode { get; set; } = "";
        /// <summary>注册资金。</summary>
        public decimal U_Money { get; set; }
        public string U_MoneyType { get; set; } = "";
        public int U_Year { get; set; }
        public string U_PType { get; set; } = "";
        public string U_Address { get; set; } = "";

        /// <summary>
        /// Comes from u_User, not u_UserInfo.
        /// </summary>
        public string U_HtmlPage { get; set; } = "";
        /// <summary>
        /// This field and all below it are names filled on read; writing them doesn't change the
        /// place or type ids.
        /// </summary>
        public string UG_Name { get; set; } = "";
        public string UT_Type { get; set; } = "";
        public string Province_Name { get; set; } = "";
        public string C_Name { get; set; } = "";
        public string Area_Name { get; set; } = "";
        public string P_N { get; set; } = "";
        public string C_N { get; set; } = "";
        public string A_N { get; set; } = "";
    }
}
