/*
 * Shows one received message to its recipient and handles the reply form. On GET it marks messages
 * from sender id -1 or 0 as not replyable. If the viewer's UGP_IsMessage is true, messageinfor
 * fills the display fields, but only when the viewer is the message's UR_ID; it then calls Update
 * on that message. On POST it builds a reply from the viewer's own profile, addresses it to the
 * original sender, and saves it with Add. It then calls updatemess on the original and shows a
 * message that refreshes to the received list after 5 seconds. Users without a login cookie get a
 * login message with the same refresh.
 */
using System;
using draleviaCommon;
using BLL;
using lanriLia;
using draleviaFactory;
using Model;
namespace talveTro.user
{
    public class receivemessageinfo:BasePage
    {
        /// <summary>
        /// The display fields below stay "" unless messageinfor finds the message and the viewer is
        /// its recipient.
        /// </summary>
        public string content;
        public string messagetime;
        public string ui_name;
        /// <summary>
        /// "1" when the viewer's UGP_IsMessage is false; in that case no message details are
        /// loaded.
        /// </summary>
        public string ismessage;
        public string linman;
        public string linkphone;
        public string linkfax;
        public string moblie;
        public string address;
        /// <summary>
        /// Contact and message fields copied from the loaded message; linkphone and linkfax are
        /// joined from pieces with "-".
        /// </summary>
        public string companyname;
        public string sex;
        public string title;
        /// <summary>
        /// rtitle and mesinfo both hold the original title with a reply prefix.
        /// </summary>
        public string rtitle;
        /// <summary>
        /// 1 only when the message's sender U_ID is -1.
        /// </summary>
        public int systemmess;
        public string mesinfo;
        /// <summary>
        /// "nosend" when the sender U_ID is -1 or 0.
        /// </summary>
        public string nousermessinfo;
        public receivemessageinfo()
            : base()
        {
            this.content = "";
            this.messagetime = "";
            this.ui_name = "";
            this.ismessage = "";
            this.linman = "";
            this.linkphone = "";
            this.linkfax = "";
            this.moblie = "";
            this.address = "";
            this.companyname = "";
            this.sex = "";
            this.title = "";
            this.rtitle = "";
            this.systemmess = 0;
            this.mesinfo = "";
            this.nousermessinfo = "";
            pagetitle = "我收到留言详细信息";
            Onloadevents = " usermessageinfo();";
            
            // Both GET and POST work need the U_ID cookie; without it only the login message is
            // set.
            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                if (!XYRequest.IsPost())
                {
                    #region
                    if (Utils.GetCookie("U_ID").ToString() != "")
                    {
                        UserInfo userinfoname = new UserInfo();

                        EUserInfo eui = new EUserInfo();
                        eui = userinfoname.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        if (eui.UI_Name.ToString() == "")
                        {
                            this.ui_name = "1";
                        }

                    } 
                    #endregion
                    base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));

                    EUser eus = new EUser();
                    
                    UserReg ureguser = new UserReg();
                    EMessage EM = new EMessage();

                    EM = Message.GetDataReader(Convert.ToInt64(XYRequest.GetQueryString("M_ID")));
                    if (EM != null)
                    {
                        // Sender id -1 sets both systemmess and nosend, while 0 sets only nosend.
                        if (EM.U_ID == -1)
                        {

                            this.systemmess = 1;

                            this.nousermessinfo = "nosend";
                        }
                        if (EM.U_ID == 0)
                            this.nousermessinfo = "nosend";

                    }

