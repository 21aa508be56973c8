/*
 * Lists job posting records from the uv_engage_city_post view ten to a page, filtered by job title
 * or by a type condition. The admin can delete checked rows, change a row's audit state or toggle
 * its recommendation. GetengageyPage rebuilds the grid after each of these actions.
 * GV1_RowDataBound turns the bound True/False values into labels, and GV1_RowCommand reads those
 * same labels back to choose the action, so the two must change together. Each outcome is written
 * to the operation log, and an audit change can notify the poster by site message and email.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draleviaCommon;
using draleviaFactory;
using BLL;


public partial class fenvatia_engaggeinfo_list : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{

    #region Common Function
    /// <summary>
    /// Only the first request runs the full session, licence and permission check. Postbacks re-run
    /// IsUse only when the session name is gone, so that they end by sending the browser to the
    /// logout page.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            IsUse();
            lnkDel.Attributes.Add("onclick", "javascript:return del();");
            // Must be set before the first GetengageyPage call, because the page count and the
            // fetch both read PageSize.
            Page1.PageSize = 10;
            GetengageyPage();

        }
        else if (Session["A_Name"] == null)
        {
            IsUse();
        }
    }

    /// <summary>
    /// 判断管理员在此页面的使用权限
    /// </summary>
    private void IsUse()
    {
        if (Session["A_Name"] == null)
        {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
        }
        else//是否验证权限
        {
            // The licence is checked only when the DLL's product name does not contain "BUSINESS".
            // Results 0, 1 or 2, and -1 each redirect to their own error key. Any other value lets
            // the request continue.
            if(System.Diagnostics.FileVersionInfo.GetVersionInfo(Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS")==-1)
          {
              int num = draleviaCommon.Function.IsLicenceExist(Page.Server.MapPath(@"/licence"));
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
            // The admin needs the i_engageinfo right. Redirect with true ends the request here.
            if (!draleviaFactory.UserPopedom.isuser("i_engageinfo", Convert.ToInt64(Session["UM_ID"].ToString())))
            {
                string backurl = "../err.aspx?key=001&url=index.aspx";
                Response.Redirect(backurl, true);
            }
        }

    }

#endregion
    #region var
    /// <summary>
    /// Filled from the clicked row's A_ID data key in GV1_RowCommand just before an audit update.
    /// </summary>
    public int A_ID = 0;
    #endregion



    private void GetengageyPage()
    {
        // "1=1" lets each filter be appended with a leading " and ".
        string where = " where 1=1 ";
        string order = "";
        lbmanage.Text = "";
        // A title search takes priority over the type list, so the type is ignored whenever
        // txtTitle has text. Quotes in the title are doubled; for example, O'Neil becomes O''Neil
        // inside the LIKE pattern. The type list's value is appended as a complete condition, and
        // "-1" means no type filter.
        if (txtTitle.Text != "")
            where = where + " and EI_Job like '%" + txtTitle.Text.Replace("'", "''") + "%'";
        else if (ddlType.SelectedValue != "-1")
            where = where + " and " + ddlType.SelectedValue + "";


        // The total is counted with the same where clause, so the pager's page count matches the
        // rows that the fetch can return.
        Page1.RecTotal = draleviaCommon.Function.GetRows(" uv_engage_city_post ", "EI_ID", where);


        // Fetches only the current page, keyed on EI_ID, so each returned row is one row of the
        // grid.
        DataTable dt = draleviaCommon.Function.GetPages(Page1.PageSize, Page1.CurPage, where, order, " uv_engage_city_post ", " * ", " EI_ID ");
        if (dt.Rows.Count > 0)
        {
            GV1.DataSource = dt;
            GV1.DataBind();

        }
        else
        {
            // Binding without setting a source leaves the grid with no rows, and the label
            // explains why.
            lbmanage.Text = "没有相关记录";
            GV1.DataBind();
        }

    }
    protected void lnkDel_Click1(object sender, EventArgs e)
    {
        try
        {
            Log clog = new Log();
            ELog log = new ELog();
            string selectid = "";
            foreach (GridViewRow tempRow in GV1.Rows)
            {
                if (((CheckBox)(tempRow.FindControl("chkExport"))).Checked == true)
                {
                    // Each checked row adds a leading comma and its key, so picking keys 3 and 8
                    // gives ",3,8".
                    selectid = selectid + ',' + (this.GV1.DataKeys[tempRow.DataItemIndex].Value.ToString());
                }
            }
            // A comma at index 0 means at least one row was checked. With nothing checked, nothing
            // is deleted and no message is shown.
            if (selectid.IndexOf(",") == 0)
            {
                selectid = selectid.Substring(1);
                Engageinfo engageinfo = new Engageinfo();
                int num = 0;
                num = engageinfo.Deletes(selectid);

                // Any non-negative count is reported as success. Either way the alert sends the
                // browser back to list.aspx.
                if (num >= 0)
                {
                    log.L_Title = "招牌信息管理";
                    log.L_Content = "删除招牌信息成功";
                    log.L_MF = "商业信息管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        log.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    clog.add(log);
                    string strsend = "list.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除成功！\",\"" + strsend + "\")</script>");
                }
                else
                {
                    log.L_Title = "招牌信息管理";
                    log.L_Content = "删除招牌信息失败";
                    log.L_MF = "商业信息管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        log.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    clog.add(log);
                    string strsend = "list.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除失败！\",\"" + strsend + "\")</script>");
                }


            }



        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }
    private void Page1_PageChanged(object sender, EventArgs e)
    {

        GetengageyPage();

    }


    override protected void OnInit(EventArgs e)
    {
        // CODEGEN: This call is required by the ASP.NET Web Form Designer.
        InitializeComponent();
        // The handlers have to be attached before base.OnInit raises the page's later events.
        base.OnInit(e);
    }


    /// <summary>
    /// Required method for Designer support - do not modify the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.Load += new System.EventHandler(this.Page_Load);
        this.Page1.PageChanged += new fenvatia_UserControl_page.EventHandler(this.Page1_PageChanged);
    }
    protected void GV1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        draleviaFactory.Log clog = new draleviaFactory.Log();//新建一个对象
        draleviaFactory.ELog logInfo = new draleviaFactory.ELog();
        // CommandArgument carries the row index, which selects both the data key and the grid row.
        int i = Convert.ToInt32(e.CommandArgument);
        int id = Convert.ToInt32(this.GV1.DataKeys[i].Value);
        // Cell 8 holds the audit button. Its text is the label set in GV1_RowDataBound, which
        // picks the branch below.
        LinkButton Lkbtn = (LinkButton)GV1.Rows[i].Cells[8].Controls[0];

        EAuditing eachange = new EAuditing();
        Auditing caudit = new Auditing();
        long U_ID = 0;
        string U_Email = "";
        string title = "";
        // Blank data keys leave the defaults, 0 for U_ID and an empty string for the email and
        // title.
        if (GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_ID"].ToString() != "")
            U_ID = Convert.ToInt64(GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_ID"].ToString());
        if (GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_Email"].ToString() != "")
            U_Email = GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_Email"].ToString();
        if (GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["EI_Job"].ToString() != "")
            title = GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["EI_Job"].ToString();
        if (e.CommandName == "shenhe")
        {
            if (Lkbtn.Text == "通过审核")
            {
                try
                {

                    A_ID = Convert.ToInt32(GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["A_ID"].ToString());
                    eachange.A_ID = A_ID;
                    eachange.DescTabID = id;
                    // A row shown as passed is switched to not passed, and only this branch
                    // notifies the poster after a successful update.
                    eachange.A_IsAudited = false;
                    eachange.DescTabName = "i_engageinfo";

                    int num = caudit.UpdateIsAuditing(eachange);
                    if (num >= 0)
                    {
                        // U_ID is a long, so its text is never empty. SendMessage therefore runs
                        // on each successful update, with 0 when the key was blank.
                        if (U_ID.ToString() != "")
                        {
                            SendMessage(U_ID);
                        }
                        if (U_Email.ToString() != "")
                        {
                            SendEmail(title, U_Email);
                        }
                        logInfo.L_Title = "招牌信息管理";
                        logInfo.L_Content = "审核招牌信息";
                        logInfo.L_MF = "商业信息管理";
                        if (Session["UM_ID"].ToString() != "")
                        {
                            logInfo.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }

                        clog.add(logInfo);
                        string strsend = "list.aspx";
                    }
                    else
                    {
                        string strsend = "list.aspx";

                    }
                }
                catch (Exception ex)
                {
                    ErrMessage.WriteErrFile(ex, "xyecom");
                }

            }
            else if (Lkbtn.Text == "审核未通过")
            {
                try
                {

                    A_ID = Convert.ToInt32(GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["A_ID"].ToString());
                    eachange.A_ID = A_ID;
                    // A row shown as not passed is switched to passed, with no notification.
                    eachange.A_IsAudited = true;
                    eachange.DescTabID = id;
                    eachange.DescTabName = "i_engageinfo";
                    int num = caudit.UpdateIsAuditing(eachange);
                    if (num >= 0)
                    {
                        logInfo.L_Title = "招牌信息管理";
                        logInfo.L_Content = "审核招牌信息";
                        logInfo.L_MF = "商业信息管理";
                        if (Session["UM_ID"].ToString() != "")
                        {
                            logInfo.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }

                        clog.add(logInfo);
                        string strsend = "list.aspx";
                    }
                    else
                    {
                        string strsend = "list.aspx";
                    }
                }
                catch (Exception ex)
                {
                    ErrMessage.WriteErrFile(ex, "xyecom");
                }
            }
            else if (Lkbtn.Text == "未审核")
            {
                try
                {
                    logInfo.L_Title = "招牌信息管理";
                    logInfo.L_Content = "审核招牌信息";
                    logInfo.L_MF = "商业信息管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        logInfo.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    clog.add(logInfo);
                    eachange.DescTabName = "i_engageinfo";
                    eachange.DescTabID = Convert.ToInt32(GV1.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString());
                    eachange.A_IsAudited = true;
                    // A row with no audit record gets a new one marked passed. The log entry is
                    // written before the attempt, whatever the result.
                    int num = caudit.Add(eachange);
                    if (num >= 0)
                    {
                        string strsend = "list.aspx";
                    }
                    else
                    {
                        // Notifications in this branch go out only when Add returns a negative
                        // result.
                        if (U_ID.ToString() != "")
                        {
                            SendMessage(U_ID);
                        }
                        if (U_Email.ToString() != "")
                        {
                            SendEmail(title, U_Email);
                        }
                        string strsend = "list.aspx";
                    }
                }
                catch (Exception ex)
                {
                    ErrMessage.WriteErrFile(ex, "xyecom");
                }
            }
            // Rebinds so that the button shows the row's new audit label.
            GetengageyPage();


        }
        else if (e.CommandName == "look")
        {
            // Redirect without a second argument ends the request, so nothing after it runs.
            Response.Redirect("Lookengage.aspx?EI_ID=" + Convert.ToInt32(GV1.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString()));
        }
        else
        {
            try
            {
                // Any other command name is treated as a recommendation toggle on cell 9.
                LinkButton Lkbtn1 = (LinkButton)GV1.Rows[i].Cells[9].Controls[0];
                if (Lkbtn1.Text == "推荐")
                {
                    // "推荐" comes from a True value, so clicking it sets EI_Vouch to 0. "不推荐" sets
                    // it to 1. An empty label matches neither branch and only rebinds. id is an
                    // integer parsed from the data key, so only digits reach the clause.
                    int num = draleviaCommon.Function.UpdateSD_Pause("i_engageinfo", " where EI_ID =" + id.ToString(), " EI_Vouch=0");
                    if (num >= 0)
                    {
                        string strsend = "list.aspx";
                    }
                    else
                    {
                        string strsend = "list.aspx";

                    }
                }
                else if (Lkbtn1.Text == "不推荐")
                {
                    int num = draleviaCommon.Function.UpdateSD_Pause("i_engageinfo", " where EI_ID =" + id.ToString(), " EI_Vouch=1");
                    if (num >= 0)
                    {
                        string strsend = "list.aspx";
                    }
                    else
                    {
                        string strsend = "list.aspx";

                    }
                }

                GetengageyPage();

            }
            catch (Exception ex)
            {
                ErrMessage.WriteErrFile(ex, "xyecom");
            }
        }

    }
    protected void GV1_RowDataBound(object sender, GridViewRowEventArgs e)
    {


        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Numbering restarts on each page, so the first row of page 2 also shows 1.
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);
            LinkButton Lkbtn = (LinkButton)e.Row.Cells[8].Controls[0];

            LinkButton Lkbtn1 = (LinkButton)e.Row.Cells[9].Controls[0];

            string text = Lkbtn.Text.Trim();
            // The bound field renders the audit flag as "True", "False" or empty. An empty value
            // means the row has no audit state yet.
            if (text == "True")
            {
                Lkbtn.Text = "通过审核";
            }
            else if (text == "False")
            {
                Lkbtn.Text = "审核未通过";
            }
            else if (text == "")
            {
                Lkbtn.Text = "未审核";
            }


            if (Lkbtn1.Text.Trim() == "True")
            {

                Lkbtn1.Text = "推荐";
            }
            else if (Lkbtn1.Text.Trim() == "False")
            {

                Lkbtn1.Text = "不推荐";
            }
        }
    }
    protected void btnFind_Click(object sender, EventArgs e)
    {
        // Resets to page 1 so that a narrower search does not ask for a page past its last one.
        Page1.CurPage = 1;
        GetengageyPage();

    }
    private void SendMessage(long U_ID)
    {
        try
        {
            DataTable dtcomName = WebInfoFactory.GetWebInfo();
            // With no site info row, no message is sent.
            if (dtcomName.Rows.Count > 0)
            {
                EMessage emessage = new EMessage();
                Message message = new Message();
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
                emessage.M_RecverType = "administrator";
                emessage.M_Restore = false;
                emessage.M_SenderType = "user";

                // When the site info title or text is empty, that field is not set here.
                if (dtcomName.Rows[0]["WI_NoteTitle"].ToString() != "")
                {
                    emessage.M_Title = dtcomName.Rows[0]["WI_NoteTitle"].ToString();
                }
                if (dtcomName.Rows[0]["WI_NoteText"].ToString() != "")
                {
                    emessage.M_Content = dtcomName.Rows[0]["WI_NoteText"].ToString();
                }
                emessage.M_UserName = "";
                emessage.M_UserType = false;
                emessage.Province_ID = -1;
                // Sender id is fixed at 1, and UR_ID carries the poster who receives the message.
                emessage.U_ID = 1;
                emessage.UR_ID = U_ID;
                int MsgID = 0;
                // MsgID receives the new message's id by reference but is not read afterwards.
                message.Add(emessage, ref MsgID);
            }
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }

    /// <summary>
    /// 发送邮件
    /// </summary>
    private void SendEmail(string title, string Email)
    {
        try
        {
            DataTable dt = WebInfoFactory.GetWebInfo();
            SendMail Semail = new SendMail();
            // The link in the mail uses the current server's S_URL followed by "login." and the
            // site suffix. For example, the suffix "aspx" makes the path end in login.aspx.
            int serverID = draleviaFactory.Server.GetCurrentServerID();
            draleviaFactory.Server factory = new draleviaFactory.Server();
            draleviaFactory.EServer model = new draleviaFactory.EServer();
            model = factory.GetDataReader(serverID);

            string subjectTitle = "商业信息审核报告";
            StringBuilder content = new StringBuilder();
            // The sentence and link replace the {$samil$} placeholder in
            // /templateEmail/SentEmail.htm. If the site info table is empty, reading row 0 throws,
            // and the catch only writes the error file.
            Semail.SendEnail(Email, subjectTitle,
                TemplateEmail.GetContent(new string[] { "您在" + dt.Rows[0]["WI_Name"].ToString()+"“"+title+"”审核未通过<br/>快到以下地址修改：<a href="+model.S_URL.ToString()+"login." + dt.Rows[0]["WI_Suffix"].ToString()+">"+dt.Rows[0]["WI_Name"].ToString()+"</a>" }, new string[] { "{$samil$}" }, "/templateEmail/SentEmail.htm"));

           
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }
}
