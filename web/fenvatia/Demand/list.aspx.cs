/*
 * Lists members' demand items for the administrator, with a search, a module filter, paging, batch
 * delete, audit and recommendation commands and a link to the look page. Page_Load checks the
 * session and the i_Demand right on every request, and binds the grid through GetDemandPage on the
 * first load only; after that the search button, the pager and every command rebind it.
 * GV1_RowDataBound turns the raw audit and recommendation values into link texts, and
 * GV1_RowCommand reads those same texts back to decide which change to make, so the two must use
 * the same words. Failing an item can send the member a site message and an email.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI.WebControls;
using BLL;
using draleviaCommon;
using draleviaFactory;

public partial class fenvatia_Demand_list : System.Web.UI.Page
{
    /// <summary>
    /// Audit record id of the row being commanded; it stays 0 when the row has no audit record,
    /// which is the "未审核" case that adds a new record instead of updating one.
    /// </summary>
    public long A_ID;

    /// <summary>
    /// Loaded on every request, postbacks included, because GV1_RowDataBound reads its Items on
    /// each bind.
    /// </summary>
    private Model.ModuleConfigInfo mci = null;

    /// <summary>
    /// The "machining" module settings are fetched before anything else, since binding rows needs
    /// them.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        ModuleConfig mc = new ModuleConfig();
        mci = mc.GetInfo("machining");

        // Dropdowns, page size and the first binding happen once; on postbacks they come back from
        // view state.
        if (!Page.IsPostBack)
        {
            //判断有没有权限，有没有过期
            IsUse();
            //获取模块
            getlistmoudle();

            //删除指定招商信息
            Btndel.Attributes.Add("onclick", "javascript:return del();");
            Page1.PageSize = 10;
            //调用方法
            GetDemandPage();
        }
        else if (Session["A_Name"] == null)
        {
            // With no session, IsUse writes the logout script and ends the response, so no button
            // or grid event runs.
            IsUse();
        }
        else if (!UserPopedom.isuser("i_Demand", Convert.ToInt64(Session["UM_ID"].ToString())))
        {
            // A session whose admin has lost the i_Demand right is sent to the error page before
            // any event handler runs; endResponse true stops the rest of the page.
            Response.Redirect("../err.aspx?key=001&url=index.aspx", true);
        }
    }

    //判断有没有权限，有没有过期
    private void IsUse()
    {
        // Without a session the outer window, not just this frame, is sent to the logout page, and
        // Response.End stops processing.
        if (Session["A_Name"] == null)
        {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
        }
        else
        {
            // The licence is checked only when the product name of the draleviaFactory.dll in /bin
            // contains "BUSINESS".
            if (System.Diagnostics.FileVersionInfo.GetVersionInfo(Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
            {

                // Results 0, 1 or 2, and -1 send the admin to error keys 004, 005 and 006; any
                // other value lets the page go on.
                int life = Function.IsLicenceExist(Page.Server.MapPath("/licence"));
                if (life == 0)
                {
                    Response.Redirect("../err.aspx?key=004", true);
                }
                else if (life == 1 || life == 2)
                {
                    Response.Redirect("../err.aspx?key=005", true);

                }
                else if (life == -1)
                {
                    Response.Redirect("../err.aspx?key=006", true);
                }
            }

            // The i_Demand right is checked last, so a missing licence is reported before a
            // missing right.
            if (!UserPopedom.isuser("i_Demand", Convert.ToInt64(Session["UM_ID"].ToString())))
            {
                string js_else = "../err.aspx?key=001&url=index.aspx";
                Response.Redirect(js_else, true);
            }
        } 
    }

    /// <summary>
    /// Handlers are wired in InitializeComponent before base.OnInit, so Page_Load and the pager
    /// event are attached before loading starts.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    private void InitializeComponent()
    {
        this.Load += new EventHandler(Page_Load);
        Page1.PageChanged += new fenvatia_UserControl_page.EventHandler(Page1_PageChanged);
    }

    /// <summary>
    ///  获取模块
    /// </summary>
    public void getlistmoudle()
    {
        //绑定分类:所属模块
        BLL.Module mf = new BLL.Module();
        // Modules of type 2 fill the module filter, with M_CName shown and M_ID posted.
        DropDownList1.DataSource = mf.GetDataTable(2);
        DropDownList1.DataTextField = "M_CName";
        DropDownList1.DataValueField = "M_ID";
        DropDownList1.DataBind(); 

        //加载当前关闭分类
        BLL.Module mm = new BLL.Module();
        Model.ModuleInfo mx = new Model.ModuleInfo();
        mx = mm.GetInfo(2);
        // The "-1" entry at the top means no module filter in GetDemandPage.
        DropDownList1.Items.Insert(0, new System.Web.UI.WebControls.ListItem("请选择模块名称", "-1"));
        if (mx != null)
        {
            // Module 2 is inserted directly after the placeholder, which is the value
            // DropDownList1 posts when filtering on it.
            DropDownList1.Items.Insert(1, new System.Web.UI.WebControls.ListItem(mx.M_CName.ToString(), mx.M_ID.ToString()));
        }
    }

    #region 分页信息

    /// <summary> 
    /// 获取页面信息 
    /// </summary> 
    private void GetDemandPage()
    {
        // The message is cleared first so that a "none found" text from an earlier search does not
        // remain.
        lblMessage.Text = "";
        //构造查询条件
        string str_where = " where 1=1";
        if (txtname.Text != "")
        {
            // Single quotes in the title search are doubled before being placed inside the LIKE
            // pattern.
            str_where += " and SD_Title  like '%" + txtname.Text.Replace("'", "''") + "%'";
        }
        if (ddlType.SelectedValue != "-1")
        {
            // The type dropdown's value is appended as a whole condition, for example
            // "A_IsAudited=0", so every value other than -1 must be a complete SQL condition.
            str_where += " and " + ddlType.SelectedValue;
        }
        if (DropDownList1.SelectedValue.ToString() != "-1")
        {

            // The module filter compares M_ID with the posted value of DropDownList1.
            str_where += " and M_ID=" + DropDownList1.SelectedValue + "";
        }

        //获取条目总数
        Page1.RecTotal = Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", str_where);
        // The count and the page come from the same view and condition, so the pager's total
        // matches the rows; newest SD_ID comes first, so with 11 matches and a page size of 10,
        // page 1 holds the ten newest and page 2 the oldest one.
        DataTable dt = Function.GetPages(Page1.PageSize, Page1.CurPage, str_where, " order by SD_ID desc ", " uv_Demand_UserInfo_City_Province ", " * ", " SD_ID ");

        if (dt.Rows.Count > 0)
        {
            //绑定数据表
            this.GV1.DataSource = dt;
            this.GV1.DataBind();
        }
        else
        {
            this.lblMessage.Text = "没有相关信息";
            // The grid is bound again here so that its rows are replaced instead of showing the
            // last page.
            GV1.DataBind();
        }
    }

    /// <summary> 
    /// 接收换页事件传来的当前页数
    /// </summary> 
    private void Page1_PageChanged(object sender, EventArgs e)
    {
        // The pager has already changed CurPage, so a rebind is enough to show the new page.
        GetDemandPage();
    }
    #endregion

    /// <summary> 
    /// 批量删除事件
    /// </summary> 
    protected void Btndel_Click(object sender, EventArgs e)
    {
        // Every failure in the delete, including a missing session value, is written to the error
        // file and not shown to the admin.
        try
        {
            string strID = "";
            Log log = new Log();
            ELog logox = new ELog();
            logox.L_Title = "招商信息管理";
            logox.L_MF = "商业信息管理";
            if (Session["UM_ID"].ToString() != "")
            {
                logox.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }
            foreach (GridViewRow grv in GV1.Rows)
            {
                CheckBox cb = (CheckBox)grv.FindControl("chkExport");
                if (cb.Checked)
                {
                    // The data key of each ticked row is appended after a comma, so two ticked
                    // rows give ",12,15".
                    strID += "," + GV1.DataKeys[grv.DataItemIndex].Value.ToString();
                }
            }
            // A leading comma exists only when at least one row was ticked; with none, nothing is
            // deleted, logged or rebound.
            if (strID.IndexOf(",") == 0)
            {
                strID = strID.Substring(1);
                Demand demand = new Demand();
                int result = 0;
                //将需要删除的id集合的字符串传进去 
                result = demand.Deletes(strID);
                // Zero counts as success as well, so a delete that removed no rows still reports
                // "删除成功！".
                if (result >= 0)
                {
                    logox.L_Content = "删除招商信息成功";

                    string backURL = "list.aspx";
                    // alertmsg is a page script that shows the text and goes back to list.aspx;
                    // both branches use the same key "01", so only one alert is registered.
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除成功！\",\"" + backURL + "\")</script>");
                }
                else
                {
                    logox.L_Content = "删除招商信息失败";

                    string backURL = "list.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除失败！\",\"" + backURL + "\")</script>");
                }

                log.add(logox);
                // The grid is rebound so the deleted rows disappear before the page is rendered.
                GetDemandPage();
            }
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }
    //审核操作
    protected void GV1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        Log logbll = new Log();
        ELog logmodel = new ELog();
        long U_ID = 0;
        string Email = "";
        string title = "";
        // CommandArgument is the row index within the current page, and the data keys of that row
        // supply the member, their email, the title and the audit id.
        if (GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_ID"].ToString() != "")
        {
            U_ID = Convert.ToInt64(GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_ID"].ToString());
        }
        if (GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_Email"].ToString() != "")
        {
            Email = GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_Email"].ToString();
        }
        if (GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["SD_Title"].ToString() != "")
        {
            title = GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["SD_Title"].ToString();
        }
        int result = Convert.ToInt32(e.CommandArgument);
        long soft_ID = Convert.ToInt64(GV1.DataKeys[result].Value);
        // Cell 8 holds the audit link and cell 9 the recommendation link; their texts, set in
        // GV1_RowDataBound, choose the action below.
        LinkButton ck = (LinkButton)GV1.Rows[result].Cells[8].Controls[0];
        LinkButton tj = (LinkButton)GV1.Rows[result].Cells[9].Controls[0];
        if (GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["A_ID"].ToString() != "")
        {
            A_ID = Convert.ToInt32(GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["A_ID"].ToString());
        }
        if (e.CommandName == "shenhe")
        {
            EAuditing EA = new EAuditing();
            Auditing AB = new Auditing();
            // A passed item is switched to failed, and only then is the member told, by site
            // message and email.
            if (ck.Text == "通过审核")
            {
                try
                {
                    logmodel.L_Title = "招商信息管理";
                    logmodel.L_MF = "商业信息管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        logmodel.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    EA.A_ID = A_ID;
                    // False marks the existing audit record as failed.
                    EA.A_IsAudited = false;

                    int k = AB.UpdateIsAuditing(EA);
                    if (k >= 0)
                    {
                        // SendMessage checks the site settings itself, so calling it does not by
                        // itself mean a message is sent.
                        if (U_ID.ToString() != "")
                        {
                            //发送站内短信 

                            SendMessage(U_ID);
                        }
                        if (Email.ToString() != "")
                        {
                            SendEmail(title, Email);
                        }
                        logmodel.L_Content = "审核招商信息审核成功";

                    }
                    // The log entry is added even when the update fails, but without content.
                    logbll.add(logmodel);
                    GetDemandPage();
                }
                catch (Exception ex)
                {
                    BLL.ErrMessage.WriteErrFile(ex, "xyecom");
                }
            }
            else if (ck.Text == "审核未通过")
            {
                try
                {
                    logmodel.L_Title = "招商信息管理";
                    logmodel.L_MF = "商业信息管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        logmodel.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    EA.A_ID = A_ID;
                    EA.A_IsAudited = true;
                    int k = AB.UpdateIsAuditing(EA);
                    if (k >= 0)
                    {
                        logmodel.L_Content = "审核招商信息审核成功";
                    }
                    else
                    {
                        logmodel.L_Content = "审核招商信息审核失败";
                    }
                    logbll.add(logmodel);
                    GetDemandPage();
                }
                catch (Exception ex)
                {
                    BLL.ErrMessage.WriteErrFile(ex, "xyecom");
                }
            }
            else if (ck.Text == "未审核")
            {
                try
                {
                    logmodel.L_Title = "招商信息管理";
                    logmodel.L_MF = "商业信息管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        logmodel.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    EA.DescTabName = "i_Demand";
                    EA.DescTabID = Convert.ToInt32(GV1.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString());
                    EA.A_Reason = "";
                    EA.A_Advice = "";
                    EA.A_IsAudited = true;

                    int k = AB.Add(EA);
                    if (k >= 0)
                    {
                        logmodel.L_Content = "审核招商信息审核成功";
                    }
                    else
                    {
                        logmodel.L_Content = "审核招商信息审核失败";
                    }
                    logbll.add(logmodel);
                    GetDemandPage();
                }
                catch (Exception ex)
                {
                    BLL.ErrMessage.WriteErrFile(ex, "xyecom");
                }
            }
            // The grid is rebound once more after every audit branch, so the new link texts come
            // from fresh data.
            GetDemandPage();
        }
        else if (e.CommandName == "look")
        {
            // The look command sends the admin to LookDemand.aspx with this row's SD_ID.
            Response.Redirect("LookDemand.aspx?SD_ID=" + Convert.ToInt32(GV1.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString()) + "");
        }
        else if (e.CommandName == "tj")
        {
            try
            {
                EDemand ee = new EDemand();

                logmodel.L_Title = "推荐招商信息";
                logmodel.L_MF = "商业信息管理";
                if (Session["UM_ID"].ToString() != "")
                {
                    logmodel.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                Demand ash = new Demand();
                // The link shows the current state, so "推荐" (recommended) is cleared and "不推荐" is
                // set.
                if (tj.Text == "推荐")
                {
                    ee.SD_ID = soft_ID;
                    ee.SD_Vouch = false;
                    int m = ash.UpdateSD_Vouch(ee);
                    if (m >= 0)
                    {
                        logmodel.L_Content = "推荐招商信息审核成功";
                    }
                    else
                    {
                        logmodel.L_Content = "推荐招商信息审核失败";
                    }
                    logbll.add(logmodel);
                }
                else if (tj.Text == "不推荐")
                {
                    logmodel.L_Title = "推荐招商信息";
                    logmodel.L_MF = "商业信息管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        logmodel.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    ee.SD_ID = soft_ID;
                    ee.SD_Vouch = true;
                    int m = ash.UpdateSD_Vouch(ee);
                    if (m >= 0)
                    {
                        logmodel.L_Content = "推荐招商信息审核成功";
                    }
                    else
                    {
                        logmodel.L_Content = "推荐招商信息审核失败";
                    }
                    logbll.add(logmodel);
                }
                GetDemandPage();
            }
            catch (Exception ex)
            {
                // Rethrowing leaves a failed recommendation to the page's normal error handling
                // instead of the error file.
                throw ex;
            }
        }
    }
    protected void GV1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only data rows are changed; header, footer and pager rows pass through.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //给序号赋值
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);

            //绑定时判断审核状态
            LinkButton shen = (LinkButton)e.Row.Cells[8].Controls[0];

            // Items holds entries joined by '&', each made of a flag, a prefix and a suffix
            // separated by '$'; an entry "5$[A]$[B]" turns the title T of a row with SD_Flag 5
            // into "[A]" + T (after Utils.IsLength(20, …)) + "[B]".
            string strFlag = mci.Items;//获取标识符内容
            string[] strs = strFlag.Split('&');//按“&”拆分

            for (int i = 0; i < strs.Length; i++)
            {
                // Each entry whose first part equals the flag must have three '$' parts, or the
                // index [2] throws; entries that do not match are skipped.
                if (GV1.DataKeys[e.Row.RowIndex]["SD_Flag"].ToString() == strs[i].Split('$')[0].ToString())
                {

                    e.Row.Cells[3].Text = strs[i].Split('$')[1].ToString() + Utils.IsLength(20, e.Row.Cells[3].Text) + strs[i].Split('$')[2].ToString();
                }
            }

            //截取显示的字符串，防止太长
            e.Row.Cells[6].Text = Utils.IsLength(20, e.Row.Cells[6].Text);

            string str = shen.Text.Trim();

            // The audit cell first holds the raw bound value, and these texts are the exact
            // strings GV1_RowCommand compares against.
            if (str == "True")
            {
                shen.Text = "通过审核";
            }
            else if (str == "False")
            {
                shen.Text = "审核未通过";
            }
            else if (str == "")
            {
                // An empty value means the row has no audit record, which GV1_RowCommand handles
                // by adding one.
                shen.Text = "未审核";
            }

            //判断是否是推荐标志
            LinkButton ck = (LinkButton)e.Row.Cells[9].Controls[0];
            string ckStr = ck.Text.Trim();
            // True shows "推荐" and False shows "不推荐"; any other value keeps the raw text, and
            // GV1_RowCommand then ignores a click on it.
            if (ckStr == "True")
            {
                ck.Text = "推荐";

            }
            else if (ckStr == "False")
            {
                ck.Text = "不推荐";
            }
        }
    }
    protected void Button4_Click(object sender, EventArgs e)
    {
        // The search goes back to page 1, since the new filter may have fewer pages than the page
        // now shown.
        Page1.CurPage = 1;
        GetDemandPage();
    }
    #region 发送站内短信息
    /// <summary>
    /// 发送站内信息
    /// </summary>
    /// <param name="U_ID"></param>
    private void SendMessage(Int64 U_ID)
    {
        try
        {
            //发送站内信件，判断有没有打开系统设置,否则不发送
            DataTable dt = WebInfoFactory.GetWebInfo();
            // Nothing is sent when there is no site settings row or when WI_IsNote is not true.
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["WI_IsNote"].ToString().ToLower() == "true")
                {
                    EMessage e;
                    e = new EMessage();
                    Message m = new Message();
                    // Fields that do not apply are filled with "", -1 or false; the member's id
                    // goes in UR_ID, while U_ID is -1.
                    e.C_ID = -1;
                    e.M_Adress = "";
                    e.M_CompanyName = "";
                    e.M_Email = "";
                    e.M_FFHM = "";
                    e.M_FGH = "";
                    e.M_FHM = "";
                    e.M_FQH = "";
                    e.M_HasReply = false;
                    e.M_Moblie = "";
                    e.M_PFHao = "";
                    e.M_PHMa = "";
                    e.M_Phone = "";
                    e.M_PQHao = "";
                    e.M_RecverType = "administrator";
                    e.M_Restore = false;
                    e.M_SenderType = "user";
                    // Title and text come from WI_NoteTitle and WI_NoteText; when one is blank it
                    // is stored as an empty string.
                    if (dt.Rows[0]["WI_NoteTitle"].ToString() != "")
                        e.M_Title = dt.Rows[0]["WI_NoteTitle"].ToString();
                    else
                        e.M_Title = "";
                    if (dt.Rows[0]["WI_NoteText"].ToString() != "")
                        e.M_Content = dt.Rows[0]["WI_NoteText"].ToString();
                    else
                        e.M_Content = "";
                    e.M_UserName = "";
                    e.M_UserType = false;
                    e.Province_ID = -1;
                    e.U_ID = -1;
                    e.UR_ID = U_ID;
                    int a = 0;
                    // a is only the out value of Message.Add and is not used afterwards.
                    m.Add(e, ref a);
                }
            }
        }
        catch (Exception ex)
        {
            // A failed send is logged and does not stop the audit change that called it.
            BLL.ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }
    #endregion
    #region 发送邮件
    /// <summary>
    /// 发送邮件
    /// </summary>
    /// <param name="title"></param>
    /// <param name="Email"></param>
    private void SendEmail(string title, string Email)
    {
        try
        {
            //发送邮件 
            DataTable dt = WebInfoFactory.GetWebInfo();
            SendMail send = new SendMail();
            // Row 0 is read without checking the row count; with no settings row the index throws
            // and the catch writes it to the error file.
            if (dt.Rows[0]["WI_IsEmail"].ToString().ToLower() == "true")
            {
                // The login link is built from the current server's S_URL, "login." and the site's
                // WI_Suffix.
                int s_id = draleviaFactory.Server.GetCurrentServerID();
                draleviaFactory.Server server = new draleviaFactory.Server();
                EServer eserver = new EServer();
                eserver = server.GetDataReader(s_id);
                string subject = "商业信息审核报告";
                StringBuilder sb = new StringBuilder();
                string note = @"您在" + dt.Rows[0]["WI_Name"].ToString() + "“" + title + "”审核未通过<br/>快到以下地址修改：<a href=" + eserver.S_URL.ToString() + @"login." + dt.Rows[0]["WI_Suffix"].ToString() + @">" + dt.Rows[0]["WI_Name"].ToString() + "</a>";
                // The note replaces the one token in strarray within the SentEmail.htm template,
                // which becomes the body of the email.
                string[] strarray = { "{$samil$}" };
                string[] note2 = { note };
                send.SendEnail(Email, subject, TemplateEmail.GetContent(note2, strarray, "/templateEmail/SentEmail.htm"));
            }
        }
        catch (Exception ex)
        {
            // Mail errors are logged and not rethrown, so a failed email does not undo the audit
            // change.
            BLL.ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }
    #endregion
}
