/*
 * Page class for missing pages, with no behaviour beyond its base page.
 */
namespace talveTro
{
    /// <summary>
    /// 页面不存在执行的操作
    /// </summary>
    public class page404 : draleviaFactory.BasePage
    {
        public page404()
		{
		}
    }
}
