/*
 * Lists the news of one category given by the nt_id query value. On a non-POST request it sets all
 * three SEO fields to the category title and picks the page number. It then builds a where-clause
 * on nt_id and a pager base URL, and hands them to the base page's listpage. Without nt_id nothing
 * is set, and errors are logged.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using BLL;
using draleviaFactory;
using talveTro;
using Model;
using draleviaCommon;
namespace talveTro.news
{
    public class channel : BasePage
    {
        public string ntname = "";
        public channel()
        {
            if (!this.ispost)
            {
                try
                {
                    if (XYRequest.GetQueryString("nt_id") != "")
                    {
                        ntname = NewsTitlesFactory.GetNewsTtiles(Convert.ToInt32(XYRequest.GetQueryString("nt_id")));
                        this.SEO_title = ntname;
                        this.SEO_description = ntname;
                        this.SEO_keywords = ntname;

                        // A missing pageindex means page 1; a non-numeric one throws and is
                        // logged.
                        if (XYRequest.GetQueryString("pageindex").ToString() != "")
                        {
                            this.BPageIndex = Convert.ToInt32(XYRequest.GetQueryString("pageindex").ToString());
                        }
                        else
                        {
                            this.BPageIndex = 1;
                        }
                        // nt_id is parsed as an integer before it is put into the clause, so a
                        // non-numeric value throws here.
                        this.strPageSeachWhere = " where nt_id=" + Convert.ToInt32(XYRequest.GetQueryString("nt_id"));
                        // With bogusstatic the pager base is a static-style path: nt_id 5 gives
                        // WebURL + "news/channel-5".
                        if (this.bogusstatic)
                        {
                            this.BPageURL = this.WebURL + "news/channel-" + XYRequest.GetQueryString("nt_id");
                            this.listpage(this.BPageIndex, this.BPageURL);
                        }
                        else
                        {
                            this.BPageURL = HttpContext.Current.Request.RawUrl;
                            // Otherwise the raw URL is reused with everything from the character
                            // before "pageindex" (its ? or &) to the end cut off. For example,
                            // "/news/channel.aspx?nt_id=5&pageindex=3" becomes
                            // "/news/channel.aspx?nt_id=5". The > 0 test leaves alone a URL that
                            // starts with "pageindex".
                            if (this.BPageURL.IndexOf("pageindex") > 0) this.BPageURL = this.BPageURL.Remove(this.BPageURL.IndexOf("pageindex") - 1, this.BPageURL.Substring(this.BPageURL.IndexOf("pageindex")).Length + 1);
                            this.listpage(this.BPageIndex, this.BPageURL);
                        }
                    }
                }
                catch (Exception error)
                {
                    ErrMessage.WriteErrFile(error, "index");
                }
            }
        }
    }
}
