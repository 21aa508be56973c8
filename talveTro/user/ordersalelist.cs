/*
 * Shows the logged-in member's orders eight per page, with optional day-range and type filters
 * posted from the form. Without the U_ID cookie, it sets an error message with links to the login
 * page and never queries. Otherwise GET and POST take the same path: flag an empty profile name,
 * call setinfovalue, then call GetList. GetList builds the filter, counts the matching rows, sets
 * up the pager and fetches the page with the newest order id first. Exceptions in either stage are
 * logged under "user" and leave dt unset.
 */
using System;
using System.Data;
using draleviaFactory;
using draleviaCommon;

namespace talveTro.user
{
    /// <summary>
    ///所有交易
    /// </summary>
    public class ordersalelist : BasePage
    {
        /// <summary>
        /// Null until GetList succeeds.
        /// </summary>
        public DataTable dt;
        public string ui_name = "";
        /// <summary>
        /// Total rows matching the filter; it is also copied to Count for the pager.
        /// </summary>
        public int Countss = 0;
        public ordersalelist()
        {
            pagetitle = "所有交易";
            Onloadevents = " orderforminfo();";
            if (Utils.GetCookie("U_ID") == "")
            {
                page_err = 1;
                msgbox_text = "您没有登录！不能查看交易信息列表！";
                msgbox_showbacklink = "" + WebURL + "login." + Suffix + "";
                msgbox_url = "" + WebURL + "login." + Suffix + "";
            }
            else
            {
                try
                {
                    // Both branches do the same work. A post matters only because GetList reads
                    // txtTime and txtType from the posted form.
                    if (!XYRequest.IsPost())
                    {
                        UserInfo uinfo = new UserInfo();
                        EUserInfo euinfo = new EUserInfo();
                        euinfo = uinfo.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        if (euinfo.UI_Name.ToString() == "")
                        {
                            ui_name = "1";
                        }
                        setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        GetList();
                    }
                    else
                    {
                        UserInfo uinfo = new UserInfo();
                        EUserInfo euinfo = new EUserInfo();
                        euinfo = uinfo.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        if (euinfo.UI_Name.ToString() == "")
                        {
                            ui_name = "1";
                        }
                        setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        GetList();
                    }
                }
                catch (Exception ex)
                {
                    BLL.ErrMessage.WriteErrFile(ex, "user");
                }
            }
        }
        /// <summary>
        /// 列表
        /// </summary>
        public void GetList()
        {

            try
            {
                // Zero means no filter for either field. Non-numeric input makes Convert.ToInt32
                // throw, which ends GetList through its catch.
                int txttime = 0;
                int txttype = 0;

                if (XYRequest.GetFormString("txtTime").ToString() != "")
                {
                    txttime = Convert.ToInt32(XYRequest.GetFormString("txtTime"));
                }
                if (XYRequest.GetFormString("txtType").ToString() != "")
                {
                    txttype = Convert.ToInt32(XYRequest.GetFormString("txtType"));
                }
                // Lists only rows with OF_Achieye=1 whose OF_UID is the cookie's user.
                string strWhere = "where OF_Achieye=1 and OF_UID=" + Convert.ToInt64(Utils.GetCookie("U_ID"));

                System.DateTime currentTime = new System.DateTime();
                currentTime = System.DateTime.Now;
                if (txttime != 0)
                {
                    // For example, txtTime=7 subtracts seven days from now and keeps orders whose
                    // OF_BeginTime is on or after that date. ToShortDateString drops the time of
                    // day and formats the date in the current culture.
                    currentTime = currentTime.AddDays(-txttime);
                    strWhere += "  and  OF_BeginTime>='" + currentTime.ToShortDateString() + "'";
                }
                if (txttype != 0)
                {
                    strWhere = strWhere + " and OF_Type =" + txttype;
                }
                BLL.OrderForm bll = new BLL.OrderForm();
                Countss = Function.GetRows(" uv_OrderFormInfo ", " OF_ID ", strWhere);
                BPageSize = 8;
                Count = Countss;
                BPageIndex = XYRequest.GetInt("PageIndex", 1);
                // Pager links point back to this list with U_ID appended to the query string.
                FPage(
                 BPageIndex,
                 "" + WebURL + "user/ordersalelist." + Suffix + "?U_ID=" + U_ID + "",
                 Count,
                 BPageSize);
                dt = bll.GetDataTable(
                       BPageSize,
                       BPageIndex,
                       strWhere,
                       " order by OF_ID desc ",
                        " uv_OrderFormInfo ",
                        " * ",
                        " OF_ID ");

            }
            catch (Exception err)
            {
                BLL.ErrMessage.WriteErrFile(err, "user");

            }
        }
    }
}
