/*
 * Shows the result page after a post or edit and lists the user's supplies with SD_Flag=2. On a
 * GET it loads the user info, sets the ui_name flag, and builds strmsg from the "type" query
 * value. It then loads every matching supply, without paging, into DT and counts them. A POST only
 * calls setinfovalue. Without the U_ID cookie the page shows a login link and a 5-second redirect
 * instead.
 */
using System;
using System.Web;
using draleviaFactory;
using draleviaCommon;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Web.UI.WebControls;
using BLL;
 
namespace talveTro.user
{
	/// <summary>
	/// dis_post_step_3页面类
	/// </summary> 
	public class dis_post_step_3 : BasePage
	{
        public DataTable DT;
        public string ui_name = "";
        public string strmsg = "";
        public int supplycount = 0;
		public dis_post_step_3 ()
		{
            Onloadevents = "businessinfo();";
			if (Utils.GetCookie("U_ID")!="")
			{
                if (!XYRequest.IsPost())
                {
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    UserInfo user = new UserInfo();
                    // Reads Rows[0] with no check, so the user id from the cookie must match at
                    // least one row; this code has no try here.
                    DataTable dt = user.GetDatalist(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (dt.Rows[0]["UI_Name"].ToString() == "")
                    {
                        this.ui_name = "1";
                    }
                    // "success", "yes", "editsuccess" and "editdefeate" each pick a message. Any
                    // other value, including a missing one, shows the publish-failed message.
                    if (XYRequest.GetQueryString("type") == "success")
                    {
                        this.strmsg += " <div class=\"gq_succe\">";
                        this.strmsg += "<span>发布成功,您的信息已提交审核!</span>您的信息<strong>24小时</strong>内上网，届时请上网查看。审核不通过，我们将邮件通知。<input type=\"button\" class=\"button\" value=\"点此继续发布\"  onclick =\"window.location.href='" + WebURL + "user/infoselect." + Suffix + "'\"/>";
                        this.strmsg += " </div>";
                    }
                    else if (XYRequest.GetQueryString("type") == "yes")
                    {
                        this.strmsg += " <div class=\"gq_succe\">";
                        // This button links to the fixed path /user/infoselect.aspx, while the
                        // other messages build the link from WebURL and Suffix.
                        this.strmsg += "<span>您已经发布此信息,请您重新发布信息！<input type=\"button\" class=\"button\" value=\"点此继续发布\"  onclick =\"window.location.href='/user/infoselect.aspx'\"/>";
                        this.strmsg += " </div>";
                    }
                    else if (XYRequest.GetQueryString("type") == "editsuccess")
                    {
                        this.strmsg += " <div class=\"gq_succe\">";
                        this.strmsg += "<span>恭喜，您修改的信息已提交！</span>您的信息<strong>24小时</strong>内上网，届时请上网查看。审核不通过，我们将邮件通知。<input type=\"button\" class=\"button\" value=\"点此继续发布\"  onclick =\"window.location.href='" + WebURL + "user/infoselect." + Suffix + "'\"/>";
                        this.strmsg += " </div>";
                    }
                    else if (XYRequest.GetQueryString("type") == "editdefeate")
                    {
                        this.strmsg += " <div class=\"gq_succe\">";
                        this.strmsg += "<span>修改失败,您输入的信息错误，请重新修改！<input type=\"button\" class=\"button\" value=\"点此继续发布\"  onclick =\"window.location.href='" + WebURL + "user/infoselect." + Suffix + "'\"/>";
                        this.strmsg += " </div>";
                    }
                    else
                    {
                        this.strmsg += " <div class=\"gq_succe\">";
                        this.strmsg += "<span>发布失败,请您重新发布信息！<input type=\"button\" class=\"button\" value=\"点此继续发布\"  onclick =\"window.location.href='" + WebURL + "user/infoselect." + Suffix + "'\"/>";
                        this.strmsg += " </div>";
                    }
                    // Runs after strmsg is built and only on GET, so a POST leaves DT null and
                    // supplycount at 0.
                    usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                }
                else
                {
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                }
			}
			else
			{
				page_err=1;
                this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒种后自动跳转如果没有跳转请点击这里</a>";
				this.meta  = this.meta+"<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\">";
			}
		}
        /// <summary>
        /// Fetches every SD_Flag=2 supply of the user with no page size, newest SD_PublishDate
        /// first.
        /// </summary>
        public void usersupply(Int64 U_ID)
        {
            try
            {
                string term = " where  SD_Flag=2 and U_ID=" + U_ID;
                DT = Function.GetDataTable(term, "order by SD_PublishDate desc", "uv_Supply_UserInfo_City_Province");
                // supplycount keeps its initial 0 when there are no rows, or when the query throws
                // and the catch logs the error.
                if (DT.Rows.Count > 0)
                {
                    this.supplycount = DT.Rows.Count;
                }
            }
            catch (Exception ex)
            {
                BLL.ErrMessage.WriteErrFile(ex, "user");
            }
        }
	}
}
