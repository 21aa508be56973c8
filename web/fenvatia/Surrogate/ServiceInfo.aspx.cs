/*
 * Shows one service-information record to a logged-in administrator and saves an approve or reject
 * decision on it. Page_Load always runs IsUse first, which may end or redirect the response. On
 * the first request it reads S_ID from the query string, keeps it in ViewState and fills the
 * labels and hidden fields through getsurroage. The approve and reject handlers later read that
 * ViewState id and the hidden A_ID: a non-empty A_ID updates the existing audit row, and an empty
 * one adds a new row. A rejection also messages and emails the owner and applies the penalty
 * picked by the radio buttons, using the hidden U_ID.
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

public class fenvatia_Surrogate_ServiceInfo : System.Web.UI.Page
{
    /// <summary>
    /// Static, so one value is shared by every request and user of this page; the handlers take the
    /// record id from ViewState instead.
    /// </summary>
    public static long S_ID;
    protected HtmlHead Head1;
    protected Label lbtitle;
    protected Label lbcontent;
    protected Label lbname;
    protected Label lbaddtime;
    protected Label lbstid;
    protected Label lbendtime;
    protected Image Image1;
    protected Label lbrea;
    protected Label lbjianyi;
    protected Label lbUI_Name;
    protected Button btnAuditing;
    protected Button Button3;
    protected Label lblMessage;
    /// <summary>
    /// Owner's user id, set by getsurroage. It round-trips in the form so the reject handler can
    /// use it for the site message and the penalty calls.
    /// </summary>
    protected HtmlInputHidden U_ID;
    /// <summary>
    /// Id of the existing audit row, or empty when the record has never been audited; this decides
    /// between update and add in both handlers.
    /// </summary>
    protected HtmlInputHidden A_ID;
    /// <summary>
    /// The rejection email is sent only when this value is non-empty.
    /// </summary>
    protected HtmlInputHidden Email;
    /// <summary>
    /// Only rbcommonerror and rbgravenesserror trigger penalties on rejection; neither branch
    /// checks rbnoerror, so it applies none.
    /// </summary>
    protected RadioButton rbnoerror;
    protected RadioButton rbcommonerror;
    protected RadioButton rbgravenesserror;
    protected TextBox tbA_Reason;
    protected TextBox tbA_Advice;
    protected Button Button1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on postbacks too, so the button handlers are also covered by the login, licence and
        // permission checks.
        IsUse();
        if (!this.Page.IsPostBack)
        {
            // An absent or empty S_ID leaves every label blank and puts no S_ID in ViewState.
            if (draleviaCommon.XYRequest.GetQueryString("S_ID") != "")
            {
                // A non-numeric S_ID throws FormatException, and Page_Load has no catch.
                S_ID = Convert.ToInt64(XYRequest.GetQueryString("S_ID"));
                // Kept in ViewState so the approve and reject postbacks know which record to
                // audit.
                ViewState["S_ID"] = S_ID;
                getsurroage(Convert.ToInt64(XYRequest.GetQueryString("S_ID")));
            }
        }
    }

    /// <summary>
    /// 判断用户是否登录及相应许可设置
    /// </summary>
    private void IsUse()
    {
        #region 用未登录退出
        // No A_Name in the session means no login: the script sends the parent frame to the logout
        // page, and Response.End stops all further processing.
        if (Session["A_Name"] == null)
        {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
            return;
        }
        #endregion

        #region 判断系统版本
        // Licence checks run only when the product name of the factory assembly contains BUSINESS;
        // other builds go straight to the permission check.
        if (System.Diagnostics.FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
        {
            // Result 0 redirects with key 004, 1 or 2 with key 005, and -1 with key 006; any other
            // value lets the request continue.
            int result = draleviaCommon.Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
            if (result == 0)
            {
                Response.Redirect("../err.aspx?key=004", true);
                return;
            }
            else if (result == 1 || result == 2)
            {
                Response.Redirect("../err.aspx?key=005", true);
                return;
            }
            else if (result == -1)
            {
                Response.Redirect("../err.aspx?key=006", true);
                return;
            }
        }
        #endregion

        #region 没有权限退出
        // The admin in Session UM_ID must hold the i_ServiceInfo permission. The redirect passes
        // true, so the response ends there.
        if (!draleviaFactory.UserPopedom.isuser("i_ServiceInfo", Convert.ToInt64(Session["UM_ID"].ToString())))
        {
            string urlstr = "../err.aspx?key=001&url=index.aspx";
            Response.Redirect(urlstr, true);
        }
        #endregion

    }
    #region 加载服务初始数据
    //加载服务初始数据
    private void getsurroage(long S_ID)
    {
        draleviaFactory.EsrviecInfo Essrvice = new draleviaFactory.EsrviecInfo();

        //加载服务信息
        Essrvice = draleviaFactory.ServiceInfo.getdatareader(Convert.ToInt64(XYRequest.GetQueryString("S_ID")));

        // A null record leaves every control at its markup default, including empty U_ID and A_ID,
        // so a later reject would have no owner to notify.
        if (Essrvice!=null)
        {

            // Title and owner name are HTML-encoded, but S_Content is assigned unchanged and
            // renders as markup.
            lbtitle.Text = HttpUtility.HtmlEncode(Essrvice.S_Title.ToString());
            lbname.Text = HttpUtility.HtmlEncode(Essrvice.U_Name.ToString());
            lbcontent.Text = Essrvice.S_Content.ToString();
            // ToShortDateString formats both dates with the server's current culture.
            lbaddtime.Text = Essrvice.S_Addtime.ToShortDateString();
            lbendtime.Text = Essrvice.S_EndTime.ToShortDateString();
            if (Essrvice.U_ID.ToString() != "")
            {
                U_ID.Value = Essrvice.U_ID.ToString();
            }
            // With an attachment, the URL is S_URL and At_Path joined with no separator added, so
            // any slash between them has to be in one of the two values.
            if (Essrvice.At_Path.ToString() != "")
            {
                Image1.ImageUrl = Essrvice.S_URL.ToString() + Essrvice.At_Path.ToString();
            }
            else
            { //显示默认LOGO            
                BLL.WebConfig bllun = new BLL.WebConfig();
                Model.WebConfigInfo inun = new Model.WebConfigInfo();
                inun = bllun.GetWebConfigInfo();
                // Without an attachment, the default logo comes from the images folder of the
                // template set in the site configuration.
                Image1.ImageUrl = "/templates/" + inun.Templatepath + "/images/WelcomeInfro_32.gif";
            }

            lbUI_Name.Text = Essrvice.UI_Name.ToString();
            lbstid.Text = Essrvice.ST_Name.ToString();
            // Only the two exact stored strings get their own message; any other value, including
            // an empty one, shows 未审核.
            if (Essrvice.A_IsAudited.ToString() == "审核已经通过")
                lblMessage.Text = "审核已经通过";
            else
            {
                if (Essrvice.A_IsAudited.ToString() == "审核没有通过")
                    lblMessage.Text = "审核没有通过";
                else
                    lblMessage.Text = "未审核";
            }
            // lbrea shows the stored advice and lbjianyi shows the stored reason.
            lbrea.Text = Essrvice.A_Advice.ToString();
            lbjianyi.Text = Essrvice.A_Reason.ToString();
            // An empty A_ID makes both audit handlers add a new audit row instead of updating one.
            if (Essrvice.A_ID.ToString() != "")
            {
                A_ID.Value = Essrvice.A_ID.ToString();
            }
            else
            {
                A_ID.Value = "";
            }
        }

    }
    #endregion
    /// <summary>
    /// Both handlers return to the list without saving anything.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        Response.Redirect("ServiceList.aspx");
    }
    protected void Btnexit_Click(object sender, EventArgs e)
    {
        Response.Redirect("ServiceList.aspx");
    }
    #region 审核通过
    /// <summary>
    /// Approves the record and then shows an alert that goes back to ServiceList.aspx. The outcome
    /// is written to the operation log, and an exception is only written to the error file, with no
    /// alert.
    /// </summary>
    protected void btnAuditing_Click(object sender, EventArgs e)
    {
        try
        {
            draleviaFactory.Log Log = new draleviaFactory.Log();
            draleviaFactory.ELog Nodes = new draleviaFactory.ELog();
            Nodes.L_Title = "服务信息管理";
            Nodes.L_MF = "商业信息管理";
            // If UM_ID is missing from the session, ToString throws before any audit is saved, and
            // the catch handles it.
            if (Session["UM_ID"].ToString() != "")
            {
                Nodes.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }
            draleviaFactory.EAuditing Eaudit = new draleviaFactory.EAuditing();
            draleviaFactory.Auditing audit = new draleviaFactory.Auditing();
            //判断是否审核过
            if (A_ID.Value.ToString() != "")
            {
                Eaudit.A_IsAudited = true;
                Eaudit.A_ID = Convert.ToInt64(A_ID.Value);
                // The ViewState id from the first load names the record, and DescTabName ties the
                // audit row to the service table.
                Eaudit.DescTabID = Convert.ToInt64(ViewState["S_ID"]);
                Eaudit.DescTabName = "i_ServiceInfo";
                int result = 0;
                audit.UpdateIsAuditing(Eaudit);
                result = audit.UpdateIsAuditing(Eaudit);
                // Only a positive return counts as success; zero or a negative value shows the
                // failure alert.
                if (result > 0)
                {
                    Nodes.L_Content = "审核服务信息成功";
                    string uu = "ServiceList.aspx";
                    // RegisterClientScriptBlock keeps only the first block for a given type and
                    // key, and every alert here uses key 01.
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + uu + "\")</script>");
                }
                else
                {
                    Nodes.L_Content = "审核服务信息失败";
                    string uuu = "ServiceList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + uuu + "\")</script>");
                }
                // The log entry is written whether the audit succeeded or not, after the alert has
                // been registered.
                Log.add(Nodes);
            }
            else
            {
                Eaudit.A_IsAudited = true;
                Eaudit.DescTabID = Convert.ToInt64(ViewState["S_ID"]);
                Eaudit.DescTabName = "i_ServiceInfo";
                int result = 0;
                // Used when there is no audit row yet; a positive return from Add counts as
                // success.
                result = audit.Add(Eaudit);
                if (result > 0)
                {
                    Nodes.L_Content = "审核服务信息成功";
                    string u = "ServiceList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + u + "\")</script>");
                }
                else
                {
                    Nodes.L_Content = "审核服务信息失败";
                    string uu = "ServiceList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + uu + "\")</script>");
                }
                Log.add(Nodes);
            }
        }
        catch (Exception ex)
        {
            BLL.ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }
    #endregion
    #region 审核不通过
    /// <summary>
    /// Rejects the record with the trimmed reason and advice. Only when the save succeeds does it
    /// notify the owner and apply the penalty picked by the radio buttons; a failed save skips
    /// both, and any exception ends in the error file.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            draleviaFactory.Log Log = new draleviaFactory.Log();
            draleviaFactory.ELog Nodes = new draleviaFactory.ELog();
            Nodes.L_Title = "服务信息管理";
            Nodes.L_MF = "商业信息管理";
            if (Session["UM_ID"].ToString() != "")
            {
                Nodes.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }

            draleviaFactory.EAuditing Eaudit = new draleviaFactory.EAuditing();
            draleviaFactory.Auditing audit = new draleviaFactory.Auditing();
            //判断是否提交过
            if (A_ID.Value.ToString() != "")
            {
                Eaudit.A_IsAudited = false;
                Eaudit.A_Reason = tbA_Reason.Text.Trim();
                Eaudit.A_Advice = tbA_Advice.Text.Trim();
                Eaudit.A_ID = Convert.ToInt64(A_ID.Value.ToString());
                Eaudit.DescTabID = Convert.ToInt64(ViewState["S_ID"]);
                Eaudit.DescTabName = "i_ServiceInfo";
                int result = audit.UpdateIsAuditing(Eaudit);
                if (result > 0)
                {
                    //非官方地址 发送短消息内容
                    if (U_ID.Value != "")
                    {

                        // SendMessage catches its own errors, so a messaging failure does not stop
                        // the email or the penalties.
                        SendMessage(Convert.ToInt64(U_ID.Value));
                    }
                    //发送邮件信息
                    if (Email.Value != "")
                    {
                        // Sends the rejection email using the title already shown on the page.
                        SendEmail(lbtitle.Text, Email.Value);
                    }
                    //信息审核操作完扣除次数
                    BLL.FaithSet bll = new BLL.FaithSet();
                    // Penalty amounts come only from the first settings row. An empty table or an
                    // empty cell skips that deduction, but the error counter below still goes up.
                    DataTable dt = bll.getdatatable();
                    // For a common error, BF_ErrMoney is taken off the publishing count and
                    // BF_ErrFath off trust; for example, with values 2 and 5 the owner loses 2
                    // counts and 5 trust points and gets one common-error mark.
                    if (rbcommonerror.Checked == true)
                    {
                        if (dt.Rows.Count > 0)
                        {
                            if (dt.Rows[0]["BF_ErrMoney"].ToString() != "")
                            {
                                //扣发布虚拟条数
                                draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_ErrMoney"].ToString()));
                            }

                            if (dt.Rows[0]["BF_ErrFath"].ToString() != "")
                            {
                                //扣信任度
                                draleviaFactory.UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_ErrFath"].ToString()));
                            }
                        }
                        // An empty U_ID makes Convert.ToInt64 throw FormatException here, after
                        // the audit has already been saved; the catch only logs it.
                        draleviaFactory.UserReg.AddUserCommonErr(Convert.ToInt64(U_ID.Value), 1);
                    }
                    else
                    {
                        // A grave error uses BF_Fath and BF_Money instead, and BF_Money is parsed
                        // as decimal rather than int.
                        if (rbgravenesserror.Checked == true)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                if (dt.Rows[0]["BF_Fath"].ToString() != "")
                                {
                                    //扣信任度
                                    draleviaFactory.UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_Fath"].ToString()));
                                }

                                if (dt.Rows[0]["BF_Money"].ToString() != "")
                                {
                                    //扣发布虚拟条数
                                    draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToDecimal(dt.Rows[0]["BF_Money"].ToString()));
                                }
                            }
                            // Adds one malicious-error mark to the owner, even when the settings
                            // table had no rows.
                            draleviaFactory.UserReg.AddUserMaliceErr(Convert.ToInt64(U_ID.Value), 1);
                        }
                    }
                    // Penalties do not affect the reported result; success here reflects only the
                    // audit save.
                    Nodes.L_Content = "审核服务信息成功";
                    string uu = "ServiceList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + uu + "\")</script>");
                }
                else
                {
                    Nodes.L_Content = "审核服务信息失败";
                    string uuu = "ServiceList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + uuu + "\")</script>");
                }
                Log.add(Nodes);
            }
            else
            {
                // First audit of this record: the same rejection data as the update branch,
                // without an A_ID.
                Eaudit.A_IsAudited = false;
                Eaudit.A_Reason = tbA_Reason.Text.Trim();
                Eaudit.A_Advice = tbA_Advice.Text.Trim();
                Eaudit.DescTabID = Convert.ToInt64(ViewState["S_ID"]);
                Eaudit.DescTabName = "i_ServiceInfo";
                int result = audit.Add(Eaudit);
                if (result > 0)
                {
                    //非官方地址 发送短消息内容
                    if (U_ID.Value != "")
                    {

                        SendMessage(Convert.ToInt64(U_ID.Value));
                    }
                    //发送邮件信息
                    if (Email.Value != "")
                    {
                        SendEmail(lbtitle.Text, Email.Value);
                    }
                    //信息审核操作完扣除次数
                    BLL.FaithSet bll = new BLL.FaithSet();
                    DataTable dt = bll.getdatatable();
                    // The penalty logic is the same as in the update branch, driven by the same
                    // radio buttons and settings row.
                    if (rbcommonerror.Checked == true)//一般不合法
                    {
                        if (dt.Rows.Count > 0)
                        {
                            if (dt.Rows[0]["BF_ErrMoney"].ToString() != "")
                            {
                                //扣发布虚拟条数
                                draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_ErrMoney"].ToString()));
                            }

                            if (dt.Rows[0]["BF_ErrFath"].ToString() != "")
                            {
                                //扣信任度
                                draleviaFactory.UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_ErrFath"].ToString()));
                            }
                        }
                        draleviaFactory.UserReg.AddUserCommonErr(Convert.ToInt64(U_ID.Value), 1);
                    }
                    else
                    {
                        if (rbgravenesserror.Checked == true)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                if (dt.Rows[0]["BF_Fath"].ToString() != "")
                                {
                                    //扣信任度
                                    draleviaFactory.UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_Fath"].ToString()));
                                }

                                if (dt.Rows[0]["BF_Money"].ToString() != "")
                                {
                                    //扣发布虚拟条数
                                    draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToDecimal(dt.Rows[0]["BF_Money"].ToString()));
                                }
                            }
                            draleviaFactory.UserReg.AddUserMaliceErr(Convert.ToInt64(U_ID.Value), 1);
                        }
                    }
                    Nodes.L_Content = "审核服务信息成功";
                    string uu = "ServiceList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + uu + "\")</script>");
                }
                else
                {
                    Nodes.L_Content = "审核服务信息失败";
                    string uuu = "ServiceList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + uuu + "\")</script>");
                }
                // Logged whatever the outcome, just as in the update branch.
                Log.add(Nodes);
            }
        }
        catch (Exception ex)
        {
            BLL.ErrMessage.WriteErrFile(ex, "dralevia");
        }

    }
    #region 发送站内短消息
    /// <summary>
    /// Sends the site's configured note to user U_ID, but only when the first web-info row has
    /// WI_IsNote equal to true, ignoring case. An empty table sends nothing, and fields not tied to
    /// a person get empty strings or -1.
    /// </summary>
    private void SendMessage(long U_ID)//内容是未审核通过
    {
        try
        {
            DataTable dt = null;
            dt = draleviaFactory.WebInfoFactory.GetWebInfo();
            //取得公司信息
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["WI_IsNote"].ToString().ToLower() == "true")
                {
                    #region 发送站内消息
                    draleviaFactory.EMessage EMesssage = new draleviaFactory.EMessage();
                    draleviaFactory.Message Message = new draleviaFactory.Message();
                    EMesssage.C_ID = -1;
                    EMesssage.M_Adress = "";
                    EMesssage.M_CompanyName = "";
                    EMesssage.M_Email = "";
                    EMesssage.M_FFHM = "";
                    EMesssage.M_FGH = "";
                    EMesssage.M_FHM = "";
                    EMesssage.M_FQH = "";
                    EMesssage.M_HasReply = false;
                    EMesssage.M_Moblie = "";
                    EMesssage.M_PFHao = "";
                    EMesssage.M_PHMa = "";
                    EMesssage.M_Phone = "";
                    EMesssage.M_PQHao = "";
                    EMesssage.M_RecverType = "administrator";
                    EMesssage.M_Restore = false;
                    EMesssage.M_SenderType = "user";
                    // An empty configured title or text becomes an empty string.
                    if (dt.Rows[0]["WI_NoteTitle"].ToString() != "")
                    {
                        EMesssage.M_Title = dt.Rows[0]["WI_NoteTitle"].ToString();
                    }
                    else
                    {
                        EMesssage.M_Title = "";
                    }
                    if (dt.Rows[0]["WI_NoteText"].ToString() != "")
                    {
                        EMesssage.M_Content = dt.Rows[0]["WI_NoteText"].ToString();
                    }
                    else
                    {
                        EMesssage.M_Content = "";
                    }

                    EMesssage.M_UserName = "";
                    EMesssage.M_UserType = false;
                    EMesssage.Province_ID = -1;
                    EMesssage.U_ID = -1;
                    // The parameter becomes the recipient in UR_ID, while the message's own U_ID
                    // stays -1.
                    EMesssage.UR_ID = U_ID;
                    int OKNo = 0;
                    Message.Add(EMesssage, ref OKNo);

                    #endregion
                }
            }
        }
        catch (Exception ex)
        {
            // Failures are only logged, so the caller's audit and penalties go ahead.
            BLL.ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }
    #endregion

    #region 发送邮件通知信息
    /// <summary>
    /// Emails a rejection notice for title to Email when the first web-info row has WI_IsEmail
    /// equal to true, ignoring case.
    /// </summary>
    private void SendEmail(string title, string Email)
    {
        try
        {
            DataTable dt = null;
            dt = draleviaFactory.WebInfoFactory.GetWebInfo();
            //取得公司信息
            BLL.SendMail sendmail = new BLL.SendMail();
            // There is no row-count check here, unlike SendMessage; an empty web-info table
            // throws, and the catch logs it.
            if (dt.Rows[0]["WI_IsEmail"].ToString().ToLower() == "true")
            {
                #region 发送邮件消息
                int serid = draleviaFactory.Server.GetCurrentServerID();
                draleviaFactory.Server server = new draleviaFactory.Server();
                draleviaFactory.EServer sermodel = new draleviaFactory.EServer();
                // The current server record supplies S_URL, the base of the login link in the
                // email.
                sermodel = server.GetDataReader(serid);

                string Subject = "商业信息审核报告";//邮件标题
                // One HTML string holds the site name, the quoted title and an anchor to S_URL
                // plus login. plus WI_Suffix; with suffix aspx, for example, the link ends in
                // login.aspx.
                string[] PostList ={ "您在" + dt.Rows[0]["WI_Name"].ToString() + "“" + title + "”审核未通过<br/>快到以下地址修改：<a href=" + sermodel.S_URL.ToString() + "login." + dt.Rows[0]["WI_Suffix"].ToString() + ">" + dt.Rows[0]["WI_Name"].ToString() + "</a>" };//原地址
                string[] WebSite ={ "{$samil$}" };//替换地址
                // The body is built from the SentEmail.htm template, using the PostList and
                // WebSite arrays paired by position.
                sendmail.SendEnail(Email, Subject, BLL.TemplateEmail.GetContent(PostList, WebSite, "/templateEmail/SentEmail.htm"));
                #endregion
            }
        }
        catch (Exception ex)
        {
            // Send errors are only logged, so the rejection still counts as successful.
            BLL.ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }
    #endregion
    #endregion
}
