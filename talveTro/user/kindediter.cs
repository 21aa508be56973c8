/*
 * Declares a page that adds nothing to BasePage; its constructor is empty.
 */
using draleviaFactory;
using draleviaCommon;
using lanriLia;
using System.Web;

namespace talveTro.user
{
    /// <summary>
    ///kindediter 
    /// </summary>
    public class kindediter : BasePage
    {
        public kindediter()
        {
        }
    }
}
