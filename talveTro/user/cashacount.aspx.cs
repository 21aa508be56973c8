/*
 * Builds a paged list of the logged-in user's cash accounts. The constructor checks the U_ID
 * cookie, and on a non-post request flags a missing profile name, loads the base page data and
 * calls initcashacount, which counts the user's rows and fetches one page into dt. Without the
 * cookie it sets only a login link and a five-second refresh to the login page.
 */
using System;
using System.Web;
using System.Data;
namespace talveTro.user
{
    public class cashacount : draleviaFactory.BasePage
    {
        public DataTable dt;
        public string ui_name = "";
        public cashacount()
        {
            pagetitle = "现金帐号列表";
            Onloadevents = "financeinfo();";
            // An empty U_ID cookie means not logged in. Every later use converts the cookie with
            // Convert.ToInt64, which throws on a non-numeric value, and this constructor catches
            // nothing.
            if (draleviaCommon.Utils.GetCookie("U_ID") != "")
            {
                // On a POST nothing is loaded, so dt stays null.
                if (!draleviaCommon.XYRequest.IsPost())
                {
                    draleviaFactory.UserInfo ufu = new draleviaFactory.UserInfo();
                    draleviaFactory.EUserInfo euu = new draleviaFactory.EUserInfo();
                    euu = ufu.GetEUserInfo(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    if (euu.UI_Name.ToString() == "")
                    {
                        ui_name = "1";
                    }
                    base.setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    initcashacount(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                }
            }
            else
            {
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒种后自动跳转如果没有跳转请点击这里</a>";
                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\">";
            }
        }

        //初始化现金账户列表
        public void initcashacount(Int64 U_ID)
        {
            try
            {
                if (draleviaCommon.XYRequest.GetQueryString("PageIndex").ToString() != "")
                {
                    BPageIndex = Convert.ToInt32(draleviaCommon.XYRequest.GetQueryString("PageIndex").ToString());
                }
                else
                {
                    BPageIndex = 1;
                }
                // Count is the total of this user's rows. FPage turns the page index, base URL,
                // total and page size into pager links. GetPages then fetches at most 20 rows for
                // that page, oldest addtime first, keyed on UGR_ID.
                BPageSize = 20;
                Count = draleviaCommon.Function.GetRows("uv_cashacount", "UGR_ID", " where U_ID=" + U_ID);
                // GetInt falls back to 1 when PageIndex is absent, and this value is the one FPage
                // and GetPages receive.
                BPageIndex = draleviaCommon.XYRequest.GetInt("PageIndex", 1);
                FPage(BPageIndex, WebURL + "user/cashacount." + Suffix + "", Count, BPageSize);
                dt = draleviaCommon.Function.GetPages(BPageSize, BPageIndex, " where U_ID=" + U_ID, " order by addtime asc", "uv_cashacount", " UGR_ID,U_ID,U_Name,UGR_Money,UGR_LeftMoney,addtime ", "UGR_ID");
            }
            catch (Exception e)
            {
                // The error is logged under "user" and swallowed. If the failure comes before
                // GetPages returns, dt stays null.
                BLL.ErrMessage.WriteErrFile(e, "user");
            }
        }

    }

}
