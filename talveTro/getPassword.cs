/*
 * Page type adding nothing to BasePage; its constructor is empty.
 */
namespace talveTro
{
    using draleviaFactory;

    public class getPassword : BasePage
    {
        public getPassword()
        {
        }
    }
}