                    eus = ureguser.Getuser(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (eus!=null)
                    {
                        // bool.ToString() gives "True"/"False", hence the lowercase comparisons;
                        // any other text leaves both ismessage and the details untouched.
                        if (eus.UGP_IsMessage.ToString().ToLower() == "false")
                        {

                            this.ismessage = "1";
                        }
                        else if (eus.UGP_IsMessage.ToString().ToLower() == "true")
                        {
                            messageinfor();
                        }
                    }

                }
                else
                {
                    // Reply path: the new message's sender fields are copied from the viewer's own
                    // profile, and its title and content come from the posted form.
                    base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    EMessage message = new EMessage();
                    Message messageinfo = new Message();

                    // Stays 0 unless the viewer is not the original's recipient, in which case it
                    // becomes -1 and Add is skipped. After Add it holds that call's return value,
                    // and the success or failure text below is chosen on its sign.
                    int messageid = 0;
                    UserInfo bd = new UserInfo();
                    EUserInfo eui = new EUserInfo();
                    eui = bd.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (eui != null)
                    {
                        message.Area_ID = eui.Area_ID;
                        message.C_ID = eui.C_ID;
                        message.M_Adress = eui.UI_Area;
                        message.M_CompanyName = eui.UI_Name;
                        message.M_Content = XYRequest.GetFormString("rcontent");
                        message.M_Email = eui.UI_Email;
                        message.M_FFHM = eui.UI_FJiHao;
                        message.M_FGH = eui.UI_FaxGuoBao;
                        message.M_FHM = eui.UI_FHaoMa;
                        message.M_FQH = eui.UI_Fax;
                        // Each reply is stored with M_HasReply true and M_Restore false, as
                        // user-to-user.
                        message.M_HasReply = true;
                        message.M_Moblie = eui.UI_Mobil;
                        message.M_PFHao = eui.UI_LinkFenJiHao;
                        message.M_PHMa = eui.UI_LinkCard;
                        message.M_PQHao = eui.UI_LinkQuHao;
                        message.M_Phone = eui.UI_LinkTelephone;
                        message.M_RecverType = "user";
                        message.M_Restore = false;
                        message.M_SenderType = "user";
                        message.M_Sex = eui.UI_Sex;
                        message.M_Title = XYRequest.GetFormString("messageinfotitle");
                        message.M_UserName = eui.UI_LinkMan;
                        message.M_UserType = true;
                        message.Province_ID = eui.Province_ID;
                        // The viewer is the sender of the reply.
                        message.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                        EMessage isexsit = new EMessage();
                        isexsit = Message.GetDataReader(Convert.ToInt64(XYRequest.GetQueryString("M_ID")));
                        if(isexsit != null)
                        {
                            // Only the recipient of the original message may reply to it.
                            if (isexsit.UR_ID != Convert.ToInt64(Utils.GetCookie("U_ID")))
                            {
                                messageid = -1;
                            }
                            // The reply's receiver is the original's sender. When no original is
                            // found, UR_ID keeps the EMessage default.
                            message.UR_ID = isexsit.U_ID;

                        }
                        int result = 0;
                        if (messageid >= 0)
                        {
                            // result is passed by ref to Add and is not read afterwards here.
                            messageid = messageinfo.Add(message,ref result );
                        }
                    }

                    if (messageid >= 0)
                    {
                        // The original is only marked through updatemess when an M_ID was
                        // supplied.
                        if (XYRequest.GetQueryString("M_ID") != "")
                        {
                            Message.updatemess(Convert.ToInt64(XYRequest.GetQueryString("M_ID")));
                        }
                        page_err = 1;
                        msgbox_text = "<a href=\"" + WebURL + "user/receivemessagelist." + Suffix + "\">回复成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                        // Appends a meta refresh that sends the browser to the received list after
                        // 5 seconds, as the message text says.
                        this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/receivemessagelist." + Suffix + "\"> ";
                        msgbox_url = WebURL + "user/receivemessagelist." + Suffix;
                    }
                    else
                    {
                        page_err = 1;
                        msgbox_text = "<a href=\"" + WebURL + "user/receivemessagelist." + Suffix + "\">回复失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                        this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/receivemessagelist." + Suffix + "\"> ";
                        msgbox_url = WebURL + "user/receivemessagelist." + Suffix;
                    }
                }



            }
            else
            {
                // Not logged in: the message box links to the login page, and a meta refresh goes
                // there after 5 seconds.
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";

            }
        }



        /// <summary>
        /// Fills the display fields for the M_ID message, then calls Update with the same id; this
        /// runs only from the GET path when UGP_IsMessage is true.
        /// </summary>
        private void messageinfor()
        {
            try
            {

               
                    // Without an M_ID nothing is loaded and Update is not called.
                    if (XYRequest.GetQueryString("M_ID").ToString() != "")
                    {
                        EMessage emes = new EMessage();
                        Message mesinfor = new Message();
                        emes = Message.GetDataReader(Convert.ToInt64(XYRequest.GetQueryString("M_ID").ToString()));
                        // A missing message, or one whose UR_ID is not the viewer, returns before
                        // any field is filled or Update runs.
                        if (emes == null || emes.UR_ID != Convert.ToInt64(Utils.GetCookie("U_ID")))
                        {
                            return;
                        }
                        if (emes != null)
                        {
                            content = emes.M_Content.ToString();
                            title = emes.M_Title.ToString();
                            this.rtitle = "回复：" + emes.M_Title;
                            this.mesinfo= "回复：" + emes.M_Title;
                            messagetime = emes.M_AddTime.ToShortDateString();
                            companyname = emes.M_CompanyName;
                            linman = emes.M_UserName;

                            // Phone pieces are joined in the order M_Phone, M_PQHao, M_PHMa,
                            // M_PFHao, each non-empty one with a "-" prefix, e.g. "86", "010",
                            // "1234" give "86-010-1234".
                            if (emes.M_Phone.ToString() != "")
                            {
                                linkphone = emes.M_Phone.ToString();
                            }
                            if (emes.M_PQHao.ToString() != "")
                            {
                                linkphone = linkphone +"-"+ emes.M_PQHao.ToString();
                            }

                            if (emes.M_PHMa.ToString() != "")
                            {
                                linkphone = linkphone +"-"+  emes.M_PHMa.ToString();
                            }

                            if (emes.M_PFHao.ToString() != "")
                            {
                                linkphone = linkphone +"-"+  emes.M_PFHao.ToString();
                            }

                            // Fax pieces are joined in the order M_FGH, M_FQH, M_FHM, M_FFHM the
                            // same way; an empty first piece leaves a leading "-".
                            if (emes.M_FGH.ToString() != "")
                            {
                                linkfax =  emes.M_FGH.ToString();
                            }

                            if (emes.M_FQH.ToString() != "")
                            {
                                linkfax = linkfax + "-" + emes.M_FQH.ToString() ;
                            }
                            if (emes.M_FHM.ToString() != "")
                            {
                                linkfax =linkfax +"-" + emes.M_FHM.ToString();
                            }
                            if (emes.M_FFHM.ToString() != "")
                            {
                                linkfax =linkfax +"-"+ emes.M_FFHM.ToString();
                            }
                            if (emes.M_Moblie.ToString() != "")
                            {
                                moblie = emes.M_Moblie.ToString();
                            }

                            if (emes.M_Adress.ToString() != "")
                            {
                                address = emes.M_Adress.ToString();
                            }

                            // title was already set from M_Title above, so this only repeats it
                            // when it is non-empty.
                            if (emes.M_Title.ToString() != "")
                            {
                                title = emes.M_Title.ToString();
                            }

                            // Only the text "true" gives the male form of address; "false" and any
                            // other value give the female one.
                            if (emes.M_Sex.ToString().ToLower() == "true")
                            {
                                sex = "先生";
                            }
                            else
                            {
                                sex = "女士";
                            }

                        }
                        // Update runs after the fields are filled, so it is reached only for a
                        // message the viewer received.
                        mesinfor.Update(Convert.ToInt64(XYRequest.GetQueryString("M_ID").ToString()));
                    }
                
            }
            catch (Exception ex)
            {
                // Exceptions, including a non-numeric M_ID, are logged to the "user" error file,
                // and the fields keep what was set so far.
                ErrMessage.WriteErrFile(ex, "user");
            }
        }
    }
}
