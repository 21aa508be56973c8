/*
 * Builds, in its constructor, a page where a logged-in user edits one of their own company news
 * items, picked by the N_ID query value. On a GET it loads the user's record and the news row, and
 * fills title and content only when the row's U_ID matches the cookie's. On a POST it calls
 * editnews, which writes the submitted title and editor content back and sets a message and
 * redirect. Without a U_ID cookie it shows a login link and a five-second refresh to the login
 * page.
 */
using System;

using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BLL;

namespace talveTro.user
{
    public class editnew : draleviaFactory.BasePage
    {
        #region 页面初始化

        /// <summary>
        /// Public fields read by the page markup; title and content stay empty unless the ownership
        /// check on a GET succeeds.
        /// </summary>
        public string title = "";
        public string content = "";
        public string ui_name = "";
        public editnew()
        {

            pagetitle = "修改公司动态";
            if (draleviaCommon.Utils.GetCookie("U_ID").ToString() != "")
            {

                Onloadevents = "basicinfo();";
                if (!draleviaCommon.XYRequest.IsPost())
                {
                    draleviaFactory.UserInfo uiinfo = new draleviaFactory.UserInfo();
                    draleviaFactory.EUserInfo euinfo = new draleviaFactory.EUserInfo();
                    euinfo = uiinfo.GetEUserInfo(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    if (euinfo.UI_Name.ToString() == "")
                    {
                        // Set to "1" when the user's profile has no name, otherwise left empty.
                        ui_name = "1";
                    }
                    if (draleviaCommon.XYRequest.GetQueryString("N_ID").ToString() != "")
                    {
                        setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        System.Data.IDataReader se = null;
                        draleviaFactory.UserNews un = new draleviaFactory.UserNews();
                        se = un.getreader(Convert.ToInt32(draleviaCommon.XYRequest.GetQueryString("N_ID").ToString()));
                        // The row is copied only if it exists and belongs to the cookie's user, so
                        // a foreign or unknown N_ID leaves the form blank.
                        if (se.Read() && Convert.ToInt64(se["U_ID"]) == Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")))
                        {
                            title = se["N_title"].ToString();
                            content = se["N_content"].ToString();
                        }
                        // Closes the reader whether or not the row was used.
                        se.Close();
                    }
                }
                else
                {
                    setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    editnews();
                }
            }
            else
            {
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }

        }
        #endregion

        #region 修改动态
        private void editnews()
        {
            try
            {
                if (draleviaCommon.XYRequest.GetQueryString("N_ID").ToString() != "")
                {
                    draleviaFactory.Enews en = new draleviaFactory.Enews();
                    en.N_ID = Convert.ToInt32(draleviaCommon.XYRequest.GetQueryString("N_ID").ToString());
                    // The owner id comes from the cookie, not from the form, and is sent to the
                    // update together with N_ID.
                    en.U_ID = Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID"));
                    en.N_title = draleviaCommon.XYRequest.GetFormString("title");
                    // Editor HTML is passed through RemoveHTMLForEditor before it is stored.
                    en.N_content = draleviaCommon.Utils.RemoveHTMLForEditor(draleviaCommon.XYRequest.GetFormString("dralevia"));
                    int nums = 0;
                    nums = draleviaFactory.UserNews.editnew(en);
                    // A result above zero counts as success, so a result of 0 shows the failure
                    // message instead.
                    if (nums > 0)
                    {
                        page_err = 1;
                        msgbox_text = "修改成功！\n 系统会在5秒后自动跳转到指定页面！";
                        meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/newlist." + Suffix + "\"> ";
                        msgbox_url = "" + WebURL + "user/newlist." + Suffix + "";
                    }
                    else
                    {
                        page_err = 1;
                        msgbox_text = "修改失败！";
                        msgbox_url = "" + WebURL + "user/editnew." + Suffix + "";
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged under "user", and no message is set for them here.
                ErrMessage.WriteErrFile(ex, "user");
            }
        }

        #endregion
    }
}
