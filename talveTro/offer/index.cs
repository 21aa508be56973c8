/*
 * Sets up the offer index page when it is built: it assigns the client load script and, on a
 * non-post request, copies the SEO record with id 1 into the page's title, description, keywords,
 * robots flag and tags.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using BLL;
using draleviaFactory;
using draleviaCommon;
namespace talveTro.offer
{
    /// <summary>
    /// 供应简介
    /// </summary>
    public class index : BasePage
    {

        public index()
        {
            Onloadevents = "GetSearchKey('offer');";
            if (!ispost)
            {
                try
                {
                    EIndexSEO eseo = SEOFactory.GetInfo(1);
                    if (eseo != null)
                    {
                        SEO_title = eseo.IS_Title;
                        SEO_description = eseo.IS_DSP;
                        SEO_keywords = eseo.IS_KW;
                        // The robots flag mirrors IS_Robots exactly; a null record leaves every
                        // SEO field untouched.
                        if (eseo.IS_Robots) SEO_robots = true;
                        else SEO_robots = false;
                        SEO_tags = eseo.IS_Nav;
                    }
                }
                catch (System.Exception ex)
                {
                    throw ex;
                }
            }
        }
    }
}
