/*
 * Lists brand records from uv_barnd for back-office staff, ten per page, and lets them filter,
 * batch-delete, toggle audit status and toggle recommendation. On the first request Page_Load runs
 * IsUse to check login, edition and the u_Barnd right, then binds the grid. Every later action
 * (search, paging, delete, row command) ends by calling Branddatalist again, so the grid reflects
 * the database. GV1_RowDataBound rewrites raw True/False cell text into Chinese labels, and
 * GV1_RowCommand reads those same labels back to decide which change to make, so the two must stay
 * in step. Revoking an approved brand also notifies its owner through SendMessage and SendEmail,
 * and failures are written by BLL.ErrMessage.WriteErrFile and otherwise swallowed.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using draleviaFactory;
using draleviaCommon;
using System.Diagnostics;

public partial class fenvatia_BrandManage_BranList : System.Web.UI.Page
{
    #region "属性"
    /// <summary>
    /// 审核Id
    /// </summary>
    public int A_ID;
    #endregion

    #region "窗体事件"
    /// <summary>
    /// 页初始化
    /// </summary>
    /// <param name="e"></param>
    protected override void OnInit(System.EventArgs e)
    {
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        InitializeComponent();
        // Handlers are wired before base.OnInit, so they are in place for this request's Load and
        // paging events.
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.Load += new System.EventHandler(this.Page_Load);
        this.Page1.PageChanged += new fenvatia_UserControl_page.EventHandler(this.Page1_PageChanged);
    }

    /// <summary>
    /// 窗体加载事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        //判断后台管理人员是否登陆
        if (!Page.IsPostBack)
        {
            // IsUse runs only on the first request; postbacks skip these login and permission
            // checks.
            IsUse();
            if (Session["A_Name"] == null)
            {
                // With no A_Name in session, IsUse has already registered a script sending the
                // parent window to outlogin.aspx, so the grid is left unbound.
                return;
            }
            // The result of the client del() decides whether the click posts back, because
            // returning false from onclick cancels the submit.
            Btndel.Attributes.Add("onclick", "javascript:return del();");
            // Page size must be set before Branddatalist, which passes it to GetPages.
            Page1.PageSize = 10;
            Branddatalist();
        }
    }
    /// <summary>
    /// 判断试用版
    /// </summary>
    private void IsUse()
    {
        int licence;

        // Login is judged only by A_Name; UM_ID is read only in the logged-in branch.
        if (Session["A_Name"] == null)
        {
                                                            // A script block is used instead of
                                                            // Response.Redirect so that the parent frame
                                                            // navigates, and this page still finishes rendering.
                                                            ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>window.parent.location.href='../outlogin.aspx'</script>");
        }
        else
        {
            // Licence codes are checked only when the ProductName of draleviaFactory.dll contains
            // BUSINESS; other products go straight to the permission check.
            if ((FileVersionInfo.GetVersionInfo(Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1))
            {
                //-1为破解,0为未授权,1为试用版,2为授权版,-2未知错误
                licence = Function.IsLicenceExist(Page.Server.MapPath("/licence"));
                // The values 0, 1, 2 and -1 each redirect to err.aspx with their own key, while -2
                // or any other value falls through to the permission check. Passing true ends the
                // response at the redirect.
                if (licence == 0)
                {
                    Response.Redirect("../err.aspx?key=004", true); //未授权,跳到授权页面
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
            // Users without the u_Barnd right go to the error page with key 001; Convert.ToInt64
            // throws if UM_ID is not numeric.
            if (!UserPopedom.isuser("u_Barnd", Convert.ToInt64(Session["UM_ID"].ToString())))
            {

                String str = "../err.aspx?key=001&url=index.aspx";
                Response.Redirect(str, true);
            }
        }
    }

    #endregion

    #region 显示品牌信息列表
    /// <summary>
    /// 品牌信息列表
    /// </summary>
    private void Branddatalist()
    {
        //查询条件
        string strWhere = " where 1=1 ";
        // Cleared first so the no-records message from an earlier empty result does not stay after
        // a match.
        lbmanage.Text = "";
        //绑定条件
        if (brandtype.Text != "")            //如果输入需要查询的关键字不为空，根据品牌名称查询
        {
            // A typed keyword takes priority over the dropdown. Doubling single quotes keeps a
            // typed quote inside the SQL literal, so O'Neil becomes like '%O''Neil%'.
            strWhere = strWhere + " and B_Type  like '%" + brandtype.Text.Replace("'", "''") + "%'";
        }else if (ddlType.SelectedValue != "-1")
        {
            // The selected value is appended as a whole SQL condition, so each dropdown item's
            // Value must be a valid predicate; -1 means no filter.
            strWhere = strWhere + " and " + ddlType.SelectedValue;
        }
        //绑定数据
        Page1.RecTotal = Function.GetRows(" uv_barnd ", "B_ID", strWhere);
        // Fetches only the current page, newest addtime first, keyed on B_ID.
        DataTable Dt = Function.GetPages(Page1.PageSize, Page1.CurPage, strWhere, " order by addtime desc ", " uv_barnd ", " * ", " B_ID ");
        if (Dt.Rows.Count > 0)
        {
            this.GV1.DataSource = Dt;
            this.GV1.DataBind();
        }
        else
        {
            lbmanage.Text = "没有相关记录";
            //显示空的数据行模板
            this.GV1.DataBind();
        }
    }

    #endregion

    #region 批量删除品牌信息
    protected void Btndel_Click(object sender, EventArgs e)
    {
        try
        {
            string id = "";

            draleviaFactory.Log Log = new Log();
            draleviaFactory.ELog Elog = new ELog();
            // Only rows on the current page are visited, so boxes checked on other pages are not
            // deleted.
            foreach (GridViewRow gvr in GV1.Rows)//遍历删除的操作
            {
                if (((CheckBox)gvr.FindControl("chkExport")).Checked)
                {
                    // Builds a comma-led list: checking keys 5 and 9 gives ",5,9".
                    id = id + "," + GV1.DataKeys[gvr.DataItemIndex].Value.ToString();
                }
            }
            // A leading comma means at least one row was checked. The first comma is then
            // stripped, so ",5,9" becomes "5,9" for Brand.Deletes.
            if (id.IndexOf(",") == 0)
            {
                id = id.Substring(1);
                draleviaFactory.Brand m_Brand = new Brand();
                int i = 0;

                i = m_Brand.Deletes(id);
                // Any non-negative return, including 0, counts as success.
                if (i >= 0)
                {
                    Elog.L_Title = "品牌管理";
                    Elog.L_Content = "删除品牌信息成功";
                    Elog.L_MF = "商业信息管理";
                    // The log's UM_ID is set only when the session value is non-empty.
                    if (Session["UM_ID"].ToString() != "")
                    {
                        Elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(Elog);

                    //调用Javascript对话框显示删除信息
                    string strSrc = "BranList.aspx";
                    // alertmsg receives the message text and BranList.aspx as its two arguments.
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除成功！\",\"" + strSrc + "\")</script>");
                    // Rebinding after success drops the deleted rows from the grid.
                    Branddatalist();//刷新列表

                }
                else
                {
                    Elog.L_Title = "品牌管理";
                    Elog.L_Content = "删除品牌信息失败";
                    Elog.L_MF = "商业信息管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        Elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(Elog);

                    //调用Javascript对话框显示删除信息
                    string strSrc = "BranList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除失败！\",\"" + strSrc + "\")</script>");
                }
            }
            else
            {
                // With nothing checked, the grid is simply rebound.
                Branddatalist();//刷新列表
            }
        }
        catch (System.Exception StrEx)
        {
            // Errors from deleting or logging are written to the error file, and no message is
            // shown.
            BLL.ErrMessage.WriteErrFile(StrEx, "dralevia");
        }
    }
    #endregion

    /// <summary>
    /// 查询信息 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button4_Click(object sender, EventArgs e)
    {
        Branddatalist();//刷新列表
    }

    #region GridView操作
    /// <summary>
    /// GridView操作
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GV1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        Log log = new Log();
        ELog Elog = new ELog();
        Elog.L_Title = "品牌管理";
        Elog.L_MF = "商业信息管理";
        if (Session["UM_ID"].ToString() != "")
        {
            Elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
        }
        // CommandArgument carries the row index within the current page, which is used for both
        // DataKeys and GV1.Rows.
        int Id_index = Convert.ToInt32(e.CommandArgument);
        Int64 b_ID = 0;
        string u_Email = "";
        string B_Type = "";
        // U_ID, U_Email and B_Type must be listed in the grid's DataKeyNames; empty keys leave the
        // defaults 0 and "".
        if (GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_ID"].ToString() != "")
        {
            b_ID = Convert.ToInt64(GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_ID"].ToString());
        }
        if (GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_Email"].ToString() != "")
        {
            u_Email = GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_Email"].ToString();
        }
        if (GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["B_Type"].ToString() != "")
        {
            B_Type = GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["B_Type"].ToString();
        }


        #region 审核操作
        // The link text set in GV1_RowDataBound names the current state, and each branch writes
        // the opposite. Approved becomes not approved, rejected becomes approved, and an unaudited
        // row gets a new audit record marked approved.
        if (e.CommandName == "shenhe")
        {
            int descTabID = Convert.ToInt32(this.GV1.DataKeys[Id_index].Value);
            // Cells[7] must be the audit column, matching GV1_RowDataBound.
            LinkButton lbId = (LinkButton)GV1.Rows[Id_index].Cells[7].Controls[0];
            EAuditing Eauditing = new EAuditing();
            Auditing Auditing = new Auditing();
            if (lbId.Text == "通过审核")
            {
                try
                {
                    A_ID = Convert.ToInt32(GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["A_ID"].ToString());
                    Eauditing.A_ID = A_ID;
                    Eauditing.A_IsAudited = false;
                    Eauditing.DescTabID = descTabID;
                    Eauditing.DescTabName = "u_Barnd";

                    // Notifications go out only when UpdateIsAuditing returns zero or more.
                    int i = Auditing.UpdateIsAuditing(Eauditing);
                    if (i >= 0)
                    {
                        if (b_ID.ToString() != "")
                        {
                            SendMessage(b_ID);
                        }
                        if (u_Email.ToString() != "")
                        {
                            // The brand's B_Type is passed as the title that is quoted in the mail
                            // body.
                            SendEmail(B_Type, u_Email);
                        }
                        Elog.L_Content = "审核品牌信息成功";
                    }
                    else
                    {
                        Elog.L_Content = "审核品牌信息失败";
                    }
                }
                catch (System.Exception ex)
                {
                    BLL.ErrMessage.WriteErrFile(ex, "dralevia");
                }
            }
            else if (lbId.Text == "审核未通过")
            {
                try
                {
                    A_ID = Convert.ToInt32(GV1.DataKeys[Convert.ToInt32(e.CommandArgument)]["A_ID"].ToString());
                    Eauditing.A_ID = A_ID;
                    Eauditing.A_IsAudited = true;//审核通过
                    Eauditing.DescTabID = descTabID;
                    Eauditing.DescTabName = "u_Barnd";
                    int i = Auditing.UpdateIsAuditing(Eauditing);
                    if (i >= 0)
                    {
                        Elog.L_Content = "审核品牌信息成功";
                    }
                }
                catch (System.Exception ex)
                {
                    BLL.ErrMessage.WriteErrFile(ex, "dralevia");
                }

            }
            else if (lbId.Text == "未审核")
            {
                try
                {
                    Eauditing.DescTabID = descTabID;
                    Eauditing.DescTabName = "u_Barnd";
                    // This reads the same row key through .Value, so both DescTabID assignments
                    // give the same value.
                    Eauditing.DescTabID = Convert.ToInt32(GV1.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString());
                    Eauditing.A_IsAudited = true;//审核通过
                    // An unaudited row has no A_ID yet, so a record is added instead of updated.
                    int i = Auditing.Add(Eauditing);
                    if (i >= 0)
                    {
                        Elog.L_Content = "审核品牌信息成功";
                    }
                }
                catch (System.Exception ex)
                {
                    BLL.ErrMessage.WriteErrFile(ex, "dralevia");
                }
            }
            // Logged once per audit click. In the two lower branches, a negative result or an
            // exception leaves L_Content unset.
            log.add(Elog);//添加日志

        }
        #endregion

        #region 推荐操作
        else
        {
            Elog.L_Title = "品牌管理";
            Elog.L_MF = "商业信息管理";
            if (Session["UM_ID"].ToString() != "")
            {
                Elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }
            // Commands other than shenhe and tuijian change nothing and only rebind the grid.
            if (e.CommandName == "tuijian")
            {
                int descTabID = Convert.ToInt32(this.GV1.DataKeys[Id_index].Value);
                Brand m_Brand = new Brand();
                // Cells[8] must be the recommend column that GV1_RowDataBound relabels.
                LinkButton lbId = (LinkButton)GV1.Rows[Id_index].Cells[8].Controls[0];
                try
                {
                    // The text 推荐 means the brand is currently recommended, so the click clears
                    // the flag. Any other text, including raw text that RowDataBound did not map,
                    // sets it.
                    if (lbId.Text == "推荐")
                    {
                        Elog.L_Content = "不推荐品牌信息";
                        m_Brand.UpdateVouch(descTabID, false);
                    }
                    else
                    {
                        Elog.L_Content = "推荐品牌信息";
                        m_Brand.UpdateVouch(descTabID, true);
                    }
                    log.add(Elog);

                }
                catch (System.Exception ex)
                {
                    BLL.ErrMessage.WriteErrFile(ex, "dralevia");
                }

            }
        #endregion
        }

        // Rebinding after every command refreshes the labels that the next click will read.
        Branddatalist();
    }

    #endregion

    #region  状态绑定
    /// <summary>
    /// 状态绑定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GV1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Replaces column 2 with a per-page sequence number, so the third row on any page
            // shows 3.
            e.Row.Cells[2].Text = Convert.ToString(e.Row.RowIndex + 1);

            // Cells 7 and 8 must hold command LinkButtons bound to the audit and recommend flags;
            // the cast throws if the column layout changes.
            LinkButton lbIsUnderstock = (LinkButton)e.Row.Cells[7].Controls[0];
            LinkButton lbIsLowStockAvail = (LinkButton)e.Row.Cells[8].Controls[0];
            //是否通过审核
            if (lbIsUnderstock.Text.Trim() == "True")
            {
                lbIsUnderstock.Text = "通过审核";
            }
            else if (lbIsUnderstock.Text.Trim() == "False")
            {
                lbIsUnderstock.Text = "审核未通过";
            }
            else if (lbIsUnderstock.Text.Trim() == "")
            {
                // An empty audit value means there is no record yet, and GV1_RowCommand treats
                // this label as a request to add one.
                lbIsUnderstock.Text = "未审核";
            }
            //是否推荐
            if (lbIsLowStockAvail.Text.Trim() == "True")
            {
                lbIsLowStockAvail.Text = "推荐";
            }
            else if (lbIsLowStockAvail.Text.Trim() == "False")
            {
                lbIsLowStockAvail.Text = "不推荐";
            }

        }
    }
    #endregion

    /// <summary>
    /// 分页处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Page1_PageChanged(object sender, System.EventArgs e)
    {
        // Rebinds using the current filter fields, so a search stays applied while paging.
        Branddatalist();//刷新列表
    }
    #region "站内信"
    /// <summary>
    /// 发送站内信
    /// </summary>
    /// <param name="U_ID"></param>
    private void SendMessage(Int64 U_ID)
    {
        try
        {

            // Site settings decide whether an in-site message is sent, and only the first row is
            // read.
            System.Data.DataTable dtWebInfo = WebInfoFactory.GetWebInfo();
            if (dtWebInfo.Rows.Count > 0)
            {
                // The value is compared after ToLower, so both True and true enable the message.
                if (dtWebInfo.Rows[0]["WI_IsNote"].ToString().ToLower() == "true")
                {
                    EMessage m_emess = new EMessage();
                    Message m_mess = new Message();
                    //站内信
                    m_emess.C_ID = -1;
                    m_emess.M_Adress = "";
                    m_emess.M_CompanyName = "";
                    m_emess.M_Email = "";
                    m_emess.M_FFHM = "";
                    m_emess.M_FGH = "";
                    m_emess.M_FHM = "";
                    m_emess.M_FQH = "";
                    m_emess.M_HasReply = false;
                    m_emess.M_Moblie = "";
                    m_emess.M_PFHao = "";
                    m_emess.M_PHMa = "";
                    m_emess.M_Phone = "";
                    m_emess.M_PQHao = "";
                    // Sender type, receiver type and U_ID 1 are fixed values; the U_ID passed in
                    // goes into UR_ID.
                    m_emess.M_RecverType = "administrator";
                    m_emess.M_Restore = false;
                    m_emess.M_SenderType = "user";
                    if (dtWebInfo.Rows[0]["WI_NoteTitle"].ToString() != "")
                    {
                        m_emess.M_Title = dtWebInfo.Rows[0]["WI_NoteTitle"].ToString();
                    }
                    else
                    {
                        m_emess.M_Title = "";
                    }
                    if (dtWebInfo.Rows[0]["WI_NoteText"].ToString() != "")
                    {
                        m_emess.M_Content = dtWebInfo.Rows[0]["WI_NoteText"].ToString();
                    }
                    else
                    {
                        m_emess.M_Content = "";
                    }
                    m_emess.M_UserName = "";
                    m_emess.M_UserType = false;
                    m_emess.Province_ID = -1;
                    m_emess.U_ID = 1;
                    m_emess.UR_ID = U_ID;
                    int i = 0;
                    m_mess.Add(m_emess, ref i);
                }
            }
        }
        catch (System.Exception ex)
        {
            // A failed message is only logged, so the audit change already made still stands.
            BLL.ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }
    #endregion

    #region 发送Email
    /// <summary>
    /// 发送电子邮件
    /// </summary>
    /// <param name="title">标题</param>
    /// <param name="Email">收件地址</param>
    private void SendEmail(string title, string Email)
    {
        try
        {
            DataTable dtWebInfo = WebInfoFactory.GetWebInfo();
            BLL.SendMail sEmail = new BLL.SendMail();
            // Rows[0] is read without a count check, so an empty settings table throws and the
            // exception is logged by the catch.
            if (dtWebInfo.Rows[0]["WI_IsEmail"].ToString().ToLower() == "true")
            {
                int serID = draleviaFactory.Server.GetCurrentServerID();
                Server serData = new Server();
                EServer serModel = new EServer();
                // Server details are looked up by the current server ID and supply S_URL for the
                // login link.
                serModel = serData.GetDataReader(serID);

                string strTitle = "商业信息审核报告";
                // The body links to S_URL + "login." + WI_Suffix, so with suffix aspx the link
                // ends in login.aspx.
                string[] strReplace ={ "您在" + dtWebInfo.Rows[0]["WI_Name"].ToString() + "“" + title + "”审核未通过<br/>快到以下地址修改：<a href=" + serModel.S_URL.ToString() + "login." + dtWebInfo.Rows[0]["WI_Suffix"].ToString() + ">" + dtWebInfo.Rows[0]["WI_Name"].ToString() + "</a>" };
                // strSource and strReplace are passed as matching one-item arrays for the
                // {$samil$} placeholder in SentEmail.htm.
                string[] strSource ={ "{$samil$}" };
                sEmail.SendEnail(Email, strTitle, BLL.TemplateEmail.GetContent(strReplace, strSource, "/templateEmail/SentEmail.htm"));
            }
        }
        catch (System.Exception ex)
        {
            BLL.ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }
    #endregion

}
