/*
 * Lists the logged-in customer's orders page by page, eight per page. The constructor stops with a
 * login message when the U_ID cookie is empty. Otherwise it flags a missing profile name, fills
 * the member info through the base class and calls GetList. GetList builds the filter from the
 * cookie id and the optional txtTime and txtType form fields, counts matching rows, sets up the
 * pager and fetches the current page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using BLL;
using draleviaFactory;
using draleviaCommon;
namespace talveTro.user
{
    /// <summary>
    /// 交易信息页面
    /// </summary>
    public class orderbuythrulist : BasePage
    {
        public DataTable dt;
        public string ui_name = "";
        /// <summary>
        /// Total matching orders; GetList copies it into Count for the pager.
        /// </summary>
        public int Countss = 0;  
        public orderbuythrulist()
        {
            pagetitle = "已完成的交易";
            Onloadevents = " orderforminfo();";
            // With no U_ID cookie, the message box points back to the login page and no data is
            // loaded.
            if (Utils.GetCookie("U_ID") == "")
            {
                page_err = 1;
                msgbox_text = "您没有登录！不能查看交易信息列表！";
                msgbox_showbacklink = "" + WebURL + "login." + Suffix + "";
                msgbox_url = "" + WebURL + "login." + Suffix + "";
                return;
            }
            try
            {
                if (!XYRequest.IsPost())
                {
                    UserInfo ui = new UserInfo();
                    EUserInfo eu = new EUserInfo();
                    eu = ui.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // ui_name is set to "1" only when the profile name is empty; otherwise it
                    // stays empty.
                    if (eu.UI_Name.ToString() == "")
                    {
                        ui_name = "1";
                    }
                    // The member info is filled before GetList, using the same cookie id.
                    base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    GetList();
                }
                else
                {
                    UserInfo ui = new UserInfo();
                    EUserInfo eu = new EUserInfo();
                    eu = ui.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (eu.UI_Name.ToString() == "")
                    {
                        ui_name = "1";
                    }
                    base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    GetList();
                }
            }
            catch (Exception eu2)
            {
                BLL.ErrMessage.WriteErrFile(eu2, "user");
            }
        }
        public void GetList()
        {
            try
            {
                // Zero in Time or Type means that filter is not applied.
                int Time = 0;
                int Type = 0;
                
               
                if (XYRequest.GetFormString("txtTime").ToString() != "")
                {
                    Time = Convert.ToInt32(XYRequest.GetFormString("txtTime"));
                }
                if (XYRequest.GetFormString("txtType").ToString() != "")
                {
                    Type = Convert.ToInt32(XYRequest.GetFormString("txtType"));
                }
         
                // Only rows with OF_Achieye 0 and this customer's id are read. The cookie is
                // parsed to Int64 first, so a non-numeric cookie throws and is logged.
                string where = "where OF_Achieye=0 and Customer_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID")).ToString();

                DateTime dtime = DateTime.Now;
            

                // txtTime is a number of days back. With 7, the cutoff is now minus seven days,
                // and only orders whose OF_BeginTime is on or after that date, in short date form,
                // are kept.
                if (Time != 0)
                {
                    dtime = dtime.AddDays(-Time);
                    where = where + "  and OF_BeginTime >='" + dtime.ToShortDateString() + "'";
                }
                // A nonzero txtType restricts the list to that OF_Type; a non-numeric value throws
                // above and is logged.
                if (Type != 0)
                {
                    where = where + " and OF_Type =" + Type;
                }
                OrderForm ol = new OrderForm();
                Countss = Function.GetRows(" uv_OrderFormInfo ", " OF_ID ", where);
                BPageSize = 8;
                Count = Countss;
                BPageIndex = XYRequest.GetInt("PageIndex", 1);
                // The pager link carries the base U_ID value in its query string, and the page
                // index comes from PageIndex with fallback 1.
                base.FPage(BPageIndex, "" + WebURL + "user/orderbuythrulist." + Suffix + "?U_ID=" + U_ID + "", Count, BPageSize);
                // Fetches the current page, newest first by OF_ID, with the same filter used for
                // the count.
                dt = ol.GetDataTable(BPageSize, BPageIndex, where, " order by OF_ID desc ", " uv_OrderFormInfo ", " * ", " OF_ID ");              
            }
            catch (System.Exception E)
            {
                

                 BLL.ErrMessage.WriteErrFile(E, "user");
            }
        }       
    }
}
