/*
 * Lets a logged-in user publish a company news item. On a plain request the constructor reads
 * profile flags into ui_name and loads page info. On a post it loads page info and then calls
 * ADDnews. ADDnews builds an Enews from the form fields, stores it through UserNews.Addnews, and
 * turns the returned code into a message box. Without the U_ID cookie, a login link and a
 * five-second refresh are shown instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using lanriLia;
using draleviaCommon;
using draleviaFactory;

namespace talveTro.user
{
    public class addnews : BasePage
    {
        /// <summary>
        /// A comma-joined flag string: "1" when the profile name is empty, with ",2" appended when
        /// the profile is audited. For example, an empty name with an audited profile gives "1,2",
        /// and a set name with an audited profile gives ",2".
        /// </summary>
        public string ui_name = "";
        public addnews()
        {
            this.pagetitle = "发布公司动态";
            Onloadevents = "basicinfo();";
            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                if (!XYRequest.IsPost())
                {//显示页面
                    UserInfo UI = new UserInfo();
                    DataTable dtt = UI.GetDatalist(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // Reads the first row directly, so the user must have a profile row. The
                    // constructor has no catch around this.
                    if (dtt.Rows[0]["UI_Name"].ToString() == "")
                    {
                        ui_name = "1";
                    }
                    if (dtt.Rows[0]["A_IsAudited"].ToString() == "1")
                    {
                        ui_name = ui_name + ",2";
                    }
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                }
                else
                {//公司动态发布
                    // Page info is loaded on both branches; on a post it is loaded before the news
                    // is saved.
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    ADDnews();
                }
            }
            else
            {
                page_err = 1;
                this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }
        }

        public void ADDnews()
        {
            try
            {
                Enews enews = new Enews();
                enews.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID").ToString());
                //公司编号
                enews.N_title = XYRequest.GetFormString("title");
                // The editor content is passed through Utils.RemoveHTMLForEditor before it is
                // stored.
                enews.N_content = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
                int flag = 0;
                flag = UserNews.Addnews(enews);
                // Any non-negative code counts as success, including 0. On success the page
                // refreshes to the news list after five seconds.
                if (flag >= 0)
                {
                    page_err = 1;
                    this.msgbox_text = "发布成功！\n 系统会在5秒后自动跳转到指定页面！";
                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/newlist." + Suffix + "\"> ";
                    this.msgbox_url = "" + WebURL + "user/newlist." + Suffix + "";
                }
                else if (flag == -1)
                {
                    page_err = 1;
                    this.msgbox_text = "该用户已发布次信息，请重新发布公司动态信息！";
                    this.msgbox_url = "" + WebURL + "user/addnews." + Suffix + "";
                }
                else
                {
                    page_err = 1;
                    this.msgbox_text = "发布失败！";
                    this.msgbox_url = "" + WebURL + "user/addnews." + Suffix + "";
                }
            }
            catch (Exception e)
            {
                // Exceptions are only logged under "user". No message box is set, so the page
                // renders without feedback.
                BLL.ErrMessage.WriteErrFile(e, "user");
            }
        }
    }
}
