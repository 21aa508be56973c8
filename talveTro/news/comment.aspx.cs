/*
 * Shows one news item's comments. ns_id picks the news item, whose name, summary and keywords fill
 * the SEO fields. Ten visible comments per page are then read from uv_NewsDiscussInfo newest
 * first, and a pager is built from the current URL. A logged-in visitor's id and name are exposed
 * for the page, and a missing ns_id sets page_err to 1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using draleviaFactory;
using Model;
using draleviaCommon;

namespace talveTro.news
{
    public class comment : BasePage
    {
        public DataTable nsdislist = new DataTable();
        public string nsname = "";
        public string Geturl = "";
        public string NDUserID = "";
        public string NDUserName = "";
        public string NewsID = "";
        public string strMsg="";
        public comment()
        {
            if (!ispost)
            {
                try
                {
                    if (XYRequest.GetQueryString("ns_id") != "")
                    {
                        NewsID = XYRequest.GetQueryString("ns_id");
                        News mNews = EFNewsFactory.GetNews(Convert.ToInt64(NewsID));
                        nsname = mNews.NS_NewsName;
                        SEO_title = mNews.NS_NewsName;
                        SEO_description = mNews.NS_NewsLess;
                        SEO_keywords = mNews.NS_KeyWord;
                        SEO_robots = true;

                       
                        // Only when the U_ID cookie is set is the user's name looked up; a
                        // non-numeric cookie throws and is logged.
                        if (Utils.GetCookie("U_ID").ToString() != "")
                        {
                            NDUserID = Utils.GetCookie("U_ID");
                            UserReg userreg = new UserReg();
                            EUser user = userreg.GetEUser(Convert.ToInt64(NDUserID));
                            NDUserName = user.U_Name;
                        }
                        

                        BPageIndex = XYRequest.GetInt("pageindex", 1);
                        BPageSize =10;
                        // NewsID passes through Convert.ToInt64 before it enters the where clause,
                        // so only digits reach the query text. A non-numeric ns_id has already
                        // thrown at GetNews.
                        String strWhere = " where ND_IsShow=1 and NS_ID = " + Convert.ToInt64(NewsID);
                        nsdislist = Function.GetPages(BPageSize, BPageIndex, strWhere, " order by ND_ID desc", "uv_NewsDiscussInfo", " ND_ID, U_Name, U_ID, ND_Content, ND_AddTime,U_HtmlPage ", "ND_ID");
                        Count = Function.GetRows("uv_NewsDiscussInfo", "ND_ID", strWhere);

                        domainhost = HttpContext.Current.Request.ServerVariables["HTTP_HOST"].Substring(HttpContext.Current.Request.ServerVariables["HTTP_HOST"].IndexOf("."));
                        BPageURL = HttpContext.Current.Request.RawUrl; 
                        if(BPageURL.IndexOf("pageindex")>0)
                        {
                            // Cuts from the character before "pageindex" to the end of the URL.
                            // For example, "/news/comment.aspx?ns_id=5&pageindex=3" becomes
                            // "/news/comment.aspx?ns_id=5". Any parameter after pageindex is
                            // dropped too, and a match at index 0 is not cut.
                            BPageURL = BPageURL.Remove(BPageURL.IndexOf("pageindex") - 1, BPageURL.Substring(BPageURL.IndexOf("pageindex")).Length + 1);
                        }
                        listpage(BPageIndex, BPageURL);
                        
                    }
                    else
                    {
                        page_err = 1;
                    }
                }
                catch (Exception ex)
                {
                    ErrMessage.WriteErrFile(ex, "index");
                }
            }
        }
    }
}
