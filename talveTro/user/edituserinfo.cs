/*
 * Lets a logged-in member view and complete profile details, with the U_ID cookie identifying the
 * user throughout. A GET loads the stored record into the public string fields and builds a
 * loadtype(...) script call for the region and type selectors. A POST copies the form into the
 * loaded EUserInfo, scores how complete the profile is, saves it and grants credit; when the email
 * changes it may also send an activation mail through Emaleactivationcode. EditUserInfo relies on
 * the constructor having loaded eui first. An empty cookie instead shows a login link with a
 * five-second refresh.
 */
namespace talveTro.user
{
    using BLL;
    using System;
    using System.Data;
    using draleviaCommon;
    using draleviaFactory;
    using System.Web;

    public class edituserinfo : BasePage
    {
        /// <summary>
        /// Carries the record across the request: the constructor fills it from GetEUserInfo, and
        /// EditUserInfo overwrites its fields from the form before passing it to Update.
        /// </summary>
        protected EUserInfo eui = new EUserInfo();
        public string fh = "";
        public string sex = "";
        /// <summary>
        /// The same business object reads the record in the constructor and saves it in
        /// EditUserInfo.
        /// </summary>
        protected UserInfo ui = new UserInfo();
        public string Area = "";
        public string HomePage = "";
        public string License = "";
        public string linkman = "";
        public string Linhone = "";
        public string Mobil = "";
        public string Number = "";
        public string Postcode = "";
        public string Synopsis = "";
        public string Character = "";
        public string Name = "";
        public string ui_name = "";
        public string companyname = "";
        public string post = "";
        public string section = "";
        public string supplyp = "";
        public string buyp = "";
        public string email = "";
        /// <summary>
        /// These "+86" defaults and the homepage default stay in place when the matching stored
        /// values are empty.
        /// </summary>
        public string tephongh = "+86";
        public string faxgh = "+86";
        public string homepage = "http://www.shop.example";
        public edituserinfo()
        {
            this.barflag = "3";
            this.pagetitle = "完善用户信息";
            // Only an empty U_ID cookie counts as logged out. A non-numeric value makes
            // Convert.ToInt64 throw, and the constructor has no catch.
            if (Utils.GetCookie("U_ID") != "")
            {
                if (!XYRequest.IsPost())
                {
                    EUser eUser = new EUser();
                    System.Data.DataTable dataTable;
                    // The first EUser instance is replaced at once; username is set only when
                    // Getuser returns a user.
                    eUser = new UserReg().Getuser(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (eUser != null)
                    {
                        this.username = eUser.U_Name;
                    }
                    this.eui = this.ui.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // setinfovalue runs before the eui check, so every logged-in request calls it,
                    // on both GET and POST.
                    this.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (this.eui != null)
                    {
                        // Each ToString call assumes the property is non-null; companyname repeats
                        // UI_Name.
                        this.Name = this.eui.UI_Name.ToString();
                        this.Area = this.eui.UI_Area.ToString();
                        this.HomePage = this.eui.UI_HomePage.ToString();
                        this.License = this.eui.UI_License.ToString();
                        this.linkman = this.eui.UI_LinkMan.ToString();
                        this.Linhone = this.eui.UI_LinkTelephone.ToString();
                        this.Mobil = this.eui.UI_Mobil.ToString();
                        this.Number = this.eui.UI_Number.ToString();
                        this.Postcode = this.eui.UI_Postcode.Trim();
                        this.Synopsis = this.eui.UI_Synopsis;
                        this.Character = this.eui.UI_Character;
                        this.companyname = this.eui.UI_Name.ToString();
                        this.post = this.eui.U_Post.ToString();
                        this.section = this.eui.U_Section.ToString();
                        this.supplyp = this.eui.U_SupplyProduct.ToString();
                        this.buyp = this.eui.U_BuyProduct.ToString();
                        this.email = this.eui.UI_Email.ToString();
                        // Each override applies only when the stored homepage, telephone or fax
                        // prefix is non-empty; otherwise the field defaults remain.
                        if (this.eui.UI_HomePage.ToString() != "")
                        {
                            this.homepage = this.eui.UI_HomePage.ToString();
                        }
                        if (this.eui.UI_LinkTelephone.ToString() != "")
                        {
                            this.tephongh = this.eui.UI_LinkTelephone.ToString();
                        }
                        if (this.eui.UI_FaxGuoBao != "")
                        {
                            this.faxgh = this.eui.UI_FaxGuoBao;
                        }
                        dataTable = this.ui.GetDatalist(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        string str = "";
                        // Turns the sex column into a selector code: "False" or "false" gives "0",
                        // any other non-empty value gives "1", and null or empty gives "". A
                        // DBNull value reads as empty.
                        if (dataTable.Rows[0]["UI_Sex"] != null && dataTable.Rows[0]["UI_Sex"].ToString() != "")
                        {
                            if (dataTable.Rows[0]["UI_Sex"].ToString().ToLower() == "false")
                            {
                                str = "0";
                            }
                            else
                            {
                                str = "1";
                            }
                        }
                        else
                        {
                            str = "";
                        }
                        // Passes eleven values to loadtype in a fixed order: province id and name,
                        // city id and name, area id and name, type id and name, character, the sex
                        // code and U_Way, each wrapped in single quotes.
                        this.Onloadevents = string.Concat("loadtype('", dataTable.Rows[0]["Province_ID"].ToString(), "','", dataTable.Rows[0]["Province_Name"].ToString(), "','", dataTable.Rows[0]["C_ID"].ToString(), "','", dataTable.Rows[0]["C_Name"].ToString(), "','", dataTable.Rows[0]["Area_ID"].ToString(), "','", dataTable.Rows[0]["Area_Name"].ToString(), "','", dataTable.Rows[0]["UT_ID"].ToString(), "','", dataTable.Rows[0]["UT_Type"].ToString(), "','", dataTable.Rows[0]["UI_Character"].ToString(), "','", str.ToString(), "','", dataTable.Rows[0]["U_Way"].ToString(), "')");
                    }
                }
                else
                {
                    // On POST the page data is set up and the record reloaded first. EditUserInfo
                    // writes into eui, and a null record skips the save entirely.
                    this.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    EUser eUser1 = new EUser();
                    eUser1 = new UserReg().Getuser(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (eUser1 != null)
                    {
                        this.username = eUser1.U_Name;
                    }
                    this.eui = this.ui.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (this.eui != null)
                    {
                        this.EditUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    }
                }
            }
            else
            {
                this.page_err = 1;
                // The login link is shown as the message, and the meta refresh sends the browser
                // to the same login page after 5 seconds.
                this.msgbox_text = string.Concat(new object[] { "<a href=\"", this.WebURL, "login.", this.Suffix, "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>" });
                edituserinfo str1 = this;
                str1.meta = string.Concat(new string[] { str1.meta, "<meta http-equiv=refresh content=\"5; url=", this.WebURL, "login.", this.Suffix, "\"> " });
            }
        }
        /// <summary>
        /// Copies the posted form into eui, computes two totals and saves. integalfor starts at 5
        /// and gains points for each filled field, while num1 gathers credit from site settings;
        /// both are recorded only when Update returns zero or more. Any exception, including a
        /// non-numeric form value, is logged under "user" and shows the same message as a failed
        /// update.
        /// </summary>
        private void EditUserInfo(long U_ID)
        {
            try
            {
                // Rows[0] of this table holds the site-wide settings read below: WI_BaseDatum,
                // WI_IsEmail and WI_HotDatum.
                System.Data.DataTable webInfo = WebInfoFactory.GetWebInfo();
                this.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                // num receives the Update result, num1 is the credit to add, and integalfor is the
                // completeness score.
                int num = 0;
                int num1 = 0;
                int integalfor = 5;
                // U_ID is read again from the cookie rather than from the parameter; the
                // constructor derives both from the same cookie.
                if (Utils.GetCookie("U_ID") != "")
                {
                    this.eui.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                }
                if (XYRequest.GetFormString("linkman") != "")
                {
                    this.eui.UI_LinkMan = XYRequest.GetFormString("linkman");
                    // A filled contact name earns the WI_BaseDatum credit when that setting is
                    // non-empty. For example, a setting of "10" makes num1 10.
                    if (webInfo.Rows[0]["WI_BaseDatum"].ToString() != "")
                    {
                        num1 = num1 + Convert.ToInt32(webInfo.Rows[0]["WI_BaseDatum"].ToString());
                    }
                    integalfor = integalfor + 2;
                }
                else
                {
                    this.eui.UI_LinkMan = "";
                }
                if (XYRequest.GetFormString("email") != "")
                {
                    this.eui.UI_Email = XYRequest.GetFormString("email");
                    integalfor = integalfor + 2;
                    // The activation mail goes out only when the address differs from the oldEmail
                    // form field and WI_IsEmail is "true". An empty email field leaves UI_Email as
                    // loaded.
                    if (XYRequest.GetFormString("email") != XYRequest.GetFormString("oldEmail") && webInfo.Rows[0]["WI_IsEmail"].ToString().ToLower() == "true")
                    {
                        this.Emaleactivationcode();
                    }
                }
                if (XYRequest.GetFormString("guohao").ToString() != "")
                {
                    integalfor++;
                    this.eui.UI_LinkTelephone = XYRequest.GetFormString("guohao");
                }
                else
                {
                    this.eui.UI_LinkTelephone = "";
                }
                // Unlike most fields, haoma, post, citytypeid, provinceid, areatypeid, sext and
                // companyid keep the loaded value when left empty instead of being cleared.
                if (XYRequest.GetFormString("haoma").ToString() != "")
                {
                    integalfor++;
                    this.eui.UI_LinkCard = XYRequest.GetFormString("haoma");
                }
                if (XYRequest.GetFormString("quhao").ToString() != "")
                {
                    integalfor++;
                    this.eui.UI_LinkQuHao = XYRequest.GetFormString("quhao");
                }
                else
                {
                    this.eui.UI_LinkQuHao = "";
                }
                if (XYRequest.GetFormString("txtarea") != "")
                {
                    integalfor = integalfor + 3;
                    this.eui.UI_Area = XYRequest.GetFormString("txtarea");
                }
                else
                {
                    this.eui.UI_Area = "";
                }
                if (XYRequest.GetFormString("lbMobile") != "")
                {
                    integalfor = integalfor + 3;
                    this.eui.UI_Mobil = XYRequest.GetFormString("lbMobile");
                }
                else
                {
                    this.eui.UI_Mobil = "";
                }
                if (XYRequest.GetFormString("qh") != "")
                {
                    this.eui.UI_Fax = XYRequest.GetFormString("qh");
                }
                else
                {
                    this.eui.UI_Fax = "";
                }
                if (XYRequest.GetFormString("homepage") != "")
                {
                    this.eui.UI_HomePage = XYRequest.GetFormString("homepage");
                }
                else
                {
                    this.eui.UI_HomePage = "";
                }
                // companyname is assigned without an emptiness check, unlike its neighbours.
                this.eui.UI_Name = XYRequest.GetFormString("companyname");
                if (XYRequest.GetFormString("txtpostcard") != "")
                {
                    this.eui.UI_Postcode = XYRequest.GetFormString("txtpostcard");
                }
                else
                {
                    this.eui.UI_Postcode = "";
                }
                if (XYRequest.GetFormString("buyproduct") != "")
                {
                    this.eui.U_BuyProduct = XYRequest.GetFormString("buyproduct");
                }
                else
                {
                    this.eui.U_BuyProduct = "";
                }
                if (XYRequest.GetFormString("post") != "")
                {
                    integalfor++;
                    this.eui.U_Post = XYRequest.GetFormString("post");
                }
                if (XYRequest.GetFormString("section") != "")
                {
                    integalfor++;
                    this.eui.U_Section = XYRequest.GetFormString("section");
                }
                else
                {
                    this.eui.U_Section = "";
                }
                if (XYRequest.GetFormString("modeway") != "")
                {
                    integalfor++;
                    // Convert.ToInt16 throws on a non-numeric or out-of-range modeway, which ends
                    // in the catch with nothing saved.
                    this.eui.U_Way = Convert.ToInt16(XYRequest.GetFormString("modeway"));
                }
                else
                {
                    this.eui.U_Way = 0;
                }
                if (XYRequest.GetFormString("supplyproduct") != "")
                {
                    this.eui.U_SupplyProduct = XYRequest.GetFormString("supplyproduct");
                }
                else
                {
                    this.eui.U_SupplyProduct = "";
                }
                if (XYRequest.GetFormString("citytypeid") != "")
                {
                    this.eui.C_ID = Convert.ToInt32(XYRequest.GetFormString("citytypeid"));
                }
                if (XYRequest.GetFormString("provinceid") != "")
                {
                    integalfor = integalfor + 2;
                    this.eui.Province_ID = Convert.ToInt32(XYRequest.GetFormString("provinceid"));
                }
                if (XYRequest.GetFormString("areatypeid") != "")
                {
                    this.eui.Area_ID = Convert.ToInt32(XYRequest.GetFormString("areatypeid"));
                }
                if (XYRequest.GetFormString("utype").ToString() != "")
                {
                    integalfor++;
                    this.eui.UI_Character = XYRequest.GetFormString("utype").ToString();
                }
                else
                {
                    this.eui.UI_Character = "";
                }
                if (XYRequest.GetFormString("sext") != "")
                {
                    // Only "1" stores true; any other non-empty value stores false.
                    if (XYRequest.GetFormString("sext").ToString() == "1")
                    {
                        this.eui.UI_Sex = true;
                    }
                    else
                    {
                        this.eui.UI_Sex = false;
                    }
                }
                if (XYRequest.GetFormString("fenjiahao").ToString() != "")
                {
                    this.eui.UI_LinkFenJiHao = XYRequest.GetFormString("fenjiahao");
                }
                else
                {
                    this.eui.UI_LinkFenJiHao = "";
                }
                if (XYRequest.GetFormString("companyid") != "")
                {
                    integalfor++;
                    this.eui.UT_ID = Convert.ToInt64(XYRequest.GetFormString("companyid"));
                }
                if (XYRequest.GetFormString("gh") != "")
                {
                    this.eui.UI_FaxGuoBao = XYRequest.GetFormString("gh");
                }
                else
                {
                    this.eui.UI_FaxGuoBao = "";
                }
                if (XYRequest.GetFormString("hm") != "")
                {
                    this.eui.UI_FHaoMa = XYRequest.GetFormString("hm");
                }
                else
                {
                    this.eui.UI_FHaoMa = "";
                }
                if (XYRequest.GetFormString("fjh") != "")
                {
                    this.eui.UI_FJiHao = XYRequest.GetFormString("fjh");
                }
                else
                {
                    this.eui.UI_FJiHao = "";
                }
                // A second copy of the stored record is read, so the points for name, mode, type,
                // synopsis, number and money are judged from stored values rather than from the
                // form.
                EUserInfo userInfo = new EUserInfo();
                UserInfo userInfo1 = new UserInfo();
                userInfo = userInfo1.GetEUserInfo(U_ID);
                // A stored non-empty UI_Name adds the WI_HotDatum credit and 5 points. For
                // example, with only linkman and email posted and a stored name, integalfor is 5 +
                // 2 + 2 + 5 = 14 before the remaining stored-field checks.
                if (userInfo.UI_Name.ToString() != "")
                {
                    if (webInfo.Rows[0]["WI_HotDatum"].ToString() != "")
                    {
                        num1 = num1 + Convert.ToInt32(webInfo.Rows[0]["WI_HotDatum"].ToString());
                    }
                    integalfor = integalfor + 5;
                }
                if (userInfo.U_Mode.ToString() != "")
                {
                    integalfor = integalfor + 3;
                }
                if (userInfo.U_PType.ToString() != "")
                {
                    integalfor = integalfor + 5;
                }
                if (userInfo.UI_Synopsis.ToString() != "")
                {
                    integalfor = integalfor + 5;
                }
                if (userInfo.UI_Number.ToString() != "")
                {
                    integalfor++;
                }
                if (userInfo.U_Money.ToString() != "")
                {
                    integalfor++;
                }
                // P_ID, UC_ID and AC_ID are copied from the stored record into eui so the update
                // keeps them. They become 0 only when their text form is empty.
                if (userInfo.P_ID.ToString() != "")
                {
                    integalfor = integalfor + 5;
                    this.eui.P_ID = userInfo.P_ID;
                }
                else
                {
                    this.eui.P_ID=0;
                }
                if (userInfo.UC_ID.ToString() != "")
                {
                    this.eui.UC_ID = userInfo.UC_ID;
                }
                else
                {
                    this.eui.UC_ID=0;
                }
                if (userInfo.AC_ID.ToString() != "")
                {
                    this.eui.AC_ID = userInfo.AC_ID;
                }
                else
                {
                    this.eui.AC_ID=0;
                }
                // The result decides the outcome. Zero or more credits num1 and records
                // integalfor; a negative value shows the error and links back to this page.
                num = this.ui.Update(this.eui);
                if (num >= 0)
                {
                    UserReg.AddUserCred(U_ID, num1);
                    UserReg.editConsumate(U_ID, integalfor);
                    this.page_err = 1;
                    this.msgbox_text = " 资料完善成功！\n 系统会在5秒后自动跳转到指定页面！";
                    edituserinfo userReg = this;
                    // On success the browser refreshes to the user index page after 5 seconds, and
                    // msgbox_url points at the same page.
                    userReg.meta = string.Concat(new string[] { userReg.meta, "<meta http-equiv=refresh content=\"5; url=", this.WebURL, "user/index.", this.Suffix, "\"> " });
                    this.msgbox_url = string.Concat(new string[] { "", this.WebURL, "user/index.", this.Suffix, "" });
                }
                else
                {
                    this.page_err = 1;
                    this.msgbox_text = "填写资料错误！";
                    this.msgbox_url = string.Concat(new string[] { "", this.WebURL, "user/edituserinfo.", this.Suffix, "" });
                }
            }
            catch (Exception exception)
            {
                ErrMessage.WriteErrFile(exception, "user");
                this.page_err = 1;
                this.msgbox_text = "填写资料错误！";
                this.msgbox_url = string.Concat(new string[] { "", this.WebURL, "user/edituserinfo.", this.Suffix, "" });
            }
        }
        /// <summary>
        /// Creates an activation code and mails a link carrying it to the posted address. The code
        /// is the MD5 of the U_ID cookie plus a new GUID, followed by the MD5 of the email. It is
        /// stored through addactivation under this.U_ID before the mail is sent. Any failure is
        /// logged under "index" and does not stop the profile save in EditUserInfo.
        /// </summary>
        private void Emaleactivationcode()
        {
            try
            {
                System.Data.DataTable webInfo = WebInfoFactory.GetWebInfo();
                string str = Utils.MD5(string.Concat(Utils.GetCookie("U_ID"), Guid.NewGuid().ToString()));
                str = string.Concat(str, Utils.MD5(XYRequest.GetFormString("email")));
                (new UserReg()).addactivation(str, this.U_ID);
                string formString = XYRequest.GetFormString("email");
                string str1 = string.Concat("恭喜您注册成为", webInfo.Rows[0]["WI_Name"].ToString(), "会员");
                // The mail body joins these 33 parts: a greeting with the encoded UserName query
                // value, a site link, the activation link twice (once clickable, once as text), a
                // login link, today's long date and a closing site link.
                string[] pathDomain = new string[33];
                pathDomain[0] = HttpUtility.HtmlEncode(XYRequest.GetQueryString("UserName"));
                pathDomain[1] = "<br/>您好，感谢注册 <a href='";
                // WI_DomanName is placed directly before "activation." and "login.", so it must
                // end with a slash for those links to form.
                pathDomain[2] = webInfo.Rows[0]["WI_DomanName"].ToString();
                pathDomain[3] = "'>";
                pathDomain[4] = webInfo.Rows[0]["WI_DomanName"].ToString();
                pathDomain[5] = "</a><br/>";
                pathDomain[6] = "您的注册信息为：<br/>";
                pathDomain[7] = "登录名：<br/>";
                pathDomain[8] = HttpUtility.HtmlEncode(XYRequest.GetQueryString("UserName"));
                pathDomain[9] = " <br/><a href='";
                pathDomain[10] = webInfo.Rows[0]["WI_DomanName"].ToString();
                pathDomain[11] = "activation.";
                pathDomain[12] = webInfo.Rows[0]["WI_Suffix"].ToString();
                pathDomain[13] = "?code=";
                pathDomain[14] = str;
                pathDomain[15] = "'>点此激活</a><br/>";
                pathDomain[16] = "</br> <a href='";
                pathDomain[17] = webInfo.Rows[0]["WI_DomanName"].ToString();
                pathDomain[18] = "login." + this.Suffix;
                pathDomain[19] = "'> 点此登陆</a>";
                pathDomain[20] = "看不到或者无法点击以上按钮？</br> 您可以将以下链接复制到浏览器中访问，同样能完成验证！";
                pathDomain[21] = webInfo.Rows[0]["WI_DomanName"].ToString();
                pathDomain[22] = "activation.";
                pathDomain[23] = webInfo.Rows[0]["WI_Suffix"].ToString();
                pathDomain[24] = "?code=";
                pathDomain[25] = str;
                pathDomain[26] = "<br/>";
                pathDomain[27] = DateTime.Now.ToLongDateString();
                pathDomain[28] = "</br><a href='";
                pathDomain[29] = webInfo.Rows[0]["WI_DomanName"].ToString();
                pathDomain[30] = "'>";
                pathDomain[31] = webInfo.Rows[0]["WI_Name"].ToString();
                pathDomain[32] = "</a><br/>";
                (new SendMail()).SendEnail(formString, str1, string.Concat(pathDomain));
            }
            catch (Exception exception)
            {
                ErrMessage.WriteErrFile(exception, "index");
            }
        }
    }
}
