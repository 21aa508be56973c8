/*
 * Lets a logged-in user leave a message for the site administrator. The constructor handles the
 * whole request using the user ID held in the U_ID cookie. On a POST it calls setinfovalue and
 * then administratormessageadd, which copies the user's stored contact record into an EMessage,
 * adds the posted title and content, and saves it through Message.Add. A GET only loads the user
 * record to set ui_name and then calls setinfovalue. Without the cookie it fills the base page's
 * message fields so the visitor is sent to the login page after 5 seconds.
 */
using System;
using BLL;
using Model;

using draleviaCommon;
using draleviaFactory;

namespace talveTro.user
{
    public class postadministratormessage : BasePage
    {
        /// <summary>
        /// Set to "1" only on a GET when the user's UI_Name is empty; it stays "" otherwise,
        /// including on every POST.
        /// </summary>
        public String ui_name = "";

        public postadministratormessage()
        {
            pagetitle = "给管理员留言";

            Onloadevents = " messageinfo();";
            //判断用户是否登录系统
            if (Utils.GetCookie("U_ID").ToString() != "")
            {

                //如果是POST表单，进行表单提交
                if (XYRequest.IsPost() == true)
                {
                    // The cookie is parsed with Convert.ToInt64 here, outside any try, so only the
                    // work inside administratormessageadd is covered by its catch.
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    administratormessageadd();
                }
                else
                {

                    UserInfo e = new UserInfo();
                    EUserInfo es = new EUserInfo();
                    es = e.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // The name check only sets the ui_name flag; setinfovalue below runs whether
                    // or not the name is empty.
                    if (es.UI_Name.ToString() == "")
                    {

                        ui_name = "1";
                    }



                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                }
            }
            else
            {
                // Not logged in: page_err is set to 1, and the message and the meta refresh both
                // point at the login page.
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }
        }

        //进行留言的提交服务器端处理

        private void administratormessageadd()
        {

            // Any exception from the user lookup, the form read or the insert is written by
            // ErrMessage under "user". The page fields are then left as they were, so neither the
            // success nor the failure message is set.
            try
            {

     

                //形成留言的表

                EMessage emessinfo = new EMessage();
                draleviaFactory.Message BLLMessage = new draleviaFactory.Message();
                EUserInfo einfo = new EUserInfo();
                UserInfo userinfonofo = new UserInfo();
                // Sender details come from the stored user record, not from the form; only the
                // title and content are read from the posted fields.
                einfo = userinfonofo.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID").ToString()));



                emessinfo.M_UserName = einfo.UI_LinkMan;

                emessinfo.M_FFHM = einfo.UI_FJiHao.ToString();

                emessinfo.M_FGH = einfo.UI_FaxGuoBao;
                emessinfo.M_FHM = einfo.UI_FHaoMa.ToString();
                emessinfo.M_FQH = einfo.UI_Fax;

                emessinfo.M_PFHao = einfo.UI_LinkFenJiHao.ToString();

                emessinfo.M_PHMa = einfo.UI_LinkCard.ToString();
                emessinfo.M_Phone = einfo.UI_LinkTelephone;
                emessinfo.M_PQHao = einfo.UI_LinkQuHao;
                emessinfo.M_Moblie = einfo.UI_Mobil.ToString();
                emessinfo.M_Adress = einfo.UI_Area.ToString();
                emessinfo.M_Email = einfo.UI_Email.ToString();
                // A new message starts unreplied, with an empty reply title and content, ClickNum
                // 1 and UR_ID 0, and M_SenderType set to the fixed string "administrator".
                emessinfo.M_HasReply = false;
                emessinfo.Province_ID = einfo.Province_ID;

                emessinfo.C_ID = einfo.C_ID;
                emessinfo.U_ID = einfo.U_ID;
                emessinfo.M_Content = XYRequest.GetFormString("admincontent");
                emessinfo.M_Title = XYRequest.GetFormString("messtitle");
                emessinfo.M_RecverType = "";
                emessinfo.M_UserType = false;
                emessinfo.M_CompanyName = einfo.UI_Name.ToString();
                emessinfo.M_SenderType = "administrator";
                emessinfo.UR_ID = 0;
                emessinfo.Area_ID = einfo.Area_ID;

                emessinfo.ClickNum = 1;
                emessinfo.M_RTitle = "";
                emessinfo.M_Sex = einfo.UI_Sex;
                emessinfo.M_Restore = false;

                emessinfo.M_RContent = "";

                int iResult = 0;
                int sendmail = 0;

                // Add returns a result code and also sets sendmail through ref. Any value of 0 or
                // above counts as success, so 0 or 5 both redirect to user/index after 5 seconds.
                // Only a negative value shows the failure text, with a link back to this page and
                // no automatic refresh.
                iResult = BLLMessage.Add(emessinfo, ref sendmail);
                if (iResult >= 0)
                {
                    page_err = 1;
                    msgbox_text = "留言成功！\n 系统会在5秒后自动跳转到指定页面！";
                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/index." + Suffix + "\"> ";
                    msgbox_url = "" + WebURL + "user/index." + Suffix + "";
                }
                else
                {
                    page_err = 1;
                    msgbox_text = "留言失败！";
                    msgbox_url = "" + WebURL + "user/postadministratormessage." + Suffix + "";
                }
            }
            catch (Exception Err)
            {
                ErrMessage.WriteErrFile(Err, "user");
            }

        }

    }
}
