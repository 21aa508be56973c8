/*
 * Handles the remittance confirmation form for a signed-in user. On a first request it fills the
 * public fields with the account email and the individual's name and phone parts. On a post it
 * reads the submitted remittance details, saves them under the cookie's user id, and reports the
 * result with a five-second redirect to the personal index. Without a U_ID cookie it shows a login
 * link and refreshes to the login page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using draleviaCommon;
using draleviaFactory;
using BLL;
using Model;

/// <summary>
/// remit 的摘要说明
/// </summary>
namespace talveTro.person
{
    public class remit : BasePage
    {
        /// <summary>
        /// Registration rows for the user. It is assigned only on a non-post request, so it stays
        /// null on posts.
        /// </summary>
        public DataTable dt;
        protected UserInfo ui = new UserInfo();
        protected EUserInfo eu = new EUserInfo();
        public string mail = "";
        public string linkman = "";
        public string LinkTelephone = "";
        public string LinkQuHao = "";
        public string LinkCard = "";
        public string ui_name = "";
        public string LinkFenJiHao="";
        public remit()
        {
            this.pagetitle = "汇款确认信息";
            Onloadevents = "";//onload事件
            if (Utils.GetCookie("U_ID") != "")
            {
                setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                if (!XYRequest.IsPost())
                {
                    UserReg bll = new UserReg();
                    dt = bll.getdatatable(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // Email and name are copied only when exactly one registration row matches.
                    if (dt.Rows.Count == 1)
                    {
                        username = dt.Rows[0]["U_Name"].ToString();
                        mail = dt.Rows[0]["U_Email"].ToString();
                    }
                    Model.Individual isind = new Model.Individual();
                    BLL.Individual indivdualfactory = new BLL.Individual();
                    Int64 iduid = Convert.ToInt64(Utils.GetCookie("U_ID"));
                    isind = indivdualfactory.GetIndividual(iduid);
                    if (isind != null)
                    {
                        linkman = isind.UI_Name;
                        // The names cross over here: LinkTelephone receives UI_Guohao, while
                        // UI_LinkTelephone goes into LinkCard.
                        LinkTelephone = isind.UI_Guohao;
                        LinkQuHao = isind.UI_Quhao;
                        LinkCard = isind.UI_LinkTelephone;
                        LinkFenJiHao = isind.UI_Fenjihao;
                    }
                }
                else
                {
                    try
                    {                       
                        setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        EUserRemit e = new EUserRemit();
                        UserRemit dbl = new UserRemit();
                        e.R_Name = XYRequest.GetFormString("R_Name");
                        // The phone parts come from the form fields haoma, guohao, quhao and
                        // fenjiahao, whose names differ from the R_ properties they fill.
                        e.R_Tephone = XYRequest.GetFormString("haoma");
                        e.R_Email = XYRequest.GetFormString("R_Email");
                        // R_Time and R_Money are converted straight from the form. An empty or
                        // malformed date or amount throws, and the catch below only logs it,
                        // leaving page_err unset and no result message.
                        e.R_Time = Convert.ToDateTime(XYRequest.GetFormString("R_Time"));
                        e.R_RName = XYRequest.GetFormString("R_CName");
                        e.R_Money = Convert.ToDecimal(XYRequest.GetFormString("R_Money"));
                        e.R_Account = XYRequest.GetFormString("R_Account");
                        e.R_CAccount = XYRequest.GetFormString("R_CAccount");
                        e.R_Bank = XYRequest.GetFormString("R_Bank");
                        e.R_GB = XYRequest.GetFormString("guohao");
                        e.R_QH = XYRequest.GetFormString("quhao");
                        e.R_FJH = XYRequest.GetFormString("fenjiahao");
                        e.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                        int l = 0;
                        l = dbl.add(e);
                        
                        // A result of zero or more from dbl.add is read as success.
                        if (l >= 0)
                        {
                            page_err = 1;
                            msgbox_text = "汇款确认信息发送成功！\n 系统会在5秒后自动跳转到指定页面！";
                            this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "person/index." + Suffix + "\"> ";
                            this.msgbox_url = WebURL + "person/index." + Suffix + "";
                            // Only the success branch sets both back-link fields, each pointing to
                            // the personal index.
                            this.msgbox_showbacklink = "" + WebURL + "person/index." + Suffix + "";
                            this.msgbox_backlink = "" + WebURL + "person/index." + Suffix + "";

                        }
                        else
                        {
                            page_err = 1;
                            // The failure branch also refreshes to the personal index after five
                            // seconds, not back to this form.
                            msgbox_text = "填写汇款确认信息失败！\n 系统会在5秒后自动跳转到指定页面！";
                            this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "person/index." + Suffix + "\"> ";
                            this.msgbox_url = "" + WebURL + "person/index." + Suffix + "";
                        }
                    }
                    catch (Exception err)
                    {
                        BLL.ErrMessage.WriteErrFile(err, "person");
                    }
                }
            }
            else
            {
                page_err = 1;
                this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";

                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";

            }
        }


     
    }
}
