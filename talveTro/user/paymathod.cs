/*
 * Shows a paged list of recharge payment methods to a signed-in member. On a GET the constructor
 * reads the U_ID cookie, loads the member's profile and shared page info through setinfovalue,
 * then calls GetPayMathod, which fills DT with names and remarks. A visitor without the cookie
 * gets an error message and a five-second meta refresh to the login page.
 */
using System;
using System.Data; 
using draleviaFactory;
using draleviaCommon;
namespace talveTro.user
{
    /// <summary>
    /// 充值方式
    /// </summary>
    public partial class paymathod : BasePage
    {
        #region --变量--

        public DataTable DT;

        public string ui_name = ""; 

        #endregion

        #region --构造函数--

        public paymathod()
        {
            this.pagetitle = "充值方式详细";
            Onloadevents = "financeinfo();";
            if (Utils.GetCookie("U_ID") != "")
            {
                if (!XYRequest.IsPost())
                {
                    draleviaFactory.UserInfo uf = new UserInfo();
                    draleviaFactory.EUserInfo e_ui = new EUserInfo();
                    e_ui = uf.GetEUserInfo(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // ui_name is a flag, not a name: it becomes "1" only when the profile's
                    // UI_Name is empty and otherwise stays "".
                    if (e_ui.UI_Name.ToString() == "")
                    {
                        ui_name = "1";
                    }
                    this.setinfovalue(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                    GetPayMathod();

                }
            }
            else
            {
                this.page_err = 1;
                this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }
        }

        #endregion

        #region --方法--
        /// <summary>
        /// 获取充值方式
        /// </summary>
        public void GetPayMathod()
        {
            try
            {
                BPageSize = 20;

                // Count is taken over the whole b_PayMathod table with no filter, so paging covers
                // every method; 45 rows at 20 per page gives pages 1 to 3.
                Count = draleviaCommon.Function.GetRows("b_PayMathod", "PM_ID", "");
                BPageIndex = XYRequest.GetInt("PageIndex", 1);
                this.FPage(BPageIndex, "" + WebURL + "user/paymathod." + Suffix + "", Count, BPageSize);
                DT = draleviaCommon.Function.GetPages(BPageSize, BPageIndex, "", "", " b_PayMathod ", "PM_Name,PM_Remark", "PM_ID");

            }
            catch (Exception e)
            {
                BLL.ErrMessage.WriteErrFile(e, "user");
            }

        }
        #endregion

    }
}
