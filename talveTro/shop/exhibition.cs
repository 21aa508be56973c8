/*
 * Builds a member's showroom page from the u_name query value. It loads the account, grade icon
 * and profile, then derives the membership years and a shop flag. It then counts and pages that
 * member's show items. Nothing is loaded when u_name is empty or matches no account, and errors
 * are logged.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draleviaFactory;
using draleviaCommon;
using BLL;
using Model;
namespace talveTro.shop
{
    /// <summary>
    /// 展区首页
    /// </summary>
    public class exhibition : BasePage
    {
        public EUserInfo eui = new EUserInfo();
        public EUser eu = new EUser();
        public DataTable dt = new DataTable();
        public string year = "";
        public string isshop = "";
        public string linktype = "";
        public string gradeimgurl = "";
        public exhibition()
        {
            try
            {
                if (XYRequest.GetQueryString("u_name") != "")
                {
                    UserReg reg = new UserReg();
                    eu = reg.Getuser(XYRequest.GetQueryString("u_name"));
                    if (eu != null)
                    {
                        this.Onloadevents = "GetClickNum();";
                        DataTable dtgrade = UserGreadFactory.GetDataTable(" where UG_ID=" + eu.UG_ID, "");
                        if (dtgrade.Rows.Count > 0)
                        {
                            // The grade icon URL is S_URL followed by At_Path from the first
                            // matching grade row; without a row it stays empty.
                            gradeimgurl = dtgrade.Rows[0]["S_URL"].ToString() + dtgrade.Rows[0]["At_Path"].ToString();
                        }
                        UserInfo ui = new UserInfo();
                        eui = ui.GetEUserInfo(eu.U_ID);
                        year = Utils.GetYear(eu.U_RegDate, System.DateTime.Now);
                        // UGP_IsShop counts as true in any letter case and gives "1"; anything
                        // else gives "0".
                        if (eu.UGP_IsShop.ToString().ToLower() == "true")
                        {
                            isshop = "1";
                        }
                        else
                        {
                            isshop = "0";
                        }


                        // The page defaults to 1 when pageindex is absent, and each page holds 10
                        // items.
                        this.BPageIndex = XYRequest.GetInt("pageindex", 1);
                        this.BPageSize = 10;
                        // Only this member's items with SHI_Pause=1 and A_IsAudited=1 are shown.
                        // The same clause feeds both the count and the page query, so the pager
                        // and the list agree.
                        string where = " where U_ID=" + eu.U_ID + " and SHI_Pause=1 and A_IsAudited=1 ";
                        this.BPageCount = Function.GetRows(" uv_i_Show_UserInfo ", "SHI_ID", where);
                        // The pager is built from the count before the rows are fetched, and it is
                        // named "exhibition".
                        this.listnonumpage(BPageIndex, "exhibition", BPageCount, BPageSize);
                        // Items are returned newest first by SHI_Addtime and paged on the SHI_ID
                        // key.
                        dt = Function.GetPages(this.BPageSize, BPageIndex, where, " order by SHI_Addtime DESC ", "uv_i_Show_UserInfo", " SHI_ID,SHI_Title,SHI_HTMLPage,SHI_Content,SHI_Addtime,S_URL,At_Path ", "SHI_ID");
                    }
                }

            }
            catch (Exception e)
            {
                ErrMessage.WriteErrFile(e, "index");
            }
        }

    }
}
