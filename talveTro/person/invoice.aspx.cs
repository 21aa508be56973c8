/*
 * Invoice request page for the signed-in user. Without a U_ID cookie it shows a login link and a
 * 5-second refresh to the login page. A plain request loads the user's name. A post builds an
 * EUserInvoice from form fields and adds it. It then shows a success message that refreshes to
 * person/index after five seconds, or a failure message pointing back to this page.
 */
using System;
using System.Data;
using draleviaFactory;
namespace talveTro.person
{
    public class invoice : BasePage
    {
        public string linkman = "";
        public string area = "";
        public string post = "";
        public string ui_name = "";
        public invoice()
        {
            this.pagetitle = "申请发票";
            Onloadevents = "";
            if (draleviaCommon.Utils.GetCookie("U_ID") != "")
            {
                // The cookie is converted outside any try, so a non-numeric U_ID throws from the
                // constructor.
                setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));

                if (!draleviaCommon.XYRequest.IsPost())
                {
                    UserReg user = new UserReg();
                    DataTable dt = user.getdatatable(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    // username is set only when exactly one row comes back; otherwise it keeps its
                    // inherited value.
                    if (dt.Rows.Count == 1)
                    {
                        username = dt.Rows[0]["U_Name"].ToString();
                    }


                }
                else
                {
                    try
                    {
                        setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));

                        UserInvoice uc = new UserInvoice();

                        EUserInvoice euser = new EUserInvoice();

                        euser.I_Address = draleviaCommon.XYRequest.GetFormString("I_Address");
                        euser.I_Name = draleviaCommon.XYRequest.GetFormString("I_Name");
                        euser.I_PostCode = draleviaCommon.XYRequest.GetFormString("I_PostCode");
                        // An empty or non-numeric I_Money makes Convert.ToDecimal throw; the catch
                        // only logs, so the page renders with no message set.
                        euser.I_Money = Convert.ToDecimal(draleviaCommon.XYRequest.GetFormString("I_Money"));
                        euser.I_Content = draleviaCommon.XYRequest.GetFormString("I_Content");
                        euser.I_Product = draleviaCommon.XYRequest.GetFormString("I_Product");

                        euser.I_Title = draleviaCommon.XYRequest.GetFormString("I_Title");

                        int x = 0;
                        x = uc.add(euser);
                        // A non-negative return from add counts as success. page_err is set to 1
                        // on both outcomes; only the text and target URLs differ.
                        if (x >= 0)
                        {

                            page_err = 1;
                            msgbox_text = "申请成功！\n 系统会在5秒后自动跳转到指定页面！";

                            meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "person/index." + Suffix + "\"> ";
                            msgbox_url = "" + WebURL + "person/index." + Suffix + "";
                            msgbox_showbacklink = "" + WebURL + "person/index." + Suffix + "";
                            msgbox_backlink = "" + WebURL + "person/index." + Suffix + "";
                        }
                        else
                        {
                            page_err = 1;
                            msgbox_text = "申请失败！";
                            msgbox_url = "" + WebURL + "person/invoice." + Suffix + "";
                        }
                    }
                    catch (Exception err)
                    {
                        BLL.ErrMessage.WriteErrFile(err, "person");
                    }
                }
            }
            else
            {
                this.page_err = 1;
                this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                this.meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";

            }
        }
    }
}
