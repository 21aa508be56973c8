/*
 * Sets up the job index page when the page object is built. It registers a client onload script.
 * On a first request only, it copies the SEO record fetched with key -1 into the page's title,
 * description, keyword, robots and navigation fields. Any failure in that lookup is rethrown to
 * the caller instead of being logged.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draleviaCommon;
using draleviaFactory;

/// <summary>
/// index 的摘要说明
/// </summary>
namespace talveTro.job
{
    public class index : BasePage
    {
        public index()
        {
            // GetSearchKey('job') is assigned before the post check, so it runs on page load for
            // posts as well as first requests.
            Onloadevents = "GetSearchKey('job');";
            if (!this.ispost)
            {

                try
                {
                    EIndexSEO des = SEOFactory.GetInfo(-1);
                    if (des != null)
                    {
                        this.SEO_title = des.IS_Title;
                        this.SEO_description = des.IS_DSP;
                        this.SEO_keywords = des.IS_KW;
                        if (des.IS_Robots == true)
                            this.SEO_robots = true;
                        else
                            this.SEO_robots = false;
                        this.SEO_tags = des.IS_Nav;
                    }
                }
                catch (Exception err)
                {
                    throw err;
                }

            }
        }
    }
}
