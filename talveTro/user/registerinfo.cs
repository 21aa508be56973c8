/*
 * Builds a read-only profile summary for the logged-in user on a GET request. It reads the account
 * name through UserReg.Getuser and the extended profile through UserInfo.GetEUserInfo. It then
 * turns each profile field into a public string for the template: the stored value when present,
 * otherwise a yellow 未填写 span linking to edituserinfo (edituserinfomore for products). Phone, fax
 * and region are assembled from several parts, and the product list is re-joined after dropping
 * empty entries. A POST fills nothing, and a missing U_ID cookie yields a login prompt with a
 * five-second refresh.
 */
using System;
using draleviaFactory;
using System.Security.Cryptography;
using draleviaCommon;

/// <summary>
///regusterinfo 的摘要说明
/// </summary>
namespace talveTro.user
{
    public class registerinfo : BasePage
    {
        /// <summary>
        /// Created with the page; the GET branch replaces eui with the loaded profile.
        /// </summary>
        protected UserInfo ui = new UserInfo();
        protected EUserInfo eui = new EUserInfo();
        /// <summary>
        /// Each public field below ends up holding either stored text or an HTML prompt fragment
        /// for the template.
        /// </summary>
        public String sex = "";
        public String tephone = "";
        public String fax = "";
        public String address = "";
        public String ui_name = "";
        public String companyname = "";
        public String homePage = "";
        public String utype = "";
        public String post = "";
        public String section = "";
        public String product = "";
        public String linkman = "";
        public String Postcode = "";
        public String Area = "";
        public String Email = "";
        public String Mobil = "";

