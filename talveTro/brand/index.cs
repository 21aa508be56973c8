/*
 * On a first, non-postback request, copies the title, description, keywords, robots flag and tag
 * fields of the SEO record from GetInfo(-4) into the page's SEO properties, and sets the onload
 * script to GetSearchKey('brand').
 */
using System;
using System.Data.SqlClient;
using System.Web;
using draleviaCommon;
using draleviaFactory;
namespace talveTro.brand
{
    public class index : BasePage
    {
        public index()
        {
            Onloadevents = "GetSearchKey('brand');";
            if (!ispost)
            {
                try
                {
                    // 获取品牌站列表信息模版SEO设置信息
                    EIndexSEO entity = SEOFactory.GetInfo(-4);
                    // When GetInfo returns null, the SEO properties keep their existing values;
                    // errors are rethrown, not logged.
                    if (entity != null)
                    {
                        SEO_title = entity.IS_Title;
                        SEO_description = entity.IS_DSP;
                        SEO_keywords = entity.IS_KW;
                        if (entity.IS_Robots == true) SEO_robots = true; else SEO_robots = false;
                        SEO_tags = entity.IS_Nav;
                    }
                }
                catch (System.Exception err)
                {
                    throw err;
                }
               
            }
        }
    }
}
