/*
 * Handles the invoice application page for the user whose id is in the U_ID cookie. On a plain GET
 * it loads the user's profile to prefill contact name, area and postcode, and sets ui_name to "1"
 * when the company name is empty. On a POST it copies the submitted form fields into an
 * EUserInvoice, saves it with UserInvoice.add, and fills the base page's message-box fields with
 * success (redirect to the user index after five seconds) or failure. Without the cookie it shows
 * a login link with a five-second refresh to the login page.
 */
using System;
using draleviaFactory;
using draleviaCommon;

namespace talveTro.user
{
    /// <summary>
    ///invoice 用户发票申请
    /// </summary>
    public class invoice : BasePage
    {
        /// <summary>
        /// Prefill values read by the page template; they stay empty on POST and when the profile
        /// lookup returns null.
        /// </summary>
        public string linkman = "";
        public string area = "";
        public string post = "";
        /// <summary>
        /// Set to "1" when the profile has no company name, otherwise left empty.
        /// </summary>
        public string ui_name = "";

        public invoice()
        {
            //页面的标题 及 导航信息
            this.pagetitle = "申请发票";
            Onloadevents = "financeinfo();"; //当前导航菜单


            // An empty cookie means not logged in; every branch below parses it with
            // Convert.ToInt64, so it must hold a decimal user id.
            if (Utils.GetCookie("U_ID") != "")
            {
                if (XYRequest.IsPost() == false)
                {
                    UserInfo ui = new UserInfo();
                    EUserInfo eui = new EUserInfo();
                    eui = ui.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (eui.UI_Name.ToString() == "")//账户设置--不是联系人
                    {
                        ui_name = "1";
                    }
                    // setinfovalue is called with the same id on both the GET and POST branches
                    // before the page's own fields are filled.
                    base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));

                    // Fields are copied only when this second lookup returns a record.
                    eui = ui.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (eui != null)
                    {
                        this.linkman = eui.UI_LinkMan.ToString();
                        this.area = eui.UI_Area;
                        // The postcode is trimmed of surrounding whitespace before it reaches the
                        // form.
                        this.post = (eui.UI_Postcode).Trim();
                    }

                }
                else
                {
                    try
                    {
                        base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        draleviaFactory.UserInvoice userinvoice = new UserInvoice();
                        draleviaFactory.EUserInvoice euserinvoice = new EUserInvoice();
                        euserinvoice.I_Address = XYRequest.GetFormString("I_Address");
                        euserinvoice.I_Name = XYRequest.GetFormString("I_Name");
                        euserinvoice.I_PostCode = XYRequest.GetFormString("I_PostCode");
                        // Convert.ToDecimal throws on empty or non-numeric money input; the catch
                        // below logs it and no message box is set.
                        euserinvoice.I_Money = Convert.ToDecimal(XYRequest.GetFormString("I_Money"));
                        euserinvoice.I_Content = XYRequest.GetFormString("I_Content");
                        euserinvoice.I_Product = XYRequest.GetFormString("I_Product");
                        euserinvoice.I_Title = XYRequest.GetFormString("I_Title");
                        int rs = 0;
                        rs = userinvoice.add(euserinvoice);
                        // Any non-negative return from add counts as success, including 0.
                        if (rs >= 0)
                        {
                            page_err = 1;
                            msgbox_text = "申请成功！\n 系统会在5秒后自动跳转到指定页面！";
                            // Success appends a refresh tag to the existing meta text and points
                            // the message box URL and both back links at WebURL + "user/index." +
                            // Suffix.
                            meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/index." + Suffix + "\"> ";
                            msgbox_url = "" + WebURL + "user/index." + Suffix + "";
                            msgbox_showbacklink = "" + WebURL + "user/index." + Suffix + "";
                            msgbox_backlink = "" + WebURL + "user/index." + Suffix + "";
                        }
                        else
                        {
                            page_err = 1;
                            msgbox_text = "申请失败！";
                            msgbox_url = "" + WebURL + "user/invoice." + Suffix + "";
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions are only logged to the "user" error file; page_err stays
                        // unset, so no message appears.
                        BLL.ErrMessage.WriteErrFile(ex, "user");
                    }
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
