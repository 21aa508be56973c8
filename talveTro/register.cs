/*
 * Declares the registration page class, which adds nothing to BasePage.
 */
using System.Web;
using System.Web.UI;
using draleviaFactory ;


namespace talveTro
{
    public class register:BasePage
    {
       
    }
}
