/*
 * Adds nothing to BasePage; its constructor is empty.
 */
using System.Web;
using draleviaFactory;
namespace talveTro
{
    public class error : BasePage
    {
        public error()
        {
        }
    }
}
