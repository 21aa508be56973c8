/*
 * Builds a public shop's supply listing page for the member named in the u_name query string. The
 * constructor loads that member, their profile and grade image. It works out membership years and
 * the shop flag. It then counts and fetches one page of the member's audited, active supply
 * entries, newest first, which the template renders through the public fields. If u_name is
 * missing or matches no member, every field keeps its empty default. Any exception is logged under
 * "index", and the page renders with whatever was filled before it.
 */
using System;
using System.Data;
using draleviaCommon;
using draleviaFactory;
using lanriLia;

namespace talveTro.shop
{
    /// <summary>
    /// 商铺供应列表
    /// </summary>
    public class product : BasePage
    {
        public EUserInfo eui = new EUserInfo();
        public EUser eu = new EUser();
        /// <summary>
        /// Holds the current page of supply rows and stays an empty table until the query runs.
        /// </summary>
        public DataTable dt = new DataTable();
        public string year = "";
        /// <summary>
        /// Set to "1" when the member's group is a shop and "0" otherwise; it stays empty when no
        /// member was found.
        /// </summary>
        public string isshop = "";
        public string linktype = "";
        public string gradeimgurl = "";
        public string sItems = "";

        public product()
        {
            try
            {

                if (XYRequest.GetQueryString("u_name") != "")
                {


                    BLL.ModuleConfig bll = new BLL.ModuleConfig();
                    sItems = bll.GetInfo("offer").Items;

                    UserReg reg = new UserReg();
                    UserInfo uinfo = new UserInfo();
                    eu = reg.Getuser(XYRequest.GetQueryString("u_name"));
                    if (eu != null)
                    {
                        Onloadevents = "GetClickNum();";
                        eui = uinfo.GetEUserInfo(eu.U_ID);

                        DataTable dtGrade = UserGreadFactory.GetDataTable(" where UG_ID=" + eu.UG_ID, "");
                        if (dtGrade.Rows.Count > 0)
                        {
                            // The grade image URL joins the server base URL and the attachment
                            // path; it stays empty when no grade row exists for UG_ID.
                            gradeimgurl = dtGrade.Rows[0]["S_URL"].ToString() + dtGrade.Rows[0]["At_Path"].ToString();
                        }
                        year = Utils.GetYear(eu.U_RegDate, System.DateTime.Now);

                        // Comparing the lowercased string form matches a boolean true whether it
                        // prints as "True" or "true".
                        if (eu.UGP_IsShop.ToString().ToLower() == "true")
                        {
                            isshop = "1";
                        }
                        else
                        {
                            isshop = "0";
                        }


                        BPageIndex = XYRequest.GetInt("pageindex", 1);

                        // Only this member's rows with SD_IsSupply=1, A_IsAudited=1 and SD_Flag=1
                        // appear, ten per page.
                        string strWhere = " where U_ID=" + eu.U_ID + " and SD_IsSupply=1 and A_IsAudited=1 and SD_Flag=1 ";


                        BPageSize = 10;
                        BPageCount = Function.GetRows(" uv_Supply_UserInfo_City_Province ", "SD_ID", strWhere);
                        listnonumpage(BPageIndex, "product", BPageCount, BPageSize);
                        dt = Function.GetPages(BPageSize,
                                 BPageIndex,
                                 strWhere,
                                 " order by SD_PublishDate DESC ",
                                 "uv_Supply_UserInfo_City_Province",
                                  " SD_ID,SD_Title,SD_HTMLPage,S_URL,At_Path,SD_Flag ",
                                 "SD_ID");
                    }
                }
            }
            catch (Exception ex)
            {
                BLL.ErrMessage.WriteErrFile(ex, "index");
            }
        }
    }
}
