/*
 * Lists the logged-in user's cash consumption records 20 per page, newest first. Without a U_ID
 * cookie it instead sets an error message that links to the login page and redirects there after
 * five seconds.
 */
using System;
using System.Data; 
using draleviaFactory; 
using draleviaCommon;
namespace talveTro.person
{
    /// <summary>
    /// 消费记录
    /// </summary>
    public partial class consumptioninfo : BasePage
    {
        #region --变量--

        /// <summary>
        /// Holds the current page of records for the template. It stays null when the user is not
        /// logged in, on a POST, or when loading fails.
        /// </summary>
        public DataTable DT;


        public string ui_name = "";


        #endregion

        #region --构造函数--

        public consumptioninfo()
        {
            this.pagetitle = "现金消费信息列表";
            Onloadevents = "";
            if (Utils.GetCookie("U_ID") != "")
            {
                this.setinfovalue(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                if (!XYRequest.IsPost())
                {
                    //显示用户信息
                    UserReg ur = new UserReg();

                    DataTable dt = ur.getdatatable(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // The name is taken only when exactly one user row is found; otherwise
                    // username keeps its earlier value.
                    if (dt.Rows.Count == 1)
                    {
                        this.username = dt.Rows[0]["U_Name"].ToString();
                    }

                    GetConsumption(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                }
            }
            else
            {
                this.page_err = 1;
                this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒种后自动跳转如果没有跳转请点击这里</a>";
                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\">";
            }
        }

        #endregion

        #region --方法--
        /// <summary>
        /// 获取消费记录
        /// </summary>
        /// <param name="U_Id">用户Id</param>
        public void GetConsumption(long U_Id)
        {
            try
            {
                BPageSize = 20;

                String where = " where U_Id=" + U_Id;

                Count = draleviaCommon.Function.GetRows(" uv_u_AccountConsumptionList ", "AC_ID", where);
                BPageIndex = XYRequest.GetInt("PageIndex", 1);
                this.FPage(BPageIndex, "" + WebURL + "person/consumptioninfo." + Suffix + "", Count, BPageSize);
                // Count uses the same where clause as this fetch, so the pager built by FPage and
                // the fetched page agree on the total.
                DT = draleviaCommon.Function.GetPages(BPageSize, BPageIndex, where, " order by AC_Time desc", " uv_u_AccountConsumptionList ", "*", "AC_ID");

            }
            catch (Exception e)
            {
                // Errors are only logged under "person" and never shown, which leaves DT unset.
                BLL.ErrMessage.WriteErrFile(e, "person");
            }

        }
        #endregion
    }
}
