/*
 * Prepares the job list page in its constructor on a first request. It loads the SEO list text for
 * id 6 and reads the query string. Each filter becomes both a SQL condition on uv_engage_city_post
 * and a pair in the paging query string. It then counts the matching rows and builds the page URL
 * without pageindex, logging any error instead of throwing it.
 */
using System;
using System.Web;
using draleviaFactory;
using draleviaCommon;

namespace talveTro.job
{
    public class list : BasePage
    {
        /// <summary>
        /// Read by the page markup: the raw keyword, the module name used in links, and the display
        /// style.
        /// </summary>
        public string searchkey = "";
        public string linkmodule = "";
        public string showstyle= "";
        public list()
        {
            
                try
                {
                    if (!ispost)
                    {

                        //SEO信息
                        BLL.SEOInfo bll = new BLL.SEOInfo();
                        // model stays in scope so that the p_id filter below can append the post
                        // name when the matching flags are set.
                        Model.SEOInfoInfo model = bll.GetSEOInfoInfo(6);
                        if (model != null)
                        {
                            SEO_title = model.SO_ListTitle;
                            SEO_description = model.SO_ListDSP;
                            SEO_keywords = model.SO_ListKW;
                            SEO_robots = true;
                        }
                        // This value is replaced a few lines down, once showstyle has been read.
                        Onloadevents = "initjobshowstyle(flag)";
                        // Every condition appended below starts with " and ", so this base clause
                        // must stay first.
                        string strWhere = " where A_IsAudited = 1 and EI_Puach = 1 ";

                        searchkey = XYRequest.GetQueryString("keyword");

                        // An empty pageindex means page 1; a value that is not a number throws,
                        // and the catch logs it.
                        if (XYRequest.GetQueryString("pageindex").ToString() != "")
                        {
                            BPageIndex = Convert .ToInt32 (XYRequest.GetQueryString("pageindex").ToString());
                        }
                        else
                        {
                            BPageIndex = 1;
                        }
                        showstyle = XYRequest.GetQueryString("showstyle");
                        // Encoding showstyle as a JavaScript string keeps it inside the quotes of
                        // the onload call.
                        Onloadevents = "initjobshowstyle('" + HttpUtility.JavaScriptStringEncode(showstyle) + "')";
                        linkmodule = "job";
                        if (XYRequest.GetQueryString("p_id") != "")
                        {
                            // Convert.ToInt32 turns the value into a number before it enters the
                            // SQL; text that is not a number throws into the catch.
                            strWhere = strWhere + " and P_ID=" + Convert.ToInt32(XYRequest.GetQueryString("p_id"));
                            // Post.GetInfo never returns null, so when no post matches, epo.P_Name
                            // stays unset and the SEO text gains nothing visible.
                            ENPost epo = Post.GetInfo(Convert.ToInt32(XYRequest.GetQueryString("p_id")));
                            if (model != null)
                            {
                                if (model.SO_ListTitleIsMaching) SEO_title += "_" + epo.P_Name;
                                if (model.SO_ListDSPIsMaching) SEO_description += epo.P_Name;
                                if (model.SO_ListKWIsMaching) SEO_keywords += epo.P_Name;
                            }
                            // strSearchWhere collects the filters for paging links: once it holds
                            // a pair with '=', each later pair starts with '&', so p_id=3 is
                            // followed by &provinceid=2.
                            if (strSearchWhere.IndexOf('=') > 0) strSearchWhere = strSearchWhere + "&p_id=" + XYRequest.GetQueryString("p_id"); else strSearchWhere = strSearchWhere + "p_id=" + XYRequest.GetQueryString("p_id");
                        }

                        if (XYRequest.GetQueryString("provinceid") != "")
                        {
                            // The province and city filters use the same number conversion and
                            // strSearchWhere joining as p_id.
                            strWhere = strWhere + " and province_id=" + Convert.ToInt32(XYRequest.GetQueryString("provinceid"));
                            if (strSearchWhere.IndexOf('=') > 0) strSearchWhere = strSearchWhere + "&provinceid=" + XYRequest.GetQueryString("provinceid"); else strSearchWhere = strSearchWhere + "provinceid=" + XYRequest.GetQueryString("provinceid");
                        }

                        if (XYRequest.GetQueryString("cid") != "")
                        {
                            strWhere = strWhere + " and C_ID=" + Convert.ToInt32(XYRequest.GetQueryString("cid"));
                            if (strSearchWhere.IndexOf('=') > 0) strSearchWhere = strSearchWhere + "&cid=" + XYRequest.GetQueryString("cid"); else strSearchWhere = strSearchWhere + "cid=" + XYRequest.GetQueryString("cid");
                        }

                        if (XYRequest.GetQueryString("date") != "")
                        {
                            string datefrom = "", dateto = "";

                            switch (XYRequest.GetQueryString("date"))
                            {
                                // Option 1 spans today to tomorrow; the others span N days back to
                                // today. Any other value leaves both dates empty.
                                case "1": datefrom = DateTime.Now.ToShortDateString(); dateto = DateTime.Now.AddDays(1).ToShortDateString(); break;
                                case "3": datefrom = DateTime.Now.AddDays(-3).ToShortDateString(); dateto = DateTime.Now.ToShortDateString(); break;
                                case "7": datefrom = DateTime.Now.AddDays(-7).ToShortDateString(); dateto = DateTime.Now.ToShortDateString(); break;
                                case "15": datefrom = DateTime.Now.AddDays(-15).ToShortDateString(); dateto = DateTime.Now.ToShortDateString(); break;
                                case "30": datefrom = DateTime.Now.AddDays(-30).ToShortDateString(); dateto = DateTime.Now.ToShortDateString(); break;
                            }
                            // The dates are placed in the SQL as ToShortDateString text.
                            strWhere = strWhere + " and EI_AddDate between '" + datefrom + "' and '" + dateto + "' ";

                            if (strSearchWhere.IndexOf('=') > 0) strSearchWhere = strSearchWhere + "&date=" + XYRequest.GetQueryString("date"); else strSearchWhere = strSearchWhere + "date=" + XYRequest.GetQueryString("date");
                        }

                        if (XYRequest.GetQueryString("keyword") != "")
                        {
                            // Single quotes are doubled so the keyword stays inside the like
                            // string; searchkey above keeps the raw text.
                            strWhere = strWhere + " and EI_Job like '%" + XYRequest.GetQueryString("keyword").Replace("'", "''") + "%'";
                            if (strSearchWhere.IndexOf('=') > 0) strSearchWhere = strSearchWhere + "&keyword=" + XYRequest.GetQueryString("keyword"); else strSearchWhere = strSearchWhere + "keyword=" + XYRequest.GetQueryString("keyword");
                        }
                        if (XYRequest.GetQueryString("ckeyword") != "")
                        {
                            // Matches the company name, UI_Name, with the same quote doubling as
                            // the job keyword.
                            strWhere = strWhere + " and UI_Name like '%" + XYRequest.GetQueryString("ckeyword").Replace("'", "''") + "%' ";
                            if (strSearchWhere.IndexOf('=') > 0) strSearchWhere = strSearchWhere + "&ckeyword=" + XYRequest.GetQueryString("ckeyword"); else strSearchWhere = strSearchWhere + "ckeyword=" + XYRequest.GetQueryString("ckeyword");
                        }

                        // The finished where text is stored on the page before counting.
                        strPageSeachWhere = strWhere;

                        // Count is the number of EI_ID rows in uv_engage_city_post that pass
                        // strWhere.
                        Count = Function.GetRows("uv_engage_city_post", "EI_ID", strWhere);

                        BPageURL = System.Web.HttpContext.Current.Request.RawUrl;
                        // Removes pageindex, everything after it and the one character before it,
                        // so /job/list.aspx?p_id=3&pageindex=2 becomes /job/list.aspx?p_id=3. Any
                        // parameters that follow pageindex are dropped as well.
                        if (BPageURL.IndexOf("pageindex") > 0) BPageURL = BPageURL.Remove(BPageURL.IndexOf("pageindex") - 1, BPageURL.Substring(BPageURL.IndexOf("pageindex")).Length + 1);
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged under the tag "index", the same tag the home page uses.
                    BLL.ErrMessage.WriteErrFile(ex, "index");
                }
            
        }
    }
}
