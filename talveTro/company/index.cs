/*
 * Sets the page's onload call to search with the key 'company'. On a non-POST request it copies
 * the SEO record stored under id -3 into the base page's title, description, keywords, robots flag
 * and tags. If that record is missing, or the lookup throws and is logged, the page keeps its
 * defaults.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draleviaFactory;
using draleviaCommon;
using Model;
using BLL;
namespace talveTro.company
{
    public class index : BasePage
    {
        public index()
        {
            Onloadevents = "GetSearchKey('company');";
            if (!ispost)
            {
                try
                {
                    EIndexSEO eis = SEOFactory.GetInfo(-3);
                    if (eis != null)
                    {
                        SEO_title = eis.IS_Title;
                        SEO_description = eis.IS_DSP;
                        SEO_keywords = eis.IS_KW;
                        // SEO_robots simply mirrors IS_Robots.
                        if (eis.IS_Robots) SEO_robots = true; else SEO_robots = false;
                        SEO_tags = eis.IS_Nav;
                    }

                }
                catch (Exception e)
                {
                    ErrMessage.WriteErrFile(e, "index");
                }
            }
        }
    }
}
