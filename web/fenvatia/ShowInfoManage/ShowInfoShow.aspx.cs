/*
 * Admin page that shows one exhibition record, chosen by the "shi" query value, and lets an
 * administrator approve or reject it. Page_Load first runs IsUse, which ends or redirects the
 * request when there is no admin session, when a licence check fails, or when the user lacks the
 * "i_ShowInfo" permission. BindData fills labels and the hidden fields hdCIID, hdAID, U_ID and
 * Email, and the two button handlers read those hidden fields back on postback, so binding must
 * have happened on the first request. Each handler either updates an existing audit row, when
 * hdAID holds an id, or adds a new one, then writes an admin log entry. Rejection can also apply
 * penalties from the FaithSet settings, raise the user's error counters, and notify the user by
 * in-site message and email.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using draleviaFactory;
using draleviaCommon;
using BLL;
using Model;
using System.Diagnostics;

public partial class fenvatia_ShowInfoManage_ShowInfoShow : System.Web.UI.Page
{
    #region 页面加载

    /// <summary>
    /// Runs on every request, postbacks included, so the login, licence and permission checks also
    /// guard the approve and reject buttons.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //验证登录
        this.IsUse();

        // Binding happens only on the first request; on postback the handlers rely on the hidden
        // field values kept from that first render.
        if (!IsPostBack)
        {
            if (Request.QueryString["shi"] != null)
            {
                // Convert.ToInt64 throws FormatException for a non-numeric "shi" value.
                long ciid = Convert.ToInt64(Request.QueryString["shi"].ToString());
                // A zero or negative id skips binding, which leaves every label and hidden field
                // empty.
                if (ciid > 0)
                {
                    //绑定展会信息
                    this.BindData(ciid);
                }
            }
        }
    }

    #endregion

    #region 验证登录
    private void IsUse()
    {
        // The admin login is marked only by the "A_Name" session key.
        if (Session["A_Name"] == null)
        {
            //未登陆
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            // Response.End stops the page here, so the script that sends the parent frame to the
            // logout page is the whole response.
            Response.End();
        }
        else
        {
            #region 验证注册码

            // The licence is checked only when the product name in the version info of the factory
            // DLL under the site's /bin folder contains "BUSINESS".
            if (System.Diagnostics.FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
            {
                // Return values map to error pages: 0 gives key 004, 1 or 2 give 005, and -1 gives
                // 006. Any other value lets the request continue.
                int licence = draleviaCommon.Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
                if (licence == 0)
                {
                    Response.Redirect("../err.aspx?key=004", true);
                }
                else if (licence == 1 || licence == 2)
                {
                    Response.Redirect("../err.aspx?key=005", true);
                }
                else if (licence == -1)
                {
                    Response.Redirect("../err.aspx?key=006", true);
                }
            }
            #endregion

            // Assumes "UM_ID" is set whenever "A_Name" is; calling ToString on a missing value
            // throws NullReferenceException.
            bool isuser = UserPopedom.isuser("i_ShowInfo", Convert.ToInt64(Session["UM_ID"].ToString()));

            if (!isuser)
            {
                string keys = "../err.aspx?key=001&url=index.aspx";

                Response.Redirect(keys, true);
            }
        }
    }
    #endregion

    #region 数据绑定
    /// <summary>
    /// 绑定信息
    /// </summary>
    /// <param name="ciid"></param>
    private void BindData(long ciid)
    {
        // Kept in a hidden field so the click handlers know which record to audit after postback.
        hdCIID.Value = ciid.ToString();

        BLL.Show info = new BLL.Show();
        // Since ciid is a long, the filter text only ever holds digits after "SHI_ID =".
        string swhere = " Where SHI_ID =" + ciid.ToString();

        DataTable dt = info.GetDataTable(swhere, "");
        if (dt.Rows.Count > 0)
        {
            // Only the title is HTML-encoded; the content is assigned unchanged, so any markup
            // stored in it is rendered.
            lbtitle.Text = HttpUtility.HtmlEncode(dt.Rows[0]["SHI_Title"].ToString());
            lbcontent.Text = dt.Rows[0]["SHI_Content"].ToString();
            // Email and U_ID are set only when the record has them; the reject handler later tests
            // them for emptiness before notifying.
            if (dt.Rows[0]["U_Email"].ToString() != "")
            {
                Email.Value = dt.Rows[0]["U_Email"].ToString();
            }

            if (dt.Rows[0]["U_ID"].ToString() != "")
            {
                U_ID.Value = dt.Rows[0]["U_ID"].ToString();
            }

            lbuname.Text = dt.Rows[0]["UI_Name"].ToString();

            // A DBNull column turns into an empty string through ToString, so this test also
            // covers nulls. The date is shown in the current culture's short format.
            if (dt.Rows[0]["SHI_BeginTime"].ToString() != "")
            {
                lbbegintime.Text = Convert.ToDateTime(dt.Rows[0]["SHI_BeginTime"]).ToShortDateString();
            }
            else
            {
                lbbegintime.Text = "";
            }

            if (dt.Rows[0]["SHI_EndTime"].ToString() != "")
            {
                lbendtime.Text = Convert.ToDateTime(dt.Rows[0]["SHI_EndTime"]).ToShortDateString();
            }
            else
            {
                lbendtime.Text = "";
            }
            lbctname.Text = dt.Rows[0]["SHT_Name"].ToString();
            lbplace.Text = dt.Rows[0]["SHI_Place"].ToString();
            lbsponsor.Text = dt.Rows[0]["SHI_Sponsor"].ToString();
            lbundertake.Text = dt.Rows[0]["SHI_Undertake"].ToString();
            lbcoorganizor.Text = dt.Rows[0]["SHI_Coorganizor"].ToString();

            if (dt.Rows[0]["A_ID"].ToString() != "")
            {
                hdAID.Value = dt.Rows[0]["A_ID"].ToString();
            }

            if (dt.Rows[0]["SHI_AddTime"].ToString() != "")
            {
                lbaddtime.Text = Convert.ToDateTime(dt.Rows[0]["SHI_AddTime"]).ToShortDateString();
            }
            else
            {
                lbaddtime.Text = "";
            }

            // When either A_IsAudited or A_ID is present, the label shows "审核已通过" (passed) or
            // "审核未通过" (not passed) from A_IsAudited, and hdAID is set again. Otherwise it shows
            // "未审核" (not audited).
            if (dt.Rows[0]["A_IsAudited"] != DBNull.Value || dt.Rows[0]["A_ID"] != DBNull.Value)
            {
                if (Convert.ToBoolean(dt.Rows[0]["A_IsAudited"]) == true)
                {
                    lblMessage.Text = "审核已通过";
                }
                else if (Convert.ToBoolean(dt.Rows[0]["A_IsAudited"]) == false)
                {
                    lblMessage.Text = "审核未通过";
                }
                hdAID.Value = dt.Rows[0]["A_ID"].ToString();
            }
            else
            {
                lblMessage.Text = "未审核";
            }
        }
    }
    #endregion

    /// <summary>
    /// 审核通过
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btAuditing_Click(object sender, EventArgs e)
    {
        // Any exception goes to the error file and no alert is registered, so the page just
        // reloads.
        try
        {
            BLL.Show bll = new BLL.Show();
            draleviaFactory.Log eventlog = new draleviaFactory.Log();
            draleviaFactory.ELog eventelog = new draleviaFactory.ELog();
            //管理员日志记录赋值
            eventelog.L_Title = "展会信息管理";
            eventelog.L_MF = "展会信息列表管理";
            // The admin id is narrowed to int for the log entry, so a value above Int32.MaxValue
            // throws OverflowException, which the catch below handles.
            if (Session["UM_ID"].ToString() != "")
            {
                eventelog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }
            // A non-empty hdAID means an audit row already exists and is updated. Otherwise
            // AddIsAditing creates one. An approval passes empty reason and advice strings.
            if (hdAID.Value != "")
            {
                // A negative result counts as failure; zero or any positive value counts as
                // success.
                int result = bll.SetIsAuditing(Convert.ToInt64(hdAID.Value), Convert.ToInt64(hdCIID.Value), true, "", "");

                //判断是否修改成功
                if (result < 0)
                {
                    eventelog.L_Content = "更改展会审核信息失败.";
                    string url = "ShowInfoList.aspx";
                    // The script block, registered under key "01", calls alertmsg with the message
                    // and the list page to return to.
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + url + "\")</script>");

                }
                else
                {
                    eventelog.L_Content = "更改展会审核信息成功.";
                    string url = "ShowInfoList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + url + "\")</script>");
                }
            }
            else
            {
                int result = bll.AddIsAditing(Convert.ToInt64(hdCIID.Value), true, "", "");

                //判断是否修改成功
                if (result < 0)
                {
                    eventelog.L_Content = "更改展会审核信息失败.";
                    string url = "ShowInfoList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + url + "\")</script>");

                }
                else
                {
                    eventelog.L_Content = "更改展会审核信息成功.";
                    string url = "ShowInfoList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + url + "\")</script>");
                }
            }
            // The log entry is written after either branch, whatever the result, with the content
            // text set by the outcome.
            eventlog.add(eventelog);
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }

    /// <summary>
    /// 审核未通过
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btadd_Click(object sender, EventArgs e)
    {
        try
        {
            BLL.Show bll = new BLL.Show();
            draleviaFactory.Log eventlog = new draleviaFactory.Log();
            draleviaFactory.ELog eventelog = new draleviaFactory.ELog();
            //管理员日志记录赋值
            eventelog.L_Title = "展会信息管理";
            eventelog.L_MF = "展会信息列表管理";
            if (Session["UM_ID"].ToString() != "")
            {
                eventelog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }
            if (hdAID.Value != "")
            {
                
                // A rejection passes the trimmed reason and advice text areas along with the false
                // audit flag.
                int result = bll.SetIsAuditing(Convert.ToInt64(hdAID.Value), Convert.ToInt64(hdCIID.Value), false, tareason.Value.Trim(), taadvice.Value.Trim());

                //判断是否修改成功
                if (result < 0)
                {
                    eventelog.L_Content = "更改展会审核信息失败.";
                    string url = "ShowInfoList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + url + "\")</script>");

                }
                else
                {

                    // The penalty settings come from the first row of the FaithSet table.
                    BLL.FaithSet faith = new BLL.FaithSet();
                    DataTable dt = faith.getdatatable();
                    //一般错级相关设置
                    if (rbcommonerror.Checked == true)
                    {
                        // With no settings row, only the user's error counter is raised.
                        if (dt.Rows.Count > 0)
                        {
                            if (dt.Rows[0]["BF_ErrMoney"].ToString() != "")
                            {
                                // For a common error, BF_ErrMoney is parsed as int, so a value
                                // such as "5" deducts 5, while "5.5" throws FormatException into
                                // the catch. BF_ErrFath is deducted the same way through
                                // deductfaithmongy.
                                UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_ErrMoney"].ToString()));
                            }
                            if (dt.Rows[0]["BF_ErrFath"].ToString() != "")
                            {
                                UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_ErrFath"].ToString()));
                            }
                        }
                        // A common error adds 1 to the user's common-error count. If neither radio
                        // button is checked, no penalty or counter change is made.
                        UserReg.AddUserCommonErr(Convert.ToInt64(U_ID.Value), 1);
                    }
                    else if (rbgravenesserror.Checked == true) //严重级相关设置
                    {
                        if (dt.Rows.Count > 0)
                        {
                            if (dt.Rows[0]["BF_Fath"].ToString() != "")
                            {
                                // For a serious error, BF_Fath is deducted as an int, but BF_Money
                                // is parsed as decimal, unlike the common-error branch.
                                UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_Fath"].ToString()));
                            }
                            if (dt.Rows[0]["BF_Money"].ToString() != "")
                            {
                                UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToDecimal(dt.Rows[0]["BF_Money"].ToString()));
                            }
                        }
                        // A serious error adds 1 to the user's malice-error count.
                        UserReg.AddUserMaliceErr(Convert.ToInt64(U_ID.Value), 1);
                    }
                    // Notifications go out only when BindData found a user id and an email on the
                    // record.
                    if (U_ID.Value != "")
                    {
                        SendMessage(Convert.ToInt64(U_ID.Value));//发送站内消息
                    }
                    if (Email.Value != "")
                    {
                        // lbtitle.Text holds the HTML-encoded title, so the email carries the
                        // encoded form.
                        SendEmail(lbtitle.Text, Email.Value);
                    }
                    eventelog.L_Content = "更改展会审核信息成功.";
                    string url = "ShowInfoList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + url + "\")</script>");
                }
            }
            else
            {
                // This branch creates the audit row. Here the notifications are sent before the
                // penalties, the reverse of the update branch above.
                int result = bll.AddIsAditing(Convert.ToInt64(hdCIID.Value), false, tareason.Value.Trim(), taadvice.Value.Trim());

                //判断是否修改成功
                if (result < 0)
                {
                    eventelog.L_Content = "更改展会审核信息失败.";
                    string url = "ShowInfoList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + url + "\")</script>");

                }
                else
                {
                    if (U_ID.Value != "")
                    {
                        SendMessage(Convert.ToInt64(U_ID.Value));//发送站内消息
                    }
                    if (Email.Value != "")
                    {
                        SendEmail(lbtitle.Text, Email.Value);
                    }

                    BLL.FaithSet faith = new BLL.FaithSet();
                    DataTable dt = faith.getdatatable();
                    //一般错级相关设置
                    if (rbcommonerror.Checked == true)
                    {
                        if (dt.Rows.Count > 0)
                        {
                            if (dt.Rows[0]["BF_ErrMoney"].ToString() != "")
                            {
                                UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_ErrMoney"].ToString()));
                            }
                            if (dt.Rows[0]["BF_ErrFath"].ToString() != "")
                            {
                                UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_ErrFath"].ToString()));
                            }
                        }
                        UserReg.AddUserCommonErr(Convert.ToInt64(U_ID.Value), 1);
                    }
                    else if (rbgravenesserror.Checked == true) //严重级相关设置
                    {
                        if (dt.Rows.Count > 0)
                        {
                            if (dt.Rows[0]["BF_Fath"].ToString() != "")
                            {
                                UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_Fath"].ToString()));
                            }
                            if (dt.Rows[0]["BF_Money"].ToString() != "")
                            {
                                UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToDecimal(dt.Rows[0]["BF_Money"].ToString()));
                            }
                        }
                        UserReg.AddUserMaliceErr(Convert.ToInt64(U_ID.Value), 1);
                    }
                    eventelog.L_Content = "更改展会审核信息成功.";
                    string url = "ShowInfoList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + url + "\")</script>");

                }
            }
            // The log is written whether the update succeeded or failed.
            eventlog.add(eventelog);
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }

    #region 发送站内消息
    /// <summary>
    /// 发送站内消息
    /// </summary>
    /// <param name="U_ID"></param>
    private void SendMessage(long U_ID)
    {
        try
        {
            // Site-wide settings; only their first row is read.
            DataTable webinfos = WebInfoFactory.GetWebInfo();

            if (webinfos.Rows.Count > 0)
            {
                #region 发送站内消息

                // The column value is compared case-insensitively with "true", so a boolean stored
                // as "True" matches.
                if (webinfos.Rows[0]["WI_IsNote"].ToString().ToLower() == "true")
                {
                    // The message is filled with empty contact fields and -1 for the C_ID,
                    // Province_ID and U_ID ids. Only UR_ID carries the audited user's id.
                    EMessage sendnote = new EMessage();
                    Message send = new Message();
                    sendnote.C_ID = -1;
                    sendnote.M_Adress = "";
                    sendnote.M_CompanyName = "";
                    sendnote.M_Email = "";
                    sendnote.M_FFHM = "";
                    sendnote.M_FGH = "";
                    sendnote.M_FHM = "";
                    sendnote.M_FQH = "";
                    sendnote.M_HasReply = false;
                    sendnote.M_Moblie = "";
                    sendnote.M_PFHao = "";
                    sendnote.M_PHMa = "";
                    sendnote.M_Phone = "";
                    sendnote.M_PQHao = "";
                    // The message is marked with receiver type "administrator" and sender type
                    // "user", exactly as set here.
                    sendnote.M_RecverType = "administrator";
                    sendnote.M_Restore = false;
                    sendnote.M_SenderType = "user";
                    // Both title and text fall back to an empty string when the settings leave
                    // them blank or null.
                    if (webinfos.Rows[0]["WI_NoteTitle"].ToString() != "")
                    {
                        sendnote.M_Title = webinfos.Rows[0]["WI_NoteTitle"].ToString();
                    }
                    else
                    {
                        sendnote.M_Title = "";
                    }
                    if (webinfos.Rows[0]["WI_NoteText"].ToString() != "")
                    {
                        sendnote.M_Content = webinfos.Rows[0]["WI_NoteText"].ToString();
                    }
                    else
                    {
                        sendnote.M_Content = "";
                    }
                    sendnote.M_UserName = "";
                    sendnote.M_UserType = false;
                    sendnote.Province_ID = -1;
                    sendnote.U_ID = -1;
                    sendnote.UR_ID = U_ID;
                    // returnvalue is passed by reference, but it is not read after the call.
                    int returnvalue = 0;
                    send.Add(sendnote, ref returnvalue);

                }
                #endregion
            }
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }
    #endregion

    #region 发送邮箱
    /// <summary>
    /// 发送邮箱
    /// </summary>
    /// <param name="title"></param>
    /// <param name="Email"></param>
    private void SendEmail(string title, string Email)
    {
        try
        {
            // This method reads Rows[0] without a row count check, so an empty settings table
            // throws IndexOutOfRangeException, which is caught below.
            DataTable webinfos = WebInfoFactory.GetWebInfo();

            SendMail sendmails = new SendMail();

            // The email is sent only when WI_IsEmail reads "true" in any letter case.
            if (webinfos.Rows[0]["WI_IsEmail"].ToString().ToLower() == "true")
            {
                #region 发送邮箱

                // The current server's record supplies S_URL, the base of the login link in the
                // email.
                int sid = draleviaFactory.Server.GetCurrentServerID();
                Server server = new Server();
                EServer eserver = new EServer();
                eserver = server.GetDataReader(sid);
                string mtitle = "商业信息审核报告";
                StringBuilder sbu = new StringBuilder();
                // The body names the site and the rejected title, then links to S_URL followed by
                // "login." and WI_Suffix. For example, a suffix of "aspx" makes the link end in
                // "login.aspx".
                string[] temval = { "您在" + webinfos.Rows[0]["WI_Name"].ToString() + "“" + title + "”审核未通过<br/>快到以下地址修改：<a href=" + eserver.S_URL.ToString() + "login." + webinfos.Rows[0]["WI_Suffix"].ToString() + ">" + webinfos.Rows[0]["WI_Name"].ToString() + "</a>" };
                // The template's "{$samil$}" placeholder is replaced with the body string built
                // above.
                string[] tem = { "{$samil$}"};
                // The filled template from /templateEmail/SentEmail.htm is sent to the user's
                // address with the fixed report subject.
                sendmails.SendEnail(Email, mtitle, TemplateEmail.GetContent(temval, tem, "/templateEmail/SentEmail.htm"));
                #endregion
            }
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }
    #endregion
}
