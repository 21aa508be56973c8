/*
 * For a signed-in user on a non-post request, loads profile flags and the rows from
 * module.GetDataTable(-1) into dt for the page. Without the U_ID cookie it sets only a login link
 * with a five-second refresh.
 */
using System;
using System.Web;
using System.Data;
using draleviaCommon;
using draleviaFactory;

namespace talveTro.user
{
	public class infoselect : BasePage
	{
		public string ui_name = "";
		public DataTable dt = new DataTable ();
		public infoselect()
		{
			if (Utils.GetCookie("U_ID").ToString() != "")
			{
				
				Onloadevents = "businessinfo();";
				if (!XYRequest.IsPost())
				{
					setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
					UserInfo ufactory = new UserInfo();
					EUserInfo eufactory = new EUserInfo();
					eufactory = ufactory.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
					// ui_name becomes 1 as a flag when the profile has no name.
					if (eufactory.UI_Name.ToString() == "")
					{
						ui_name = "1";
					}
					BLL.Module module = new BLL.Module();
					dt = module.GetDataTable(-1);
				}
			}
			else
			{
				page_err = 1;
				msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>"; meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
			}
		}
		
	}
}
