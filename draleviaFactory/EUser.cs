/*
 * One member row joined with its grade name and grade rights, so a single object answers both who
 * the member is and what that grade allows. The UG_ and UGP_ fields come from the joined tables
 * and aren't columns of u_User.
 */
using System;

namespace draleviaFactory
{
    /// <summary>
    /// 会员（u_User），读取时带上等级名称（b_UserGrade）与等级权限（b_UserGradePopedom）。
    /// </summary>
    public class EUser
    {
        public long U_ID { get; set; }
        public string U_Name { get; set; } = "";
        /// <summary>MD5 后的密码。</summary>
        public string U_PassWord { get; set; } = "";
        public string U_Question { get; set; } = "";
        public string U_Answer { get; set; } = "";
        public string U_Email { get; set; } = "";
        /// <summary>true 为企业会员，false 为个人会员。</summary>
        public bool U_Flag { get; set; }
        public DateTime U_RegDate { get; set; } = DateTime.Now;
        /// <summary>
        /// A new member starts in grade 1.
        /// </summary>
        public int UG_ID { get; set; } = 1;
        public int U_ClickNum { get; set; }
        public int U_MessageNum { get; set; }
        /// <summary>商铺暂停。</summary>
        public bool U_Puach { get; set; }
        public string U_HtmlPage { get; set; } = "";
        /// <summary>诚信值。</summary>
        public int U_Cred { get; set; }
        /// <summary>资料完整度（乘 2 为百分数）。</summary>
        public int U_InFormation { get; set; }
        /// <summary>网店模板。</summary>
        public string U_TempName { get; set; } = "";

        /// <summary>
        /// Everything from here down is read from the grade tables for UG_ID.
        /// </summary>
        public string UG_Name { get; set; } = "";
        public bool UGP_IsShop { get; set; }
        public bool UGP_IsMessage { get; set; }
        /// <summary>
        /// Minutes between refreshes; the two fields below are the refreshes per listing and the
        /// listings refreshed at once.
        /// </summary>
        public int UGP_RefurbishTime { get; set; }
        public int UGP_RefubishTimes { get; set; }
        public int UGP_RefubishNum { get; set; }
        /// <summary>
        /// Each of these flags gates contact details in one listing module, in place of the single
        /// UGP_IsLinkMathod of the grade-rights table.
        /// </summary>
        public bool UGP_IsSupplyLinkMathod { get; set; }
        public bool UGP_IsBuyLinkMathod { get; set; }
        public bool UGP_IsSupplyMachiningLinkMathod { get; set; }
        public bool UGP_IsBuyMachiningLinkMathod { get; set; }
        public bool UGP_IsBuinessLinkMathod { get; set; }
        public bool UGP_IsSurrogateLinkMathod { get; set; }
        public bool UGP_IsSupplyServerLinkMathod { get; set; }
        public bool UGP_IsBuyServerLinkMathod { get; set; }
        public bool UGP_IsExhibtionLinkMathod { get; set; }
        public bool UGP_IsJobLinkMathod { get; set; }
        public bool UGP_IsCompanyLinkMathod { get; set; }
        public bool UGP_IsBrandLinkMathod { get; set; }
    }
}
