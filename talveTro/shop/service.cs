/*
 * Shows a member's public service listing, chosen by the u_name query string. It loads the service
 * module's item settings, the member and their profile, the grade image, a shop flag and the years
 * since registration. It then fetches one page of ten of the member's listings from
 * uv_Surrogateinfo, newest first. With no u_name or no matching member, the fields keep their
 * defaults. Errors are logged under "index".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using BLL;
using draleviaFactory;
using draleviaCommon;


namespace talveTro.shop
{
    /// <summary>
    /// service 的摘要说明
    /// </summary>
    public class service : BasePage
    {
        public EUserInfo eui = new EUserInfo();
        public EUser eu = new EUser();
        public DataTable dt = new DataTable();
        public string year = "";
        public string isshop = "";
        public string linktype = "";
        public string gradeimgurl = "";
        public string sItems = "";
        public service()
        {
            try
            {
                ModuleConfig mcc = new ModuleConfig();
                // sItems is loaded on every request, even when no member is requested.
                sItems = mcc.GetInfo("service").Items;
                if (XYRequest.GetQueryString("u_name") != "")
                {
                    UserReg ur = new UserReg();
                    eu = ur.Getuser(XYRequest.GetQueryString("u_name"));
                    
                    if (eu != null)
                    {
                        Onloadevents = "GetClickNum();";
                        UserInfo userinfo = new UserInfo();
                   
                        eui = userinfo.GetEUserInfo(eu.U_ID);

                        DataTable dtgrade = UserGreadFactory.GetDataTable(" where UG_ID=" + eu.UG_ID, "");

                        if (dtgrade.Rows.Count > 0)
                        {
                            // The grade image address is the S_URL base followed by At_Path, both
                            // taken from the first grade row.
                            gradeimgurl = dtgrade.Rows[0]["S_URL"].ToString() + dtgrade.Rows[0]["At_Path"].ToString();
                        }


                        // Comparing the lower-cased text with "true" turns the flag into "1" or
                        // "0".
                        if (eu.UGP_IsShop.ToString().ToLower() == "true")
                        {
                            isshop = "1";
                        }
                        else
                        {
                            isshop = "0";
                        }

                        year = Utils.GetYear(eu.U_RegDate, DateTime.Now);


                        BPageIndex = XYRequest.GetInt("pageindex", 1);
                        BPageSize = 10;
                        // Only listings with S_Pause=1 and A_IsAudited=1 are counted and shown.
                        // The same filter feeds both the row count and the page query, so the
                        // pager's total matches the rows returned.
                        string sqlwhere = " where U_ID=" + eu.U_ID + " and S_Pause=1 and A_IsAudited=1 ";//条件

                        BPageCount = Function.GetRows(" uv_Surrogateinfo ", "S_ID", sqlwhere);//分页获取总条数
                        listnonumpage(BPageIndex, "service", BPageCount, BPageSize);

                        dt = Function.GetPages(BPageSize, BPageIndex, sqlwhere, " order by S_Addtime DESC ", "uv_Surrogateinfo", " S_ID,S_Title,S_HTMLPage,S_Content,S_Addtime,S_URL,At_Path,S_Flag ", "S_ID");
                        
                    }
                }
               

              
            }
            catch (Exception err)
            {
                ErrMessage.WriteErrFile(err, "index");
            }
        }
        

        
    }
}
