/*
 * Fills the machining landing page's SEO title, description, keywords, robots flag and navigation
 * tags from the SEO record with id 2. It also sets the client onload call to
 * GetSearchKey('machining'), and nothing is looked up on a postback.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using draleviaCommon;
using draleviaFactory;
using Model;


namespace talveTro.machining
{
    public class index : BasePage
    {
        public index()
        {
            Onloadevents = "GetSearchKey('machining');";
            if (!ispost)
            {
                try
                {
                    // If no record comes back, the SEO fields keep the values BasePage already
                    // holds.
                    EIndexSEO em = SEOFactory.GetInfo(2);
                    if (em != null)
                    {
                        SEO_title = em.IS_Title;
                        SEO_description = em.IS_DSP;
                        SEO_keywords = em.IS_KW;
                        if (em.IS_Robots)
                            SEO_robots = true;
                        else
                            SEO_robots = false;
                        SEO_tags = em.IS_Nav;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are rethrown to the page, not written to the error file.
                    throw ex;
                }
            }
        }
    }
}
