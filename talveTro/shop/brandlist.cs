/*
 * Builds a company's brand list page from the u_name query value. It loads the account, its grade
 * image, its profile and the years since registration, then pages through that user's audited
 * brands ten at a time. Nothing loads when u_name is missing or matches no account, and exceptions
 * are logged under "index".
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
namespace talveTro.shop
{
    /// <summary>
    /// 企业品牌列表
    /// </summary>
    public class brandlist : BasePage
    {
        public EUserInfo eui = new EUserInfo(); //用户详细信息类
        public EUser eu = new EUser(); //用户详细信息类
        public DataTable dt = new DataTable();
        public string year = "";
        public string isshop = "";
        public string linktype = "";
        public string gradeimgurl = "";
        public brandlist()
        {
            try
            {

                if (XYRequest.GetQueryString("u_name") != "")
                {
                    UserReg reg = new UserReg();
                    eu = reg.Getuser(XYRequest.GetQueryString("u_name"));
                    if (eu != null)
                    {
                        Onloadevents = "GetClickNum();";
                        // The grade image URL joins S_URL and At_Path of the first matching grade
                        // row; if there is no row it stays empty.
                        DataTable dtgrade = UserGreadFactory.GetDataTable(" where UG_ID=" + eu.UG_ID, "");
                        if (dtgrade.Rows.Count > 0)
                        {
                            gradeimgurl = dtgrade.Rows[0]["S_URL"].ToString() + dtgrade.Rows[0]["At_Path"].ToString();
                        }
                        UserInfo ui = new UserInfo();
                        eui = ui.GetEUserInfo(eu.U_ID);
                        // Years between the registration date and now, as text, for the template.
                        year = Utils.GetYear(eu.U_RegDate, System.DateTime.Now);
                        // Both branches read PageIndex with fallback 1, so the page index does not
                        // depend on the lowercase pageindex value.
                        if (XYRequest.GetQueryString("pageindex") == "")
                        {
                            BPageIndex = XYRequest.GetInt("PageIndex", 1);
                        }
                        else
                        {
                            BPageIndex = XYRequest.GetInt("PageIndex", 1);
                        }
                        BPageSize = 10;
                        // Only audited brands of this user are included. The same filter feeds the
                        // row count, the pager and the page query, so the pager total matches the
                        // rows listed, and rows come newest first by B_ID.
                        string sql = " where U_ID=" + eu.U_ID + " and  A_IsAudited=1 ";
                        Count = Function.GetRows("uv_barnd", "B_ID", sql);
                        base.listnonumpage(BPageIndex, "brandlist", Count, BPageSize);
                        dt = Function.GetPages(BPageSize, BPageIndex, sql, " order by B_ID DESC ", "uv_barnd", " B_ID,B_Type,B_HtmlPage,B_ClickNum,Addtime,At_Path,B_Remark", "B_ID");
                        // UGP_IsShop is compared through its lowercased text, so only a value that
                        // prints as true gives isshop "1".
                        if (eu.UGP_IsShop.ToString().ToLower() == "true")
                        {
                            isshop = "1";
                        }
                        else
                        {
                            isshop = "0";
                        }

                        
                    }
                }
            }
            catch (Exception e)
            {
                BLL.ErrMessage.WriteErrFile(e, "index");
            }
        }

    }
}
