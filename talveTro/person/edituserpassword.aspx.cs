/*
 * Lets a logged-in user change their password. The constructor loads the user name from the U_ID
 * cookie and, on POST, calls editpassword; without the cookie it shows a login link with a
 * 5-second refresh. editpassword compares the MD5 of the submitted current password with the
 * stored hash. Only on a match does it store the MD5 of the new password, then it sets the message
 * box text and links for the result.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using draleviaFactory;
using draleviaCommon;
using BLL;

/*****
 * 修改密码
*****/

namespace talveTro.person
{
    public class edituserpassword : BasePage
    {
        #region 变量
        // 用户属性
        public string ui_name = "";
        UserInfo ui = new UserInfo();

        public DataTable dt;
        #endregion

        #region 加载
        public edituserpassword()
        {
            pagetitle = "修改密码";
            Onloadevents = " setuiname();";

            UserReg ur = new UserReg();

            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));

                //获取用户名
                DataTable dtu = ur.getdatatable(Convert.ToInt64(Utils.GetCookie("U_ID")));
                if (dtu.Rows.Count == 1)
                {
                    this.username = dtu.Rows[0]["U_Name"].ToString();
                }
            }

            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                if (XYRequest.IsPost())
                {
                    editpassword(Convert.ToInt32(Utils.GetCookie("U_ID").ToString()));
                }

            }
            else
            {
                this.page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";

            }

        }
        #endregion

        #region 密码修改
        private void editpassword(Int64 U_ID)
        {
            try
            {
                UserReg ur = new UserReg();

                EUser eu = new EUser();

                string oldpwd = "";

                string newpwd = "";

                // newpwd actually holds the MD5 of the current password from form field "oldpad";
                // it is compared with the stored U_PassWord, so both must be in the same MD5 form.
                newpwd = Utils.MD5(XYRequest.GetFormString("oldpad"));

                eu = ur.GetEUser(Convert.ToInt64(Utils.GetCookie("U_ID").ToString()));

                oldpwd = eu.U_PassWord.ToString();

                // Only a matching hash leads to the update; a mismatch shows the
                // wrong-original-password message and hides the show-back link.
                if (oldpwd == newpwd)
                {
                    //判断密码正确后进行的修改
                    string pwd = Utils.MD5(XYRequest.GetFormString("pwd"));

                    int a = 0;
                    // The new password from form field "pwd" is stored as its MD5 hash. A result
                    // of zero or more counts as success and redirects to person/index after 5
                    // seconds; a negative result points back to this page.
                    a = ur.UpdatePassword(Convert.ToInt64(Utils.GetCookie("U_ID").ToString()), pwd);
                    if (a >= 0)
                    {
                        page_err = 1;
                        msgbox_text = "修改成功！\n 系统会在5秒后自动跳转到指定页面！";

                        meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "person/index." + Suffix + "\"> ";

                        this.msgbox_url = WebURL + "person/index." + Suffix;

                        this.msgbox_showbacklink = WebURL + "person/index." + Suffix;

                        this.msgbox_backlink = WebURL + "person/index." + Suffix;
                    }
                    else
                    {
                        page_err = 1;
                        msgbox_text = "修改失败！";

                        this.msgbox_url = WebURL + "person/edituserpassword." + Suffix;

                        this.msgbox_showbacklink = WebURL + "person/edituserpassword." + Suffix;

                        this.msgbox_backlink = WebURL + "person/edituserpassword." + Suffix;
                    }

                }
                else
                {
                    page_err = 1;
                    msgbox_text = "原密码不正确！";

                    this.msgbox_url = WebURL + "person/edituserpassword." + Suffix;

                    this.SetShowBackLink(false);

                    this.msgbox_backlink = WebURL + "person/edituserpassword." + Suffix;

                }
            }
            catch (Exception ex)
            {
                // Exceptions are written to the "person" error log and are not rethrown.
                ErrMessage.WriteErrFile(ex, "person");

            }


        }
        #endregion
    }
}
