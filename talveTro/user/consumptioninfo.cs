/*
 * Lists the logged-in user's cash consumption records from uv_u_AccountConsumptionList in pages of
 * 20, newest AC_Time first. Only a GET loads user info and the list; a POST with the cookie set
 * leaves DT null. Without the U_ID cookie the page shows a login link and a 5-second redirect.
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
	/// consumptioninfo 页面类
	/// </summary>
	public class consumptioninfo : BasePage
	{
        public DataTable DT;
        public string ui_name = "";
        public consumptioninfo()
        {
            pagetitle = "现金消费信息列表";
            Onloadevents = "financeinfo();";
            if (Utils.GetCookie("U_ID") != "")
            {
                if (!XYRequest.IsPost())
                {
                    UserInfo user = new UserInfo();
                    EUserInfo euser = new EUserInfo();
                    euser = user.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID"))); 
                    // ui_name is "1" only when the stored UI_Name is empty.
                    if (euser.UI_Name.ToString() == "")
                    {
                        this.ui_name = "1";
                    }
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    GetConsumption(Convert.ToInt64(Utils.GetCookie("U_ID")));
                }
            }
            else
            {
                page_err = 1;
                this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒种后自动跳转如果没有跳转请点击这里</a>";
                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\">";
            }
        }
        #region 获取消费列表
        /// <summary>
        /// The total from GetRows sizes the pager through FPage before GetPages fetches the
        /// requested page, and both use the same U_Id condition. Any exception is logged and leaves
        /// DT unset.
        /// </summary>
        public void GetConsumption(Int64 U_Id)
        {
            try
            {
                this.BPageSize = 20;
                string term = " where U_Id="+U_Id;
                this.Count = Function.GetRows(" uv_u_AccountConsumptionList ", "AC_ID", term);

                // PageIndex is read as an int from the request, with 1 passed as its default.
                BPageIndex = XYRequest.GetInt("PageIndex", 1);
                // Unlike the demand list, the pager link is given with WebURL as an absolute path.
                base.FPage(this.BPageIndex, WebURL + "user/consumptioninfo." +Suffix +"", Count , this.BPageSize);
                this.DT = Function.GetPages(this.BPageSize, this.BPageIndex, term, " order by AC_Time desc", " uv_u_AccountConsumptionList ", "*", "AC_ID");
            }
            catch (Exception ex)
            {
                BLL.ErrMessage.WriteErrFile(ex, "user");
            }
        }
        #endregion
	}

    
}
