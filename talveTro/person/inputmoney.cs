/*
 * Lists the logged-in user's recharge records, ten per page, ordered by IM_Time ascending. The
 * user id is read from the U_ID cookie. Without that cookie, the page is put into an error state
 * showing a link and a 5-second meta refresh to the login page. With the cookie, user info is set
 * on every request, but the name and records load only when the request is not a post.
 * GetInputMoney counts the user's rows and then builds the pager and the current page from that
 * count.
 */
using System;
using System.Data;
namespace talveTro.person
{
    public class inputmoney : draleviaFactory.BasePage
    {
        /// <summary>
        /// The current page of rows, with columns IM_Id, IM_Count, PM_Name and IM_Time.
        /// </summary>
        public DataTable DT;
        public string ui_name = "";
        public inputmoney()
        {
            pagetitle = "充值明细列表";
            Onloadevents = "";
            if (draleviaCommon.Utils.GetCookie("U_ID") != "")
            {
                // Runs for both posted and non-posted requests.
                setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                if (!draleviaCommon.XYRequest.IsPost())
                {
                    draleviaFactory.UserReg ur = new draleviaFactory.UserReg();
                    DataTable dtuser = ur.getdatatable(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    // The username is taken only when exactly one user row matches the cookie id.
                    if (dtuser.Rows.Count == 1)
                    {
                        username = dtuser.Rows[0]["U_Name"].ToString();
                    }

                    GetInputMoney(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                }
                
            }
            else
            {
                page_err = 1;
                // The link text and the meta refresh both lead to the same login URL.
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒种后自动跳转如果没有跳转请点击这里</a>";
                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\">";
            }
        }
        public void GetInputMoney(Int64 U_ID)
        {
            try
            {
                
                BPageSize = 10;
                if (draleviaCommon.XYRequest.GetQueryString("PageIndex").ToString() != "")
                {
                    BPageIndex =Convert.ToInt32 ( draleviaCommon.XYRequest.GetQueryString("PageIndex").ToString());
                }
                else
                {
                    BPageIndex = 1;
                }
                // The count uses the same U_Id filter as the page query below, so the pager total
                // matches the rows being paged.
                Count = draleviaCommon.Function.GetRows("uv_InputMoneyInfo_PayMathod", "IM_Id", " where U_Id=" + U_ID);
                // This value replaces the one set above and is the index used for paging. It
                // defaults to 1 when PageIndex is absent.
                BPageIndex = draleviaCommon.XYRequest.GetInt("PageIndex", 1);
                FPage(BPageIndex,WebURL+"person/inputmoney."+ Suffix + "", Count, BPageSize);
                DT = draleviaCommon.Function.GetPages(BPageSize, BPageIndex, " where U_Id=" + U_ID, " order by IM_Time asc", "uv_InputMoneyInfo_PayMathod"," IM_Id,IM_Count,PM_Name,IM_Time ","IM_Id");
            }
            catch (Exception exc)
            {
                // Failures are logged under "person" and DT is left unset.
                BLL.ErrMessage.WriteErrFile(exc, "person");
            }
        }
    }
}
