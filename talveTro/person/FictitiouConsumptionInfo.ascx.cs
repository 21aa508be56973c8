/*
 * Shows a paged list of the logged-in user's virtual-account consumption records, and all of the
 * work happens in the constructor. The user id comes from the U_ID cookie. The constructor loads
 * page info and looks up the user name. On a non-post request it also calls Fictitioucountlist,
 * which counts the rows, builds the pager and fills dt for the view. Without the cookie, the page
 * shows a login link and refreshes to the login page after five seconds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using draleviaFactory;
using BLL;
using draleviaCommon;
using lanriLia;

namespace talveTro.person
{
    public class FictitiouConsumptionInfo : BasePage
    {
        /// <summary>
        /// Holds the rows for the current page. It stays null on a post, and also when
        /// Fictitioucountlist logs and swallows an exception.
        /// </summary>
        public DataTable dt;
        public string ui_name = "";
        public FictitiouConsumptionInfo()
        {
            this.pagetitle = "虚拟账户消费明细列表";
            Onloadevents = "";
            if (Utils.GetCookie("U_ID") != "")
            {
                setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                if (!XYRequest.IsPost())
                {//显示页面
                    UserReg OB = new UserReg();
                    DataTable oldt = OB.getdatatable(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // The username is set only when exactly one row matches, so zero rows or
                    // duplicate rows leave it unchanged.
                    if (oldt.Rows.Count == 1)
                    {
                        username = oldt.Rows[0]["U_Name"].ToString();
                    }
                    //查询用户信息
                    Fictitioucountlist(Convert.ToInt64(Utils.GetCookie("U_ID")));
                }
            }
            else
            {
                page_err = 1;
                this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒种后自动跳转如果没有跳转请点击这里</a>";
                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\">";
            }
        }
        public void Fictitioucountlist(long U_ID)
        {
            try
            {
                BPageSize = 10;
                if (XYRequest.GetQueryString("PageIndex").ToString() != "")
                {
                    // Convert.ToInt32 throws a FormatException on non-numeric text. The catch
                    // below logs it and leaves dt null.
                    BPageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex").ToString());
                }
                else
                {
                    BPageIndex = 1;
                }
                Count = Function.GetRows("uv_FictitiouConsumptionlist", "FC_ID", " where U_ID=" + U_ID + "");
                // This GetInt call replaces the value set above and falls back to 1 when PageIndex
                // is absent; FPage and GetPages use this value.
                BPageIndex = XYRequest.GetInt("PageIndex", 1);
                // The pager is built from the total Count and the page size of 10, with this
                // page's URL as the link target.
                FPage(BPageIndex, "" + WebURL + "person/FictitiouConsumptionInfo." + Suffix + "", Count, BPageSize);
                // Fetches one page of 10 rows for this user from the view, keyed on FC_ID and
                // ordered newest FC_Time first.
                dt = Function.GetPages(BPageSize, BPageIndex, " where U_ID=" + U_ID + "", " order by FC_Time desc", "uv_FictitiouConsumptionlist", "*", "FC_ID");
            }
            catch (Exception e)
            {
                BLL.ErrMessage.WriteErrFile(e, "person");
            }
        }
    }
}
