/*
 * Lists the logged-in user's orders where the user is OF_UID and OF_Achieye is 0, eight rows per
 * page. The constructor checks the cookie, sets the ui_name flag and calls GetList on both GET and
 * POST. On a POST the form's time and type filters narrow the list. GetList builds one WHERE
 * clause, counts the matching rows for paging and then fetches the requested page into dt.
 */
using System;
using System.Data;
using draleviaCommon;
using BLL;
using lanriLia;
using Model; 
using draleviaFactory;
namespace talveTro.user
{
    public class ordersalethrulist:BasePage
    {
        /// <summary>
        /// "1" when the user's profile has an empty UI_Name, otherwise "".
        /// </summary>
        public string ui_name;
        public DataTable dt;
        /// <summary>
        /// Total number of rows matching the filter, also copied to Count for the pager.
        /// </summary>
        public int Countss;

        public ordersalethrulist()
            : base()
        {
            ui_name = "";
            Countss = 0;
            pagetitle = "已买出的宝贝";
            Onloadevents = "orderforminfo();";
            // The list is only built when the cookie holds a user id.
            if (Utils.GetCookie("U_ID") == "")
            {
                page_err = 1;
                msgbox_text = "您没有登录！不能查看交易信息列表！";
                msgbox_showbacklink = WebURL + "login." + Suffix;
                msgbox_url = WebURL + "login." + Suffix; 
            }
            else
            {

                try
                {
                    // Both branches do the same work; only a posted form carries the txtTime and
                    // txtType values that GetList reads.
                    if (!XYRequest.IsPost())
                    {
                        #region 当前用户账号收取状态
                        if (Utils.GetCookie("U_ID").ToString() != "")
                        {
                            UserInfo userinfoname = new UserInfo();

                            EUserInfo eui = new EUserInfo();
                            eui = userinfoname.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            if (eui.UI_Name.ToString() == "")
                            {
                                this.ui_name = "1";
                            }
                        }
                        #endregion
                        base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        GetList();

                    }
                    else
                    {
                        #region 当前用户账号收取状态
                        if (Utils.GetCookie("U_ID").ToString() != "")
                        {
                            UserInfo userinfoname = new UserInfo();

                            EUserInfo eui = new EUserInfo();
                            eui = userinfoname.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            if (eui.UI_Name.ToString() == "")
                            {
                                this.ui_name = "1";
                            }
                        }
                        #endregion
                        base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        GetList();
                    }
                }
                catch (Exception ex)
                {
                    ErrMessage.WriteErrFile(ex, "user");
                }
            }
        }

      
        /// <summary>
        /// Builds the filter, counts the matching rows, sets up the pager links and loads one page
        /// of uv_OrderFormInfo into dt.
        /// </summary>
        public void  GetList()
        {
            try
            {
                int time = 0;
                int type = 0;
                // txtTime is a number of days back; an empty value or 0 means no date filter. A
                // non-numeric value throws and reaches the catch below.
                if (XYRequest.GetFormString("txtTime").ToString() != "")
                {
                    time = Convert.ToInt32(XYRequest.GetFormString("txtTime"));
                }

                if (XYRequest.GetFormString("txtType").ToString() != "")
                {
                    type = Convert.ToInt32(XYRequest.GetFormString("txtType"));
                }
                // Always restricted to OF_Achieye=0 and the current user as OF_UID. For example,
                // txtTime 7 adds OF_BeginTime >= the short date seven days before today, and
                // txtType 4 adds OF_Type = 4.
                string where = "where OF_Achieye=0 and OF_UID=" + Convert.ToInt64(Utils.GetCookie("U_ID")).ToString();
                DateTime dtime = System.DateTime.Now;
                if (time != 0)
                {
                    dtime = dtime.AddDays(-time);
                    where += "  and  OF_BeginTime >='" + dtime.ToShortDateString() + "'";
                }
                if (type != 0)
                {
                    where += " and OF_Type =" + type; 
                }
                BLL.OrderForm forms = new BLL.OrderForm();

                // The total is counted with the same WHERE clause before paging, so FPage and the
                // page fetch agree.
                Countss = Function.GetRows(" uv_OrderFormInfo ", " OF_ID ", where);
                this.Count = Countss;
                this.BPageSize = 8;
                // PageIndex from the request, defaulting to 1.
                this.BPageIndex = XYRequest.GetInt("PageIndex",1);
                FPage(this.BPageIndex, "" + WebURL + "user/ordersalethrulist." + Suffix + "?U_ID=" + U_ID , Count, BPageSize);
                // Newest first by OF_ID; the page size 8 and the index are passed so only that
                // page's rows come back.
                dt = forms.GetDataTable(BPageSize, BPageIndex, where, " order by OF_ID desc ", " uv_OrderFormInfo ", " * ", " OF_ID ");
            }
            catch (Exception ex)
            {
                // On failure the error flag is set and the message box points back to this list.
                page_err = 1;
                ErrMessage.WriteErrFile(ex, "user");
                msgbox_url = "" + WebURL + "user/ordersalethrulist." + Suffix + "";
            }
        }
    }
}
