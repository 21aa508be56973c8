/*
 * Shows and processes the password-change page for the user in the U_ID cookie. On a GET the
 * constructor loads the profile and the account to set ui_name and username. On a POST it loads
 * the account and calls editpassword, which compares the MD5 of the posted old password with the
 * stored hash and, on a match, stores the MD5 of the new one. Results reach the page through the
 * base page's message fields; with no cookie the page refreshes to login after five seconds.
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
    public  class edituserpassword : BasePage
    {
        public DataTable dt;
        private UserInfo ui = new UserInfo();
        public string ui_name = "";
        public edituserpassword()
        {   
            pagetitle = "修改密码";
            Onloadevents = "basicinfo();";
            if (Utils.GetCookie("U_ID").ToString() != "")  //判断是不是登陆
            {
                if (!XYRequest.IsPost())
                {
                    UserInfo u = new UserInfo();
                    
                    DataTable fu = u.GetDatalist(Convert.ToInt64(Utils.GetCookie("U_ID")));

                    // ui_name becomes "1" as a flag for the markup when the profile's UI_Name is
                    // empty; otherwise it stays empty.
                    if (fu.Rows[0]["UI_Name"].ToString() == "")
                    {
                        ui_name = "1";
                    }

                    EUser userinfo = new EUser();
                    UserReg userreg = new UserReg();
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    userinfo = userreg.Getuser(Convert.ToInt64(Utils.GetCookie("U_ID").ToString()));  //判断是否登陆过
                    if (userinfo != null)
                    {
                        username = userinfo.U_Name;
                    }
                }
                else
                { 
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    EUser userinfo = new EUser();
                    UserReg userreg = new UserReg();
                    userinfo = userreg.Getuser(Convert.ToInt32(Utils.GetCookie("U_ID").ToString()));  //判断是否登陆过
                    if (userinfo != null)
                    {
                        username = userinfo.U_Name;
                    }
                    editpassword(Convert.ToInt32(Utils.GetCookie("U_ID").ToString()));
                
                }
            }
            else
            {
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }
        }



        private void editpassword( long U_ID)
        {
            // Both sides of the check are Utils.MD5 output, so the stored U_PassWord must have
            // been written by the same hashing for a match. Any exception, such as a null account,
            // is logged under "user" and sets no message.
            try
            {
                UserReg userreg = new UserReg();
                EUser euser = new EUser();
                string password = "";
                string pass = "";
                pass = Utils.MD5(XYRequest.GetFormString("oldpad"));

                euser = userreg.Getuser(Convert.ToInt64(Utils.GetCookie("U_ID").ToString()));

                password = euser.U_PassWord.ToString();
                // A wrong old password sets the error text and hides the show-back link with
                // SetShowBackLink(false), while the back link still points to this page.
                if (password == pass)
                {

                    string a = Utils.MD5(XYRequest.GetFormString("pwd"));
                    int count = 0;
                    count = userreg.UpdatePassword(Convert.ToInt64(Utils.GetCookie("U_ID").ToString()), a);
                    if (count >= 0)
                    {
                        // Success refreshes to user/index after five seconds, and the url,
                        // show-back and back links all point there as well.
                        page_err = 1;
                        msgbox_text = "修改成功！\n 系统会在5秒后自动跳转到指定页面！";
                        meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/index." + Suffix + "\"> ";
                        msgbox_url = "" + WebURL + "user/index." + Suffix + "";
                        msgbox_showbacklink = "" + WebURL + "user/index." + Suffix + "";
                        msgbox_backlink = "" + WebURL + "user/index." + Suffix + "";
                    }
                    else
                    {
                        // On failure all three links point back to this page, and no refresh meta
                        // is added.
                        page_err = 1;
                        msgbox_text = "修改失败！";
                        msgbox_url = "" + WebURL + "user/edituserpassword." + Suffix + "";
                        msgbox_showbacklink = "" + WebURL + "user/edituserpassword." + Suffix + "";
                        msgbox_backlink = "" + WebURL + "user/edituserpassword." + Suffix + "";
                    }
                }
                else
                {
                    page_err = 1;
                    msgbox_text = "原密码不正确！";
                    msgbox_url = "" + WebURL + "user/edituserpassword." + Suffix + "";
                    SetShowBackLink(false);
                    msgbox_backlink = "" + WebURL + "user/edituserpassword." + Suffix + "";
                }
            }
            catch (Exception ex)
            {
                ErrMessage.WriteErrFile(ex, "user");
            }
        
        }
    }
}
