/*
 * Shows one job posting to a logged-in user. The constructor checks the U_ID cookie. On a first
 * (non-post) request it loads the viewer's profile, calls the base setinfovalue and, when the
 * query string carries ei_id, calls Getengage, which fills the public string fields the page
 * markup renders. Getengage reads the posting through the uv_engage_city_post view, then reads the
 * same user's profile again to build the dash-joined phone and fax strings. Without the cookie the
 * page only sets page_err and a login link with a five-second refresh.
 */
namespace talveTro.user
{
    using BLL;
    using System;
    using System.Runtime.CompilerServices;
    using draleviaCommon;
    using draleviaFactory;

    public class engageinfo : BasePage
    {
        public static int P_ID;
        protected Eengageinfo ei = new Eengageinfo();
        protected EUserInfo eu = new EUserInfo();
        protected EUser ur = new EUser();
        public string P_Name = "";
        public string C_Name = "";
        public string ui_name = "";
        public string tephone = "";
        public string endtime = "";
        public string fax = "";

        public engageinfo()
        {
           
            this.pagetitle = "详细招聘信息";
            this.Onloadevents = "inviteinfo();";
            // All work runs in the constructor, before any page event. A post-back with a cookie
            // sets nothing beyond the title and Onloadevents.
            if (Utils.GetCookie("U_ID") != "")
            {
                if (!XYRequest.IsPost())
                {
                    UserInfo info2 = new UserInfo();
                    EUserInfo info3 = new EUserInfo();
                    info3 = info2.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (info3.UI_Name.ToString() == "")
                    {
                        // ui_name is only a flag: "1" means the profile has no UI_Name, and
                        // otherwise it stays empty.
                        this.ui_name = "1";
                    }
                    base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (XYRequest.GetQueryString("ei_id") != "")
                    {
                        // ei_id must be numeric, because Convert.ToInt32 runs here, outside
                        // Getengage's try block.
                        this.Getengage(Convert.ToInt32(XYRequest.GetQueryString("ei_id")));
                    }
                }
            }
            else
            {
                this.page_err = 1;
                this.msgbox_text = "<a href=\"" + base.WebURL + "login." + base.Suffix+"\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + base.WebURL  + "login." + base.Suffix+"\"> ";
            }
        }

        public  void Getengage(int EI_ID)
        {
            try
            {
                Engageinfo info2 = new Engageinfo();
                this.ei = info2.GetDataReaderInfo((long) EI_ID, "uv_engage_city_post");
                this.C_Name = this.ei.C_Name.ToString();
                this.P_Name = this.ei.P_Name.ToString();
                this.endtime = this.ei.EI_EndDate.ToShortDateString();
                UserInfo info3 = new UserInfo();
                // The contact strings come from the logged-in user's own profile, not from the
                // posting record.
                this.eu = info3.GetEUserInfo((long) int.Parse(Utils.GetCookie("U_ID")));
                // Each non-empty part is appended after a dash in a fixed order, so parts "86",
                // "010" and "1234" give "86-010-1234". The fax string below is built the same way
                // from its four parts.
                if (this.eu.UI_LinkTelephone.ToString() != "")
                {
                    this.tephone = this.eu.UI_LinkTelephone.ToString();
                }
                if (this.eu.UI_LinkQuHao.ToString() != "")
                {
                    this.tephone = this.tephone + "-" + this.eu.UI_LinkQuHao.ToString();
                }
                if (this.eu.UI_LinkCard.ToString() != "")
                {
                    this.tephone = this.tephone + "-" + this.eu.UI_LinkCard.ToString();
                }
                if (this.eu.UI_LinkFenJiHao.ToString() != "")
                {
                    this.tephone = this.tephone + "-" + this.eu.UI_LinkFenJiHao.ToString();
                }
                if (this.eu.UI_FaxGuoBao.ToString() != "")
                {
                    this.fax = this.eu.UI_FaxGuoBao.ToString();
                }
                if (this.eu.UI_Fax.ToString() != "")
                {
                    this.fax = this.fax + "-" + this.eu.UI_Fax.ToString();
                }
                if (this.eu.UI_FHaoMa.ToString() != "")
                {
                    this.fax = this.fax + "-" + this.eu.UI_FHaoMa.ToString();
                }
                if (this.eu.UI_FJiHao.ToString() != "")
                {
                    this.fax = this.fax + "-" + this.eu.UI_FJiHao.ToString();
                }
                UserReg reg = new UserReg();
                this.ur = reg.Getuser((long) int.Parse(Utils.GetCookie("U_ID")));
            }
            catch (Exception exception)
            {
                // A failure is only logged under "user". Fields filled before the failure keep
                // their values, and the rest stay empty.
                ErrMessage.WriteErrFile(exception, "user");
            }
        }
    }
}
