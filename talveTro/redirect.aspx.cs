/*
 * Sets ErrInfo from the msg query value: "0" gives a suspended notice, "-1" a deleted notice, and
 * any other value leaves it empty.
 */
using draleviaFactory;
using draleviaCommon;

namespace talveTro
{
    /// <summary>
    /// 关闭站点显示
    /// </summary>
    public class Redirect : BasePage
    {
        public string ErrInfo = "";
        public Redirect()
        {
            if (XYRequest.GetQueryString("msg").ToString() == "0")
            {
                ErrInfo = "该信息已被暂停!";
            }
            if (XYRequest.GetQueryString("msg").ToString() == "-1")
            {
                ErrInfo = "该信息已被删除!";
            }
        }
    }
}
