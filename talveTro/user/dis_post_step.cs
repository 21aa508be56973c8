/*
 * Prepares a posting step page for a signed-in user. On a first request it loads the user's info.
 * When a mid query value is present, it also loads the module configuration with that number and
 * copies its Items text into sItems. A post only reloads the user's info. Without a U_ID cookie,
 * the page shows a login link and refreshes to login after five seconds.
 */
using System;

using System.Data.SqlClient;
using draleviaFactory;
using draleviaCommon;

using BLL;

namespace talveTro.user
{
    /// <summary>
    /// dis_post_step 的摘要说明
    /// </summary>
    public class dis_post_step : BasePage
    {
        public string ui_name = "";
        public string mid = "";
        public string sItems = "";
        public Model.ModuleConfigInfo mci = null;
        public dis_post_step()
        {
            Onloadevents = "buiness();";//onload事件
            if (Utils.GetCookie("U_ID") != "")
            {
                if (!XYRequest.IsPost())
                {
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    mid = XYRequest.GetQueryString("mid");
                    if (XYRequest.GetQueryString("mid") != "")
                    {
                        BLL.ModuleConfig mc = new ModuleConfig();
                        // A non-numeric mid makes Convert.ToInt32 throw. With no handler here, the
                        // exception propagates out of the constructor.
                        mci = mc.GetInfo(Convert.ToInt32(XYRequest.GetQueryString("mid")));
                        sItems = mci.Items;
                    }
                }
                else
                {

                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));

                }
            }
            else
            {
                page_err = 1;
                this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒种后自动跳转如果没有跳转请点击这里</a>";

                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\">";
            }
        }
    }
}
