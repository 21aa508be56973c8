/*
 * Serves an admin list of investment-agency posts. Every request loads the "investment" module
 * settings. The first GET checks login, licence and permission, fills the module filter and binds
 * the first page. BindData builds a where clause from the title, audit-state and module filters,
 * counts matching rows in uv_BusinessListInfo for the pager Page1, and fetches one page into
 * gvList. RowDataBound relabels each row using the module settings, and RowCommand toggles audit
 * or recommend state or deletes one post, logs the action and rebinds. Bulk delete, search and
 * paging also end in BindData, so the grid always reflects the current filters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Diagnostics;


public partial class fenvatia_InviteBusinessman_InfoList :System.Web.UI.Page
{
    /// <summary>
    /// Settings for the "investment" module. They are reloaded on every request in Page_Load
    /// because gvList_RowDataBound reads their Items string whenever the grid binds, postbacks
    /// included.
    /// </summary>
    private Model.ModuleConfigInfo mci = null;
    protected void Page_Load(object sender, EventArgs e)
    {
        BLL.ModuleConfig bll = new BLL.ModuleConfig();
        mci = bll.GetInfo("investment");
        // Login, permission and first bind happen only on the initial GET; postbacks keep the grid
        // from view state and rebind only through the event handlers.
        if (!IsPostBack)
        {
            IsUse();
            getlistmoudle();
            // Wires the bulk delete link to a client-side del() function, whose return value
            // decides whether the postback goes ahead.
            lnkDel.Attributes.Add("onclick", "javascript:return del();");
            //绑定数据
            Page1.PageSize = 10;
            //设置分页控件中Pagesize属性。
            BindData();
        }
        else if (Session["A_Name"] == null)
        {
            // On a postback whose session has expired, IsUse writes the redirect script and ends
            // the response, so no event handler runs.
            IsUse();
        }
    }

    //判断是否有操作权限   
    private void IsUse()
    {
        //判断用户是否登陆  
        if (Session["A_Name"] == null)
        {
            // Without a session the whole parent frame is sent to the logout page, and
            // Response.End stops the page so nothing below runs.
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
            return;
        }
        // The licence check applies only when the product name in the version info of the factory
        // assembly in /bin contains BUSINESS; other builds go straight to the permission test.
        if (FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
        {
            int intLicRet;
            intLicRet = draleviaCommon.Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
            // Each licence return code maps to its own error key: 0 goes to 004, 1 or 2 go to 005,
            // and -1 goes to 006, while any other value passes. Redirect with true ends the
            // response.
            if (intLicRet == 0)
            {
                Response.Redirect("../err.aspx?key=004", true);
            }
            else if ((intLicRet == 1) || (intLicRet == 2))
            {
                Response.Redirect("../err.aspx?key=005", true);
            }
            else if (intLicRet == (-1))
            {
                Response.Redirect("../err.aspx?key=006", true);
            }
        }       
        //判断操作权限
        if (!draleviaFactory.UserPopedom.isuser("i_InviteBusinessmanInfo", Convert.ToInt64(Session["UM_ID"].ToString())))
        {
            string strUrl;
            // Reached when the session user lacks the i_InviteBusinessmanInfo right. Session UM_ID
            // must hold a number for the check above, or Convert.ToInt64 throws.
            strUrl = "../err.aspx?key=001&url=index.aspx";
            Response.Redirect(strUrl,true);
        }
    }

    //绑定数据
    protected void BindData()
    {
        //组合查询条件
        string strWhere = " where 1=1 ";
        //显示操作结果信息为空
        lbmanage.Text = "";
        // Filters are appended to the always-true 1=1 clause so each one can start with and.
        // Single quotes in the title are doubled before it goes into the like pattern.
        if (txtTitle.Text.Trim() != "")
        {
            strWhere = strWhere + " and IBI_Title like '%" + txtTitle.Text.Trim().Replace("'", "''") + "%' ";
        }
        // -1 is the placeholder meaning no filter. Any other selected value is appended directly
        // after A_IsAudited, so each option value must be the rest of a comparison on that column.
        if (ddlType.SelectedValue != "-1")
        {
            strWhere = strWhere + "  and A_IsAudited " + ddlType.SelectedValue;
        }
        if (DropDownList1.SelectedValue.ToString() != "-1")
        {
            // The module id is parsed as a long before it is appended, so a non-numeric value
            // throws rather than entering the query.
            strWhere = strWhere + "  and  M_ID=" + Convert.ToInt64(DropDownList1.SelectedValue).ToString();
        }
        

        //取得总记录数
        //取得查询结果总记录数
        Page1.RecTotal = draleviaCommon.Function.GetRows(" uv_BusinessListInfo ", "IBI_ID", strWhere);
        //查询记录
        DataTable dt = new DataTable();
        // Page1 supplies the page size and current page, rows are ordered newest id first, and
        // IBI_ID is passed as the key column for paging. The GetRows total above sets the pager's
        // record count.
        dt = draleviaCommon.Function.GetPages(Page1.PageSize, Page1.CurPage, strWhere, " order by IBI_ID DESC ", " uv_BusinessListInfo ", "IBI_ID,IBI_Title,U_ID,UI_Name,IBI_PublishDate,A_IsAudited,A_ID,IBI_Vouch,IBI_Sign,U_Name,U_Email", "IBI_ID");

        if (dt.Rows.Count > 0)
        {
            gvList.DataSource = dt;
            gvList.DataBind();
        }
        else
        {
            lbmanage.Text = "没有相关信息";
            // With no rows, one blank row is bound so the grid still renders its header, then that
            // row's cells are replaced by a single empty cell.
            dt.Rows.Add(dt.NewRow());
            gvList.DataSource = dt;
            gvList.DataBind();

            int ss = gvList.Rows[0].Cells.Count;
            gvList.Rows[0].Cells.Clear();
            gvList.Rows[0].Cells.Add(new TableCell());
        }
    }
    /// <summary>
    /// 获取可设置管理员栏目数据
    /// </summary>
    public void getlistmoudle()
    {

        BLL.Module bll = new BLL.Module();

        // The module list for the filter comes from GetDataTable with 3; each item shows M_CName
        // and uses M_ID as its value.
        DropDownList1.DataSource = bll.GetDataTable(3);

        DropDownList1.DataTextField = "M_CName";
        DropDownList1.DataValueField = "M_ID";
        DropDownList1.DataBind();

        BLL.Module bll2 = new BLL.Module();

        Model.ModuleInfo mod = new Model.ModuleInfo();
        mod = bll2.GetInfo(3);
        // Position 0 holds the -1 placeholder that BindData treats as no module filter. Module 3
        // itself, when found, goes in at position 1 ahead of the bound list.
        DropDownList1.Items.Insert(0, new ListItem("请选择模块名称", "-1"));
        if (mod != null)
        {
            DropDownList1.Items.Insert(1, new ListItem(mod.M_CName.ToString(), mod.M_ID.ToString()));
        }

    }

    protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only data rows are relabelled; header and footer rows pass through. The cell indices
        // below follow the grid's column order, so moving a column means changing them.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //编号
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);

            // Cell 1 is numbered from 1 on every page because RowIndex is relative to the bound
            // page. Cells 7, 8 and 10 must hold button fields whose first control is a LinkButton.
            LinkButton btnAudited = (LinkButton)e.Row.Cells[7].Controls[0];//审核

            LinkButton lnkDelete = (LinkButton)e.Row.Cells[10].Controls[0];//删除
            lnkDelete.Attributes.Add("onclick", "return confirm('确定删除吗?')");


            // Items holds entries separated by & and each entry has three $-separated parts: a
            // sign value, a prefix and a suffix. For example, with Items "1$<b>$</b>", a row whose
            // IBI_Sign key is 1 has its title cell, after IsLength(20, ...), wrapped as
            // <b>title</b>.
            string[] strTitle = mci.Items.Split('&');
            for (int i = 0; i < strTitle.Length; i++)
            {
                if (gvList.DataKeys[e.Row.RowIndex]["IBI_Sign"].ToString() == strTitle[i].Split('$')[0].ToString())
                {
                    e.Row.Cells[3].Text = strTitle[i].Split('$')[1].ToString() + draleviaCommon.Utils.IsLength(20, e.Row.Cells[3].Text) + strTitle[i].Split('$')[2].ToString();
                }
            }

            // Cell 7 arrives holding the bound A_IsAudited value as text, so true, false and empty
            // become approved, not approved and not audited. RowCommand later compares against
            // these same labels.
            string strAudited = btnAudited.Text.ToLower();
            if (strAudited == "true") btnAudited.Text = "审核通过";
            else if (strAudited == "false") btnAudited.Text = "审核未通过";
            else if (strAudited == "") btnAudited.Text = "未审核";

            // Recommend state in cell 8 is relabelled the same way; any value other than true or
            // false keeps its raw text.
            LinkButton btnvouch = (LinkButton)e.Row.Cells[8].Controls[0];//推荐状态
            string strvouch = btnvouch.Text.ToLower();
            if (strvouch == "true") btnvouch.Text = "推荐";
            else if (strvouch == "false") btnvouch.Text = "不推荐";
            
        }
    }

    protected void gvList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // CommandArgument carries the row index on the current page, which indexes both DataKeys
        // and gvList.Rows; the row's primary key value becomes info_id.
        int index = Convert.ToInt32(e.CommandArgument);
        int info_id = Convert.ToInt32(gvList.DataKeys[index].Value);

        draleviaFactory.Log log = new draleviaFactory.Log();
        draleviaFactory.ELog Elog = new draleviaFactory.ELog();
        Elog.L_Title = "招商代理模块管理";
        Elog.L_MF = "招商代理信息管理";

        //获取当前用户
        if (Session["UM_ID"].ToString() != "")
        {
            Elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
        }

        draleviaFactory.EAuditing eAuditing = new draleviaFactory.EAuditing();
        draleviaFactory.Auditing auditing = new draleviaFactory.Auditing();
        // Publisher id, email, title and audit record id come from the row's data keys, so the
        // grid must list U_ID, U_Email, IBI_Title and A_ID among its key names. Empty values leave
        // these defaults.
        long U_ID = 0;//信息发布人ID
        string U_Email = "";//信息发布人Email
        string _Title = "";//信息标题
        long A_ID = 0;
        if (gvList.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_ID"].ToString() != "")
        {
            U_ID = Convert.ToInt64(gvList.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_ID"].ToString());
        }
        if (gvList.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_Email"].ToString() != "")
        {
            U_Email = gvList.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_Email"].ToString();
        }
        if (gvList.DataKeys[Convert.ToInt32(e.CommandArgument)]["IBI_Title"].ToString() != "")
        {
            _Title = gvList.DataKeys[Convert.ToInt32(e.CommandArgument)]["IBI_Title"].ToString();
        }
        if (gvList.DataKeys[Convert.ToInt32(e.CommandArgument)]["A_ID"].ToString() != "")
        {
            A_ID = Convert.ToInt64(gvList.DataKeys[Convert.ToInt32(e.CommandArgument)]["A_ID"].ToString());
        }

        // The audit button toggles by its current label: approved becomes not approved, not
        // approved becomes approved, and a row never audited gets a new approved audit record.
        if (e.CommandName == "Audited")//审核
        {
            LinkButton Audited = (LinkButton)gvList.Rows[index].Cells[7].Controls[0];
            //审核通过
            if (Audited.Text == "审核通过")//选中审核通过||没审核项改为已审核项   
            {
                eAuditing.A_ID = A_ID;
                if (gvList.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString() != "")
                {
                    eAuditing.DescTabID = Convert.ToInt32(gvList.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString());
                }
                eAuditing.DescTabName = "i_InviteBusinessmanInfo";
                // Switching an approved post to not approved stores false on its audit record. It
                // then notifies the publisher by site message and by an email saying the post was
                // not approved.
                eAuditing.A_IsAudited = false;

                int intResult = auditing.UpdateIsAuditing(eAuditing);
                if (intResult >= 0)
                {

                    if (U_ID.ToString() != "")
                    {
                        SendMessage(U_ID);
                    }

                    if (U_Email.ToString() != "")
                    {
                        SendEmail(_Title, U_Email);
                    }
                    Elog.L_Content = "审核招商代理信息通过成功";
                }
                else
                {
                    Elog.L_Content = "审核招商代理信息失败";
                }
            }
            else if (Audited.Text == "审核未通过")//取消选中||置审核项为“已审核”    
            {
                try
                {
                    eAuditing.A_ID = A_ID;

                    // Switching from not approved stores true on the existing audit record
                    // identified by A_ID and this table's id.
                    eAuditing.A_IsAudited = true;
                    if (gvList.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString() != "")
                    {
                        eAuditing.DescTabID = Convert.ToInt32(gvList.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString());
                    }
                    eAuditing.DescTabName = "i_InviteBusinessmanInfo";

                    int intResult = auditing.UpdateIsAuditing(eAuditing);
                    if (intResult >= 0)
                    {
                        if (!eAuditing.A_IsAudited && U_ID.ToString() != "")
                        {
                            SendMessage(U_ID);
                        }
                        if (!eAuditing.A_IsAudited && U_Email.ToString() != "")
                        {
                            SendEmail(_Title, U_Email);
                        }
                        Elog.L_Content = "审核招商代理信息通过成功";
                    }
                    else
                    {
                        Elog.L_Content = "审核招商代理信息失败";
                    }

                    log.add(Elog);
                }
                catch (Exception e2)
                {
                    // Failures are written to the error file instead of surfacing, and the grid is
                    // still rebound at the end.
                    BLL.ErrMessage.WriteErrFile(e2, "xyecom");
                }
            }
            else//选中置为“已审核”    
            {
                try
                {
                    eAuditing.DescTabName = "i_InviteBusinessmanInfo";
                    if (gvList.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString() != "")
                    {
                        eAuditing.DescTabID = Convert.ToInt32(gvList.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString());
                    }
                    eAuditing.A_Reason = "";
                    eAuditing.A_Advice = "";
                    eAuditing.A_IsAudited = true;
                    // With no prior audit record, a new one is added for this table and id with
                    // empty reason and advice; this path sends no notification.
                    int intResult = auditing.Add(eAuditing);//状态：信息插入成功则为1 否则为0                 
                    if (intResult >= 0)
                    {
                        Elog.L_Content = "审核招商代理信息通过成功";
                    }
                    else
                    {
                        Elog.L_Content = "审核招商代理信息失败";
                    }

                    log.add(Elog);

                }
                catch (Exception e2)
                {
                    BLL.ErrMessage.WriteErrFile(e2, "xyecom");
                }
            }
        }
        else if (e.CommandName == "vouch")//推荐
        {
            LinkButton linkbuttonVouch = (LinkButton)gvList.Rows[index].Cells[8].Controls[0]; //取得选中行的推荐状态
            // Recommend also toggles by label: a recommended post is set to not recommended,
            // anything else to recommended, each with its own log text.
            if (linkbuttonVouch.Text == "推荐") //推荐状态为“推荐”
            {
                draleviaFactory.InviteBusinessmanInfo.UpdateVouch(info_id, false);
                Elog.L_Content = "更改招商代理信息的状态至不推荐";
            }
            else  //推荐状态为“不推荐”
            {
                draleviaFactory.InviteBusinessmanInfo.UpdateVouch(info_id, true);
                Elog.L_Content = "更改招商代理信息的状态至推荐";
            }
            log.add(Elog);
        }

        // Delete uses the same info_id as the other commands. The alert script shows the outcome
        // and sends the browser back to InfoList.aspx.
        if (e.CommandName == "del")//删除
        {
            Elog.L_MF = "商业信息设置";
            Elog.L_Title = "招商信息管理";

            ////获取删除人ID
            if (Session["UM_ID"].ToString() != "")
            {
                Elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }

            string Id = info_id.ToString();

            int intResult = draleviaFactory.InviteBusinessmanInfo.Delete(Id);
            if (intResult >= 0)
            {
                Elog.L_Content = "删除招商信息成功";
                string jsurl = "InfoList.aspx";
                ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除成功！\",\"" + jsurl + "\")</script>");
            }
            else
            {
                Elog.L_Content = "删除招商信息失败";
                string jsurl = "InfoList.aspx";
                ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除失败！\",\"" + jsurl + "\")</script>");
            }
            log.add(Elog);
        }

        // Every command, including unknown names, ends by rebinding so labels and states are read
        // fresh from the database.
        BindData();
    }

    //多选删除
    protected void lnkDel_Click1(object sender, EventArgs e)
    {
        try
        {
            string id = "";
            draleviaFactory.Log log = new draleviaFactory.Log();
            draleviaFactory.ELog Elog = new draleviaFactory.ELog();
            Elog.L_Title = "招商信息管理";
            Elog.L_MF = "商业信息设置";

            //获取删除人ID
            if (Session["UM_ID"].ToString() != "")
            {
                Elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }

            foreach (GridViewRow row in gvList.Rows)
            {
                // Checked rows' keys are joined with a leading comma, which is then stripped:
                // checking ids 5 and 9 gives ,5,9 and then 5,9, which goes to Delete as one list.
                if (((CheckBox)row.FindControl("chkExport")).Checked)
                    id += "," + gvList.DataKeys[row.DataItemIndex].Value.ToString();
            }

            if (id.IndexOf(",") == 0) id = id.Substring(1);

            int intResult = draleviaFactory.InviteBusinessmanInfo.Delete(id);
            if (intResult >= 0)
            {
                Elog.L_Content = "删除多条招商信息成功";
                string jsurl = "InfoList.aspx";
                ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除成功！\",\"" + jsurl + "\")</script>");
            }
            else
            {
                Elog.L_Content = "删除多条招商信息失败";
                string jsurl = "InfoList.aspx";
                ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除失败！\",\"" + jsurl + "\")</script>");
            }
            log.add(Elog);
            BindData();
        }
        catch (Exception ex)
        {
            // Any failure in building the list, deleting or logging is written to the error file,
            // and the grid is not rebound in that case.
            BLL.ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }
    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        // InitializeComponent runs before base.OnInit so Page_Load and the pager's PageChanged
        // handler are attached before those events fire.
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
    #endregion

    //翻页事件
    private void Page1_PageChanged(object sender, EventArgs e)
    {
        // The pager has already changed CurPage, so rebinding with the current filters shows the
        // new page.
        BindData();
    }
    //按标题或类型查询
    protected void btnFind_Click(object sender, EventArgs e)
    {
        //重设当前页
        Page1.CurPage = 1;
        // The page resets to 1 before rebinding because the new filter may match fewer pages than
        // the one being shown.
        BindData();
    }

    private void SendMessage(long U_ID)
    {
        try
        {
            // The first row of the site settings controls notices; nothing is sent when there are
            // no rows or when WI_IsNote is not true.
            DataTable dt = draleviaFactory.WebInfoFactory.GetWebInfo();
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["WI_IsNote"].ToString().ToLower() == "true")
                {
                    draleviaFactory.EMessage emessage = new draleviaFactory.EMessage();
                    draleviaFactory.Message message = new draleviaFactory.Message();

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
                    // The message is addressed to the publisher through UR_ID, with its title and
                    // body taken from the site's notice settings; the contact fields stay empty
                    // and -1 fills the unused ids.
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
                    int intResult = 0;

                    // Add reports its result through intResult by ref. Exceptions from the lookup
                    // or the send are logged and swallowed, so the audit change above still
                    // stands.
                    message.Add(emessage, ref intResult);

                }

            }
        }
        catch (Exception ex)
        {
            BLL.ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }

    private void SendEmail(string title, string Email)
    {
        try
        {
            DataTable dt = draleviaFactory.WebInfoFactory.GetWebInfo();
            BLL.SendMail bllTemplate = new BLL.SendMail();

            // Email goes out only when WI_IsEmail in the first settings row is true. The link in
            // the body is the current server's S_URL followed by login. and the site's WI_Suffix.
            if (dt.Rows[0]["WI_IsEmail"].ToString().ToLower() == "true")
            {
                int intID;
                //取得当前服务器的信息
                intID = draleviaFactory.Server.GetCurrentServerID();

                draleviaFactory.Server objServer = new draleviaFactory.Server();
                draleviaFactory.EServer EData = new draleviaFactory.EServer();

                EData = objServer.GetDataReader(intID);



                string Subject = "商业信息审核报告";
                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                string[] Source = { "您在" + dt.Rows[0]["WI_Name"].ToString() + "“" + title + "”审核未通过" + "<br/>" + "快到以下地址修改：" + "<a href=" + EData.S_URL.ToString()  +"login." + dt.Rows[0]["WI_Suffix"].ToString()+">" + dt.Rows[0]["WI_Name"].ToString() + "</a>" };
                // Source and Target are parallel arrays handed to GetContent with the
                // SentEmail.htm template; the single notice text is paired with the {$samil$}
                // placeholder.
                string[] Target = { "{$samil$}" };
                bllTemplate.SendEnail(Email, Subject, BLL.TemplateEmail.GetContent(Source, Target, @"/templateEmail/SentEmail.htm")); 

               

            }
        }
        catch (Exception ex)
        {
            BLL.ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }

}
