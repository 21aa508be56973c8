/*
 * Shows one record, chosen by the IBI_ID request value, to a logged-in administrator, and lets
 * them approve or reject it. On the first request Page_Load runs the access gates in IsUse and
 * then fills the controls from one data-reader row in BindData. The hidden fields filled there
 * (hidA_ID, U_ID, Email) carry the existing audit-row ID, the owner's user ID and the owner's
 * address into the postback. On postback, btnAuditing_Click records an approval and Button2_Click
 * records a rejection. Each handler updates the existing audit row when hidA_ID has a value and
 * adds a new one otherwise, and each ends by redirecting to InfoList.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using draleviaFactory;
using draleviaCommon;
using BLL;
using Model;
using System.Text;
using System.Diagnostics;

public partial class fenvatia_InviteBusinessman_Details : System.Web.UI.Page
{
    /// <summary>
    /// Holds the HTML-encoded record title and is public so the page markup can read it. It stays
    /// empty when IBI_ID is absent or no row is found.
    /// </summary>
    public string title = "";   
    protected void Page_Load(object sender, EventArgs e)
    {
      // Gating and binding run only on the first request; on postback the button handlers read the
      // values that view state restored into the controls and hidden fields.
      if (!IsPostBack)
      {
        IsUse();

        // Without IBI_ID the controls keep their markup defaults, and hidA_ID, U_ID and Email stay
        // empty.
        if (Request.QueryString["IBI_ID"]!=null)
        {
            BindData();
        }
      }
    }
    /// <summary>
    /// Runs three gates in order: the session login, a licence check for one build kind, and the
    /// permission on i_InviteBusinessmanInfo. Response.End and Redirect with true both stop the
    /// request, so a failed gate prevents the later gates and BindData from running.
    /// </summary>
    private void IsUse()
    {
        // A missing A_Name means there is no admin session; the script sets window.parent, so the
        // login page replaces the outer frame and not just this page.
        if (Session["A_Name"] == null)
        {  
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
            return;
        }
        // The licence check runs only when the product name in draleviaFactory.dll's version
        // resource contains BUSINESS; other builds skip it.
        if (FileVersionInfo.GetVersionInfo(Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
        {
            // The result maps to error keys: 0 gives 004, 1 or 2 give 005, and -1 gives 006; any
            // other value, such as 3, passes through to the permission check.
            int num = Function.IsLicenceExist(Page.Server.MapPath("/licence"));
            if (num == 0)
            {
                Response.Redirect("../err.aspx?key=004", true);
            }
            else if (num == 1 || num == 2)
            {
                Response.Redirect("../err.aspx?key=005", true);
            }
            else if (num == -1)
            {
                Response.Redirect("../err.aspx?key=006", true);
            }
        }
        // The permission lookup uses the session's UM_ID converted to long; without the right, the
        // user goes to error key 001 with index.aspx as the return url.
        if (!UserPopedom.isuser("i_InviteBusinessmanInfo",Convert.ToInt64(Session["UM_ID"].ToString())))
        {
            string url="../err.aspx?key=001&url=index.aspx";
            Response.Redirect(url,true);
        }
    }
    /// <summary>
    /// Fills the labels from the first row the reader returns; any further rows are ignored. An
    /// exception inside the try is logged by ErrMessage.WriteErrFile, and the page keeps whatever
    /// was assigned before it.
    /// </summary>
    private void BindData()
    {
        // Request covers the query string, form, cookies and server variables; this conversion
        // sits outside the try, so non-numeric text throws before the reader is opened.
        long IBI_ID = Convert.ToInt64(Request["IBI_ID"]);
        IDataReader sdr = draleviaFactory.InviteBusinessmanInfo.GetDataReader(IBI_ID);
        try
        {
            if (sdr.Read())
            {
                UI_Name.InnerHtml = HttpUtility.HtmlEncode(sdr["U_Name"].ToString());
                // An empty IBI_Sign leaves the markup text, "1" selects the first label, and any
                // other non-empty value selects the second.
                if (sdr["IBI_Sign"].ToString() != "")
                {
                    if (sdr["IBI_Sign"].ToString() == "1")
                        IBI_Sign.InnerHtml = "代理信息";
                    else
                        IBI_Sign.InnerHtml = "招商信息";
                }
                IBI_Title.InnerHtml = HttpUtility.HtmlEncode(sdr["IBI_Title"].ToString());
                // The same encoded title is kept in the public field for use elsewhere in the
                // markup.
                title = HttpUtility.HtmlEncode(sdr["IBI_Title"].ToString());
                IBI_Support.InnerHtml = sdr["IBI_Support"].ToString();
                IBI_PublishDate.InnerHtml = HttpUtility.HtmlEncode(sdr["IBI_PublishDate"].ToString());
                IBI_HTMLPage.InnerHtml = HttpUtility.HtmlEncode(sdr["IBI_HTMLPage"].ToString());
                IBI_Description.InnerHtml = sdr["IBI_Description"].ToString();

                IBI_Demand.InnerHtml = sdr["IBI_Demand"].ToString();
                IBI_Content.InnerHtml = sdr["IBI_Content"].ToString();
                IBI_ClickNum.InnerHtml = HttpUtility.HtmlEncode(sdr["IBI_ClickNum"].ToString());
                // The owner's user ID is needed later by the rejection handler for the message and
                // the deductions.
                U_ID.Value = sdr["U_ID"].ToString();

                // "True" is the text a true bit column gives through ToString; an empty value,
                // such as DBNull, selects the third label.
                if (sdr["IBI_Pause"].ToString().ToLower() != "")
                {
                    if (sdr["IBI_Pause"].ToString() == "True")
                    {
                        IBI_Pause.InnerHtml = "启用招商";
                    }
                    else
                    {
                        IBI_Pause.InnerHtml = "暂停招商";
                    }
                }
                else
                {
                    IBI_Pause.InnerHtml = "招商中";
                }
                // With an attachment, the image URL is S_URL joined directly to At_Path with no
                // separator added. Without one, it falls back to a fixed gif under the template
                // folder that WebConfig reports.
                if (sdr["At_Path"].ToString() != "")
                {
                    Image1.ImageUrl = sdr["S_URL"].ToString() + sdr["At_Path"].ToString();
                }
                else
                {
                    WebConfig webconifg = new WebConfig();
                    WebConfigInfo webmodel = new WebConfigInfo();
                    webmodel = webconifg.GetWebConfigInfo();
                    Image1.ImageUrl = "/templates/" + webmodel.Templatepath + "/images/WelcomeInfro_32.gif";
                }
                // The fax text is built from up to four parts, each later part joined with "-".
                // For example, parts 86, 10, 1234567 and 8 give "86-10-1234567-8", while empty
                // parts are skipped.
                if (sdr["UI_FaxGuoBao"].ToString() != "")
                {
                    lbUI_Fax.InnerHtml = HttpUtility.HtmlEncode(sdr["UI_FaxGuoBao"].ToString());
                }
                if (sdr["IT_Name"].ToString() != "")
                {
                    lbname.InnerHtml = HttpUtility.HtmlEncode(sdr["IT_Name"].ToString());
                }
                // lbdescription is set only for a non-empty description, so otherwise it keeps its
                // markup text.
                if (sdr["IBI_Description"].ToString() != "")
                {
                    lbdescription.InnerHtml = sdr["IBI_Description"].ToString();
                }
                if (sdr["UI_Fax"].ToString() != "")
                {
                    lbUI_Fax.InnerHtml += "-" + HttpUtility.HtmlEncode(sdr["UI_Fax"].ToString());
                }
                if (sdr["UI_FHaoMa"].ToString() != "")
                {
                    lbUI_Fax.InnerHtml += "-" + HttpUtility.HtmlEncode(sdr["UI_FHaoMa"].ToString());
                }
                if (sdr["UI_FJiHao"].ToString() != "")
                {
                    lbUI_Fax.InnerHtml += "-" + HttpUtility.HtmlEncode(sdr["UI_FJiHao"].ToString());
                }
                // The telephone text is built the same way from LinkTelephone, LinkQuHao, LinkCard
                // and LinkFenJiHao.
                if (sdr["UI_LinkTelephone"].ToString() != "")
                {
                    lbUI_LinkTelephone.InnerHtml = HttpUtility.HtmlEncode(sdr["UI_LinkTelephone"].ToString());
                }
                if (sdr["UI_LinkQuHao"].ToString() != "")
                {
                    lbUI_LinkTelephone.InnerHtml += "-" + HttpUtility.HtmlEncode(sdr["UI_LinkQuHao"].ToString());
                }
                if (sdr["UI_LinkCard"].ToString() != "")
                {
                    lbUI_LinkTelephone.InnerHtml += "-" + HttpUtility.HtmlEncode(sdr["UI_LinkCard"].ToString());
                }
                if (sdr["UI_LinkFenJiHao"].ToString() != "")
                {
                    lbUI_LinkTelephone.InnerHtml += "-" + HttpUtility.HtmlEncode(sdr["UI_LinkFenJiHao"].ToString());
                }
                lbUI_Mobil.InnerHtml = HttpUtility.HtmlEncode(sdr["UI_Mobil"].ToString());
                lbUI_Name.InnerHtml = HttpUtility.HtmlEncode(sdr["UI_Name"].ToString());


                A_Area.InnerHtml = HttpUtility.HtmlEncode(sdr["A_Area"].ToString());
                lbjianyi.InnerHtml = HttpUtility.HtmlEncode(sdr["A_Advice"].ToString());
                lbrea.InnerHtml = HttpUtility.HtmlEncode(sdr["A_Reason"].ToString());
                // hidA_ID is empty when the row carries no audit record; both button handlers
                // branch on it to choose between update and add.
                hidA_ID.Value = sdr["A_ID"].ToString();
                // "True" gives the approved message, any other non-empty value the rejected one,
                // and an empty value (no audit record) the unaudited one.
                if (sdr["A_IsAudited"].ToString() != "")
                {
                    if (sdr["A_IsAudited"].ToString() == "True")
                    {
                        lblMessage.Text = "已经审核通过 !";
                    }
                    else
                    {
                        lblMessage.Text = "审核没有通过 !";
                    }
                }
                else
                {
                    lblMessage.Text = "未审核!";
                }
                // Email is filled only for a non-empty address, and the rejection handler sends
                // mail only when it has a value.
                if (sdr["U_Email"].ToString() != "")
                {
                    Email.Value = sdr["U_Email"].ToString();
                }
            }
            sdr.Close();
        }
        catch (Exception eee)
        {
            ErrMessage.WriteErrFile(eee, "xyecom");
        }
        finally
        {
            // The finally block closes the reader and its connection even when reading a column
            // throws.
            sdr.Close();
        }
    }
    /// <summary>
    /// Records an approval: it updates the audit row named by hidA_ID, or adds a new one tied to
    /// this record through DescTabID and DescTabName. A count above zero counts as success, and a
    /// log entry is written with the matching content.
    /// </summary>
    protected void btnAuditing_Click(object sender, EventArgs e)
    {
        try
        {
            Log log = new Log();
            ELog elog = new ELog();
            elog.L_Title = "招商代理信息管理";
            elog.L_MF = "招商代理信息管理";

            if (Session["UM_ID"].ToString() != "")
            {
                elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }
            EAuditing model = new EAuditing();
            Auditing bll = new Auditing();
            if (hidA_ID.Value != "")
            {
                model.A_IsAudited = true;
                model.A_ID = Convert.ToInt64(hidA_ID.Value);
                // When the IBI_ID query value is empty, DescTabID keeps the model's default value.
                if (Request.QueryString["IBI_ID"].ToString() != "")
                {
                    model.DescTabID = Convert.ToInt64(Request.QueryString["IBI_ID"]);
                }
                // The table-name string matches the one IsUse checks for permission, so audit rows
                // and rights refer to the same resource.
                model.DescTabName = "i_InviteBusinessmanInfo";
                int k = 0;
                // UpdateIsAuditing returns an affected count; only a value above zero takes the
                // success branch.
                k = bll.UpdateIsAuditing(model);
                if (k > 0)
                {
                    elog.L_Content = "审核找商代理信息成功";
                    string url = "InfoList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + url + "\")</script>");
                }
                else
                {
                    elog.L_Content = "审核找商代理信息失败";
                    string url = "InfoList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + url + "\")</script>");
                }
                // One log entry is written for either outcome, with the content set in that
                // branch.
                log.add(elog);
            }
            else
            {
                model.A_IsAudited = true;
                if (Request.QueryString["IBI_ID"].ToString() != "")
                {
                    model.DescTabID = Convert.ToInt64(Request.QueryString["IBI_ID"]);
                }
                model.DescTabName = "i_InviteBusinessmanInfo";
                int k = 0;
                // Add is used because no audit row exists for this record yet.
                k = bll.Add(model);
                if (k > 0)
                {
                    elog.L_Content = "审核找商代理信息成功";
                    string url = "InfoList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + url + "\")</script>");
                }
                else
                {
                    elog.L_Content = "审核招商代理信息失败";
                    string url = "InfoList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + url + "\")</script>");
                }
                log.add(elog);
            }           

        }
        catch (Exception eee)
        {
            ErrMessage.WriteErrFile(eee, "xyecom");    
        }
        finally
        {
            // The finally block always sends the browser back to the list, including after an
            // exception has been logged.
            Response.Redirect("InfoList.aspx");           
        }
        
    }

    /// <summary>
    /// Returns to the list without changing anything.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("InfoList.aspx");
    }
    /// <summary>
    /// Records a rejection with the advice and reason texts, notifies the owner, and applies
    /// penalties chosen by the two radio buttons. In the update branch the notifications follow a
    /// successful save; in the add branch they are sent before the save whatever its result.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        try
        {
            Log log = new Log();
            ELog elog = new ELog();

            if (Session["UM_ID"].ToString() != "")
            {
                elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }
            elog.L_Title = "招商代理信息管理";
            elog.L_MF = "招商代理信息管理";

            // The ID is read through Request here, whereas the approval handler reads the query
            // string.
            long IBI_ID = Convert.ToInt64(Request["IBI_ID"]);
            if (hidA_ID.Value != "")
            {
                int num = 0;
                elog.L_Content = "更改审核招商代理信息";
                num = draleviaFactory.InviteBusinessmanInfo.UpdateAuditState(Convert.ToInt64(hidA_ID.Value), IBI_ID, false, txtAdvice.Value, txtReason.Value);
                // Here a result of zero counts as success, whereas approval requires a count above
                // zero.
                if (num >= 0)
                {
                    if(U_ID.Value != "")
                    {
                        this.SendMessage(Convert.ToInt64(U_ID.Value));
                    }
                    if(Email.Value != "")
                    {
                        this.SendEmail(IBI_Title.InnerHtml,Email.Value);
                    }
                    // The amounts come from the first FaithSet row: a common error uses
                    // BF_ErrMoney and BF_ErrFath, and a grave error uses BF_Fath and BF_Money; an
                    // empty column skips that deduction. For example, a common error with
                    // BF_ErrMoney 10 and BF_ErrFath 5 deducts 10 and 5 and adds one common error.
                    // With neither radio checked, nothing is deducted or counted.
                    BLL.FaithSet BLLFaith = new BLL.FaithSet();
                    DataTable dt = BLLFaith.getdatatable();
                    if (rbcommonerror.Checked)
                    {
                        if (dt.Rows.Count > 0)
                        {
                            if (dt.Rows[0]["BF_ErrMoney"].ToString() != "")
                            {
                                // BF_ErrMoney is converted to an integer, while the grave branch
                                // converts BF_Money to decimal.
                                draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_ErrMoney"].ToString()));
                            }
                            if (dt.Rows[0]["BF_ErrFath"].ToString() != "")
                            {
                                draleviaFactory.UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_ErrFath"].ToString()));
                            }
                        }
                        // The common-error count rises by one even when FaithSet has no rows.
                        draleviaFactory.UserReg.AddUserCommonErr(Convert.ToInt64(U_ID.Value), 1);
                    }
                    else if (rbgravenesserror.Checked)
                    {
                        if (dt.Rows.Count > 0)
                        {
                            if (dt.Rows[0]["BF_Fath"].ToString() != "")
                            {
                                draleviaFactory.UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_Fath"].ToString()));
                            }
                            if (dt.Rows[0]["BF_Money"].ToString() != "")
                            {
                                draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToDecimal(dt.Rows[0]["BF_Money"].ToString()));
                            }
                        }
                        // A grave error raises the malice-error count by one instead.
                        draleviaFactory.UserReg.AddUserMaliceErr(Convert.ToInt64(U_ID.Value), 1);
                    }
                    string url = "InfoList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + url + "\")</script>");
                }
                else
                {
                    // Only failure overwrites the log content, which was set before the save.
                    elog.L_Content = "审核供求信息失败";
                    string url = "InfoList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + url + "\")</script>");
                }
            }
            else
            {
                // In this branch the owner is notified before AddAuditState runs, so a failed save
                // still sends the message and mail.
                if(U_ID.Value != "")
                {
                    this.SendMessage(Convert.ToInt64(U_ID.Value));
                }
                if(Email.Value != "")
                {
                    this.SendEmail(IBI_Title.InnerHtml,Email.Value);
                }
                int num = 0;
                elog.L_Content = "添加审核招商代理信息";
                // This creates the audit row with the not-approved state together with both texts.
                num = draleviaFactory.InviteBusinessmanInfo.AddAuditState(IBI_ID, false, txtAdvice.Value, txtReason.Value);
                if (num >= 0)
                {
                    BLL.FaithSet BLLFaith = new BLL.FaithSet();
                    DataTable dt = BLLFaith.getdatatable();
                    if (rbcommonerror.Checked)
                    {
                        if (dt.Rows.Count > 0)
                        {
                            if (dt.Rows[0]["BF_ErrMoney"].ToString() != "")
                            {
                                draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_ErrMoney"].ToString()));
                            }
                            if (dt.Rows[0]["BF_ErrFath"].ToString() != "")
                            {
                                draleviaFactory.UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_ErrFath"].ToString()));
                            }
                        }
                        draleviaFactory.UserReg.AddUserCommonErr(Convert.ToInt64(U_ID.Value), 1);
                    }
                    else if (rbgravenesserror.Checked)
                    {
                        if (dt.Rows.Count > 0)
                        {
                            if (dt.Rows[0]["BF_Fath"].ToString() != "")
                            {
                                draleviaFactory.UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_Fath"].ToString()));
                            }
                            if (dt.Rows[0]["BF_Money"].ToString() != "")
                            {
                                draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToDecimal(dt.Rows[0]["BF_Money"].ToString()));
                            }
                        }
                        draleviaFactory.UserReg.AddUserMaliceErr(Convert.ToInt64(U_ID.Value), 1);
                    }
                    string url = "InfoList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + url + "\")</script>");
                }
                else
                {
                    elog.L_Content = "审核供求信息失败";
                    string url = "InfoList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + url + "\")</script>");
                }
            }
            // A single log write covers both branches.
            log.add(elog);
      }
      catch (Exception eee)
      {
            ErrMessage.WriteErrFile(eee, "xyecom");     
      }
      finally
      {
            // The finally block always redirects, so the registered script block and the current
            // page output end here.
            Response.Redirect("InfoList.aspx");
          
      }
        
    }
    /// <summary>
    /// Sends a site message only when WI_IsNote in the first WebInfo row reads "true" in any letter
    /// case. The receiver is the owner through UR_ID, the title and body come from WI_NoteTitle and
    /// WI_NoteText, and the other fields are blank or -1. Errors are logged and not rethrown, so a
    /// failed message never stops the rejection.
    /// </summary>
    private void SendMessage(long U_ID)
    {
        try
        {
            DataTable dt = WebInfoFactory.GetWebInfo();
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["WI_IsNote"].ToString().ToLower() == "true")
                {
                    EMessage emessage = new EMessage();
                    Message mess = new Message();
                    emessage.C_ID = -1;
                    emessage.M_Adress = "";
                    emessage.M_CompanyName = "";
                    emessage.M_Email = "";
                    emessage.M_FFHM = "";
                    emessage.M_FGH = "";
                    emessage.M_FHM = "";
                    emessage.M_FQH = "";
                    emessage.M_HasReply = false;
                    emessage.M_Moblie = "";
                    emessage.M_PFHao = "";
                    emessage.M_PHMa = "";
                    emessage.M_Phone = "";
                    emessage.M_PQHao = "";
                    // The sender and receiver type strings are passed to Message.Add exactly as
                    // written.
                    emessage.M_RecverType = "administrator";
                    emessage.M_Restore = false;
                    emessage.M_SenderType = "user";
                    if (dt.Rows[0]["WI_NoteTitle"].ToString() != "")
                    {
                        emessage.M_Title = dt.Rows[0]["WI_NoteTitle"].ToString();
                    }
                    else
                    {
                        emessage.M_Title = "";
                    }
                    if (dt.Rows[0]["WI_NoteText"].ToString() != "")
                    {
                        emessage.M_Content = dt.Rows[0]["WI_NoteText"].ToString();
                    }
                    else
                    {
                        emessage.M_Content = "";
                    }
                    emessage.M_UserName = "";
                    emessage.M_UserType = false;
                    emessage.Province_ID = -1;
                    emessage.U_ID = -1;
                    emessage.UR_ID = U_ID;
                    int num = 0;
                    // The count returned through ref is not read afterwards.
                    mess.Add(emessage, ref num);
                }
            }
        }
        catch (Exception eee)
        {
            ErrMessage.WriteErrFile(eee, "xyecom");
        }
    }
    /// <summary>
    /// Mails the owner when WI_IsEmail is "true". The body inserts the site name, the title and a
    /// login link built as the current server's S_URL plus "login." plus WI_Suffix; with suffix
    /// aspx the link ends in login.aspx. Rows[0] is read without a count check, so an empty table
    /// raises an error that the catch logs.
    /// </summary>
    private void SendEmail(string title,string Email)
    {
        try
        {
            DataTable dt = WebInfoFactory.GetWebInfo();
            SendMail send = new SendMail();
            if (dt.Rows[0]["WI_IsEmail"].ToString().ToLower() == "true")
            {
                int sid = draleviaFactory.Server.GetCurrentServerID();
                draleviaFactory.Server server = new draleviaFactory.Server();
                EServer model = new EServer();
                model = server.GetDataReader(sid);
                string sub = "商业信息审核报告";
                StringBuilder sb = new StringBuilder();
                // The title argument is the InnerHtml set in BindData, so it arrives already
                // HTML-encoded.
                string[] sContent = new string[1] { "您在" + dt.Rows[0]["WI_Name"].ToString() + "“" + title + "”" + "审核未通过" + "<br/>" + "快到以下地址修改：<a href=" + model.S_URL.ToString() + "login." + dt.Rows[0]["WI_Suffix"].ToString() + ">" + dt.Rows[0]["WI_Name"].ToString() + "</a>" };
                // The field and content arrays are paired by index, so the single content string
                // replaces the {$samil$} marker in SentEmail.htm.
                string[] sField = new string[1] { "{$samil$}" };

                send.SendEnail(Email, sub, TemplateEmail.GetContent(sContent, sField, "/templateEmail/SentEmail.htm"));
            }
        }
        catch (Exception EE)
        {
            ErrMessage.WriteErrFile(EE, "xyecom");
        }
    }
}
