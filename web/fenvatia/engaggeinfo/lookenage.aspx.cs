/*
 * Shows one recruitment record to an administrator and lets them approve or reject it. Page_Load
 * first runs IsUse, which checks the login session, the licence (only when the factory assembly's
 * product name contains BUSINESS) and the module permission. On the first request getlist then
 * fills the labels and the hidden fields A_ID, U_ID and Email from the view uv_engage_city_post.
 * The approve and reject handlers reload those hidden values with LoadAuditTarget, then update or
 * add an audit record, write a log entry and raise a client alert that returns to list.aspx. A
 * successful rejection also applies the configured penalties and notifies the publisher by site
 * message and email.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
public partial class fenvatia_engaggeinfo_lookenage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The first request runs both the checks and the data load. On a postback the controls
        // keep their values from view state, and IsUse runs again only when the session has no
        // A_Name, so its Response.End stops the page before any button handler runs.
        if (!Page.IsPostBack)
        {
            
            IsUse();
            getlist();
        }
        else if (Session["A_Name"] == null)
        {
            IsUse();
        }
    }
    /// <summary>
    /// 判断是否存在该模块权限
    /// </summary>
    private void IsUse()
    {
        if (Session["A_Name"] == null)
        {
            // Sends the enclosing window, not just this frame, to the login page. Response.End
            // stops the rest of the page.
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
            return;
        }
        // The licence check only runs when the product name contains BUSINESS. Codes 0, 1 or 2,
        // and -1 each redirect to their own error key, and any other return value lets the request
        // continue.
        if (System.Diagnostics.FileVersionInfo.GetVersionInfo(Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
        {
            //购买时间判断
            int a = draleviaCommon.Function.IsLicenceExist(Page.Server.MapPath("/licence"));
            if (a == 0)
            {
                Response.Redirect("../err.aspx?key=004", true);
            }
            else if (a == 1 || a == 2)
            {
                Response.Redirect("../err.aspx?key=005", true);
            }
            else if (a == -1)
            {
                Response.Redirect("../err.aspx?key=006", true);
            }
        }
        // This reads Session["UM_ID"], so it relies on the login having stored it. Passing true to
        // Redirect ends the response, so nothing after a failed check runs.
        if (draleviaFactory.UserPopedom.isuser("i_engageinfo", Convert.ToInt64(Session["UM_ID"].ToString())) == false)
        {
            string str = "../err.aspx?key=001&url=index.aspx";
            Response.Redirect(str, true);
        }
    }
    /// <summary>
    /// 获得信息详情
    /// </summary>
    private void getlist()
    {
        try
        {
            // EI_ID is converted to Int64 before it is put into the filter. A missing parameter
            // therefore becomes 0, and a non-numeric one throws, which the catch below logs.
            string str = " where EI_ID=" + Convert.ToInt64(Request.QueryString["EI_ID"]);
            DataTable dt = draleviaCommon.Function.GetDataTable(str, "", " uv_engage_city_post ");
            // Only the first row is used. If no row matches, this line throws and every label set
            // after the throw stays at its markup value.
            lbP_Name.Text = dt.Rows[0]["P_Name"].ToString();
            lbEI_Job.Text = dt.Rows[0]["EI_Job"].ToString();
            lbEI_Branch.Text = dt.Rows[0]["EI_Branch"].ToString();
            lbEI_EndDate.Text = dt.Rows[0]["EI_EndDate"].ToString();
            lbEI_Type.Text = dt.Rows[0]["EI_Type"].ToString();
            lbC_Name.Text = dt.Rows[0]["C_Name"].ToString();
            lbEI_Request.Text = dt.Rows[0]["EI_Request"].ToString();
            lbEI_Pay.Text = dt.Rows[0]["EI_Pay"].ToString();
            lbEI_Eb.Text = dt.Rows[0]["EI_Eb"].ToString();
            lbEI_Age.Text = dt.Rows[0]["EI_Age"].ToString();
            lbEI_Sex.Text = dt.Rows[0]["EI_Sex"].ToString();
            lbEI_Experience.Text = dt.Rows[0]["EI_Experience"].ToString();
            lbEI_Nationality.Text = dt.Rows[0]["EI_Nationality"].ToString();
            lbEI_AddDate.Text = dt.Rows[0]["EI_AddDate"].ToString();
            lbUI_Name.Text = dt.Rows[0]["UI_Name"].ToString();
            lbUI_Mobil.Text = dt.Rows[0]["UI_Mobil"].ToString();
            // The fax label joins the non-empty parts with "-". For example, parts 86, 010,
            // 1234567 and an empty extension give 86-010-1234567. If the first part is empty,
            // later parts are appended to the label's existing text, each with a leading "-".
            if (dt.Rows[0]["UI_FaxGuoBao"].ToString() != "")
            {
                lbUI_Fax.Text = dt.Rows[0]["UI_FaxGuoBao"].ToString();
            }
            if (dt.Rows[0]["UI_Fax"].ToString() != "")
            {
                lbUI_Fax.Text += "-" + dt.Rows[0]["UI_Fax"].ToString();
            }
            if (dt.Rows[0]["UI_FHaoMa"].ToString() != "")
            {
                lbUI_Fax.Text += "-" + dt.Rows[0]["UI_FHaoMa"].ToString();
            }
            if (dt.Rows[0]["UI_FJiHao"].ToString() != "")
            {
                lbUI_Fax.Text += "-" + dt.Rows[0]["UI_FJiHao"].ToString();
            }
            // The contact telephone is assembled the same way from four columns, skipping empty
            // ones.
            if (dt.Rows[0]["UI_LinkTelephone"].ToString() != "")
            {
                lbUI_LinkTelephone.Text = dt.Rows[0]["UI_LinkTelephone"].ToString();
            }
            if (dt.Rows[0]["UI_LinkQuHao"].ToString() != "")
            {
                lbUI_LinkTelephone.Text += "-" + dt.Rows[0]["UI_LinkQuHao"].ToString();
            }
            if (dt.Rows[0]["UI_LinkCard"].ToString() != "")
            {
                lbUI_LinkTelephone.Text += "-" + dt.Rows[0]["UI_LinkCard"].ToString();
            }
            if (dt.Rows[0]["UI_LinkFenJiHao"].ToString() != "")
            {
                lbUI_LinkTelephone.Text += "-" + dt.Rows[0]["UI_LinkFenJiHao"].ToString();
            }

            // An empty A_ID means the record has no audit entry yet. Button1_Click then adds a new
            // audit entry instead of updating one.
            if (dt.Rows[0]["A_ID"].ToString() != "")
            {
                A_ID.Value = dt.Rows[0]["A_ID"].ToString();
            }
            else
            {
                A_ID.Value = "";
            }

            if (dt.Rows[0]["U_ID"].ToString() != "")
            {
                U_ID.Value = dt.Rows[0]["U_ID"].ToString();
            }

            // A_IsAudited holds the boolean as text. Empty shows "not audited", "True" and "False"
            // map to the two result texts, and any other value leaves the label unchanged.
            if (dt.Rows[0]["A_IsAudited"].ToString() != "")
            {
                if (dt.Rows[0]["A_IsAudited"].ToString() == "True")
                {
                    A_IsAudited.Text = "通过审核";
                }
                else if (dt.Rows[0]["A_IsAudited"].ToString() == "False")
                {
                    A_IsAudited.Text = "未通过审核";
                }

            }
            else
            {
                A_IsAudited.Text = "未审核";

            }

            if (dt.Rows[0]["U_Email"].ToString() != "")
            {
                Email.Value = dt.Rows[0]["U_Email"].ToString();
            }

            // The stored advice and reason fill the text boxes, so a repeated rejection resubmits
            // them unless the administrator edits them.
            tbA_Advice.Text = dt.Rows[0]["A_Advice"].ToString();

            tbA_Reason.Text = dt.Rows[0]["A_Reason"].ToString();

        }
        catch (Exception err)
        {
            // The failure is only written to the error file tagged xyecom. The page still renders
            // with whatever fields were set before the exception.
            BLL.ErrMessage.WriteErrFile(err, "xyecom");

        }
    }

    /// <summary>
    /// Returns to the list without changing anything.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        Response.Redirect("list.aspx");
    }

    /// <summary>
    /// 审核通过
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button2_Click(object sender, EventArgs e)
    {
        try
        {
            // This overwrites the posted hidden values with current database values, so an audit
            // entry created after the page loaded is updated rather than added again. If the
            // lookup throws, the catch below logs it and nothing is written.
            LoadAuditTarget();
            draleviaFactory.EAuditing easu = new draleviaFactory.EAuditing();

            draleviaFactory.Auditing au = new draleviaFactory.Auditing();

            draleviaFactory.Log log = new draleviaFactory.Log();
            draleviaFactory.ELog el = new draleviaFactory.ELog();
            el.L_Title = "招牌信息管理";
            el.L_MF = "商业信息管理";
            // UM_ID is copied to the log entry only when the session value is non-empty.
            if (Session["UM_ID"].ToString() != "")
            {
                el.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }

            // Approval acts only when an audit entry already exists. With an empty A_ID nothing is
            // updated, logged or alerted.
            if (A_ID.Value.ToString() != "")
            {
                easu.A_IsAudited = true;
                easu.A_ID = Convert.ToInt64(A_ID.Value.ToString());
                easu.DescTabID = Convert.ToInt32(Request.QueryString["EI_ID"].ToString());
                easu.DescTabName = "i_engageinfo";
                int i = 0;
                // Only UpdateIsAuditing's row count decides which message is shown. The result of
                // UpdateReason is ignored.
                i = au.UpdateIsAuditing(easu);
                au.UpdateReason(easu);
                if (i > 0)
                {
                    el.L_Content = "审核招牌信息成功";
                    string url = "list.aspx";
                    // alertmsg is a script function the page's markup must provide. The key "01"
                    // keeps a single block per request.
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + url + "\")</script>");
                }
                else
                {
                    el.L_Content = "审核招牌信息失败";
                    string url = "list.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + url + "\")</script>");
                }
                // A log entry is written whether the update succeeded or failed.
                log.add(el);
            }
        }
        catch (Exception err)
        {
            BLL.ErrMessage.WriteErrFile(err, "xyecom");

        }
    }

    /// <summary>
    /// 审核未通过
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            LoadAuditTarget();
            draleviaFactory.EAuditing easu = new draleviaFactory.EAuditing();

            draleviaFactory.Auditing au = new draleviaFactory.Auditing();

            draleviaFactory.Log log = new draleviaFactory.Log();
            draleviaFactory.ELog el = new draleviaFactory.ELog();
            el.L_Title = "招牌信息管理";
            el.L_MF = "商业信息管理";
            if (Session["UM_ID"].ToString() != "")
            {
                el.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }

            if (A_ID.Value.ToString() != "")
            {
                // Rejection stores the trimmed reason and advice from the text boxes along with
                // the false flag.
                easu.A_IsAudited = false;
                easu.A_Reason = tbA_Reason.Text.Trim();
                easu.A_Advice = tbA_Advice.Text.Trim();
                easu.A_ID = Convert.ToInt64(A_ID.Value.ToString());
                easu.DescTabID = Convert.ToInt32(Request.QueryString["EI_ID"].ToString());
                easu.DescTabName = "i_engageinfo";
                int i = 0;
                i = au.UpdateIsAuditing(easu);
                au.UpdateReason(easu);

                if (i > 0)
                {
                    #region 处罚
                    // Penalty amounts come from the first row of the FaithSet settings, and each
                    // one is applied only if its column is non-empty. For a common error with
                    // BF_ErrMoney 10 and BF_ErrFath 5, 10 is deducted from the user's account
                    // count, 5 from their credit, and the common-error counter rises by 1. If
                    // neither radio button is checked, no penalty applies but the notifications
                    // are still sent.
                    BLL.FaithSet bfs = new BLL.FaithSet();
                    DataTable dt = bfs.getdatatable();
                    if (rbcommonerror.Checked == true)
                    {
                        if (dt.Rows.Count > 0)
                        {
                            if (dt.Rows[0]["BF_ErrMoney"].ToString() != "")
                            {
                                draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_ErrMoney"].ToString()));
                            }
                            if (dt.Rows[0]["BF_ErrFath"].ToString() != "")
                            {
                                draleviaFactory.UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_ErrFath"].ToString()));//普通违规,自动扣信用度
                            }
                        }
                        // The counter is incremented even when the settings table has no rows.
                        draleviaFactory.UserReg.AddUserCommonErr(Convert.ToInt64(U_ID.Value), 1);
                    }
                    else if (rbgravenesserror.Checked == true)
                    {
                        if (dt.Rows.Count > 0)
                        {
                            if (dt.Rows[0]["BF_Fath"].ToString() != "")
                            {
                                draleviaFactory.UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_Fath"].ToString()));//严重违规,自动扣信用度和钱
                            }
                            if (dt.Rows[0]["BF_Money"].ToString() != "")
                            {
                                // The severe-case money amount is parsed as decimal, while the
                                // common-case amount is parsed as Int32.
                                draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToDecimal(dt.Rows[0]["BF_Money"].ToString()));
                            }
                        }
                        draleviaFactory.UserReg.AddUserMaliceErr(Convert.ToInt64(U_ID.Value), 1);
                    } 
                    #endregion
                    // The site message and the email are each sent only when their target is
                    // known. The email uses the job title shown in lbEI_Job as the record title.
                    if (U_ID.Value != "")
                    {
                        SendMessage(Convert.ToInt64(U_ID.Value));//发送消息
                    }
                    if (Email.Value != "")
                    {
                        SendEmail(lbEI_Job.Text, Email.Value);//发送邮件
                    }
                    el.L_Content = "审核招牌信息成功";
                    string url = "list.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + url + "\")</script>");
                }
                else
                {
                    el.L_Content = "审核招牌信息失败";
                    string url = "list.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + url + "\")</script>");
                }
                log.add(el);
            }
            else
            {

                // No audit entry exists yet, so Add creates one from the same fields, without an
                // A_ID.
                easu.A_IsAudited = false;
                easu.A_Reason = tbA_Reason.Text.Trim();
                easu.A_Advice = tbA_Advice.Text.Trim();
                easu.DescTabID = Convert.ToInt32(Request.QueryString["EI_ID"].ToString());
                easu.DescTabName = "i_engageinfo";
                int i = 0;
                // A positive return from Add counts as success and triggers the same penalties,
                // notifications and log as the update branch.
                i = au.Add(easu);
                if (i > 0)
                {
                    #region 处罚
                    BLL.FaithSet bfs = new BLL.FaithSet();
                    DataTable dt = bfs.getdatatable();
                    if (rbcommonerror.Checked == true)
                    {
                        if (dt.Rows.Count > 0)
                        {
                            if (dt.Rows[0]["BF_ErrMoney"].ToString() != "")
                            {
                                draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_ErrMoney"].ToString()));
                            }
                            if (dt.Rows[0]["BF_ErrFath"].ToString() != "")
                            {
                                draleviaFactory.UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_ErrFath"].ToString()));//普通违规,自动扣信用度
                            }
                        }
                        draleviaFactory.UserReg.AddUserCommonErr(Convert.ToInt64(U_ID.Value), 1);
                    }
                    else if (rbgravenesserror.Checked == true)
                    {
                        if (dt.Rows.Count > 0)
                        {
                            if (dt.Rows[0]["BF_Fath"].ToString() != "")
                            {
                                draleviaFactory.UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_Fath"].ToString()));//严重违规,自动扣信用度
                            }
                            if (dt.Rows[0]["BF_Money"].ToString() != "")
                            {
                                draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToDecimal(dt.Rows[0]["BF_Money"].ToString()));
                            }
                        }
                            draleviaFactory.UserReg.AddUserMaliceErr(Convert.ToInt64(U_ID.Value), 1);
                    } 
                    #endregion
                    if (U_ID.Value != "")
                    {
                        SendMessage(Convert.ToInt64(U_ID.Value));//发送消息
                    }
                    if (Email.Value != "")
                    {
                        SendEmail(lbEI_Job.Text, Email.Value);//发送邮件
                    }
                    el.L_Content = "审核招牌信息成功";
                    string url = "list.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + url + "\")</script>");
                }
                else
                {
                    el.L_Content = "审核招牌信息失败";
                    string url = "list.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + url + "\")</script>");
                }
                log.add(el);
            }
        }
        catch (Exception err)
        {
            BLL.ErrMessage.WriteErrFile(err, "xyecom");



        }
    }

    /// <summary>
    /// Same behaviour as Button3_Click.
    /// </summary>
    protected void Btnexit_Click(object sender, EventArgs e)
    {
        Response.Redirect("list.aspx");
    }

    /// <summary>
    /// 从数据库读取该信息的审核记录、发布用户和邮箱
    /// </summary>
    private void LoadAuditTarget()
    {
        // This runs the same lookup as getlist but has no catch of its own. Any exception
        // propagates to the calling handler's catch, so no audit change is made.
        string str = " where EI_ID=" + Convert.ToInt64(Request.QueryString["EI_ID"]);
        DataTable dt = draleviaCommon.Function.GetDataTable(str, "", " uv_engage_city_post ");
        // All three hidden fields are overwritten even when the columns are empty. An empty A_ID
        // then sends Button1_Click into the add branch.
        A_ID.Value = dt.Rows[0]["A_ID"].ToString();
        U_ID.Value = dt.Rows[0]["U_ID"].ToString();
        Email.Value = dt.Rows[0]["U_Email"].ToString();
    }

    /// <summary>
    /// Sends the site's configured notice to the publisher as an internal message. Nothing is sent
    /// if the site info table has no rows.
    /// </summary>
    private void SendMessage(long U_ID)
    {
        try
        {
            DataTable dt = draleviaFactory.WebInfoFactory.GetWebInfo();
            if (dt.Rows.Count > 0)
            {
                draleviaFactory.EMessage em = new draleviaFactory.EMessage();
                draleviaFactory.Message mess = new draleviaFactory.Message();
                em.C_ID = -1;
                em.M_Adress = "";
                em.M_CompanyName = "";
                em.M_Email = "";
                em.M_FFHM = "";
                em.M_FGH = "";
                em.M_FHM = "";
                em.M_FQH = "";
                em.M_HasReply = false;
                em.M_Moblie = "";
                em.M_PFHao = "";
                em.M_PHMa = "";
                em.M_Phone = "";
                em.M_PQHao = "";
                em.M_RecverType = "administrator";
                em.M_Restore = false;
                em.M_SenderType = "user";

                // The title and content come from the site settings. An empty column leaves the
                // property at the EMessage default.
                if (dt.Rows[0]["WI_NoteTitle"].ToString() != "")
                {
                    em.M_Title = dt.Rows[0]["WI_NoteTitle"].ToString();
                }
                if (dt.Rows[0]["WI_NoteText"].ToString() != "")
                {
                    em.M_Content = dt.Rows[0]["WI_NoteText"].ToString();
                }
                em.M_UserName = "";
                em.M_UserType = false;
                em.Province_ID = -1;
                // Sender id 1, which the note marks as the administrator. UR_ID is the receiving
                // publisher.
                em.U_ID = 1;//管理员
                em.UR_ID = U_ID;
                int i = 0;
                // i receives the result by reference but is not checked.
                mess.Add(em, ref i);
            }
        }
        catch (Exception err)
        {
            BLL.ErrMessage.WriteErrFile(err, "xyecom");

        }
    }
    /// <summary>
    /// 发送邮件
    /// </summary>
    /// <param name="Email"></param>
    private void SendEmail(string title, string Email)
    {
        try
        {
            // The body uses dt.Rows[0] without a row count check. An empty site info table throws
            // here, and the catch only logs it, so no email is sent.
            DataTable dt = draleviaFactory.WebInfoFactory.GetWebInfo();
            BLL.SendMail sendmail = new BLL.SendMail();
            int s_id = draleviaFactory.Server.GetCurrentServerID();
            draleviaFactory.Server server = new draleviaFactory.Server();
            draleviaFactory.EServer eserver = new draleviaFactory.EServer();
            eserver = server.GetDataReader(s_id);
            string sub = "商业信息审核报告";
            StringBuilder sb = new StringBuilder();
            // The link is the current server's S_URL followed by "login." and the site suffix. For
            // example, the suffix aspx yields a link ending in login.aspx.
            sb.Append("您在" + dt.Rows[0]["WI_Name"].ToString() + "“" + title + "”审核未通过<br/>快到以下地址修改：<a href=" + eserver.S_URL.ToString() + "login." + dt.Rows[0]["WI_Suffix"].ToString() + ">" + dt.Rows[0]["WI_Name"].ToString() + "</a>");
            string[] s;
            // s and d are parallel arrays: each entry of d is a placeholder in SentEmail.htm that
            // GetContent replaces with the entry of s at the same index.
            string[] s1 = { sb.ToString() };
            s = s1;
            string[] d;
            string[] d1 = { "{$samil$}" };
            d = d1;
            sendmail.SendEnail(Email, sub, BLL.TemplateEmail.GetContent(s, d, "/templateEmail/SentEmail.htm"));
        }
        catch (Exception err)
        {
            // Mail failures are logged only. The rejection itself has already been saved and is
            // not rolled back.
            BLL.ErrMessage.WriteErrFile(err, "xyecom");

        }
    }
}
