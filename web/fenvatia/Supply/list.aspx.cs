/*
 * Lists supply records for back-office staff, with search, paging, bulk delete, audit toggling and
 * recommendation toggling. Page_Load checks the session, licence and permission through IsUse,
 * fills the module list and calls GetSupplyPage. GetSupplyPage builds a SQL filter from the search
 * controls, sets the pager's total and binds one page of rows from the supply view to GV1.
 * GV1_RowDataBound turns raw flag, audit and recommendation values into display text, and
 * GV1_RowCommand reads that same text back to decide which update to run. Every action ends by
 * calling GetSupplyPage again, so the grid shows the stored state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Web.SessionState;
using System.Diagnostics;
using System.Text;

public class fenvatia_Supply_list : System.Web.UI.Page, IRequiresSessionState {

    /// <summary>
    /// Module configuration loaded under the key "offer" on every request; GV1_RowDataBound splits
    /// its Items string to decorate titles, so it must be set before any rebinding.
    /// </summary>
    private Model.ModuleConfigInfo mci=null;

    protected TextBox txtname;

    protected DropDownList ddlType;

    protected DropDownList DropDownList1;

    protected Button Button4;

    protected GridView GV1;

    protected Label lbmanage;

    protected Button Btndel;

    /// <summary>
    /// Pager user control; its PageSize, CurPage and RecTotal are kept in view state and drive the
    /// page query in GetSupplyPage.
    /// </summary>
    protected fenvatia_UserControl_page Page1;

    protected HtmlForm Form1;

    /// <summary>
    /// Profile 属性。
    /// </summary>
    protected DefaultProfile Profile {
        get {
            return ((DefaultProfile)(this.Context.Profile));
        }
    }

    /// <summary>
    /// ApplicationInstance 属性。
    /// </summary>
    protected global::System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        BLL.ModuleConfig mcBll = new BLL.ModuleConfig();
        // Loaded before the postback check because row commands and deletes rebind the grid on
        // postbacks, and each row binding reads mci.
        mci = mcBll.GetInfo("offer");
        if (!this.IsPostBack)
        {
            // Access checks run before any data is bound; on failure IsUse ends or redirects the
            // response, so nothing below runs.
            IsUse();
            getlistmoudle();
            // The client function del() decides whether the delete postback happens at all.
            Btndel.Attributes.Add("onclick", "javascript:return del();");
            // The page size is set only on the first request; the pager keeps it in view state
            // across postbacks.
            Page1.PageSize = 10;
            GetSupplyPage(); 
        }
        else if (Session["A_Name"] == null)
        {
            // On a postback with an expired session only the login check matters; IsUse writes the
            // redirect script and ends the response before any event handler runs.
            IsUse();
        }
    }
    private void IsUse()
    {
        // The script sends the parent window, not just this page, to the logout page, and
        // Response.End stops all further processing of the request.
        if (Session["A_Name"] == null)
	    {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
	    }
        else
        {
            //判断产品类型
            if (FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
            {
                // The licence check runs only when the factory assembly's product name contains
                // BUSINESS; each listed result code redirects to its own error key, and any other
                // value lets the page continue.
                int rst = draleviaCommon.Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
                if (rst == 0)
                {
                    Response.Redirect("../err.aspx?key=004", true);
                }
                else if (rst == 1 || rst == 2)
                {
                    Response.Redirect("../err.aspx?key=005", true);
                }
                else if (rst == -1)
                {
                    Response.Redirect("../err.aspx?key=006", true);
                }
            }
            // Requires UM_ID in the session; a user without the i_Supply right is sent to the
            // error page with index.aspx as the return url.
            if (!draleviaFactory.UserPopedom.isuser("i_Supply", Convert.ToInt64(Session["UM_ID"].ToString())))
            {
                string url = "../err.aspx?key=001&url=index.aspx";
                Response.Redirect(url,true);
            }
        }

    }

    /// <summary>
    /// 绑定产品类别
    /// </summary>
    public void getlistmoudle()
    {
        // Modules read with argument 1 are shown by M_CName with M_ID as the value, which
        // GetSupplyPage uses as its module filter.
        BLL.Module bll = new BLL.Module();//获取模块的
        DropDownList1.DataSource = bll.GetDataTable(1); //取出所有产品
        DropDownList1.DataTextField = "M_CName";
        DropDownList1.DataValueField = "M_ID";
        DropDownList1.DataBind();
        BLL.Module modulebll = new BLL.Module();
        Model.ModuleInfo infomodule = new Model.ModuleInfo();
        infomodule = modulebll.GetInfo(1);
        // Index 0 is the placeholder with value -1, which GetSupplyPage treats as no module
        // filter; the module returned by GetInfo(1) is then inserted at index 1 when it exists.
        DropDownList1.Items.Insert(0, new ListItem("请选择模块名称", "-1"));
        if (infomodule != null)
        {
            DropDownList1.Items.Insert(1, new ListItem(infomodule.M_CName.ToString(), infomodule.M_ID.ToString()));
        }
    }
    private void GetSupplyPage()
    {
        // Starting with 1=1 lets every optional condition be appended with a leading and. Example:
        // title ab and module 5 give where 1=1 and SD_Title like '%ab%' and M_ID=5.
        string strFilter = " where 1=1 ";
        lbmanage.Text = "";
        if (txtname.Text != "")
        {
            // Single quotes in the title are doubled so the search text stays inside the SQL
            // string literal.
            strFilter = strFilter + " and  SD_Title like '%" + txtname.Text.Replace("'", "''") + "%'";
        }
        if (ddlType.SelectedValue != "-1")
        {
            // The type list's selected value is appended as a whole SQL condition, so its item
            // values must be condition fragments; -1 means no type filter.
            strFilter = strFilter + " and " + ddlType.SelectedValue;
        }
        long moduleId;
        // The module value is appended only if it parses as a long and is written back with
        // invariant culture, so this clause holds digits only.
        if (DropDownList1.SelectedValue.ToString() != "-1" && long.TryParse(DropDownList1.SelectedValue, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out moduleId))
        {
            strFilter = strFilter + " and M_ID=" + moduleId.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        string strOrder = " order by SD_ID desc ";
        // The total is set before fetching the page so the pager's PageCount and label match the
        // current filter.
        Page1.RecTotal = draleviaCommon.Function.GetRows(" uv_Supply_UserInfo_City_Province ", "SD_ID", strFilter);
        // Fetches page CurPage of PageSize rows from the view, ordered by SD_ID descending with
        // SD_ID as the paging key; with size 10, page 3 holds the 21st to 30th newest records.
        DataTable dt = draleviaCommon.Function.GetPages(Page1.PageSize, Page1.CurPage, strFilter, strOrder, " uv_Supply_UserInfo_City_Province ", " * ", " SD_ID ");
        if (dt.Rows.Count > 0)
        {
            GV1.DataSource = dt;
            GV1.DataBind();
        }
        else
        {
            // With no rows the grid is bound without a new source and the label carries the
            // no-records message instead.
            lbmanage.Text = "没有相关记录";
            GV1.DataBind();
        }
    }
    /// <summary>
    /// The pager has already changed CurPage before raising the event, so rebinding loads the new
    /// page.
    /// </summary>
    private void Page1_PageChanged(object sender, EventArgs e)
    {
        GetSupplyPage(); 
    }

    /// <summary>
    /// Handlers are attached before base.OnInit on every request, since event wiring is not kept
    /// between requests; without it Page_Load and paging would not run.
    /// </summary>
    override protected void OnInit(EventArgs e)
    {
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        InitializeComponent();
        base.OnInit(e);
    }
        
    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {    
        this.Load += new System.EventHandler(this.Page_Load);
        Page1.PageChanged += new fenvatia_UserControl_page.EventHandler(Page1_PageChanged);
    }
    protected void Btndel_Click(object sender, EventArgs e)
    {   
        try
        {
            //判断选中项
            string strid = "";//选中的ID,多个值用","隔开
            //实例化操作日志
            draleviaFactory.Log logbll = new draleviaFactory.Log();
            draleviaFactory.ELog elog = new draleviaFactory.ELog();
            // Each checked row's key is added with a leading comma, so the string starts with a
            // comma exactly when at least one row is checked. Example: keys 12 and 15 give ,12,15,
            // which becomes 12,15 once the first comma is removed.
            foreach (GridViewRow rw in GV1.Rows)
            {
                if (((CheckBox)rw.FindControl("chkExport")).Checked == true)
                {
                    strid = strid + "," + GV1.DataKeys[rw.DataItemIndex].Value.ToString() ;
                }
            }
            // With nothing checked there is no delete, no log entry and no message.
            if (strid.IndexOf(",") == 0)
            {
                strid = strid.Substring(1);
                draleviaFactory.Supply sbll = new draleviaFactory.Supply();
                int rst = 0;
                // Any result of zero or more counts as success; a negative result is logged and
                // reported as a failure, and the grid is then left unrefreshed.
                rst = sbll.Deletes(strid);
                if (rst >= 0)
                {   //删除成功
                    elog.L_Title = "供应信息管理";
                    elog.L_Content = "删除多条供应信息成功";
                    elog.L_MF = "商业信息管理";
                    // UM_ID is recorded only when the session value is non-empty, and it must then
                    // be a number that fits in an int.
                    if (Session["UM_ID"].ToString() != "")
                    {
                        elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString()); ;
                    } 
                    logbll.add(elog);

                    string strsitepath = "list.aspx";
                    // The alert script is registered with the message and list.aspx, and the grid
                    // is rebound in the same request so deleted rows are gone from it.
                    ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除成功！\",\"" + strsitepath + "\")</script>");
                    GetSupplyPage();
                }
                else
                {
                    elog.L_Title = "供应信息管理";
                    elog.L_Content = "删除多条供应信息失败";
                    elog.L_MF = "商业信息管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString()); ;
                    } 
                    logbll.add(elog);
                    string strsitepath = "list.aspx";
                    ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除失败！\",\"" + strsitepath + "\")</script>");
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception is written to the error file, and the page renders without a message.
            BLL.ErrMessage.WriteErrFile(ex, "dralevia");  
        }
    }
    protected void GV1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        draleviaFactory.EAuditing auditingModel = new draleviaFactory.EAuditing();//实例化审核信息实体层
        draleviaFactory.Auditing auditingcs = new draleviaFactory.Auditing();//实例化审核信息操作 逻辑层
        //实例化操作日志
        draleviaFactory.Log logbll = new draleviaFactory.Log();
        draleviaFactory.ELog elog = new draleviaFactory.ELog();
        long strNumIds = 0;
        // The command argument is the row index in GV1, used both for DataKeys and for GV1.Rows;
        // the grid's key names must include A_ID, U_ID, U_Email, SD_Title and SD_ID, with the
        // first key holding the supply id.
        int intrn = Convert.ToInt32(e.CommandArgument);
        long memberId = 0;
        string memberEmail = "";//会员邮箱
        string oldmail = "";//供应标题 
        int supplyId = Convert.ToInt32(GV1.DataKeys[intrn].Value);
        // Empty key values keep the defaults, 0 for ids and an empty string for email and title,
        // so a row without an audit record keeps A_ID 0.
        if (GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["A_ID"].ToString() != "")
        {
            strNumIds = Convert.ToInt64(GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["A_ID"].ToString());
        }
        if (GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_ID"].ToString() != "")
        {
            memberId = Convert.ToInt64(GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_ID"].ToString());
        }
        if (GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_Email"].ToString() != "")
        {
            memberEmail = GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_Email"].ToString();
        }
        if (GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["SD_Title"].ToString() != "")
        {
            oldmail = GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["SD_Title"].ToString();
        }
        if (e.CommandName == "shenhe")
        {
            // The action depends on the text GV1_RowDataBound put on the audit button in column 7,
            // so the labels there and here must stay identical.
            LinkButton lkBtn = (LinkButton)GV1.Rows[intrn].Cells[7].Controls[0];
            // A row shown as passed is switched to not passed, and the member is notified only if
            // the update returns zero or more.
            if (lkBtn.Text == "通过审核")
            {
                //视图审核状态
                try
                {
                    auditingModel.A_ID = strNumIds;
                    if (GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["SD_ID"].ToString() != "")
                    {
                        auditingModel.DescTabID = Convert.ToInt64(GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["SD_ID"].ToString());
                    }
                    auditingModel.DescTabName = "i_Supply";
                    auditingModel.A_IsAudited = false;
                    //修改操作日志
                    elog.L_Title = "供应信息管理";
                    elog.L_Content = "审核供应信息";
                    elog.L_MF = "商业信息管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString()); ;
                    }
                    logbll.add(elog);
                    int lkResult = auditingcs.UpdateIsAuditing(auditingModel);

                    if (lkResult >= 0)
                    {
                        // SendMessage and SendEmail each check the site settings themselves and
                        // catch their own errors, so a failed notice does not undo the audit
                        // change.
                        if (memberId.ToString() != "")
                        {
                            SendMessage(memberId); //发送站内消息
                        }
                        if (memberEmail.ToString() != "")
                        {
                            SendEmail(oldmail, memberEmail);//发送email邮件
                        }
                    }
                }
                catch (Exception ex)
                {
                    BLL.ErrMessage.WriteErrFile(ex, "dralevia");           
                }
            }
            else if (lkBtn.Text == "审核未通过")
            {
                //视图审核状态
                try
                {
                    // A row shown as not passed already has an audit record, found by A_ID, which
                    // is set back to passed.
                    strNumIds = Convert.ToInt32(GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["A_ID"].ToString());
                    auditingModel.A_ID = strNumIds;
                    auditingModel.A_IsAudited = true;
                    auditingModel.DescTabID = supplyId;
                    auditingModel.DescTabName = "i_Supply";
                    //修改操作日志
                    elog.L_Title = "供应信息管理";
                    elog.L_Content = "审核供应信息";
                    elog.L_MF = "商业信息管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString()); ;
                    }
                    logbll.add(elog);
                    auditingcs.UpdateIsAuditing(auditingModel);
                }
                catch (Exception ex)
                {
                    BLL.ErrMessage.WriteErrFile(ex, "dralevia");
                }
            }
            else if (lkBtn.Text == "未审核")
            {
                // A row with no audit record gets a new record marked passed for this supply row,
                // rather than an update.
                try
                {
                    //修改操作日志
                    elog.L_Title = "供应信息管理";
                    elog.L_Content = "审核供应信息";
                    elog.L_MF = "商业信息管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString()); ;
                    }
                    logbll.add(elog);
                    auditingModel.DescTabName = "i_Supply";
                    if (GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["SD_ID"].ToString() != "")
                    {
                        auditingModel.DescTabID = Convert.ToInt64(GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["SD_ID"].ToString());
                    }
                    auditingModel.A_IsAudited = true;
                    auditingcs.Add(auditingModel);
                }
                catch (Exception ex)
                {
                    BLL.ErrMessage.WriteErrFile(ex, "dralevia");
                }
            }
            // Rebinding refreshes the labels, so the next click reads the new state.
            GetSupplyPage(); 
        }

        else if (e.CommandName == "tj")
        {
            try
            {
                // Column 8 holds the recommendation button; its label shows the current value and
                // the click stores the opposite, so a row labelled 推荐 (true) is saved as false.
                LinkButton lkBtn = (LinkButton)GV1.Rows[intrn].Cells[8].Controls[0];
                draleviaFactory.ESupply supplymodel = new draleviaFactory.ESupply();
                draleviaFactory.Supply supplycs = new draleviaFactory.Supply();
                if (lkBtn.Text == "推荐")
                {
                    supplymodel.SD_ID = supplyId;
                    supplymodel.SD_Vouch = false;
                    supplycs.UpdateSD_Vouch(supplymodel);
                }
                else if (lkBtn.Text == "不推荐")
                {
                    supplymodel.SD_ID = supplyId;
                    supplymodel.SD_Vouch = true;
                    supplycs.UpdateSD_Vouch(supplymodel);
                }
                GetSupplyPage(); 
            }
            catch (Exception ex)
            {
                BLL.ErrMessage.WriteErrFile(ex, "dralevia");
            }
        }
    }
    protected void GV1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Runs once per data row during DataBind; header and footer rows are skipped.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //序号
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);
            //表示灯
            string[] strFlag = mci.Items.Split('&');
            // mci.Items holds entries separated by &, each with flag value, prefix and suffix
            // separated by $; when SD_Flag equals an entry's value, the title in column 3, passed
            // through IsLength with 20, is wrapped in that prefix and suffix. Example: entry 2$P$S
            // and SD_Flag 2 give P, then the title, then S.
            for (int i = 0; i < strFlag.Length; i++)
            {
                if (GV1.DataKeys[e.Row.RowIndex]["SD_Flag"].ToString() == strFlag[i].Split('$')[0].ToString())
                {
                    e.Row.Cells[3].Text = strFlag[i].Split('$')[1].ToString() + draleviaCommon.Utils.IsLength(20, e.Row.Cells[3].Text) + strFlag[i].Split('$')[2].ToString();
                }
            }
            //审核状态
            LinkButton lkbtn1 = (LinkButton)e.Row.Cells[7].Controls[0];
            // The bound audit value arrives as True, False or empty text and is swapped for the
            // labels that GV1_RowCommand compares against; any other value is left as it is.
            string type1 = lkbtn1.Text.Trim();
            if (type1 == "True")
            {
                lkbtn1.Text = "通过审核";
            }
            else
            {
                if (type1 == "False")
                {
                    lkbtn1.Text = "审核未通过";
                }
                else
                {
                    if (type1 == "")
                    {
                        lkbtn1.Text = "未审核";
                    }
                }
            }
            //推荐状态
            LinkButton lkbtn2 = (LinkButton)e.Row.Cells[8].Controls[0];
            // Only True and False are mapped; any other value, including empty, keeps its raw text
            // and matches neither branch in GV1_RowCommand.
            string type2 = lkbtn2.Text.Trim();
            if (type2 == "True")
            {
                lkbtn2.Text = "推荐";
            }
            else
            {
                if (type2 == "False")
                {
                    lkbtn2.Text = "不推荐";
                }
            }
        }
    }
    protected void Button4_Click(object sender, EventArgs e)
    {
        // A new search may have fewer pages, so paging restarts at the first page before the
        // query.
        Page1.CurPage = 1;
        GetSupplyPage();
    }
    //发送站内消息的方法
    private void SendMessage(long U_ID)
    {
        // Sends a site message only when a site-info row exists and WI_IsNote reads true in any
        // letter case; title and text come from WI_NoteTitle and WI_NoteText, or are empty when
        // those are blank.
        try
        {
            //判断是否发送消息
            DataTable webInfoDt = draleviaFactory.WebInfoFactory.GetWebInfo();
            if (webInfoDt.Rows.Count > 0)
            {
                //可以发送消息
                if (webInfoDt.Rows[0]["WI_IsNote"].ToString().ToLower() == "true")
                {
                    //发送消息
                    draleviaFactory.EMessage infomodel = new draleviaFactory.EMessage();
                    draleviaFactory.Message infocs = new draleviaFactory.Message();
                    infomodel.C_ID = -1;
                    infomodel.M_Adress = "";
                    infomodel.M_CompanyName = "";
                    infomodel.M_Email = "";
                    infomodel.M_FFHM = "";
                    infomodel.M_FGH = "";
                    infomodel.M_FHM = "";
                    infomodel.M_FQH = "";
                    infomodel.M_HasReply = false;
                    infomodel.M_Moblie = "";
                    infomodel.M_PFHao = "";
                    infomodel.M_PHMa = "";
                    infomodel.M_Phone = "";
                    infomodel.M_PQHao = "";
                    infomodel.M_RecverType = "administrator";
                    infomodel.M_Restore = false;
                    infomodel.M_SenderType = "user";
                    if (webInfoDt.Rows[0]["WI_NoteTitle"].ToString() != "")
                    {
                        infomodel.M_Title = webInfoDt.Rows[0]["WI_NoteTitle"].ToString();
                    }
                    else
                    {
                        infomodel.M_Title = "";
                    }
                    if (webInfoDt.Rows[0]["WI_NoteText"].ToString() != "")
                    {
                        infomodel.M_Content = webInfoDt.Rows[0]["WI_NoteText"].ToString();
                    }
                    else
                    {
                        infomodel.M_Content = "";
                    }
                    infomodel.M_UserName = "";
                    infomodel.M_UserType = false;
                    infomodel.Province_ID = -1;
                    infomodel.U_ID = -1;
                    // The member becomes the recipient through UR_ID, while the other id fields
                    // stay -1 and the contact fields stay empty.
                    infomodel.UR_ID = U_ID;
                    int rn = 0;
                    // rn receives a value back from Add that this method does not read.
                    infocs.Add(infomodel, ref rn);
                }

            }
        }
        catch (Exception ex)
        {
            BLL.ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }
    //发送邮件的方法
    private void SendEmail(string title, string Email)
    {
        try
        {
            //检查邮件模块是否开通,开通后发送邮件
            DataTable webInfoDt = draleviaFactory.WebInfoFactory.GetWebInfo();
            BLL.SendMail cs = new BLL.SendMail();
            #region 判断是否发送邮件
            // With an empty site-info table Rows[0] throws and the catch below logs it, so no mail
            // is sent.
            if (webInfoDt.Rows[0]["WI_IsEmail"].ToString().ToLower() == "true")
            {
                // The link in the mail is built from the current server's S_URL, then login. and
                // the site suffix from WI_Suffix.
                int S_ID = draleviaFactory.Server.GetCurrentServerID();
                draleviaFactory.Server bll = new draleviaFactory.Server();
                draleviaFactory.EServer model = new draleviaFactory.EServer();
                model = bll.GetDataReader(S_ID);
                string subject = "商业信息审核报告";
                StringBuilder strBuild = new StringBuilder();
                String[] content, replace;
                // The single content string replaces the {$samil$} placeholder in the
                // SentEmail.htm template, and the result becomes the mail body.
                content = new string[] { "您在" + webInfoDt.Rows[0]["WI_Name"].ToString() + "“" + title + "”审核未通过" + "<br/>快到以下地址修改：" + "<a href=" + model.S_URL.ToString() + "login." + webInfoDt.Rows[0]["WI_Suffix"].ToString() + ">" + webInfoDt.Rows[0]["WI_Name"].ToString() + "</a>" };
                replace = new string[] { "{$samil$}" };
                cs.SendEnail(Email, subject, BLL.TemplateEmail.GetContent(content, replace, "/templateEmail/SentEmail.htm"));
            }
            #endregion
        }
        catch (Exception ex)
        {
            BLL.ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }
}
