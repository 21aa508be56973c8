/*
 * Lists the payment methods for a logged-in member, twenty per page, after loading the member's
 * info and user name. Without a U_ID cookie it sets page_err and shows a login link with a
 * five-second meta refresh to the login page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using Model;
using draleviaCommon;
using draleviaFactory;

namespace talveTro.person
{
    public class paymathod : BasePage
    {
        public DataTable DT;


        public string ui_name = "";

        public paymathod()
        {
            pagetitle = "充值方式详细";
            Onloadevents = "";
            if (Utils.GetCookie("U_ID") != "")
            {
                // setinfovalue runs on every request, postback or not. The user name and the list
                // only load when the request is not a post.
                setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                if (!XYRequest.IsPost())
                {
                    draleviaFactory.UserReg userreg = new draleviaFactory.UserReg();
                    DataTable userdt = userreg.getdatatable(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // The name is only taken when exactly one user row matches.
                    if (userdt.Rows.Count == 1)
                    {
                        username = userdt.Rows[0]["U_Name"].ToString();
                    }
                    GetPayMathod();
                }
            }
            else
            {
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }
        }

        /// <summary>
        /// 取得充值方式
        /// </summary>
        public void GetPayMathod()
        {
            try
            {

                BPageSize = 20;
                // Count is the unfiltered row total of b_PayMathod. FPage builds the pager from
                // it, the page index and the fixed page URL.
                Count = draleviaCommon.Function.GetRows("b_PayMathod", "PM_ID", "");
                BPageIndex = XYRequest.GetInt("PageIndex", 1);
                FPage(BPageIndex, WebURL + "person/paymathod." + Suffix, Count, BPageSize);

                // Only PM_Name and PM_Remark are fetched, paged on PM_ID with no filter and an
                // empty ordering string.
                DT = Function.GetPages(BPageSize, BPageIndex, "", "", " b_PayMathod ", "PM_Name,PM_Remark", "PM_ID");                
            }

            catch (Exception ex)
            {
                // On failure the error is logged under "person" and DT stays null.
                ErrMessage.WriteErrFile(ex, "person");
            }
        }
    }
}
