/*
 * Stores a message sent on a non-post request and writes a short status of the form "code,p" to
 * the response, where p is the value message.Add returns through its ref parameter (0 if Add is
 * never reached). Visitors (vs=visitor) supply every contact field in the query string, while
 * signed-in senders have their contact fields copied from their stored company profile or, failing
 * that, their individual profile. Both paths check PassCode against Utils.TakeCode("MessVNum")
 * before storing anything. After a successful Add they may mail the recipient, whose address is
 * looked up from the u_id or U_ID query value. Any exception is logged under "user", and then no
 * status is written.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draleviaFactory;
using Model;
using BLL;
using draleviaCommon;
using System.Text;

namespace talveTro
{
    /// <summary>
    /// All the work happens in the constructor, so the status text is produced while the page
    /// object is built, and a post request gets no output from this class.
    /// </summary>
    public class addMessage : draleviaFactory.BasePage
    {
        public addMessage()
        {
            iscopyright = true;
            // Only non-post requests are handled, and every request value below is read from the
            // query string.
            if (XYRequest.IsPost() == false)
            {
                try
                {
                    // rs holds the status written at the end and stays empty when no branch
                    // assigns it, for example a visitor request without the MessVNum cookie; the
                    // response is then empty. p is passed by ref to message.Add and echoed after
                    // the comma.
                    string rs = "";
                    int p = 0;
                    string semail="";

                    // There are two sender paths: vs=visitor means the sender typed their contact
                    // details into the query, and any other value treats the sender as signed in
                    // through the U_ID cookie.
                    if (XYRequest.GetQueryString("vs") == "visitor")
                    {
                        // A visitor must carry the MessVNum cookie; without it no code is checked
                        // and nothing is stored.
                        if (Utils.GetCookie("MessVNum") != null)
                        {
                            // The PassCode query value must match what Utils.TakeCode returns for
                            // MessVNum. A mismatch yields "CodeErr,0" because p is still 0 at this
                            // point.
                            if (XYRequest.GetQueryString("PassCode") != Utils.TakeCode("MessVNum"))
                            {
                                rs = "CodeErr," + p;
                            }
                            else
                            {
                                draleviaFactory.Message message = new draleviaFactory.Message();
                                draleviaFactory.EMessage emessage = new draleviaFactory.EMessage();
                                draleviaFactory.EUser eu = new draleviaFactory.EUser();
                                draleviaFactory.UserReg ureg=new draleviaFactory.UserReg();
                                // The recipient's email is looked up only when u_id is given. A
                                // missing or unknown user leaves semail empty, and that empty
                                // address is still what the mail step below receives.
                                if (XYRequest.GetQueryString("u_id") != "")
                                {
                                    eu = ureg.Getuser(Convert.ToInt64(XYRequest.GetQueryString("u_id")));
                                    if (eu != null)
                                    {
                                        semail = eu.U_Email.ToString();
                                    }
                                }
                                // Each visitor contact field is copied from the query string
                                // exactly as given, with no checking in this method.
                                emessage.M_UserName = XYRequest.GetQueryString("linkman");
                                emessage.M_Email = XYRequest.GetQueryString("mail");
                                emessage.M_Phone = XYRequest.GetQueryString("pgh");
                                emessage.M_PQHao = XYRequest.GetQueryString("pqh");
                                emessage.M_PHMa = XYRequest.GetQueryString("phm");
                                emessage.M_PFHao = XYRequest.GetQueryString("pfjh");
                                emessage.M_FGH = XYRequest.GetQueryString("fgh");
                                emessage.M_FQH = XYRequest.GetQueryString("fqh");
                                emessage.M_FHM = XYRequest.GetQueryString("fhm");
                                emessage.M_FFHM = XYRequest.GetQueryString("ffjh");
                                emessage.M_Moblie = XYRequest.GetQueryString("mobile");
                                emessage.M_Title = XYRequest.GetQueryString("title");
                                emessage.M_Content = XYRequest.GetQueryString("Content");
                                emessage.M_Adress = XYRequest.GetQueryString("adress");
                                emessage.M_SenderType = XYRequest.GetQueryString("type");
                                // ids is converted without a guard here, so an empty or
                                // non-numeric ids throws, and the catch logs it without writing a
                                // status.
                                emessage.UR_ID = Convert.ToInt64(XYRequest.GetQueryString("ids"));
                                emessage.M_CompanyName = XYRequest.GetQueryString("companyname");
                                // cid, pid and aid are optional; when one is empty the matching ID
                                // keeps the default that EMessage gives it.
                                if (XYRequest.GetQueryString("cid") != "")
                                {
                                    emessage.C_ID = Convert.ToInt32(XYRequest.GetQueryString("cid"));
                                }
                                // U_ID 0 marks a sender with no account; the received-message
                                // detail page sets nousermessinfo to "nosend" for such messages.
                                emessage.U_ID = 0;
                                if (XYRequest.GetQueryString("pid") != "")
                                {
                                    emessage.Province_ID = Convert.ToInt32(XYRequest.GetQueryString("pid"));
                                }
                                if (XYRequest.GetQueryString("aid") != "")
                                {
                                    emessage.Area_ID = Convert.ToInt32(XYRequest.GetQueryString("aid"));
                                    
                                }
                                // Only the exact value "1" sets M_Sex to true, and anything else,
                                // including an absent value, gives false. usertype below follows
                                // the same rule for M_UserType.
                                if (XYRequest.GetQueryString("sex") == "1")
                                {
                                    emessage.M_Sex = true;
                                }
                                else
                                {
                                    emessage.M_Sex = false;
                                }
                                if (XYRequest.GetQueryString("ids") != "")
                                {
                                    emessage.UR_ID = Convert.ToInt64(XYRequest.GetQueryString("ids"));
                                }
                                emessage.M_RecverType = "";
                                if (XYRequest.GetQueryString("usertype") == "1")
                                {
                                    emessage.M_UserType = true;
                                }
                                else
                                {
                                    emessage.M_UserType = false;
                                }
                                int rm = 0;
                                // Any Add result of 0 or more counts as success, and p is filled
                                // through the ref argument. For example, a result of 0 with p = 57
                                // gives the status "ok,57", while a negative result with the same
                                // p gives "err,57".
                                rm = message.Add(emessage, ref p);
                                if (rm >= 0)
                                {
                                    DataTable webinfodt = new DataTable();
                                    // Whether mail is sent depends on the first row of the site
                                    // settings table: only when WI_IsEmail reads "true", in any
                                    // letter case. The mail gets WI_EmailText and the template
                                    // /templateEmail/SentEmail.htm, filled by
                                    // TemplateEmail.GetContent from WI_EmailTitle and the literal
                                    // {$aa$}. A settings table with no rows throws here and ends
                                    // in the catch.
                                    webinfodt = WebInfoFactory.GetWebInfo();
                                    if (webinfodt.Rows[0]["WI_IsEmail"].ToString().ToLower() == "true")
                                    {
                                        SendMail me = new SendMail();
                                        int serverid = draleviaFactory.Server.GetCurrentServerID();
                                        draleviaFactory.Server server = new draleviaFactory.Server();
                                        EServer eserver = new EServer();
                                        eserver = server.GetDataReader(serverid);
                                        StringBuilder sb = new StringBuilder();
                                        string[] fields = { webinfodt.Rows[0]["WI_EmailTitle"].ToString() };
                                        string[] values = { "{$aa$}"};
                                        me.SendEnail(semail, webinfodt.Rows[0]["WI_EmailText"].ToString(), TemplateEmail.GetContent(fields, values, "/templateEmail/SentEmail.htm"));
                                    }
                                    // "ok" is set whether or not mail was enabled. If the mailer
                                    // throws, control goes to the catch instead and no status is
                                    // written.
                                    rs = "ok," + p;
                                }
                                else
                                {
                                    rs = "err," + p;
                                }
                            }
                        }
                    }
                    else
                    {
                        // On the signed-in path, an empty U_ID cookie means there is no session
                        // user, and the status is "nologin,0".
                        if (Utils.GetCookie("U_ID").ToString() == "")
                        {
                            rs = "nologin," + p;
                        }
                        else
                        {
                            // Signed-in senders face the same MessVNum pass code check as
                            // visitors, but without the visitor path's check that the cookie
                            // exists.
                            if (XYRequest.GetQueryString("PassCode") != Utils.TakeCode("MessVNum"))
                            {
                                rs = "CodeErr," + p;
                            }
                            else
                            {
                                // Sending to oneself is refused: when the cookie U_ID equals the
                                // recipient U_ID in the query, the status is "nomessage,0" and
                                // nothing is stored.
                                if (Utils.GetCookie("U_ID") == XYRequest.GetQueryString("U_ID"))
                                {
                                    rs = "nomessage," + p;
                                }
                                else
                                {
                                    UserInfo userinfo = new UserInfo();
                                    EUserInfo eu = new EUserInfo();
                                    BLL.Individual individual = new BLL.Individual();
                                    Model.Individual ei = new Model.Individual();
                                    draleviaFactory.UserReg ureg = new draleviaFactory.UserReg();
                                    // As in the visitor path, semail stays empty when U_ID is
                                    // blank or no user is found for it.
                                    if (XYRequest.GetQueryString("U_ID") != "")
                                    {
                                        draleviaFactory.EUser recver = ureg.Getuser(Convert.ToInt64(XYRequest.GetQueryString("U_ID")));
                                        if (recver != null)
                                        {
                                            semail = recver.U_Email.ToString();
                                        }
                                    }
                                    // The sender's company profile is tried first. A U_ID of 0 in
                                    // the result means none exists, and the individual profile
                                    // branch below is used instead.
                                    eu = userinfo.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                                    if (eu.U_ID != 0)
                                    {
                                        draleviaFactory.Message message = new draleviaFactory.Message();
                                        draleviaFactory.EMessage emessage = new draleviaFactory.EMessage();

                                        // Contact fields come from the stored profile, not the
                                        // request; only Content, title, type and ids are taken
                                        // from the query here.
                                        emessage.C_ID = eu.C_ID;
                                        emessage.M_Adress = eu.UI_Area;
                                        emessage.M_Content = XYRequest.GetQueryString("Content");
                                        emessage.M_Email = eu.UI_Email.ToString();
                                        emessage.M_FFHM = eu.UI_FJiHao.ToString();
                                        emessage.M_FGH = eu.UI_FaxGuoBao;
                                        emessage.M_FHM = eu.UI_FHaoMa.ToString();
                                        emessage.M_FQH = eu.UI_Fax;
                                        emessage.M_HasReply = false;
                                        
                                        emessage.M_Moblie = eu.UI_Mobil.ToString();
                                        emessage.M_PFHao = eu.UI_LinkFenJiHao.ToString();
                                        emessage.M_PHMa = eu.UI_LinkCard.ToString();
                                        emessage.M_Phone = eu.UI_LinkTelephone;
                                        emessage.M_PQHao = eu.UI_LinkQuHao;
                                        emessage.M_Adress = eu.UI_Area.ToString();
                                        emessage.M_RecverType = "";
                                        emessage.M_SenderType = XYRequest.GetQueryString("type");
                                        emessage.M_Title = XYRequest.GetQueryString("title");
                                        // ids must again be numeric, or the exception sends
                                        // control to the catch.
                                        emessage.UR_ID = Convert.ToInt64(XYRequest.GetQueryString("ids"));
                                        
                                        emessage.M_UserName = eu.UI_LinkMan;
                                        emessage.M_UserType = false;
                                        emessage.Province_ID = eu.Province_ID;
                                        // The sender's own cookie id is stored as U_ID, which the
                                        // detail page later uses as the address for a reply.
                                        emessage.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                                        emessage.M_CompanyName = eu.UI_Name.ToString();
                                        emessage.M_Sex = eu.UI_Sex;
                                        emessage.Area_ID = eu.Area_ID;

                                        // The success rule, status format and mail step are the
                                        // same as on the visitor path.
                                        int rm = 0;
                                        rm = message.Add(emessage,ref p);
                                        if (rm >= 0)
                                        {
                                            DataTable webinfodt = new DataTable();
                                            webinfodt = WebInfoFactory.GetWebInfo();
                                            if (webinfodt.Rows[0]["WI_IsEmail"].ToString().ToLower() == "true")
                                            {
                                                SendMail me = new SendMail();
                                                int serverid = draleviaFactory.Server.GetCurrentServerID();
                                                draleviaFactory.Server server = new draleviaFactory.Server();
                                                EServer eserver = new EServer();
                                                eserver = server.GetDataReader(serverid);
                                                StringBuilder sb = new StringBuilder();
                                                string[] fields = { webinfodt.Rows[0]["WI_EmailTitle"].ToString()};
                                                string[] values = { "{$aa$}" };
                                                me.SendEnail(semail, webinfodt.Rows[0]["WI_EmailText"].ToString(), TemplateEmail.GetContent(fields, values, "/templateEmail/SentEmail.htm"));
                                            }
                                            rs = "ok," + p;
                                        }
                                        else
                                        {
                                            rs = "err," + p;
                                        }
                                    }
                                    else
                                    {
                                        // This is the fallback for members without a company
                                        // profile. If no individual profile exists either, rs
                                        // stays empty and an empty response is written.
                                        Model.Individual individualinfo = individual.GetIndividual(Convert.ToInt64(Utils.GetCookie("U_ID")));
                                        if (individualinfo != null)
                                        {
                                            draleviaFactory.Message message = new draleviaFactory.Message();
                                            draleviaFactory.EMessage emessage = new draleviaFactory.EMessage();
                                            emessage.C_ID = individualinfo.C_ID;
                                            emessage.M_Adress = individualinfo.UI_Address;
                                            emessage.M_Content = XYRequest.GetQueryString("Content");
                                            emessage.M_Email = individualinfo.U_Email;
                                            // The individual profile supplies no fax parts, so all
                                            // four fax fields are stored blank.
                                            emessage.M_FFHM = "";
                                            emessage.M_FGH = "";
                                            emessage.M_FHM = "";
                                            emessage.M_FQH = "";
                                            emessage.M_HasReply = false;

                                            emessage.M_Moblie = individualinfo.UI_Mobil;
                                            emessage.M_PFHao = individualinfo.UI_Fenjihao;
                                            emessage.M_PHMa = individualinfo.UI_LinkTelephone;
                                            emessage.M_Phone = individualinfo.UI_Guohao;
                                            emessage.M_PQHao = individualinfo.UI_Quhao;
                                            emessage.M_RecverType = "";
                                            emessage.M_SenderType = XYRequest.GetQueryString("type");
                                            emessage.M_Title = XYRequest.GetQueryString("title");
                                            emessage.UR_ID = Convert.ToInt64(XYRequest.GetQueryString("ids"));
                                            emessage.M_UserName = individualinfo.UI_Name;
                                            emessage.M_UserType = false;
                                            emessage.Province_ID = individualinfo.Province_ID;
                                            emessage.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                                            // Individual members have no company, so the company
                                            // name is set to a fixed label.
                                            emessage.M_CompanyName = "个人会员";
                                            emessage.M_Sex = individualinfo.UI_Sex;
                                            emessage.Area_ID = individualinfo.A_ID;

                                            int rm = 0;
                                            // Add, the status text and the mail step work exactly
                                            // as in the two other paths.
                                            rm = message.Add(emessage, ref p);
                                            if (rm >= 0)
                                            {
                                                DataTable webinfodt = new DataTable();
                                                webinfodt = WebInfoFactory.GetWebInfo();
                                                if (webinfodt.Rows[0]["WI_IsEmail"].ToString().ToLower() == "true")
                                                {
                                                    SendMail me = new SendMail();
                                                    int serverid = draleviaFactory.Server.GetCurrentServerID();
                                                    draleviaFactory.Server server = new draleviaFactory.Server();
                                                    EServer eserver = new EServer();
                                                    eserver = server.GetDataReader(serverid);
                                                    StringBuilder sb = new StringBuilder();
                                                    string[] fields = { webinfodt.Rows[0]["WI_EmailTitle"].ToString() };
                                                    string[] values = { "{$aa$}" };
                                                    me.SendEnail(semail, webinfodt.Rows[0]["WI_EmailText"].ToString(), TemplateEmail.GetContent(fields, values, "/templateEmail/SentEmail.htm"));
                                                    
                                                }
                                                rs = "ok," + p;
                                            }
                                            else
                                            {
                                                rs = "err," + p;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // This is the only place output is produced: whatever status rs holds,
                    // possibly empty, is written to the response.
                    HttpContext.Current.Response.Write(rs);
                }
                catch (Exception ex)
                {
                    // Failures such as a non-numeric ids or U_ID are logged under "user". Because
                    // Response.Write is skipped, the client receives no status.
                    ErrMessage.WriteErrFile(ex, "user");
                }
            }
        }
    }
}
