/*
 * Serves an admin page that lists service records from the uv_Surrogateinfo view with paging and
 * filtering, and lets staff delete records in batches, change their audit state and switch their
 * recommended flag. Page_Load loads the "service" module configuration into mci on every request.
 * On the first request it also checks the session, licence and role, fills the module drop-down
 * and binds the grid. Every action ends in surrogatedatabind, which rebuilds the WHERE clause from
 * the filter controls. Row commands use the grid's DataKeys and fixed cell positions, and the link
 * texts set in RowDataBound decide which update runs.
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

public class fenvatia_Surrogate_ServiceList : System.Web.UI.Page
{
    /// <summary>
    /// Set only inside the audit branches of gvsurrogatelist_RowCommand from the row's A_ID data
    /// key, so it holds the audit record id used by the current request and nothing before that.
    /// </summary>
    public int A_ID;
    protected TextBox txtname;
    protected DropDownList ddlType;
    protected DropDownList DropDownList1;
    protected Button Button4;
    protected GridView gvsurrogatelist;
    protected Label lbmanage;
    protected Button Btndel;
    protected fenvatia_UserControl_page Page1;
    protected HtmlForm Form1;
    /// <summary>
    /// Loaded on postbacks too, because rebinding the grid on a postback raises RowDataBound, which
    /// splits mci.Items for every row.
    /// </summary>
    private Model.ModuleConfigInfo mci = null;

    protected void Page_Load(object sender, EventArgs e)
    {
        #region 该模块配置信息
        BLL.ModuleConfig bllmc = new BLL.ModuleConfig();
        // The "service" entry's Items string is later read as '&'-separated entries, each of which
        // is a '$'-separated triple.
        mci = bllmc.GetInfo("service");
        #endregion
        if (!Page.IsPostBack)
        {
            IsUse();
            getlistmoudle();
            // The browser posts back, and Btndel_Click runs, only when the client-side del()
            // returns true.
            this.Btndel.Attributes.Add("onclick", "javascript:return del();");
            // Set before the first bind so that GetPages fetches ten rows per page. The pager
            // control keeps the value across postbacks.
            Page1.PageSize = 10;
            surrogatedatabind();
        }
    }

    private void IsUse()
    {
        #region 判断是否已经登录
        // Response.End stops the request after the script that sends the parent frame to the
        // logout page, so the checks below never run for a user who is not logged in.
        if (Session["A_Name"] == null)
        {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
            return;
        }
        #endregion

        #region 判断版本和权限
        // The licence check runs only when the factory assembly's ProductName contains "BUSINESS".
        // Results 0, 1 or 2, and -1 each redirect to their own error key, and any other value lets
        // the page load.
        if (System.Diagnostics.FileVersionInfo.GetVersionInfo(Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
        {
            int isLicenceExist = draleviaCommon.Function.IsLicenceExist(Page.Server.MapPath("/licence"));
            if (isLicenceExist == 0)
            {
                Response.Redirect("../err.aspx?key=004", true);
            }
            else if (isLicenceExist == 1 || isLicenceExist == 2)
            {
                Response.Redirect("../err.aspx?key=005", true);
            }
            else if (isLicenceExist == -1)
            {
                Response.Redirect("../err.aspx?key=006", true);
            }
        }
        #endregion

        #region 角色权限
        // The current user id from the session must hold the i_ServiceInfo permission; otherwise
        // the user is redirected to the error page, which is given index.aspx as its url.
        if (!draleviaFactory.UserPopedom.isuser("i_ServiceInfo", Convert.ToInt64(Session["UM_ID"].ToString())))
        {
            string strurl1 = "../err.aspx?key=001&url=index.aspx";
            Response.Redirect(strurl1, true);
        }
        #endregion
    }


    /// <summary>
    /// 取得模板列表
    /// </summary>
    public void getlistmoudle()
    {
        BLL.Module cri = new BLL.Module();
        // Module list for type 4. Its M_ID values become the filter value that surrogatedatabind
        // appends as M_ID=.
        this.DropDownList1.DataSource = cri.GetDataTable(4);
        this.DropDownList1.DataTextField = "M_CName";
        this.DropDownList1.DataValueField = "M_ID";
        this.DropDownList1.DataBind();
        BLL.Module module = new BLL.Module();
        Model.ModuleInfo moduleinfo = new Model.ModuleInfo();
        moduleinfo = module.GetInfo(4);
        // The placeholder's value "-1" is what surrogatedatabind treats as "no module filter", so
        // it must stay at index 0.
        this.DropDownList1.Items.Insert(0, new ListItem("请选择模块名称", "-1"));
        if (moduleinfo != null)
        {
            // The single module returned by GetInfo(4) is placed right after the placeholder,
            // ahead of the data-bound items.
            this.DropDownList1.Items.Insert(1, new ListItem(moduleinfo.M_CName.ToString(),moduleinfo.M_ID.ToString()));
        }
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    private void surrogatedatabind()
    {
        // Starting with "1=1" lets every filter be appended as " and ..." without tracking whether
        // it is the first condition.
        string where = " where 1=1 ";
        lbmanage.Text = "";
        // A title search takes precedence: while txtname has text, ddlType is ignored. Single
        // quotes are doubled, so a'b becomes a''b inside the LIKE literal.
        if (txtname.Text != "")
        {
            where += " and  S_Title like '%" + this.txtname.Text.Replace("'", "''") + "%'";
        }
        else
        {
            // The selected value is appended as a complete condition, so ddlType's item values are
            // SQL predicates themselves; "-1" adds nothing.
            if (ddlType.SelectedValue != "-1")
                where += " and " + ddlType.SelectedValue;
        }
        // The module filter combines with either of the filters above.
        if (DropDownList1.SelectedValue.ToString() != "-1")
        {
            where += " and M_ID=" + DropDownList1.SelectedValue;
        }
        string order = "order by S_Addtime desc";
        // The total uses the same WHERE clause as the page query, so the pager's page count
        // matches the filtered list.
        Page1.RecTotal = draleviaCommon.Function.GetRows(" uv_Surrogateinfo ", "S_ID", where);
        // Fetches page CurPage, with PageSize rows per page, newest S_Addtime first, keyed on
        // S_ID.
        DataTable dt = draleviaCommon.Function.GetPages(Page1.PageSize, Page1.CurPage, where, order, " uv_Surrogateinfo ", " * ", " S_ID ");
        if (dt.Rows.Count > 0)
        {

            gvsurrogatelist.DataSource = dt;
            gvsurrogatelist.DataBind();
        }
        else
        {
            lbmanage.Text = "没有相关记录";
            // With no rows, one blank row is added so the grid still renders its header. Its cells
            // are then replaced by a single empty cell, and lbmanage (cleared at the start of
            // every bind) shows the no-records text.
            dt.Rows.Add(dt.NewRow());
            gvsurrogatelist.DataSource = dt;
            gvsurrogatelist.DataBind();
            gvsurrogatelist.Rows[0].Cells.Clear();
            gvsurrogatelist.Rows[0].Cells.Add(new TableCell());
        }
    }
    /// <summary>
    /// 绑定数据库
    /// </summary>
    protected void Button4_Click(object sender, EventArgs e)
    {
        // Reset to page 1 because the new filter may yield fewer pages than the page currently
        // shown.
        Page1.CurPage = 1;
        surrogatedatabind();
    }
    /// <summary>
    /// 删除服务信息
    /// </summary>
    protected void Btndel_Click(object sender, EventArgs e)
    {
        try
        {
            string strids = "";
            draleviaFactory.Log log = new draleviaFactory.Log();
            draleviaFactory.ELog elog = new draleviaFactory.ELog();
            foreach (GridViewRow row in gvsurrogatelist.Rows)
            {
                if (((CheckBox)row.FindControl("chkExport")).Checked)
                {
                    // Each checked row appends a comma and its key, so rows with keys 12 and 15
                    // give ",12,15".
                    strids = strids + "," + gvsurrogatelist.DataKeys[row.DataItemIndex].Value.ToString();
                }
            }
            // The string starts with a comma only when at least one box was checked; with none
            // checked nothing is deleted and no message is shown. Substring(1) turns ",12,15" into
            // "12,15".
            if (strids.IndexOf(",") == 0)
            {
                strids = strids.Substring(1);
                int returnvalue = 0;
                returnvalue = draleviaFactory.ServiceInfo.Deletes(strids);
                // A non-negative return counts as success. Both outcomes are logged, with the user
                // id attached when the session value is non-empty.
                if (returnvalue >= 0)
                {
                    elog.L_Title = "服务信息管理";
                    elog.L_Content = "删除服务信息成功";
                    elog.L_MF = "商业信息管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    log.add(elog);
                    string url2 = "ServiceList.aspx";
                    // The script calls the page's alertmsg with the message and ServiceList.aspx.
                    // The rebind right after refreshes the grid in this same response.
                    this.ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除成功！\",\"" + url2 + "\")</script>");
                    surrogatedatabind();
                }
                else
                {
                    elog.L_Title = "服务信息管理";
                    elog.L_Content = "删除服务信息失败";
                    elog.L_MF = "商业信息管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    log.add(elog);
                    string url3 = "ServiceList.aspx";
                    this.ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除失败！\",\"" + url3 + "\")</script>");
                }
            }
        }
        catch (Exception E)
        {
            //错误日志处理

            BLL.ErrMessage.WriteErrFile(E, "xyecom");
        }
    }

    protected void gvsurrogatelist_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Cell 1 shows the row's position within the current page (1, 2, 3, ...), not its
            // record id, so numbering restarts on every page.
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);
            // Only text longer than ten characters is replaced by Utils.IsLength(10, ...).
            if (e.Row.Cells[5].Text.Length > 10) e.Row.Cells[5].Text = Utils.IsLength(10, e.Row.Cells[5].Text);

            // Each entry has the form flag$prefix$suffix. When the row's S_Flag data key equals an
            // entry's flag, the title in cell 3 becomes prefix + IsLength(20, title) + suffix. For
            // example, Items "1$pre$post" and S_Flag 1 give "pre" + title + "post". A row that
            // matches no entry keeps its title unchanged.
            string[] arr_Modulecss = mci.Items.Split('&');

            for (int i = 0; i < arr_Modulecss.Length; i++)
            {
                if (gvsurrogatelist.DataKeys[e.Row.RowIndex]["S_Flag"].ToString() == arr_Modulecss[i].Split('$')[0].ToString())
                    e.Row.Cells[3].Text = arr_Modulecss[i].Split('$')[1].ToString() + Utils.IsLength(20, e.Row.Cells[3].Text) + arr_Modulecss[i].Split('$')[2].ToString();

            }

            // Cell 7's first control is the audit link, bound to a boolean or to an empty value.
            // Its "True", "False" and empty texts are mapped to the three audit labels, which
            // RowCommand compares against, so both places must change together.
            LinkButton lb = (LinkButton)e.Row.Cells[7].Controls[0];
            string sh = lb.Text.Trim();
            if (sh == "True") lb.Text = "通过审核";
            else if (sh == "False") lb.Text = "审核未通过";
            else if (sh == "") lb.Text = "未审核";


            // Cell 8 works the same way for the recommend flag. RowCommand reads these two labels
            // back to decide which way to toggle.
            LinkButton itj = (LinkButton)e.Row.Cells[8].Controls[0];
            string tj = itj.Text.Trim();
            if (tj == "True") itj.Text = "推荐";
            else if (tj == "False") itj.Text = "不推荐";
        }
    }
    protected void gvsurrogatelist_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        draleviaFactory.Log log = new draleviaFactory.Log();
        draleviaFactory.ELog elog = new draleviaFactory.ELog();
        elog.L_Title = "服务信息管理";

        elog.L_MF = "商业信息管理";
        // Login is checked again here because IsUse runs only on the first load, while row
        // commands always arrive as postbacks.
        if (Session["UM_ID"] == null)
        {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
            return;
        }
        if (Session["UM_ID"].ToString() != "")
        {
            elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
        }

        long U_ID = 0;
        string U_Email = "";
        string sTitle = "";
        // CommandArgument is the row index within the current page. The U_ID, U_Email, S_Title,
        // A_ID and S_Flag keys must all be listed in the grid's DataKeyNames, and an empty value
        // leaves the default set above.
        if (gvsurrogatelist.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_ID"].ToString() != "")
        {
            U_ID = System.Convert.ToInt64(gvsurrogatelist.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_ID"].ToString());
        }

        if (gvsurrogatelist.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_Email"].ToString() != "")
        {
            U_Email = gvsurrogatelist.DataKeys[Convert.ToInt32(e.CommandArgument)]["U_Email"].ToString();
        }
        if (gvsurrogatelist.DataKeys[Convert.ToInt32(e.CommandArgument)]["S_Title"].ToString() != "")
        {
            sTitle = gvsurrogatelist.DataKeys[Convert.ToInt32(e.CommandArgument)]["S_Title"].ToString();
        }

        if (e.CommandName == "shenhe")
        {
            int rowindex = Convert.ToInt32(e.CommandArgument);
            int id = Convert.ToInt32(gvsurrogatelist.DataKeys[rowindex].Value);
            LinkButton shcommand = (LinkButton)gvsurrogatelist.Rows[rowindex].Cells[7].Controls[0];

            draleviaFactory.EAuditing Eau = new draleviaFactory.EAuditing();
            draleviaFactory.Auditing au = new draleviaFactory.Auditing();

            // The "approved" label means an audit record exists and is set, so it is updated to
            // false. After a successful update, the owner is notified.
            if (shcommand.Text == "通过审核")
            {
                try
                {
                    // The existing audit record is identified by the row's A_ID key, and DescTabID
                    // is given the same value.
                    A_ID = Convert.ToInt32(gvsurrogatelist.DataKeys[Convert.ToInt32(e.CommandArgument)]["A_ID"].ToString());

                    Eau.A_ID = A_ID;
                    Eau.DescTabID = A_ID;
                    Eau.DescTabName = "i_ServiceInfo";
                    Eau.A_IsAudited = false;

                    int returnvalue1 = au.UpdateIsAuditing(Eau);
                    if (returnvalue1 >= 0)
                    {
                        // A long always converts to a non-empty string, so SendMessage runs after
                        // every successful update, with 0 when the U_ID key was empty.
                        if (U_ID.ToString() != "")
                        {
                            SendMessage(U_ID);//短消息发送通知
                        }
                        // An email is sent only when the row has an address. The title goes into
                        // the mail text.
                        if (U_Email.ToString() != "")
                        {
                            SendEmail(sTitle,U_Email);//Email发送通知
                        }

                        elog.L_Content = "审核服务信息通过成功";
                    }
                    else
                    {

                        elog.L_Content = "审核服务信息通过失败";
                    }
                    log.add(elog);
                }
                catch (Exception E)
                {
                    //错误日志处理

                    BLL.ErrMessage.WriteErrFile(E,"xyecom");
                }
            }
            else if (shcommand.Text == "审核未通过")
            {
                try
                {
                    A_ID = Convert.ToInt32(gvsurrogatelist.DataKeys[Convert.ToInt32(e.CommandArgument)]["A_ID"].ToString());
                    Eau.A_ID = A_ID;
                    Eau.A_IsAudited = true;
                    Eau.DescTabID = A_ID; ;
                    Eau.DescTabName = "i_ServiceInfo";
                    int returnvalue = au.UpdateIsAuditing(Eau);
                    if (returnvalue >= 0)
                    {

                        elog.L_Content = "审核服务信息通过成功";
                    }
                    else
                    {
                        elog.L_Content = "审核服务信息通过失败";
                    }
                    log.add(elog);
                }
                catch (Exception E)
                {
                    //错误日志处理

                    BLL.ErrMessage.WriteErrFile(E, "xyecom");
                }
            }
            else if (shcommand.Text == "未审核")
            {
                try
                {
                    Eau.DescTabName = "i_ServiceInfo";
                    Eau.DescTabID = System.Convert.ToInt32(gvsurrogatelist.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString());
                    Eau.A_IsAudited = true;
                    int ret = au.Add(Eau);
                    if (ret >= 0)
                    {
                        elog.L_Content = "审核服务信息通过成功";
                    }
                    else
                    {
                        elog.L_Content = "审核服务信息通过失败";
                    }
                    log.add(elog);
                }
                catch (Exception E)
                {
                    //错误日志处理

                    BLL.ErrMessage.WriteErrFile(E, "xyecom");
                }
            }
            // Rebinding after any audit branch, whether or not it succeeded, makes cell 7 show the
            // stored state.
            surrogatedatabind();
        }
        else if (e.CommandName == "look")
        {
            // Opens the detail page for the row's S_ID. Convert.ToInt32 makes sure only a number
            // goes into the query string.
            Response.Redirect("ServiceInfo.aspx?S_ID=" + Convert.ToInt32(gvsurrogatelist.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString()));
        }
        else if (e.CommandName == "tj")
        {
            try
            {
                int rowindex = Convert.ToInt32(e.CommandArgument);
                int id = Convert.ToInt32(gvsurrogatelist.DataKeys[rowindex].Value);
                LinkButton trcommand = (LinkButton)gvsurrogatelist.Rows[rowindex].Cells[8].Controls[0];
                draleviaFactory.EsrviecInfo surrogate = new draleviaFactory.EsrviecInfo();
                // The label shown decides the direction: "recommended" sets S_Vouch to false and
                // the other label sets it to true. The update's result is not checked, and the log
                // entry is written in either case.
                if (trcommand.Text == "推荐")
                {
                    surrogate.S_ID = id;
                    surrogate.S_Vouch = false;
                    draleviaFactory.ServiceInfo.UpdateS_Vouch(surrogate);
                    elog.L_Content = "更改服务审核信息至不推荐.";
                }
                else if (trcommand.Text == "不推荐")
                {
                    surrogate.S_ID = id;
                    surrogate.S_Vouch = true;
                    draleviaFactory.ServiceInfo.UpdateS_Vouch(surrogate);
                    elog.L_Content = "更改服务审核信息至推荐.";
                }
                log.add(elog);
                surrogatedatabind();
            }
            catch (Exception E)
            {
                //错误日志处理

                BLL.ErrMessage.WriteErrFile(E, "xyecom");
            }

        }
    }
    /// <summary>
    /// 审核发送信息
    /// </summary>
    private void SendMessage(long U_ID)
    {
        try
        {
            // Site settings come from the first row. The message is sent only when WI_IsNote reads
            // "true" in any letter case.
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
                    emessage.M_RecverType = "administrator";
                    emessage.M_Restore = false;
                    emessage.M_SenderType = "user";
                    // An empty note title or text in the settings is stored as an empty string.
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
                    // The recipient is the user passed in; U_ID and C_ID stay -1 for the sender
                    // side. ret receives the result through ref and is not used afterwards.
                    emessage.UR_ID = U_ID;
                    int ret = 0;
                    message.Add(emessage, ref ret);
                }
            }
        }
        catch (Exception E)
        {

            BLL.ErrMessage.WriteErrFile(E, "xyecom");
        }

    }
    //电子邮件提醒
    private void SendEmail(string title,string Email)
    {
        try
        {
            DataTable dt = draleviaFactory.WebInfoFactory.GetWebInfo();
            BLL.SendMail sendmail = new BLL.SendMail();
            // Row 0 is read without a row-count check. An empty settings table throws here, and
            // the exception is caught and written to the error file.
            if (dt.Rows[0]["WI_IsEmail"].ToString().ToLower() == "true")
            {
                int id = draleviaFactory.Server.GetCurrentServerID();
                draleviaFactory.Server omServer = new draleviaFactory.Server();
                draleviaFactory.EServer eomServer = new draleviaFactory.EServer();
                eomServer = omServer.GetDataReader(id);
                string subject = "商业信息审核报告";
                // The link is the current server's S_URL followed by "login." and WI_Suffix. With
                // suffix "aspx", for example, it is S_URL + "login.aspx".
                string[] arr_text = { "您在" + dt.Rows[0]["WI_Name"].ToString() + "“" + title + "”审核未通过<br/>快到以下地址修改：<a href=" + eomServer.S_URL.ToString() + "login." + dt.Rows[0]["WI_Suffix"].ToString() + ">" + dt.Rows[0]["WI_Name"].ToString() + "</a>" };
                string[] arr = { "{$samil$}" };
                // The text and placeholder arrays are passed in matching order, so the single text
                // takes the single {$samil$} slot in the SentEmail.htm template.
                sendmail.SendEnail(Email, subject, BLL.TemplateEmail.GetContent(arr_text, arr, "/templateEmail/SentEmail.htm"));
            }
        }
        catch (Exception E)
        {
            BLL.ErrMessage.WriteErrFile(E, "xyecom");
        }
    }
}
