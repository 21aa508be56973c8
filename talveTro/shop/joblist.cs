/*
 * Builds a member's job listing page on a first request, keyed by the u_name query value. It loads
 * the member's account, shop flag, grade badge, profile, and SEO text from a stored template. It
 * then pages the member's audited, published job posts in groups of ten, newest first. Errors,
 * such as a non-numeric pageindex, are logged, and the fields keep their initial empty values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Model;
using draleviaFactory;

using BLL;
using draleviaCommon;


namespace talveTro.shop
{
    /// <summary>
    /// joblist 的摘要说明
    /// </summary>
    public class joblist : draleviaFactory.BasePage
    {
        public System.Data.DataTable dtjob = new System.Data.DataTable();
        public draleviaFactory.EUserInfo eui = new draleviaFactory.EUserInfo();
        public draleviaFactory.EUser eu = new draleviaFactory.EUser();
        public string year = "";
        public string isshop = "";
        public string linktype = "";
        public string gradeimgurl = "";
        public joblist()
        {
            try
            {
                if (!ispost)
                {
                    if (draleviaCommon.XYRequest.GetQueryString("u_name") != "")
                    {
                        draleviaFactory.UserReg ureg = new draleviaFactory.UserReg();
                        eu = ureg.Getuser(draleviaCommon.XYRequest.GetQueryString("u_name"));
                        // Nothing below runs for an unknown name, so the page gets no click
                        // script, no pager and an empty dtjob.
                        if (eu != null)
                        {
                            Onloadevents = "GetClickNum();";
                            // Compares the flag's text in lower case, so a bool that prints as
                            // "True" gives "1".
                            if (eu.UGP_IsShop.ToString().ToLower() == "true")
                            {
                                isshop = "1";
                            }
                            else
                            {
                                isshop = "0";
                            }
                            System.Data.DataTable dtgrade = UserGreadFactory.GetDataTable(" where UG_ID=" + eu.UG_ID, "");
                            if (dtgrade.Rows.Count > 0)
                            {
                                // The badge URL joins the first matching grade row's server URL
                                // and file path.
                                gradeimgurl = dtgrade.Rows[0]["S_URL"].ToString() + dtgrade.Rows[0]["At_Path"].ToString();
                            }
                            draleviaFactory.UserInfo uinfo = new draleviaFactory.UserInfo();
                            eui = uinfo.GetEUserInfo(eu.U_ID);
                            // A missing pageindex means page 1. A non-numeric one makes
                            // Convert.ToInt32 throw, which skips the rest of this block.
                            if (draleviaCommon.XYRequest.GetQueryString("pageindex").ToString() != "")
                            {
                                this.BPageIndex = Convert.ToInt32(draleviaCommon.XYRequest.GetQueryString("pageindex"));
                            }
                            else
                            {
                                this.BPageIndex = 1;
                            }
                            SEOInfo seobll = new SEOInfo();
                            Model.SEOInfoInfo seoinfo = seobll.GetSEOInfoInfo(-3);
                            SEO_robots = true;
                            // The SEO fields are set only when the template record exists;
                            // otherwise they keep their inherited values.
                            if (seoinfo != null)
                            {
                                SEO_title = eui.UI_Name;
                                SEO_title = SEO_title + "_" + seoinfo.SO_InfoTitle.Replace("{keyword}", eui.UI_Name); ;
                                SEO_description = seoinfo.SO_InfoDSP.Replace("{keyword}", eui.UI_Name); ;
                                SEO_keywords = seoinfo.SO_InfoKW.Replace("{keyword}", eui.UI_Name); ;
                            }
                            this.BPageSize = 10;
                            // BPageCount receives the GetRows result for the same view and filter
                            // that the page query uses; the two filters must stay identical, or
                            // the pager will not match the rows shown.
                            this.BPageCount = Function.GetRows(" uv_engage_city_post ", "EI_ID", " where  A_IsAudited=1 and EI_Puach=1 and U_ID=" + eu.U_ID);
                            // Uses the index, the count and the size of 10 set just above, so it
                            // must follow them.
                            listnonumpage(BPageIndex, "joblist", BPageCount, this.BPageSize);
                            // Fetches the requested page ordered by EI_AddDate descending, keyed
                            // on EI_ID.
                            dtjob = draleviaCommon.Function.GetPages(this.BPageSize, this.BPageIndex, " where  A_IsAudited=1 and EI_Puach=1 and U_ID=" + eu.U_ID, " order by EI_AddDate desc ", " uv_engage_city_post ", " * ", " EI_ID ");
                            // Computed last, so an exception in any earlier step leaves year
                            // empty.
                            year = draleviaCommon.Utils.GetYear(eu.U_RegDate, DateTime.Now);
                        }
                    }
                }
            }
            catch (Exception Exp)
            {
                ErrMessage.WriteErrFile(Exp, "index");
            }
        }
    }
}
