/*
 * Declares a page class derived from BasePage; it adds no fields, methods or behavior of its own.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using draleviaFactory;
using draleviaCommon;
using BLL;

namespace talveTro
{
    public class login : BasePage
    {
        public login()
        {
        }
    }
}
