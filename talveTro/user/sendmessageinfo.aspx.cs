/*
 * Builds a detail view of one message that the signed-in user sent, filling public string fields
 * from the message record. The constructor does all the work: with a U_ID cookie and a non-POST
 * request it loads the user's profile and then calls messageinfo. With no cookie it sets an error
 * message and a five-second redirect to the login page instead. messageinfo reads the M_ID query
 * value and fills the fields only if that message belongs to the cookie's user. Otherwise the
 * fields keep their empty defaults.
 */
namespace talveTro.user
{
    using BLL;
    using System;
    using System.Runtime.CompilerServices;
    using draleviaCommon;
    using draleviaFactory;

    public class sendmessageinfo : BasePage
    {
        /// <summary>
        /// Holds a read-status label, chosen in messageinfo from the message's M_HasReply value.
        /// </summary>
        public string HasReply = "";
        public string content = "";
        public string messagetime = "";
        /// <summary>
        /// Stays empty unless the signed-in user's profile has an empty UI_Name, in which case it
        /// is set to the flag "1".
        /// </summary>
        public string ui_name = "";
        public string companyname = "";
        public string linkman = "";
        public string linkphone = "";
        public string linkfax = "";
        public string mobile = "";
        public string Email = "";
        public string province = "";
        public string address = "";
        public string title = "";
        public string sex = "";
        /// <summary>
        /// Starts as a blank record and is replaced by the lookup result in messageinfo, which can
        /// also be null.
        /// </summary>
        protected EMessage em = new EMessage();

        /// <summary>
        /// The loading runs at construction, so the fields are already set before the page
        /// lifecycle starts.
        /// </summary>
        public sendmessageinfo()
        {
            
            this.pagetitle = "我发出留言的详细信息";
            this.Onloadevents = " messageinfo();";
            // An empty U_ID cookie counts as not signed in and takes the redirect branch.
            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                // Data is loaded only on non-POST requests, so a posted request leaves every field
                // empty.
                if (!XYRequest.IsPost())
                {
                    UserInfo info2 = new UserInfo();
                    EUserInfo info3 = new EUserInfo();
                    info3 = info2.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (info3.UI_Name.ToString() == "")
                    {
                        this.ui_name = "1";
                    }
                    // Passes the same numeric user id to the base class as the profile lookup
                    // above.
                    base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    this.messageinfo();
                }
            }
            else
            {
                // A non-zero page_err, together with msgbox_text and meta, puts the base page into
                // its error path.
                this.page_err = 1;
                this.msgbox_text = "<a href=\"" + base.WebURL + "login." + base.Suffix+"\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + base.WebURL  + "login." + base.Suffix+"\"> ";
            }
        }

        private  void messageinfo()
        {
            try
            {
                // A missing M_ID leaves all fields empty. A non-numeric M_ID makes Convert.ToInt64
                // throw, and the catch below handles it.
                if (XYRequest.GetQueryString("M_ID").ToString() != "")
                {
                    this.em = Message.GetDataReader(Convert.ToInt64(XYRequest.GetQueryString("M_ID").ToString()));
                    // The ownership check stops one user from viewing another user's message by
                    // changing M_ID in the query.
                    if (this.em == null || this.em.U_ID != Convert.ToInt64(Utils.GetCookie("U_ID")))
                    {
                        return;
                    }
                    if (this.em != null)
                    {
                        // Convert.ToBoolean accepts only "true" or "false" in any case. Any other
                        // stored text throws, and the catch below logs it.
                        if (Convert.ToBoolean(this.em.M_HasReply.ToString().ToLower()))
                        {
                            this.HasReply = "已查看";
                        }
                        else
                        {
                            this.HasReply = "未查看";
                        }
                        this.content = this.em.M_Content.ToString();
                        this.messagetime = this.em.M_AddTime.ToShortDateString();
                        this.companyname = this.em.M_CompanyName.ToString();
                        this.linkman = this.em.M_UserName.ToString();
                        // The phone parts are joined with "-", and each empty part is skipped. For
                        // example, "86", "10", "12345678", "" gives "86-10-12345678". If only the
                        // second part is set, the result starts with "-", such as "-10".
                        if (this.em.M_Phone.ToString() != "")
                        {
                            this.linkphone = this.em.M_Phone.ToString();
                        }
                        if (this.em.M_PQHao.ToString() != "")
                        {
                            this.linkphone = this.linkphone + "-" + this.em.M_PQHao.ToString();
                        }
                        if (this.em.M_PHMa.ToString() != "")
                        {
                            this.linkphone = this.linkphone + "-" + this.em.M_PHMa.ToString();
                        }
                        if (this.em.M_PFHao.ToString() != "")
                        {
                            this.linkphone = this.linkphone + "-" + this.em.M_PFHao.ToString();
                        }
                        // The fax number is built the same way as the phone number, from four
                        // parts joined with "-".
                        if (this.em.M_FGH.ToString() != "")
                        {
                            this.linkfax = this.em.M_FGH.ToString();
                        }
                        if (this.em.M_FQH.ToString() != "")
                        {
                            this.linkfax = this.linkfax + "-" + this.em.M_FQH.ToString();
                        }
                        if (this.em.M_FHM.ToString() != "")
                        {
                            this.linkfax = this.linkfax + "-" + this.em.M_FHM.ToString();
                        }
                        if (this.em.M_FFHM.ToString() != "")
                        {
                            this.linkfax = this.linkfax + "-" + this.em.M_FFHM.ToString();
                        }
                        if (this.em.M_Moblie.ToString() != "")
                        {
                            this.mobile = this.em.M_Moblie.ToString();
                        }
                        if (this.em.M_Email.ToString() != "")
                        {
                            this.Email = this.em.M_Email.ToString();
                        }
                        if (this.em.M_Adress.ToString() != "")
                        {
                            this.address = this.em.M_Adress.ToString();
                        }
                        if (this.em.M_Title.ToString() != "")
                        {
                            this.title = this.em.M_Title.ToString();
                        }
                        // Only the text "true", in any case, gives the first salutation. Empty or
                        // any other text gives the second.
                        if (this.em.M_Sex.ToString().ToLower() == "true")
                        {
                            this.sex = "先生";
                        }
                        else
                        {
                            this.sex = "女士";
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is logged under "user" and not rethrown, so the page still renders
                // any fields that were filled before the failure.
                ErrMessage.WriteErrFile(exception, "user");
            }
        }
    }
}
