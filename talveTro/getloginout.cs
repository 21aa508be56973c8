/*
 * Clears the login cookies as soon as the page is constructed, then writes a fixed marker string
 * back to the ajax caller. No page state is kept; the work is done entirely in the constructor.
 */
using System.Web;

namespace talveTro
{
	/// <summary>
    /// ajax退出登录
	/// </summary>
	public class getloginout : draleviaFactory.BasePage
	{
		public getloginout()
		{
            iscopyright = true;
           // Both branches clear the same four cookies; only this branch also clears the forum
           // user cookies.
           if(draleviaCommon.Utils.GetCookie("U_Name").ToString()!=null)
           {
               draleviaCommon.Utils.clearcookie("U_Name");
               draleviaCommon.Utils.clearcookie("U_ID");
               draleviaCommon.Utils.clearcookie("sex");
               draleviaCommon.Utils.clearcookie("CompanyName");
               //清除论坛cookies
               lanriLia.BBS.userinfo.ClearUserCookie();
           }
           else
           {
                   draleviaCommon.Utils.clearcookie("U_Name");
                   draleviaCommon.Utils.clearcookie("U_ID");
                   draleviaCommon.Utils.clearcookie("sex");
                   draleviaCommon.Utils.clearcookie("CompanyName");
           }
            // Runs after either branch, so the marker is written only once the cookies have been
            // cleared.
            HttpContext.Current.Response.Write("loginout");
		}
	}
}
