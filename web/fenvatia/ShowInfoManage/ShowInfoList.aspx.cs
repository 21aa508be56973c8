/*
 * Lists exhibition-info records for a logged-in administrator, with filtering, paging, bulk and
 * per-row deletion, and toggling of audit and recommendation states. Page_Load gates access
 * through IsUse, fills the module drop-down and calls BindData, which builds a WHERE clause from
 * the title box and the two drop-downs and fills gvlist with one page of the uv_i_Show_UserInfo
 * view. gvlist_RowDataBound turns raw boolean cell text into labels, and gvlist_RowCommand reads
 * those labels back to decide which way to toggle. The search, page-change and row-command
 * handlers end by calling BindData so the grid shows the new state. Changing an approved record to
 * not approved also sends an in-site message and an email through SendMessage and SendEmail, and
 * each action is logged under the session's UM_ID.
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
using draleviaFactory;
using draleviaCommon;
using BLL;
public partial class fenvatia_ShowInfoManage_ShowInfoList : System.Web.UI.Page
{
    /// <summary>
    /// On a postback the access check is repeated only when the session has lost A_Name, which
    /// sends the user back to the logout page.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            IsUse();
            // The page size must be set before BindData, because both the row count and GetPages
            // read page1.PageSize.
            page1.PageSize = 10;
            // The module list has to be loaded before BindData, which reads
            // DropDownList1.SelectedValue; on first load that is the "-1" placeholder, so no
            // module filter applies.
            getlistmoudle();
            BindData();
            // The return value of the client-side del() decides whether the bulk-delete postback
            // happens at all.
            lnkDel.Attributes.Add("onclick", "javascript:return del()");
        }
        else if (Session["A_Name"] == null)
        {
            IsUse();
        }
 
    }
    /// <summary>
    /// 检查用户登录和模块
    /// </summary>
    private void IsUse()
    {
        // With no A_Name in the session the whole parent frame is sent to the logout page, and
        // Response.End stops the request so nothing below runs.
        if (Session["A_Name"] == null)
        {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();

        }
        else
        {
            #region 检查授权
            // The licence check runs only when the product name of draleviaFactory.dll contains
            // "BUSINESS". Result 0 maps to key 004, 1 or 2 to key 005, and -1 to key 006. Any
            // other result lets the page load.
            if (System.Diagnostics.FileVersionInfo.GetVersionInfo(Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
            {
                // Only the four result values handled below lead to an error page; the key in each
                // URL tells err.aspx which message to show.
                int flag = draleviaCommon.Function.IsLicenceExist(Page.Server.MapPath("/licence"));
                if (flag == 0)
                {
                    Response.Redirect("../err.aspx?key=004", true);
                }
                else if (flag == 1 || flag == 2)
                {
                    Response.Redirect("../err.aspx?key=005", true);
                }
                else if (flag == -1)
                {
                    Response.Redirect("../err.aspx?key=006", true);
                }
            }
             #endregion
            // Access to this page needs the i_ShowInfo right for the user in Session["UM_ID"]; the
            // redirect with true ends the request.
            if (!draleviaFactory.UserPopedom.isuser("i_ShowInfo", Convert.ToInt64(Session["UM_ID"].ToString())))
            {
                string link = "../err.aspx?key=001";
                Response.Redirect(link, true);
                return;
            }
        }
    }
    /// <summary>
    /// 模块类别
    /// </summary>
    public void getlistmoudle()
    {
        BLL.Module bll = new BLL.Module();
        this.DropDownList1.DataSource = bll.GetDataTable(5);
        this.DropDownList1.DataTextField = "M_CName";
        this.DropDownList1.DataValueField = "M_ID";
        this.DropDownList1.DataBind();
        // The placeholder has value "-1", which BindData treats as no module filter.
        this.DropDownList1.Items.Insert(0, new ListItem("请选择模块名称","-1"));
    }
    /// <summary>
    /// 查询数据，并绑定数据
    /// </summary>
    private void BindData()
    {
        // Starting with "1=1" lets each filter be appended as " and ..." whether or not earlier
        // filters were added.
        string where = " where 1=1 ";
        lblMessage.Text = "";
        // The title filter doubles single quotes, so a typed O'Neil becomes O''Neil inside the
        // LIKE pattern.
        if (tbtitle.Text.Trim() != "")
        {
            where = where + " and SHI_Title like '%" + tbtitle.Text.Trim().Replace("'", "''") + "%'";
        }
        int audited;
        // "-1" means all audit states; TryParse keeps non-numeric values out, so a selected "1"
        // appends " and A_IsAudited=1".
        if (ddltype.SelectedValue != "-1" && int.TryParse(ddltype.SelectedValue, out audited))
        {
            where = where + " and A_IsAudited=" + audited.ToString();
        }
        long moduleId;
        // Same pattern for the module: "-1" means all modules, otherwise the parsed M_ID is
        // appended.
        if (DropDownList1.SelectedValue.ToString() != "-1" && long.TryParse(DropDownList1.SelectedValue, out moduleId))
        {
            where = where + " and M_ID =" + moduleId.ToString();
        }
        // The total count uses the same WHERE clause as the page query, so the pager's page count
        // matches the filtered rows.
        page1.RecTotal = draleviaCommon.Function.GetRows("uv_i_Show_UserInfo", "SHI_ID", where);
        // Fetches only the current page, ordered by SHI_ID descending with SHI_ID as the paging
        // key; the column list must keep the fields the grid binds and uses as data keys.
        DataTable dt= draleviaCommon.Function.GetPages(page1.PageSize, page1.CurPage, where, " order by SHI_ID DESC", " uv_i_Show_UserInfo ", " SHI_ID,A_ID,U_ID,U_Name,SHI_Title,A_IsAudited,SHI_IsCommend,SHI_AddTime ,U_Email,SHI_Title", " SHI_ID ");
        if (dt.Rows.Count > 0)
        {
            gvlist.DataSource = dt;
            gvlist.DataBind();
        }
        else
        {
            // With no rows a blank row is added so the grid still renders its header; RowDataBound
            // runs for it, then its cells are replaced by one empty cell so no placeholder values
            // show.
            lblMessage.Text = "没有相关信息";
            dt.Rows.Add(dt.NewRow());
            gvlist.DataSource = dt;
            gvlist.DataBind();
            gvlist.Rows[0].Cells.Clear();
            gvlist.Rows[0].Cells.Add(new TableCell());
        }
    }
    /// <summary>
    /// 删除信息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lnkDel_Click(object sender, EventArgs e)
    {
        try
        {
            BLL.Show bll = new BLL.Show();
            string strArticle = "";
            Log log = new Log();
            ELog eLog = new ELog();
            // Builds a comma-separated key list from the checked rows; with rows 7 and 9 checked
            // the loop gives ",7,9", which the next step trims to "7,9".
            foreach (GridViewRow gvr in gvlist.Rows)
            {
                if (((System.Web.UI.WebControls.CheckBox)gvr.FindControl("chkExport")).Checked)
                    strArticle = strArticle + "," + gvlist.DataKeys[gvr.DataItemIndex].Value.ToString();
            }
            // When nothing is checked the list stays empty and is passed to Delete as "".
            if (strArticle.IndexOf(",") == 0)
                strArticle = strArticle.Substring(1);
            // Any result of zero or more is treated as success and logged as such.
            int i = bll.Delete(strArticle);
            if (i >= 0)
            {
                eLog.L_Title = "展会信息管理";
                eLog.L_Content = "删除展会信息成功";
                eLog.L_MF = "商业信息管理";
                if (Session["UM_ID"].ToString() != "")
                    eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                log.add(eLog);
                // The alert script is given ShowInfoList.aspx as its second argument instead of
                // the grid being rebound here.
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除成功.\",\"ShowInfoList.aspx\")</script>");
            }
            else
            {
                eLog.L_Title = "展会信息管理";
                eLog.L_Content = "删除展会信息失败";
                eLog.L_MF = "商业信息管理";
                if (Session["UM_ID"].ToString() != "")
                    eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                log.add(eLog);
            

                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除失败,可重新操作.\",\"ShowInfoList.aspx\")</script>");
            }
        }
        catch (Exception ex)
        {
            // Errors are written to the error file and the page returns with no message to the
            // user.
            ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }
    /// <summary>
    /// 设置审核和推荐状态
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvlist_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        BLL.Show bll = new BLL.Show();
        // CommandArgument is the row's index in the current grid page, used both for DataKeys and
        // for gvlist.Rows.
        int index = Convert.ToInt32(e.CommandArgument);
        // SHI_ID comes from the grid's primary data key and is used by the recommend and delete
        // branches.
        long SHI_ID = Convert.ToInt64(gvlist.DataKeys[index].Value);
        EAuditing auditing = new EAuditing();
        Auditing Auditing = new Auditing();
        Log log = new Log();
        ELog eLog = new ELog();
        eLog.L_Title = "展会信息管理";
        eLog.L_MF = "展会信息列表管理";
        // An empty UM_ID leaves eLog.UM_ID unset rather than failing the conversion.
        if (Session["UM_ID"].ToString() != "")
        {
            eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
        }

        long TONetID = 0;//信息发布者网友ID
        string Email ="";//信息发布者电子邮件
        string title = "";//信息标题
        // These reads need U_ID, U_Email and SHI_Title among gvlist's data keys; empty values
        // leave the defaults 0 and "".
        if (gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_ID"].ToString() != "")
        {
            TONetID = Convert.ToInt64(gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_ID"].ToString());
        }
        if (gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_Email"].ToString() != "")
        {
            Email = gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_Email"].ToString();
        }
        if (gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)]["SHI_Title"].ToString() != "")
        {
            title = gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)]["SHI_Title"].ToString();
        }
        //审核
        if (e.CommandName == "SetAuditing")
        {
            // Cell 6 holds the audit LinkButton whose text RowDataBound set, so the label shown
            // decides which way the state flips.
            LinkButton LbtnAuditing = (LinkButton)gvlist.Rows[index].Cells[6].Controls[0];
            // A record shown as approved is switched to not approved on its existing audit row,
            // identified by A_ID.
            if (LbtnAuditing.Text == "审核通过")
            {
                try
                {
                    long AID = Convert.ToInt64(gvlist.DataKeys[index]["A_ID"].ToString());
                    auditing.A_ID = AID;
                    if (gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)]["SHI_ID"].ToString() != "")
                    {
                        auditing.DescTabID = Convert.ToInt64(gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)]["SHI_ID"].ToString());
                    }
                    auditing.DescTabName = "i_ShowInfo";
                    auditing.A_IsAudited = false;
                    eLog.L_Title = "展会信息管理";
                    eLog.L_Content = "审核展会信息";
                    eLog.L_MF = "商业信息管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                        
                    log.add(eLog);
                    // The publisher is notified only when the audit update returns zero or more.
                    int result = Auditing.UpdateIsAuditing(auditing);
                    if (result >= 0)
                    {
                        if (TONetID.ToString() != "")
                        {
                            SendMessage(TONetID);
                        }
                        if (Email.ToString() != "")
                        {
                            // The email tells the publisher the title did not pass and links to
                            // the login page.
                            SendEmail(title, Email);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrMessage.WriteErrFile(ex, "dralevia");
                }
            }
            else if (LbtnAuditing.Text == "审核未通过")
            {
                try
                {
                    auditing.A_ID = Convert.ToInt32(gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)]["A_ID"].ToString());
                    auditing.A_IsAudited = true;
                    if (gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)]["SHI_ID"].ToString() != "")
                    {
                        auditing.DescTabID = Convert.ToInt64(gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)]["SHI_ID"].ToString());
                    }
                    auditing.DescTabName = "i_ShowInfo";
                    eLog.L_Title = "展会信息管理";
                    eLog.L_Content = "审核展会信息";
                    eLog.L_MF = "商业信息管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    log.add(eLog);
                    Auditing.UpdateIsAuditing(auditing);
                }
                catch (Exception ex)
                {
                    ErrMessage.WriteErrFile(ex, "dralevia");
                }
            }
            else if (LbtnAuditing.Text == "未审核")
            {
                try
                {
                    eLog.L_Title = "展会信息管理";
                    eLog.L_Content = "审核展会信息";
                    eLog.L_MF = "商业信息管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    log.add(eLog);
                    auditing.DescTabName = "i_ShowInfo";
                    if (gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)]["SHI_ID"].ToString() != "")
                    {
                        auditing.DescTabID = Convert.ToInt64(gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)]["SHI_ID"].ToString());
                    }
                    auditing.A_IsAudited = true;
                    Auditing.Add(auditing);
                }
                catch (Exception ex)
                {
                    ErrMessage.WriteErrFile(ex, "dralevia");
                }
            }
            log.add(eLog);
        }
        //推荐
        else if (e.CommandName == "SetCommend")
        {
            int result = 0;
            // Cell 7 holds the recommend label; a record shown as recommended is set to false and
            // one shown as not recommended to true, so each click flips it, and any other label
            // leaves result at 0, which counts as success.
            LinkButton LbtnCommend = (LinkButton)gvlist.Rows[index].Cells[7].Controls[0];
            if (LbtnCommend.Text == "推荐")
                result = bll.SetIsCommend(SHI_ID, false);
            else if (LbtnCommend.Text == "不推荐")
                result = bll.SetIsCommend(SHI_ID, true);
            if (result < 0)
            {
                eLog.L_Content = "展会信息推荐状态更改失败.";
                log.add(eLog);
                // The reported row number is the zero-based grid index, so a failure on the third
                // row reads as row 2.
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"抱歉,第" + index + "行的推荐状态更改失败,可重新操作.\");</script>");
            }
            else
            {
                eLog.L_Content = "展会信息推荐状态更改成功.";
                log.add(eLog);
            }
        }
        // Deletes the single row's SHI_ID through the same Delete call the bulk path uses with a
        // list.
        if (e.CommandName == "del")
        {
            string newsid = SHI_ID.ToString();
            int i = bll.Delete(newsid);
            if (i >= 0)
            {
                eLog.L_Title = "展会信息管理";
                eLog.L_Content = "删除展会信息成功";
                eLog.L_MF = "商业信息管理";
                if (Session["UM_ID"].ToString() != "")
                    eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                log.add(eLog);
            }
            else
            {
                eLog.L_Title = "展会信息管理";
                eLog.L_Content = "删除展会信息失败";
                eLog.L_MF = "商业信息管理";
                if (Session["UM_ID"].ToString() != "")
                    eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                log.add(eLog);
            }
        }
        // Rebinding runs for every command name, so the grid and its labels reflect the change
        // just made.
        BindData();
    }
    protected void btFind_Click(object sender, EventArgs e)
    {
        // Searching returns to page 1 so a narrowed result never asks for a page beyond its new
        // total.
        page1.CurPage = 1;
        lblMessage.Text = "";
        BindData();
    }
    /// <summary>
    /// 修改页数后调用(自定义控制页面)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Page1_PageChanged(object sender, EventArgs e)
    {
        BindData();
    }
    protected override void OnInit(EventArgs e)
    {
        // Wiring the pager here attaches the handler on every request, including the postbacks on
        // which the pager raises PageChanged.
        InitializeCulture();
        page1.PageChanged += new fenvatia_UserControl_page.EventHandler(Page1_PageChanged);
        base.OnInit(e);
    }
    private void InitializeComponent()
    {
        this.Load += new System.EventHandler(this.Page_Load);
        page1.PageChanged += new fenvatia_UserControl_page.EventHandler(Page1_PageChanged);
    }
    /// <summary>
    /// Datagrid事件
    /// </summary>
    protected void gvlist_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only data rows are changed; header and footer rows keep their text.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The number is the row's position within the current page, so the third row shows 3
            // on every page.
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);//列出序号 
            e.Row.Cells[3].Text = draleviaCommon.Utils.IsLength(20, e.Row.Cells[3].Text);//截取名称，若长度超过20用（...）表示 
            HyperLink TitleLink = (HyperLink)e.Row.Cells[4].Controls[0];
            // Titles are shortened on the link text only; the full title still comes from the data
            // key when a row command needs it.
            TitleLink.Text = draleviaCommon.Utils.IsLength(12, TitleLink.Text);//截取标题，若长度超过12用（...）表示 

            // Cells 6, 7 and 10 are fixed column positions; reordering the grid's columns breaks
            // these casts and the label reads in gvlist_RowCommand.
            LinkButton LbtnAuditing = (LinkButton)e.Row.Cells[6].Controls[0];
            LinkButton LbtnCommend = (LinkButton)e.Row.Cells[7].Controls[0];
            LinkButton Lbtndel = (LinkButton)e.Row.Cells[10].Controls[0];
            Lbtndel.Attributes.Add("onclick", "return confirm('确定删除吗?')");
            // The raw boolean prints as "True" or "False", hence the lower-case comparison; an
            // empty value, meaning no audit row, becomes the unaudited label.
            if (LbtnAuditing.Text.ToLower() == "true")
                LbtnAuditing.Text = "审核通过";
            if (LbtnAuditing.Text.ToLower() == "false")
                LbtnAuditing.Text = "审核未通过";
            if (LbtnAuditing.Text == "")
                LbtnAuditing.Text = "未审核";
            // Recommendation has only two labels; any other text is left as bound.
            if (LbtnCommend.Text.ToLower() == "true")
                LbtnCommend.Text = "推荐";
            else if (LbtnCommend.Text.ToLower() == "false")
                LbtnCommend.Text = "不推荐";

        }
    }

    /// <summary>
    /// 发送站内信
    /// </summary>
    /// <param name="U_ID">信息所有者</param>
    private void SendMessage(long U_ID)
    {
        try
        {
            // Site settings come from the first row of the web info table; with no rows no message
            // is sent.
            DataTable dt = WebInfoFactory.GetWebInfo();
            if (dt.Rows.Count > 0)
            {
                // The in-site message is sent only when the site has notes switched on.
                if (dt.Rows[0]["WI_IsNote"].ToString().ToLower() == "true")//是否启用站内提示留言
                {
                    EMessage eM = new EMessage();
                    Message M = new Message();
                    eM.C_ID = -1;
                    eM.M_Adress = "";
                    eM.M_CompanyName = "";
                    eM.M_Email = "";
                    eM.M_FFHM = "";
                    eM.M_FGH = "";
                    eM.M_FHM = "";
                    eM.M_FQH = "";
                    eM.M_HasReply = false;
                    eM.M_Moblie = "";
                    eM.M_PFHao = "";
                    eM.M_PHMa = "";
                    eM.M_Phone = "";
                    eM.M_PQHao = "";
                    // The message is shaped as sent by a user to an administrator, with the
                    // publisher's id in UR_ID and -1 in the other id fields.
                    eM.M_RecverType = "administrator";
                    eM.M_Restore = false;
                    eM.M_SenderType = "user";
                    // Title and body come from the site's note settings; empty settings give an
                    // empty title or body.
                    if (dt.Rows[0]["WI_NoteTitle"].ToString() != "")
                    {
                        eM.M_Title = dt.Rows[0]["WI_NoteTitle"].ToString();//站内信标题
                    }
                    else
                    {
                        eM.M_Title =  "";
                    }
                    if (dt.Rows[0]["WI_NoteText"].ToString() != "")
                    {
                        eM.M_Content = dt.Rows[0]["WI_NoteText"].ToString();//站内信内容
                    }
                    else
                    {
                        eM.M_Content = "";
                    }
                    eM.M_UserName = "";
                    eM.M_UserType = false;
                    eM.Province_ID = -1;
                    eM.U_ID = -1;
                    eM.UR_ID = U_ID;
                    int i = 0;
                    M.Add(eM, ref i);
                }
            }
        }
        catch (Exception ex)
        {
            // A failure here is logged and does not undo the audit change already saved.
            ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }
    /// <summary>
    /// 发送电子邮件
    /// </summary>
    /// <param name="title">展会主题</param>
    /// <param name="Email">电子邮件</param>
    private void SendEmail(string title, string Email)
    {
        try
        {
            DataTable dt= WebInfoFactory.GetWebInfo();
            BLL.SendMail B_Sendmail = new BLL.SendMail();
            // The email is sent only when the site has email switched on.
            if (dt.Rows[0]["WI_IsEmail"].ToString().ToLower() == "true")
            {
                // The current server's record supplies S_URL, the base address for the login link
                // in the mail.
                int sid = draleviaFactory.Server.GetCurrentServerID();
                draleviaFactory.Server sve = new draleviaFactory.Server();
                EServer eSer = new EServer();
                eSer = sve.GetDataReader(sid);
                string subject = "商业信息审核报告";
                StringBuilder sb = new StringBuilder();
                // The link is S_URL followed by "login." and the site's WI_Suffix, so a suffix of
                // aspx gives login.aspx appended to S_URL.
                string[] paras ={ "您在" + dt.Rows[0]["WI_Name"].ToString() + "“" + title + "”审核未通过"+"<br/>"+"快到以下地址修改：<a href=" + eSer.S_URL.ToString() + "login." + dt.Rows[0]["WI_Suffix"].ToString() + ">" + dt.Rows[0]["WI_Name"].ToString() + "</a>" };
                // The single body string in paras goes with this one placeholder token when the
                // template is filled.
                string[] array ={ "{$samil$}" };
                B_Sendmail.SendEnail(Email, subject, TemplateEmail.GetContent(paras, array, "/templateEmail/SentEmail.htm"));
            }
        }
        catch (Exception ex)
        {
            // Mail errors are logged and the page carries on, so the audit change still stands.
            ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }

}
