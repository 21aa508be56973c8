/*
 * Writes a single integer code for a user-name or email availability check, all from the
 * constructor; UserName takes priority over email, and 0 is written when neither query value is
 * present.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using draleviaCommon;
using draleviaFactory;
using System.Data;

namespace talveTro
{
    public class getUserName : BasePage
    {

        public getUserName()
        {
            iscopyright = true;

            string username = "";

            int tag = 0;
            if (XYRequest.GetQueryString("UserName") != "")
            {

                username = XYRequest.GetQueryString("UserName");
                UserReg ar = new UserReg();
                tag = ar.isExistTheUserName(username);
                //获取数值集合
                DataTable ds = WebInfoFactory.GetWebInfo();
                // Assumes the settings table has at least one row; an empty forbidden list skips
                // the check.
                if (ds.Rows[0]["WI_ForbidName"].ToString() != "")
                {
                    string strforbid = ds.Rows[0]["WI_ForbidName"].ToString();
                    string[] strCou;
                    strCou = strforbid.Split(',');
                    for (int j = 0; j < strCou.Length; j++)
                    {
                        // Runs after the existence check so a match overrides it; matching is
                        // exact and untrimmed, e.g. list "admin, root" forbids "admin" but not
                        // "root".
                        if (XYRequest.GetQueryString("UserName") == strCou[j])
                        {
                            tag = 3;
                        }
                    }

                }
            }
            else if (XYRequest.GetQueryString("email") != "")
            {
                username = XYRequest.GetQueryString("email");
                UserReg ar = new UserReg();
                tag = ar.isExistTheEmail(username);
            }
            HttpContext.Current.Response.Write(tag);
        }
    }
}
