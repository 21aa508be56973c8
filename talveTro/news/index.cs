/*
 * News home page. On a GET it copies the title, description, keywords, robots flag and navigation
 * tags from the index SEO record requested with -2 into the BasePage SEO fields. A missing record
 * leaves the defaults in place, and any exception is only logged.
 */
using System;
using draleviaFactory;
using draleviaCommon;
using lanriLia;
namespace talveTro.news
{
    /// <summary>
    /// 新闻 首页
    /// </summary>
    public partial class index : BasePage
    {
        #region --构造函数--
        public index()
        { 
             Onloadevents = "GetSearchKey('news');";
             //SEO 信息
             if (!ispost)
             {
                 try
                 {
                     EIndexSEO si = SEOFactory.GetInfo(-2);
                     if (si != null)
                     {
                         this.SEO_title = si.IS_Title;
                         this.SEO_description = si.IS_DSP;
                         this.SEO_keywords = si.IS_KW;
                         // SEO_robots simply mirrors IS_Robots.
                         if (si.IS_Robots)
                             this.SEO_robots = true;
                         else
                             this.SEO_robots = false;
                         this.SEO_tags = si.IS_Nav;
                     }
                 }
                 catch (Exception e)
                 {
                     BLL.ErrMessage.WriteErrFile(e, "index");
                 }
             }
        }
        #endregion
    }
}
