/*
 * Shows one received message to its signed-in recipient and stores that recipient's reply to it.
 * On a non-post request the constructor loads the message named by M_ID and flags senders that
 * cannot be answered. It runs message.Update when the message belongs to the current user and, if
 * the user's group allows messages, calls messageinfor to fill the public display fields. On a
 * post it builds a reply from the user's individual profile, addressed to the original sender,
 * then sets page_err, msgbox_text and a five-second refresh back to the received-message list.
 * Requests without a U_ID cookie are sent to the login page the same way.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draleviaCommon;
using BLL;
using Model;
using draleviaFactory;

namespace talveTro.person
{
    /// <summary>
    /// Page state lives in public fields set by the constructor and messageinfor; they start out
    /// empty or 0.
    /// </summary>
    public class receivemessageinfo : draleviaFactory.BasePage
    {
        public receivemessageinfo()
        {
            pagetitle = "我收到留言详细信息";
            Onloadevents = " usermessageinfo();";

            // The U_ID cookie identifies the current user. An empty value skips everything and
            // falls through to the login redirect at the end.
            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                if (!XYRequest.IsPost())
                {
                    draleviaFactory.UserReg userreg = new draleviaFactory.UserReg();
                    DataTable userdt = userreg.getdatatable(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // The user name is taken only when exactly one row comes back; otherwise
                    // username keeps its existing value.
                    if (userdt.Rows.Count == 1)
                    {
                        username = userdt.Rows[0]["U_Name"].ToString();
                    }
                    draleviaFactory.EUser eu = new draleviaFactory.EUser();
                    draleviaFactory.EMessage em = new draleviaFactory.EMessage();
                    em = draleviaFactory.Message.GetDataReader(Convert.ToInt64(XYRequest.GetQueryString("M_ID")));
                    if (em != null)
                    {
                        // U_ID -1 marks a system message and also sets systemmess. Like an
                        // accountless sender (U_ID 0, as stored by visitor messages), it sets
                        // nousermessinfo to "nosend".
                        if (em.U_ID == -1)
                        {
                            systemmess = 1;
                            nousermessinfo = "nosend";
                        }
                        if (em.U_ID == 0)
                        {
                            nousermessinfo = "nosend";
                        }
                    }
                    draleviaFactory.Message message = new draleviaFactory.Message();
                    // message.Update runs only when the current user is the message's recipient
                    // (UR_ID), so another user opening the same M_ID triggers no update.
                    if (em != null && em.UR_ID == Convert.ToInt64(Utils.GetCookie("U_ID")))
                    {
                        message.Update(Convert.ToInt64(XYRequest.GetQueryString("M_ID").ToString()));
                    }
                    eu = userreg.GetEUser(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (eu != null)
                    {
                        // UGP_IsMessage is compared as text. "false" sets ismessage to "1" and
                        // loads no details, "true" loads them, and any other value does neither.
                        if (eu.UGP_IsMessage.ToString().ToLower() == "false")
                        {
                            ismessage = "1";
                        }
                        else if (eu.UGP_IsMessage.ToString().ToLower() == "true")
                        {
                            messageinfor();
                        }
                    }
                }
                else
                {
                    // On a post, the reply is built from the individual profile only; when no
                    // profile is found, Add is not called.
                    draleviaFactory.EMessage emessage = new draleviaFactory.EMessage();
                    draleviaFactory.Message message = new draleviaFactory.Message();
                    BLL.Individual individual = new BLL.Individual();
                    Model.Individual individualinfo = new Model.Individual();
                    individualinfo = individual.GetIndividual(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    int rm = 0;
                    if (individualinfo != null)
                    {
                        emessage.M_UserName = individualinfo.UI_Name;
                        emessage.M_FFHM = "";
                        emessage.M_FGH = "";
                        emessage.M_FHM = "";
                        emessage.M_FQH = "";
                        emessage.M_PFHao = individualinfo.UI_Fenjihao;
                        emessage.M_PHMa = individualinfo.UI_LinkTelephone;
                        emessage.M_Phone = individualinfo.UI_Guohao;
                        emessage.M_PQHao = individualinfo.UI_Quhao;
                        emessage.M_Moblie = individualinfo.UI_Mobil;
                        emessage.M_Adress = individualinfo.UI_Address;
                        emessage.M_Email = "";
                        emessage.M_HasReply = false;
                        emessage.Province_ID = individualinfo.Province_ID;
                        emessage.C_ID = individualinfo.C_ID;
                        emessage.U_ID = individualinfo.U_ID;
                        emessage.M_Content = XYRequest.GetFormString("rcontent");
                        emessage.M_Title = XYRequest.GetFormString("messageinfotitle");
                        emessage.M_UserType = false;
                        emessage.M_CompanyName = "";
                        // A reply is stored with both sender and recipient types set to "user" and
                        // M_Restore set to true.
                        emessage.M_RecverType = "user";
                        emessage.M_Restore = true;
                        emessage.M_SenderType = "user";
                        // The original message is read again so the reply goes to its sender:
                        // UR_ID becomes the original U_ID, or 0 when the message is not found.
                        draleviaFactory.EMessage received = draleviaFactory.Message.GetDataReader(Convert.ToInt64(XYRequest.GetQueryString("M_ID")));
                        emessage.UR_ID = received != null ? received.U_ID : 0;
                        emessage.Area_ID = individualinfo.A_ID;
                        emessage.M_Sex = individualinfo.UI_Sex;
                        emessage.M_RContent = "";
                        emessage.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                        int p = 0;
                        // The reply is added when the original is missing or is addressed to the
                        // current user. A message addressed to someone else gives -1, which leads
                        // to the failure text.
                        rm = received == null || received.UR_ID == emessage.U_ID ? message.Add(emessage, ref p) : -1;
                    }
                    // Both outcomes set page_err and a redirect to the received-message list after
                    // five seconds; only the link text differs.
                    if (rm >= 0)
                    {
                        page_err = 1;
                        msgbox_text = "<a href=\"" + WebURL + "person/receivemessagelist." + Suffix + "\">回复成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                        meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "person/receivemessagelist." + Suffix + "\"> ";
                        msgbox_url = WebURL + "person/receivemessagelist." + Suffix;
                    }
                    else
                    {
                        page_err = 1;
                        msgbox_text = "<a href=\"" + WebURL + "person/receivemessagelist." + Suffix + "\">回复失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                        meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "person/receivemessagelist." + Suffix + "\"> ";
                        msgbox_url = WebURL + "person/receivemessagelist." + Suffix;
                    }
                }
            }
            else
            {
                // Without a session, the same redirect mechanism points at the login page, and
                // msgbox_url is left unset.
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }
        }

        /// <summary>
        /// These display fields are filled by messageinfor and stay empty when it returns early or
        /// fails.
        /// </summary>
        public string content = "";
        public string messagetime = "";
        public string ui_name = "";
        public string ismessage = "";
        public string linman = "";
        public string linkphone = "";
        public string linkfax = "";
        public string moblie = "";
        public string address = "";
        public string companyname = "";
        public string sex = "";
        public string title = "";
        public string rtitle = "";

        /// <summary>
        /// 取得信息详细
        /// </summary>
        private void messageinfor()
        {
            // Nothing is filled unless M_ID is given and the message's recipient UR_ID equals the
            // cookie user, so another user's message leaves every field empty.
            try
            {
                if (XYRequest.GetQueryString("M_ID").ToString() != "")
                {
                    draleviaFactory.EMessage em = new draleviaFactory.EMessage();
                    draleviaFactory.Message me = new draleviaFactory.Message();
                    em = draleviaFactory.Message.GetDataReader(Convert.ToInt64(XYRequest.GetQueryString("M_ID").ToString()));
                    if (em == null || em.UR_ID != Convert.ToInt64(Utils.GetCookie("U_ID")))
                    {
                        return;
                    }
                    if (em != null)
                    {
                        if (em.M_Content.ToString() != "")
                        {
                            content = em.M_Content.ToString();
                        }
                        if (em.M_Title.ToString() != "")
                        {
                            title = em.M_Title.ToString();
                        }
                        // rtitle and mesinfo get the same title with the reply prefix, even when
                        // the title itself is empty.
                        rtitle = "回复：" + em.M_Title;
                        mesinfo = "回复：" + em.M_Title;
                        if (em.M_AddTime.ToString() != "")
                        {
                            messagetime = em.M_AddTime.ToShortDateString();
                        }
                        companyname = em.M_CompanyName;
                        linman = em.M_UserName;
                        // Phone parts are joined with "-" in fixed order, and empty parts are
                        // skipped. For example, M_Phone "86", M_PQHao "10", M_PHMa "1234567" and
                        // M_PFHao "" give "86-10-1234567".
                        if (em.M_Phone.ToString() != "")
                        {
                            linkphone = em.M_Phone.ToString();
                        }
                        if (em.M_PQHao.ToString() != "")
                        {
                            linkphone = linkphone + "-" + em.M_PQHao.ToString();
                        }
                        if (em.M_PHMa.ToString() != "")
                        {
                            linkphone = linkphone + "-" + em.M_PHMa.ToString();
                        }
                        if (em.M_PFHao.ToString() != "")
                        {
                            linkphone = linkphone + "-" + em.M_PFHao.ToString();
                        }
                        // The fax number is assembled from its four parts in the same way.
                        if (em.M_FGH.ToString() != "")
                        {
                            linkfax = em.M_FGH.ToString();
                        }
                        if (em.M_FQH.ToString() != "")
                        {
                            linkfax = linkfax + "-" + em.M_FQH.ToString();
                        }
                        if (em.M_FHM.ToString() != "")
                        {
                            linkfax = linkfax + "-" + em.M_FHM.ToString();
                        }
                        if (em.M_FFHM.ToString() != "")
                        {
                            linkfax = linkfax + "-" + em.M_FFHM.ToString();
                        }
                        if (em.M_Moblie.ToString() != "")
                        {
                            moblie = em.M_Moblie.ToString();
                        }
                        if (em.M_Adress.ToString() != "")
                        {
                            address = em.M_Adress.ToString();
                        }
                        if (em.M_Title.ToString() != "")
                        {
                            title = em.M_Title.ToString();
                        }
                        // M_Sex true picks the first honorific, and any other value picks the
                        // second.
                        if (em.M_Sex.ToString().ToLower() == "true")
                        {
                            sex = "先生";
                        }
                        else
                        {
                            sex = "女士";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors such as a non-numeric M_ID are logged under "person". Fields filled
                // before the error keep their values.
                ErrMessage.WriteErrFile(ex,"person");
            }
        }

        /// <summary>
        /// systemmess is 1 only for system messages (sender U_ID -1), nousermessinfo holds "nosend"
        /// when the sender has no account to reply to, and mesinfo carries the reply-prefixed title
        /// set by messageinfor.
        /// </summary>
        public int systemmess = 0;
        public string mesinfo = "";
        public string nousermessinfo = "";
        
    }
}
