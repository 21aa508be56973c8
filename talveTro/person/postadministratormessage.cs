/*
 * Lets a signed-in user post a message to the site administrator. The constructor checks the U_ID
 * cookie. Without it, the page shows a login link and adds a meta refresh that goes to the login
 * page after five seconds. On a post it builds the message from the user's individual record plus
 * the form's title and content, then stores it. On a first request it loads the user's info for
 * display. Each outcome is reported through page_err and the message box fields.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using Model;
using draleviaFactory;
using draleviaCommon;
/// <summary>
/// postadministratormessage 的摘要说明
/// </summary>

namespace talveTro.person
{
    public class postadministratormessage : BasePage
    {
        public string ui_name = "";
               public postadministratormessage()
        {
            pagetitle = "给管理员留言";
            Onloadevents = "";


            // An empty U_ID cookie is treated as no signed-in user.
            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                if (Utils.GetCookie("U_ID").ToString() != "")
                {
                    if (XYRequest.IsPost())
                    {
                      administratormessageadd();
                    }
                    else
                    {
                        Onloadevents = "";//onload事件
                        setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));

                    }
                }
                else
                {
                    page_err = 1;
                    this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";

                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
                }
            }
            else
            {
                page_err = 1;
                // The link and the meta refresh each build the login address from WebURL and
                // Suffix. A change to that address has to be made in both strings, and in the
                // matching block above.
                this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";

                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }


        }

      //向管理员留言
        private void administratormessageadd()
        {
            // Runs only on a post. Contact fields are copied from the individual record found by
            // the cookie's user id. The M_F phone fields, email, company name and recipient type
            // are stored empty.
            try
            {
                EMessage im = new EMessage();
                Message msg = new Message();

                BLL.Individual iot = new BLL.Individual();
                Model.Individual emodel = new Model.Individual();
                emodel = iot.GetIndividual(Convert.ToInt64(Utils.GetCookie("U_ID")));
                // Without an individual record for this user, nothing is stored. The failure text
                // is shown with a link back to this page.
                if (emodel != null)
                {
                    im.M_UserName = emodel.UI_Name;
                    im.M_FFHM = "";
                    im.M_FGH = "";
                    im.M_FHM = "";
                    im.M_FQH = "";
                    im.M_PFHao = emodel.UI_Fenjihao;
                    im.M_PHMa = emodel.UI_LinkTelephone;
                    im.M_Phone = emodel.UI_Guohao;
                    im.M_PQHao = emodel.UI_Quhao;
                    im.M_Moblie = emodel.UI_Mobil;
                    im.M_Adress = emodel.UI_Address;
                    im.M_Email = "";
                    im.M_HasReply = false;
                    im.Province_ID = emodel.Province_ID;
                    im.C_ID = emodel.C_ID;
                    im.U_ID = emodel.U_ID;
                    im.M_Content = XYRequest.GetFormString("admincontent");
                    im.M_Title = XYRequest.GetFormString("messtitle");
                    im.M_RecverType = "";
                    im.M_UserType = false;
                    im.M_CompanyName = "";
                    im.M_SenderType = "administrator";
                    im.UR_ID = 0;
                    im.Area_ID = emodel.A_ID;
                    im.ClickNum = 1;
                    im.M_Sex = emodel.UI_Sex;

                    im.M_Restore = false;

                    int l = 0, id = 0;




                    // A return value of zero or more counts as success here. Only a negative value
                    // counts as failure.
                    l = msg.Add(im, ref id);


                    if (l >= 0)
                    {
                        // On success the meta refresh goes to the personal index after five
                        // seconds, and msgbox_url points to the same page.
                        page_err = 1;
                        msgbox_text = "留言成功！\n 系统会在5秒后自动跳转到指定页面！";
                        this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "person/index." + Suffix + "\"> ";
                        this.msgbox_url = "" + WebURL + "person/index." + Suffix + "";

                    }
                    else
                    {
                        page_err = 1;
                        msgbox_text = "留言失败！";
                        this.msgbox_url = "" + WebURL + "person/postadministratormessage." + Suffix + "";
                    }

                }
                else
                {
                    page_err = 1;
                    msgbox_text = "留言失败！";
                    this.msgbox_url = "" + WebURL + "person/postadministratormessage." + Suffix + "";
                }



            }
            catch (Exception err)
            {
               // Exceptions are logged under "person" and page_err is left unset. This includes a
               // non-numeric U_ID cookie that makes Convert.ToInt64 throw.
               BLL.ErrMessage.WriteErrFile(err, "person");
            }
        }
    }
}
