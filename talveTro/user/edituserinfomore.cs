/*
 * Shows and saves the extended profile of the signed-in user, who is identified by the U_ID
 * cookie. The constructor does all the work. Without the cookie it sets up a login redirect
 * message. On a first load it reads the stored record through UserInfo and copies its values into
 * public string fields. On a post it reloads the record and calls psersoninf. psersoninf lays
 * posted form values over that same eui instance, saves it with ui.Update, and on success grants
 * credit and passes a completeness score to UserReg. eui is the state the constructor and
 * psersoninf share: one loads it, the other edits and writes back that same object.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draleviaFactory;
using draleviaCommon;
using BLL;

namespace talveTro.user
{
    /// <summary>
    /// Page class that reports its outcome through the inherited page_err, msgbox_text, msgbox_url
    /// and meta members, not through return values. Every request is handled once, inside the
    /// constructor.
    /// </summary>
    public class edituserinfomore : BasePage
    {

        /// <summary>
        /// Business object used both to read the profile with GetEUserInfo and to write it with
        /// Update. One instance serves the whole request.
        /// </summary>
        protected UserInfo ui = new UserInfo();
        /// <summary>
        /// The constructor replaces this default instance with the loaded record. On a post,
        /// psersoninf edits and saves that record, so any property the form does not touch is
        /// written back with its stored value. If GetEUserInfo returns null, every branch that
        /// reads eui is skipped.
        /// </summary>
        protected EUserInfo eui = new EUserInfo();
        public string fh = "";
        /// <summary>
        /// Stored UI_Synopsis, filled on first load. On a post the new text is read from the
        /// lbjianjie form field instead.
        /// </summary>
        public string Synopsis = "";
        /// <summary>
        /// Filled from UI_Name on first load. The save path reads the new value from the
        /// companyname form field.
        /// </summary>
        public string companyname = "";
        public string ui_name = "";
        /// <summary>
        /// Company year for display. A stored 0 is turned into an empty string, so the input starts
        /// blank rather than showing 0. Saved back from the companynian form field.
        /// </summary>
        public string companynian = "";
        /// <summary>
        /// Stored U_Address for display; saved back from the address form field only when that
        /// field is non-empty.
        /// </summary>
        public string address = "";
        /// <summary>
        /// Text of UI_Number for display; saved back from the renshu form field.
        /// </summary>
        public string num = "";
        /// <summary>
        /// Money amount for display; like companynian, a stored 0 is shown as empty. Saved back
        /// from the money form field.
        /// </summary>
        public string money = "";
        /// <summary>
        /// pt through pt23 hold, by index, up to 24 parts of the comma-separated U_PType value.
        /// They are saved back from form fields with the same names. On a post they are never
        /// filled and stay empty.
        /// </summary>
        public string pt = "";
        public string pt1 = "";
        public string pt2 = "";
        public string pt3 = "";
        public string pt4 = "";
        public string pt5 = "";
        public string pt6 = "";
        public string pt7 = "";
        public string pt8 = "";
        public string pt9 = "";
        public string pt10 = "";
        public string pt11 = "";
        public string pt12 = "";
        public string pt13 = "";
        public string pt14 = "";
        public string pt15 = "";
        public string pt16 = "";
        public string pt17 = "";
        public string pt18 = "";
        public string pt19 = "";
        public string pt20 = "";
        public string pt21 = "";
        public string pt22 = "";
        public string pt23 = "";


        /// <summary>
        /// Filled from Mode.GetDataTable only when XYRequest.IsPost() is false; on a post it stays
        /// an empty table.
        /// </summary>
        public DataTable dt = new DataTable();
        /// <summary>
        /// Precondition: when the U_ID cookie is non-empty it must parse as a long. Every
        /// Convert.ToInt64 call on it below throws on other text.
        /// </summary>
        public edituserinfomore()
        {
            // Set before the cookie check, so the login prompt path and both signed-in paths carry
            // the same bar flag and title.
            barflag = "3";
            pagetitle = "完善个人信息";

            // An empty U_ID cookie leads to the login redirect branch at the end. Nothing is
            // loaded or saved in that case.
            if (Utils.GetCookie("U_ID") != "")
            {
                // Display branch: load the stored values into the page fields. The else branch
                // reads the posted form and saves it.
                if (!XYRequest.IsPost())
                {
                    EUser eu = new EUser();
                    UserReg ur = new UserReg();
                    // The account record is read only to show its name. If Getuser returns null,
                    // username keeps whatever value it had.
                    eu = ur.Getuser(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (eu != null)
                    {
                        username = eu.U_Name;
                    }

                    // Only this branch fills dt.
                    dt = Mode.GetDataTable();
                    //表示修改个人资料
                    eui = ui.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // Called with the same id on both branches. Here it runs after the profile
                    // load; in the post branch it runs before it.
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // A missing profile record leaves every display field at its empty default and
                    // sets no Onloadevents.
                    if (eui != null)
                    {
                        companyname = eui.UI_Name.ToString();
                        Synopsis = eui.UI_Synopsis;
                        // The check compares the text with "0", not the number. For example U_Year
                        // 0 is shown as an empty input, while 12 is shown as "12".
                        if (eui.U_Year.ToString() == "0")
                        {
                            companynian = "";
                        }
                        else
                        {
                            companynian = eui.U_Year.ToString();
                        }
                        address = eui.U_Address.ToString();
                        num = eui.UI_Number.ToString();
                        // Same blanking rule for money. A decimal 0 prints as "0" and is blanked.
                        // A decimal that keeps its scale, such as 0.00, prints as "0.00" and is
                        // shown as it is.
                        if (eui.U_Money.ToString() == "0")
                        {
                            money = "";
                        }
                        else
                        {
                            money = eui.U_Money.ToString();
                        }
                        // An empty type list skips the split, so pt through pt23 stay empty.
                        if (eui.U_PType.ToString() != "")
                        {
                            // This local array hides the field named pt, which is why the
                            // assignments below write through this.pt.
                            string[] pt = eui.U_PType.ToString().Split(',');
                            // The body never reads j. Every pass assigns the same fields from
                            // fixed indexes, so the outcome is the same as a single pass.
                            for (int j = 0; j < pt.Length; j++)
                            {
                                // Split always returns at least one element, so index 0 always
                                // exists. pt takes that part, or is cleared when the part is
                                // empty.
                                if (pt[0] != null && pt[0].ToString() != "")
                                {
                                    this.pt = pt[0].ToString();
                                }
                                else
                                {
                                    this.pt = "";
                                }
                                // Each block below handles one index. Past the end of the array
                                // the field is cleared. Inside the array, a non-empty part is
                                // copied and an empty part leaves the field at its prior value.
                                // Example: "a,,c" gives pt "a", pt1 left "", pt2 "c", and pt3 to
                                // pt23 cleared.
                                if (1 > pt.Length - 1)
                                {
                                    this.pt1 = "";
                                }
                                else
                                {
                                    if (pt[1] != null && pt[1].ToString() != "")
                                    {
                                        this.pt1 = pt[1].ToString();
                                    }
                                }
                                // "1 > pt.Length - 1" and the checks after it test whether the
                                // index is past the last element. For "a,b" (length 2), index 2
                                // gives 2 > 1, so pt2 is cleared.
                                if (2 > pt.Length - 1)
                                {
                                    this.pt2 = "";
                                }
                                else
                                {
                                    if (pt[2] != null && pt[2].ToString() != "")
                                    {
                                        this.pt2 = pt[2].ToString();
                                    }
                                }
                                if (3 > pt.Length - 1)
                                {
                                    this.pt3 = "";
                                }
                                else
                                {
                                    if (pt[3] != null && pt[3].ToString() != "")
                                    {
                                        this.pt3 = pt[3].ToString();
                                    }
                                }
                                if (4 > pt.Length - 1)
                                {
                                    this.pt4 = "";
                                }
                                else
                                {
                                    if (pt[4] != null && pt[4].ToString() != "")
                                    {
                                        this.pt4 = pt[4].ToString();
                                    }
                                }
                                if (5 > pt.Length - 1)
                                {
                                    this.pt5 = "";
                                }
                                else
                                {
                                    if (pt[5] != null && pt[5].ToString() != "")
                                    {
                                        this.pt5 = pt[5].ToString();
                                    }
                                }
                                if (6 > pt.Length - 1)
                                {
                                    this.pt6 = "";
                                }
                                else
                                {
                                    if (pt[6] != null && pt[6].ToString() != "")
                                    {
                                        this.pt6 = pt[6].ToString();
                                    }
                                }
                                if (7 > pt.Length - 1)
                                {
                                    this.pt7 = "";
                                }
                                else
                                {
                                    if (pt[7] != null && pt[7].ToString() != "")
                                    {
                                        this.pt7 = pt[7].ToString();
                                    }
                                }
                                if (8 > pt.Length - 1)
                                {
                                    this.pt8 = "";
                                }
                                else
                                {
                                    if (pt[8] != null && pt[8].ToString() != "")
                                    {
                                        this.pt8 = pt[8].ToString();
                                    }
                                }
                                if (9 > pt.Length - 1)
                                {
                                    this.pt9 = "";
                                }
                                else
                                {
                                    if (pt[9] != null && pt[9].ToString() != "")
                                    {
                                        this.pt9 = pt[9].ToString();
                                    }
                                }
                                if (10 > pt.Length - 1)
                                {
                                    this.pt10 = "";
                                }
                                else
                                {
                                    if (pt[10] != null && pt[10].ToString() != "")
                                    {
                                        this.pt10 = pt[10].ToString();
                                    }
                                }
                                if (11 > pt.Length - 1)
                                {
                                    this.pt11 = "";
                                }
                                else
                                {
                                    if (pt[11] != null && pt[11].ToString() != "")
                                    {
                                        this.pt11 = pt[11].ToString();
                                    }
                                }
                                if (12 > pt.Length - 1)
                                {
                                    this.pt12 = "";
                                }
                                else
                                {
                                    if (pt[12] != null && pt[12].ToString() != "")
                                    {
                                        this.pt12 = pt[12].ToString();
                                    }
                                }
                                if (13 > pt.Length - 1)
                                {
                                    this.pt13 = "";
                                }
                                else
                                {
                                    if (pt[13] != null && pt[13].ToString() != "")
                                    {
                                        this.pt13 = pt[13].ToString();
                                    }
                                }
                                if (14 > pt.Length - 1)
                                {
                                    this.pt14 = "";
                                }
                                else
                                {
                                    if (pt[14] != null && pt[14].ToString() != "")
                                    {
                                        this.pt14 = pt[14].ToString();
                                    }
                                }
                                if (15 > pt.Length - 1)
                                {
                                    this.pt15 = "";
                                }
                                else
                                {
                                    if (pt[15] != null && pt[15].ToString() != "")
                                    {
                                        this.pt15 = pt[15].ToString();
                                    }
                                }
                                if (16 > pt.Length - 1)
                                {
                                    this.pt16 = "";
                                }
                                else
                                {
                                    if (pt[16] != null && pt[16].ToString() != "")
                                    {
                                        this.pt16 = pt[16].ToString();
                                    }
                                }
                                if (17 > pt.Length - 1)
                                {
                                    this.pt17 = "";
                                }
                                else
                                {
                                    if (pt[17] != null && pt[17].ToString() != "")
                                    {
                                        this.pt17 = pt[17].ToString();
                                    }
                                }
                                if (18 > pt.Length - 1)
                                {
                                    this.pt18 = "";
                                }
                                else
                                {
                                    if (pt[18] != null && pt[18].ToString() != "")
                                    {
                                        this.pt18 = pt[18].ToString();
                                    }
                                }
                                if (19 > pt.Length - 1)
                                {
                                    this.pt19 = "";
                                }
                                else
                                {
                                    if (pt[19] != null && pt[19].ToString() != "")
                                    {
                                        this.pt19 = pt[19].ToString();
                                    }
                                }
                                if (20 > pt.Length - 1)
                                {
                                    this.pt20 = "";
                                }
                                else
                                {
                                    if (pt[20] != null && pt[20].ToString() != "")
                                    {
                                        this.pt20 = pt[20].ToString();
                                    }
                                }
                                if (21 > pt.Length - 1)
                                {
                                    this.pt21 = "";
                                }
                                else
                                {
                                    if (pt[21] != null && pt[21].ToString() != "")
                                    {
                                        this.pt21 = pt[21].ToString();
                                    }
                                }
                                if (22 > pt.Length - 1)
                                {
                                    this.pt22 = "";
                                }
                                else
                                {
                                    if (pt[22] != null && pt[22].ToString() != "")
                                    {
                                        this.pt22 = pt[22].ToString();
                                    }
                                }
                                // Index 23 is the last one copied. Parts after the 24th are not
                                // carried into any field.
                                if (23 > pt.Length - 1)
                                {
                                    this.pt23 = "";
                                }
                                else
                                {
                                    if (pt[23] != null && pt[23].ToString() != "")
                                    {
                                        this.pt23 = pt[23].ToString();
                                    }
                                }
                            }
                        }
                        // Builds the client call that preselects the location and mode inputs. It
                        // passes three id and name pairs, P_ID with P_N, UC_ID with C_N and AC_ID
                        // with A_N, then U_Mode. U_Mode goes through JavaScriptStringEncode and
                        // then HtmlAttributeEncode, so quotes in it cannot end the script literal
                        // or the attribute holding it.
                        this.Onloadevents = "loadpersontype('" + eui.P_ID.ToString() + "','" + eui.P_N.ToString() + "','" + eui.UC_ID.ToString() + "','" + eui.C_N.ToString() + "','" + eui.AC_ID.ToString() + "','" + eui.A_N.ToString() + "','" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(eui.U_Mode.ToString())) + "')";
                    }
                }
                else
                {
                    //表示修改个人资料
                    EUser eu = new EUser();
                    UserReg ur = new UserReg();
                    eu = ur.Getuser(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // Here setinfovalue runs before the profile is reloaded, the reverse of the
                    // display branch's order.
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (eu != null)
                    {
                        username = eu.U_Name;
                    }

                    // This load is the base that psersoninf edits. Posted values overwrite parts
                    // of it, and the rest is saved back unchanged.
                    eui = ui.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // With no stored profile record, nothing is saved and no result message is
                    // set.
                    if (eui != null)
                    {
                        psersoninf(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    }
                }
            }
            else
            {
                // Sets the error flag with a message linking to the login page. The meta tag added
                // next also redirects there after 5 seconds.
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                // Appends to meta rather than replacing it, so any tag already present is kept.
                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";

            }
        }




        /// <summary>
        /// 个人信息
        /// </summary>
        /// <param name="U_ID"></param>
        private void psersoninf(long U_ID)
        {
            try
            {

                // Table of site settings. Row 0 supplies the credit amounts WI_BaseDatum and
                // WI_HotDatum. When a condition below reads Rows[0] and the table has no rows, the
                // read throws and the catch reports an error.
                DataTable dtw = WebInfoFactory.GetWebInfo();

                EUserInfo euis = new EUserInfo();
                UserInfo uis = new UserInfo();
                // A second copy of the stored record, read fresh by id. Fields the form never
                // posts are taken from it, so they survive the update.
                euis = uis.GetEUserInfo(U_ID);
                // Sums the site credit earned by this save. It stays 0 unless the linkman check or
                // the company name check below passes. Example: WI_BaseDatum "10" and WI_HotDatum
                // "20", with both checks passing, give credit 30.
                int credit = 0;//增加财富积分
                // Completeness score: 5 to start, plus a weight from 1 to 5 for each check that
                // passes. If every check passes it reaches 50. If only the address and companyname
                // checks pass it is 5 + 3 + 5 = 13.
                int P_Base_Num = 5;
                // Sets the key from the parameter, so the update targets this user's record.
                eui.U_ID = U_ID;
                // Each check adds its weight only when the value's text is non-empty. The checks
                // reading euis award points for data stored earlier, not for what this form
                // posted.
                if (euis.C_ID.ToString() != "")
                {
                    P_Base_Num = P_Base_Num + 2;
                    eui.C_ID = euis.C_ID;
                }
                // Province_ID and Area_ID come from storage. They are separate from the posted
                // P_ID, UC_ID and AC_ID below.
                eui.Province_ID = euis.Province_ID;
                eui.Area_ID = euis.Area_ID;
                // An empty form field leaves the loaded value in place. A non-empty one must be
                // numeric, because Convert.ToInt32 throws on other text and the catch turns that
                // into an error message.
                if (XYRequest.GetFormString("areatypeid") != "")
                {
                    eui.AC_ID = Convert.ToInt32(XYRequest.GetFormString("areatypeid"));
                }
                // Of the three location ids, only the province adds to the score (5). Area and
                // city ids are saved without adding to it.
                if (XYRequest.GetFormString("provinceid") != "")
                {
                    P_Base_Num = P_Base_Num + 5;
                    eui.P_ID = Convert.ToInt32(XYRequest.GetFormString("provinceid"));
                }
                if (XYRequest.GetFormString("citytypeid") != "")
                {
                    eui.UC_ID = Convert.ToInt32(XYRequest.GetFormString("citytypeid"));
                }
                if (XYRequest.GetFormString("address") != "")
                {
                    P_Base_Num = P_Base_Num + 3;
                    eui.U_Address = XYRequest.GetFormString("address");
                }
                // Stored-only values are copied across from euis, so the update writes them back
                // unchanged.
                eui.U_BuyProduct = euis.U_BuyProduct.ToString();
                eui.U_HtmlPage = euis.U_HtmlPage.ToString();
                if (XYRequest.GetFormString("modetype") != "")
                {
                    P_Base_Num = P_Base_Num + 1;
                    eui.U_Mode = XYRequest.GetFormString("modetype");
                }
                // When present, money must parse as a decimal under the current culture, or the
                // save ends in the catch.
                if (XYRequest.GetFormString("money") != "")
                {
                    P_Base_Num = P_Base_Num + 1;
                    eui.U_Money = Convert.ToDecimal(XYRequest.GetFormString("money"));
                }
                if (euis.U_Post.ToString() != "")
                {
                    P_Base_Num = P_Base_Num + 1;
                    eui.U_Post = euis.U_Post.ToString();
                }
                if (euis.U_Section.ToString() != "")
                {
                    P_Base_Num = P_Base_Num + 1;
                    eui.U_Section = euis.U_Section.ToString();
                }
                if (euis.UT_ID.ToString() != "")
                {
                    P_Base_Num = P_Base_Num + 1;
                    eui.UT_ID = euis.UT_ID;
                }
                eui.U_SupplyProduct = eui.U_SupplyProduct.ToString();
                if (euis.U_Way.ToString() != "")
                {
                    P_Base_Num = P_Base_Num + 1;
                    eui.U_Way = euis.U_Way;
                }
                // A posted year must parse as an int; this field is the one the display path
                // blanks when it is 0.
                if (XYRequest.GetFormString("companynian") != "")
                {
                    P_Base_Num = P_Base_Num + 1;
                    eui.U_Year = Convert.ToInt32(XYRequest.GetFormString("companynian"));
                }
                // Assigned with no emptiness check, so whatever the form posts for moneytype,
                // including an empty string, replaces the stored value.
                eui.U_MoneyType = XYRequest.GetFormString("moneytype");
                if (euis.UI_Area.ToString() != "")
                {
                    P_Base_Num = P_Base_Num + 3;
                    eui.UI_Area = euis.UI_Area.ToString();
                }
                if (euis.UI_Character.ToString() != "")
                {
                    P_Base_Num = P_Base_Num + 1;
                    eui.UI_Character = euis.UI_Character.ToString();
                }
                // Fax, phone parts and licence are copied from storage without scoring.
                eui.UI_Fax = euis.UI_Fax.ToString();
                eui.UI_FaxGuoBao = euis.UI_FaxGuoBao.ToString();
                eui.UI_FHaoMa = euis.UI_FHaoMa.ToString();
                eui.UI_FJiHao = euis.UI_FJiHao.ToString();
                eui.UI_License = euis.UI_License.ToString();
                if (euis.UI_LinkCard.ToString() != "")
                {
                    P_Base_Num = P_Base_Num + 1;
                    eui.UI_LinkCard = euis.UI_LinkCard.ToString();
                }

                eui.UI_LinkFenJiHao = euis.UI_LinkFenJiHao.ToString();
                if (euis.UI_Email.ToString() != "")
                {
                    P_Base_Num = P_Base_Num + 2;
                    eui.UI_Email = euis.UI_Email.ToString();
                }
                // This check reads eui, the record loaded by the constructor, not the form. When
                // it has a linkman, WI_BaseDatum is added to credit, and that happens on every
                // save that reaches here.
                if (eui.UI_LinkMan.ToString() != "")
                {

                    // An empty setting adds no credit. A non-numeric setting makes Convert.ToInt32
                    // throw, which ends in the catch.
                    if (dtw.Rows[0]["WI_BaseDatum"].ToString() != "")
                    {
                        credit = credit + Convert.ToInt32(dtw.Rows[0]["WI_BaseDatum"].ToString());
                    }
                    P_Base_Num = P_Base_Num + 2;
                    eui.UI_LinkMan = eui.UI_LinkMan.ToString();
                }
                if (euis.UI_LinkQuHao.ToString() != "")
                {
                    P_Base_Num = P_Base_Num + 1;
                    eui.UI_LinkQuHao = euis.UI_LinkQuHao.ToString();
                }
                if (euis.UI_LinkTelephone.ToString() != "")
                {
                    P_Base_Num = P_Base_Num + 1;
                    eui.UI_LinkTelephone = euis.UI_LinkTelephone.ToString();
                }
                if (euis.UI_Mobil.ToString() != "")
                {
                    // The mobile number weighs 3, more than the landline parts above, which weigh
                    // 1 each.
                    P_Base_Num = P_Base_Num + 3;
                    eui.UI_Mobil = euis.UI_Mobil.ToString();
                }
                // The head count is stored as the posted text, with no numeric check.
                if (XYRequest.GetFormString("renshu") != "")
                {
                    P_Base_Num = P_Base_Num + 1;
                    eui.UI_Number = XYRequest.GetFormString("renshu");
                }
                eui.UI_Postcode = eui.UI_Postcode.ToString();
                eui.UI_Sex = eui.UI_Sex;
                // A posted company name both adds WI_HotDatum credit and weighs 5 in the score.
                if (XYRequest.GetFormString("companyname") != "")
                {
                    if (dtw.Rows[0]["WI_HotDatum"].ToString() != "")
                    {
                        credit = credit + Convert.ToInt32(dtw.Rows[0]["WI_HotDatum"].ToString());
                    }
                    P_Base_Num = P_Base_Num + 5;
                    eui.UI_Name = XYRequest.GetFormString("companyname");//公司名称
                }
                // lbjianjie carries the synopsis text and weighs 3 when it is non-empty.
                if (XYRequest.GetFormString("lbjianjie") != "")
                {

                    P_Base_Num = P_Base_Num + 3;
                    eui.UI_Synopsis = XYRequest.GetFormString("lbjianjie");
                }
                // Weighs 5 only when the first type part is filled; later parts add nothing to the
                // score.
                if (XYRequest.GetFormString("pt") != "")
                {
                    P_Base_Num = P_Base_Num + 5;
                    eui.U_PType = XYRequest.GetFormString("pt");
                }
                // Each non-empty ptN rebuilds U_PType as pt through ptN joined by commas, keeping
                // empty parts in between, so the highest filled index sets the length. Example: pt
                // "a", pt1 "", pt2 "c" give "a,,c", which the display split maps back to the same
                // fields. pt empty with pt1 "b" gives ",b". When all are empty, the stored U_PType
                // stays.
                if (XYRequest.GetFormString("pt1") != "")
                {
                    eui.U_PType = XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1");
                }
                if (XYRequest.GetFormString("pt2") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2"));
                }
                if (XYRequest.GetFormString("pt3") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3"));
                }
                if (XYRequest.GetFormString("pt4") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4"));
                }
                if (XYRequest.GetFormString("pt5") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5"));
                }
                if (XYRequest.GetFormString("pt6") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6"));
                }
                if (XYRequest.GetFormString("pt7") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7"));
                }
                if (XYRequest.GetFormString("pt8") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8"));
                }
                if (XYRequest.GetFormString("pt9") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9"));
                }
                if (XYRequest.GetFormString("pt10") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10"));
                }
                if (XYRequest.GetFormString("pt11") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11"));
                }
                if (XYRequest.GetFormString("pt12") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12"));
                }
                if (XYRequest.GetFormString("pt13") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13"));
                }
                if (XYRequest.GetFormString("pt14") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13") + "," + XYRequest.GetFormString("pt14"));
                }
                if (XYRequest.GetFormString("pt15") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13") + "," + XYRequest.GetFormString("pt14") + "," + XYRequest.GetFormString("pt15"));
                }
                if (XYRequest.GetFormString("pt16") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13") + "," + XYRequest.GetFormString("pt14") + "," + XYRequest.GetFormString("pt15") + "," + XYRequest.GetFormString("pt16"));
                }
                if (XYRequest.GetFormString("pt17") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13") + "," + XYRequest.GetFormString("pt14") + "," + XYRequest.GetFormString("pt15") + "," + XYRequest.GetFormString("pt16") + "," + XYRequest.GetFormString("pt17"));
                }
                if (XYRequest.GetFormString("pt18") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13") + "," + XYRequest.GetFormString("pt14") + "," + XYRequest.GetFormString("pt15") + "," + XYRequest.GetFormString("pt16") + "," + XYRequest.GetFormString("pt17") + "," + XYRequest.GetFormString("pt18"));
                }
                if (XYRequest.GetFormString("pt19") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13") + "," + XYRequest.GetFormString("pt14") + "," + XYRequest.GetFormString("pt15") + "," + XYRequest.GetFormString("pt16") + "," + XYRequest.GetFormString("pt17") + "," + XYRequest.GetFormString("pt18") + "," + XYRequest.GetFormString("pt19"));
                }
                if (XYRequest.GetFormString("pt20") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13") + "," + XYRequest.GetFormString("pt14") + "," + XYRequest.GetFormString("pt15") + "," + XYRequest.GetFormString("pt16") + "," + XYRequest.GetFormString("pt17") + "," + XYRequest.GetFormString("pt18") + "," + XYRequest.GetFormString("pt19") + "," + XYRequest.GetFormString("pt20"));
                }
                if (XYRequest.GetFormString("pt21") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13") + "," + XYRequest.GetFormString("pt14") + "," + XYRequest.GetFormString("pt15") + "," + XYRequest.GetFormString("pt16") + "," + XYRequest.GetFormString("pt17") + "," + XYRequest.GetFormString("pt18") + "," + XYRequest.GetFormString("pt19") + "," + XYRequest.GetFormString("pt20") + "," + XYRequest.GetFormString("pt21"));
                }
                if (XYRequest.GetFormString("pt22") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13") + "," + XYRequest.GetFormString("pt14") + "," + XYRequest.GetFormString("pt15") + "," + XYRequest.GetFormString("pt16") + "," + XYRequest.GetFormString("pt17") + "," + XYRequest.GetFormString("pt18") + "," + XYRequest.GetFormString("pt19") + "," + XYRequest.GetFormString("pt20") + "," + XYRequest.GetFormString("pt21") + "," + XYRequest.GetFormString("pt22"));
                }
                // pt23 is the last index read, matching the 24 display fields filled from the
                // split.
                if (XYRequest.GetFormString("pt23") != "")
                {
                    eui.U_PType = (XYRequest.GetFormString("pt") + "," + XYRequest.GetFormString("pt1") + "," + XYRequest.GetFormString("pt2") + "," + XYRequest.GetFormString("pt3") + "," + XYRequest.GetFormString("pt4") + "," + XYRequest.GetFormString("pt5") + "," + XYRequest.GetFormString("pt6") + "," + XYRequest.GetFormString("pt7") + "," + XYRequest.GetFormString("pt8") + "," + XYRequest.GetFormString("pt9") + "," + XYRequest.GetFormString("pt10") + "," + XYRequest.GetFormString("pt11") + "," + XYRequest.GetFormString("pt12") + "," + XYRequest.GetFormString("pt13") + "," + XYRequest.GetFormString("pt14") + "," + XYRequest.GetFormString("pt15") + "," + XYRequest.GetFormString("pt16") + "," + XYRequest.GetFormString("pt17") + "," + XYRequest.GetFormString("pt18") + "," + XYRequest.GetFormString("pt19") + "," + XYRequest.GetFormString("pt20") + "," + XYRequest.GetFormString("pt21") + "," + XYRequest.GetFormString("pt22") + "," + XYRequest.GetFormString("pt23"));
                }
                // An Update result of zero or more counts as success; a negative result counts as
                // failure.
                int n = ui.Update(eui);
                if (n >= 0)
                {
                    // Credit and the score are recorded only after a non-negative result, so a
                    // failed save grants neither. editConsumate receives the P_Base_Num computed
                    // above.
                    UserReg.AddUserCred(U_ID, credit);
                    UserReg.editConsumate(U_ID, P_Base_Num);
                    page_err = 1;
                    msgbox_text = " 资料完善成功！\n 系统会在5秒后自动跳转到指定页面！";
                    // Success sends the user to user/index twice over: by the 5-second meta
                    // refresh and by msgbox_url.
                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/index." + Suffix + "\"> ";
                    msgbox_url = "" + WebURL + "user/index." + Suffix + "";

                }
                else
                {
                    // A negative result links to user/personalinfo, not back to this page.
                    page_err = 1;
                    msgbox_text = "填写资料错误！";
                    msgbox_url = "" + WebURL + "user/personalinfo." + Suffix + "";
                }
            }
            catch (Exception ex)
            {
                // Logs the exception under "user", then shows the same message and link as a
                // negative update result, so the user sees no difference between the two.
                ErrMessage.WriteErrFile(ex, "user");
                page_err = 1;
                msgbox_text = "填写资料错误！";
                msgbox_url = "" + WebURL + "user/personalinfo." + Suffix + "";
            }
        }
    }
}
