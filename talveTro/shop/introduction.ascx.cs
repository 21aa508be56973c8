/*
 * Loads a member's public profile data for a shop introduction page, selected by the u_name query
 * string. The constructor fetches the user, the grade image URL, the extended profile, a filtered
 * synopsis and the number of years since registration, and exposes them as public fields for the
 * view. Without u_name nothing is loaded, and the fields keep their empty defaults. Any exception
 * is logged under "index".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using draleviaCommon;
using lanriLia;
using draleviaFactory;

namespace talveTro.shop
{
    public class introduction : BasePage
    {
        public EUserInfo eui = new EUserInfo();
        public EUser eu = new EUser();
        public string year = "";
        public string isshop = "";
        public string linktype = "";
        public string gradeimgurl = "";
        public string usynopsis = "";
        public introduction()
        {
            try
            {
                if (XYRequest.GetQueryString("u_name") != "")
                {
                    // The client click counter script is registered only when a member name is
                    // given.
                    Onloadevents = "GetClickNum();";
                    UserReg ur = new UserReg();
                    eu = ur.Getuser(XYRequest.GetQueryString("u_name"));//用户信息
                    DataTable dt = UserGreadFactory.GetDataTable(" where UG_ID=" + eu.UG_ID +"", "");
                    if (dt.Rows.Count > 0)
                    {
                        // Joins the server URL prefix and the attachment path from the first
                        // matching grade row. gradeimgurl stays empty when the grade has no row.
                        gradeimgurl = dt.Rows[0]["S_URL"].ToString() + dt.Rows[0]["At_Path"].ToString();
                    }
                    UserInfo UI = new UserInfo();
                    eui = UI.GetEUserInfo(eu.U_ID);             
                    // The synopsis first passes through Utils.IsLength with a limit of 500, then
                    // through keyword filtering tied to this user's id.
                    usynopsis = FiltrateKeyWord.IsLeachKeyWord(eu.U_ID, Utils.IsLength(500,eui.UI_Synopsis));
                    UI = null;
                    // year is derived from the registration date up to the current time.
                    year=Utils.GetYear(eu.U_RegDate, System.DateTime.Now);
                }
            }
            catch (Exception e)
            {
                BLL.ErrMessage.WriteErrFile(e, "index");
            }
        }
    }
}