        public registerinfo()
        {
            pagetitle = "注册信息";
            if (Utils.GetCookie("U_ID") != "")
            {
                if (XYRequest.IsPost() == false)
                {
                    EUser user = new EUser();//基本信息

                    UserReg userreg = new UserReg();
                    // Getuser supplies only the account name; the extended profile comes from the
                    // separate lookup below.
                    user = userreg.Getuser(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (user != null)
                    {
                        // username belongs to the base page and keeps its earlier value when
                        // Getuser returns null.
                        username = user.U_Name;
                    }

                    this.eui = this.ui.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // ui_name becomes "1" when the company name is empty, the same rule the other
                    // user pages apply.
                    if (eui.UI_Name.ToString() == "")//账户设置--不是联系人
                    {
                        ui_name = "1";
                    }
                    if (eui != null)
                    {
                        // UI_Sex is compared through its string form: "true" in any letter case
                        // gives 先生, any other non-empty text gives 女士, and empty text gives the
                        // prompt.
                        if (eui.UI_Sex.ToString() != "")
                        {
                            if (eui.UI_Sex.ToString().ToLower() == "true")
                            { this.sex = "先生"; }
                            else
                            { this.sex = "女士"; }
                        }
                        else
                        {
                            this.sex = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + WebURL + "user/edituserinfo." + Suffix + "\">此处补充联系人的性别，提高资料完善率>></a></span>";
                        }
                    }

                    // companyname repeats the empty check used for ui_name, showing the stored
                    // name or the edit prompt.
                    if (eui.UI_Name.ToString() != "")
                    {
                        this.companyname = eui.UI_Name.ToString();
                    }
                    else
                    {
                        this.companyname = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + WebURL + "user/edituserinfo." + Suffix + "\">此处补充公司名称，提高资料完善率>></a></span>";
                    }//公司名称

                    if (eui.UI_HomePage.ToString() != "")
                    {
                        string hp = eui.UI_HomePage.ToString();
                        string hpHref = (hp.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || hp.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) ? hp : "http://" + hp;
                        this.homePage = "<a href=\"" + System.Net.WebUtility.HtmlEncode(hpHref) + "\">" + System.Net.WebUtility.HtmlEncode(hp) + "</a>";
                    }
                    else
                    {
                        this.homePage = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + WebURL + "user/edituserinfo." + Suffix + "\">此处补充公司网址，提高资料完善率>></a></span>";
                    }//公司网页

                    if (eui.UT_Type.ToString() != "")
                    {
                        this.utype = eui.UT_Type.ToString();
                    }
                    else
                    {
                        this.utype = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + WebURL + "user/edituserinfo." + Suffix + "\">此处补充公司类别，提高资料完善率>></a></span>";
                    }//公司类别

                    if (eui.U_Post.ToString() != "")
                    {
                        this.post = eui.U_Post.ToString();
                    }
                    else
                    {
                        this.post = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + WebURL + "user/edituserinfo." + Suffix + "\">此处补充您的职位，提高资料完善率>></a></span>";
                    }//职位

                    if (eui.U_Section.ToString() != "")
                    {
                        this.section = eui.U_Section.ToString();
                    }
                    else
                    {
                        this.section = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + WebURL + "user/edituserinfo." + Suffix + "\">此处补充您所在部门，提高资料完善率>></a></span>";
                    }//所在部门

                    if (eui.U_PType.ToString() != "")
                    {
                        string uptypetxt = "";
                        // U_PType is a comma list; empty entries are dropped and the rest are
                        // joined with a leading comma that Substring(1) strips, e.g. "a,,b" builds
                        // ",a,b" and then "a,b".
                        string[] ptype = (eui.U_PType.ToString()).Split(',');
                        for (int i = 0; i < (ptype.Length); i++)
                        {
                            if (ptype[i].ToString() != "")
                            {
                                uptypetxt = uptypetxt + "," + ptype[i].ToString();
                            }
                        }
                        this.product = uptypetxt.Substring(1);
                    }
                    else
                    {
                        this.product = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + WebURL + "user/edituserinfomore." + Suffix + "\">此处补充公司主营产品或服务，提高资料完善率>></a></span>";
                    }//主营产品或服务 

                    if (eui.UI_LinkMan.ToString() != "")
                    {
                        this.linkman = eui.UI_LinkMan.ToString();
                    }
                    else
                    {
                        this.linkman = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + WebURL + "user/edituserinfo." + Suffix + "\">此处补充联系人的真实姓名，提高资料完善率>></a></span>";
                    }//联系人

                    if (eui.UI_Area.ToString() != "")
                    {
                        this.Area = eui.UI_Area.ToString();
                    }
                    else
                    {
                        this.Area = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + WebURL + "user/edituserinfo." + Suffix + "\">此处补充联系人的详细地址，提高资料完善率>></a></span>";
                    }//地区

                    if (eui.UI_Email.ToString() != "")
                    {
                        this.Email = eui.UI_Email.ToString();
                    }
                    else
                    {
                        this.Email = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + WebURL + "user/edituserinfo." + Suffix + "\">此处补充Email，提高资料完善率>></a></span>";

                    }//Email

                    // There is no prompt here: an empty telephone is detected only after the area
                    // code, number and extension parts are appended below.
                    if (eui.UI_LinkTelephone.ToString() != "")
                    {
                        this.tephone = eui.UI_LinkTelephone.ToString();
                    }

                    if (eui.UI_Mobil.ToString() != "")
                    {
                        this.Mobil = eui.UI_Mobil.ToString();
                    }
                    else
                    {
                        this.Mobil = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + WebURL + "user/edituserinfo." + Suffix + "\">此处补充手机号码，提高资料完善率>></a></span>";
                    }

                    // Each present part is appended after "-", so telephone "1", UI_LinkQuHao "2"
                    // and UI_LinkCard "3" give "1-2-3"; if the telephone is empty the result
                    // starts with "-", e.g. "-2-3".
                    if (eui.UI_LinkQuHao.ToString() != "")
                    {
                        tephone = this.tephone + "-" + eui.UI_LinkQuHao.ToString();
                    }
                    if (eui.UI_LinkCard.ToString() != "")
                    {
                        this.tephone = this.tephone + "-" + eui.UI_LinkCard.ToString();
                    }
                    if (eui.UI_LinkFenJiHao.ToString() != "")
                    {
                        this.tephone = this.tephone + "-" + eui.UI_LinkFenJiHao.ToString();
                    }
                    // The prompt replaces the value only when all four phone parts are empty.
                    if (this.tephone.ToString() == "")
                    {
                        this.tephone = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + WebURL + "user/edituserinfo." + Suffix + "\">此处补充固定电话，提高资料完善率>></a></span>";
                    }//固定电话

                    // Fax is built the same way from UI_FaxGuoBao, UI_Fax, UI_FHaoMa and
                    // UI_FJiHao, and gets a prompt only when all four are empty.
                    if (eui.UI_FaxGuoBao.ToString() != "")
                    {
                        this.fax = eui.UI_FaxGuoBao.ToString();
                    }
                    if (eui.UI_Fax.ToString() != "")
                    {
                        this.fax = this.fax + "-" + eui.UI_Fax.ToString();
                    }
                    if (eui.UI_FHaoMa.ToString() != "")
                    {
                        this.fax = this.fax + "-" + eui.UI_FHaoMa.ToString();
                    }
                    if (eui.UI_FJiHao.ToString() != "")
                    {
                        this.fax = this.fax + "-" + eui.UI_FJiHao.ToString();
                    }
                    if (this.fax.ToString() == "")
                    {
                        this.fax = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + WebURL + "user/edituserinfo." + Suffix + "\">此处补充传真号码，提高资料完善率>></a>" + eui.UI_Postcode.ToString() + "</span>";
                    }//传真号

                    // The region needs both province and city names; Area_Name is appended as the
                    // third part whether or not it is set.
                    if (eui.Province_Name.ToString() != "" && eui.C_Name.ToString() != "")
                    {
                        this.address = eui.Province_Name + "&nbsp" + eui.C_Name + "&nbsp" + eui.Area_Name;
                    }
                    else
                    {
                        this.address = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + WebURL + "user/edituserinfo." + Suffix + "\">此处补充公司所在区域，提高资料完善率>></a></span>";
                    }//公司所在区域

                    if (eui.UI_Postcode.ToString() != "")
                    {
                        this.Postcode = eui.UI_Postcode.ToString();
                    }
                    else
                    {
                        this.Postcode = "<span class=\"yellow\">未填写&nbsp;<a href=\"" + WebURL + "user/edituserinfo." + Suffix + "\">此处补充邮编，提高资料完善率>></a></span>";
                    }//邮编
                    // setinfovalue runs only on GET and only after all display fields are filled.
                    base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                }
            }
            else
            {
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }
        }

    }
}
