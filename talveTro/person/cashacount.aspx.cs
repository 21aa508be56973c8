/*
 * Shows the logged-in user's cash-account records as a paged list. The constructor reads the U_ID
 * cookie; with it, a non-POST request loads the user name and then calls initcashacount, which
 * fills the public dt for the page. Without the cookie, the page instead shows a login link and a
 * 5-second refresh to the login page.
 */
using System;
using System.Linq;
using System.Web;

using draleviaCommon;
using draleviaFactory;
using System.Data;
using BLL;

/*************
 * 现金帐号列表
 * *************/

namespace talveTro.person
{
    public class cashacount : BasePage
    {
        #region 属性
        //息列表
        public DataTable dt;

        // 用户属性
        public string ui_name = "";
        #endregion

        #region 加载
        public cashacount()
        {
            pagetitle = "现金帐号列表";
            Onloadevents = "";

            //web信息
            if (Utils.GetCookie("U_ID") != "")
            {
                setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));

                if (!XYRequest.IsPost())
                {
                    UserReg ur = new UserReg();

                    //获取用户名
                    DataTable dt = ur.getdatatable(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // This local dt is only used for the user-name lookup; the list goes into the
                    // field dt, and it is filled only when exactly one user row is found.
                    if (dt.Rows.Count == 1)
                    {
                        username = dt.Rows[0]["U_Name"].ToString();

                        initcashacount(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    }
                }
            }
            else
            {
                this.page_err =1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒种后自动跳转如果没有跳转请点击这里</a>";
                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\">";
            }

        }
        #endregion

        #region 记录列表
        /// <summary>
        /// Pages the uv_cashacount rows of U_ID at 20 per page, ordered by addtime ascending. Count
        /// holds all matching rows for the FPage pager, and any exception is logged under "person"
        /// with dt left unset.
        /// </summary>
        public void initcashacount(Int64 U_ID)
        {
            try
            {
                if (XYRequest.GetQueryString("PageIndex").ToString() != "")
                {
                    BPageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex").ToString());
                }
                else
                {
                    BPageIndex = 1;
                }
                BPageSize = 20;
                this.Count = Function.GetRows("uv_cashacount", "UGR_ID", " where U_ID=" + U_ID);

                // The index finally used comes from GetInt with a default of 1, replacing the
                // value set above; FPage and GetPages both use this value.
                BPageIndex = XYRequest.GetInt("PageIndex", 1);
                FPage(BPageIndex, "" + WebURL + "person/cashacount." + Suffix + "", this.Count, BPageSize);

                dt = Function.GetPages(BPageSize, BPageIndex, " where U_ID=" + U_ID, " order by addtime asc", "uv_cashacount", " UGR_ID,U_ID,U_Name,UGR_Money,UGR_LeftMoney,addtime ", "UGR_ID");


            }
            catch (Exception ex)
            {

                ErrMessage.WriteErrFile(ex, "person");
            }
        }
        #endregion
    }
}
