/*
 * Lists category records from uv_i_InviteBusinessTypeInfo one level at a time, using the
 * IT_ParentID query-string value as the parent filter (0 is the top level), and pages them through
 * the page1 pager control. The first request, and any postback whose session has lost A_Name, goes
 * through IsUse first. IsUse ends the response or redirects before any data is bound when the
 * login, licence or permission check fails. A single row or all checked rows can be deleted only
 * while IsHaveSonType reports no children. Each delete is logged through Log/ELog and ends with an
 * alertmsg script that returns the browser to the list at the same parent level.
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
using draleviaFactory;
using BLL;
using Model;

/// <summary>
/// IRequiresSessionState makes Session readable and writable here, which the A_Name, UM_ID and
/// IT_BID lookups below depend on.
/// </summary>
public class fenvatia_InviteBusinessman_TypeList : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl caption;
    protected global::System.Web.UI.WebControls.GridView gvlist;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkAll;
    protected global::System.Web.UI.WebControls.Button lnkDel;
    protected global::System.Web.UI.WebControls.Button lnkAdd;
    protected global::System.Web.UI.WebControls.Button lnkA;
    /// <summary>
    /// Pager user control: BindData reads PageSize and CurPage from it and writes RecTotal back,
    /// and its PageChanged event rebinds the grid.
    /// </summary>
    protected fenvatia_UserControl_page page1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get { return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }

    protected global::System.Web.HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }

    /// <summary>
    /// On postbacks with a live session nothing is rebound here, so button and row handlers run
    /// against the grid as it already stands.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            IsUse();
            lnkDel.Attributes.Add("onclick", "javascript:return del();");//删除提示
            // PageSize must be set before BindData, which passes it to GetPages.
            page1.PageSize = 10;
            BindData();
        }
        else if (Session["A_Name"] == null)
        {
            // A postback after the session expired still reaches IsUse, which ends the response
            // before any button or row handler can run.
            IsUse();
        }
    }

    /// <summary>
    /// Gate for every request: login, then licence, then the right i_InviteBusinessType. Callers
    /// need no check of their own afterwards, because each failure ends the response.
    /// </summary>
    private void IsUse()
    {
        if (Session["A_Name"] == null)
        {
            // The script sets window.parent.location, so a page shown inside a frame moves its
            // whole parent window to the login page. Response.End stops all further page
            // processing.
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
            return;
        }


        //判断版本号
        if (System.Diagnostics.FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
        {
            //判断序列号
            int ic = Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
            // This block is reached only when the ProductName of draleviaFactory.dll contains
            // "BUSINESS". The values 0, 1 or 2, and -1 each redirect to their own err key. Any
            // other value falls through to the permission check.
            if (ic == 0)  //系统版本错误
            {
                Response.Redirect("../err.aspx?key=004", true);
            }
            else if (ic == 1 || ic == 2)//软件授权过期
            {
                Response.Redirect("../err.aspx?key=005", true);
            }
            else if (ic == -1)
            {
                Response.Redirect("../err.aspx?key=006", true);
            }
        }

        // UM_ID is taken from the session as a long. A user without the right goes to err key 001,
        // and Redirect with true ends the response.
        if (!UserPopedom.isuser("i_InviteBusinessType", Convert.ToInt64(Session["UM_ID"].ToString())))
        {
            string gotoUrl = "../err.aspx?key=001";
            Response.Redirect(gotoUrl, true);
        }   
    }

    //绑定数据
    protected void BindData()
    {
        // The default filter selects top-level rows, those with IT_ParentID = 0.
        InviteBusinessType bll = new InviteBusinessType();
        string term = " where IT_ParentID = 0 ";
        // With ?IT_ParentID=12 the filter becomes "where IT_ParentID=12". Record 12 is then loaded
        // to title the caption, lnkAdd becomes a back button, and lnkA is shown.
        if (Request.QueryString["IT_ParentID"] != null)
        {
            term = " where IT_ParentID=" + long.Parse(Request.QueryString["IT_ParentID"].ToString());
            InviteBusinessTypeInfo mod = bll.GetInviteBusinessType(long.Parse(Request.QueryString["IT_ParentID"].ToString()));
            // The parent id is stored in the session only when the parent's own IT_BID is 0. For
            // example, a parent 12 with IT_BID 0 stores "12".
            if (mod.IT_BID == 0)
                Session["IT_BID"] = Request.QueryString["IT_ParentID"].ToString();

            caption.InnerHtml = mod.IT_Name + "招商代理类别列表";
            lnkAdd.Text = "返回";
            lnkA.Visible = true;
        }

        // The total is counted with the same term as the page query, so the pager's page count
        // matches the rows GetPages can return.
        page1.RecTotal = Function.GetRows("uv_i_InviteBusinessTypeInfo", "IT_ID", term);
        // Returns only the current page of rows, highest IT_ID first, built from the same view and
        // filter.
        DataTable dt = Function.GetPages(page1.PageSize, page1.CurPage, term, " order by IT_ID desc", " uv_i_InviteBusinessTypeInfo ", " * ", " IT_ID ");
        if (dt.Rows.Count > 0)
        {
            gvlist.DataSource = dt;
            gvlist.DataBind();
        }
        else
        {
            // Empty result: one blank row is bound so the grid renders a row instead of its empty
            // state. Then that row's cells are replaced by a single empty cell. Rows[0] exists
            // because exactly one row was bound.
            lblMessage.Text = "没有相关信息";
            dt.Rows.Add(dt.NewRow());
            gvlist.DataSource = dt;
            gvlist.DataBind();
            gvlist.Rows[0].Cells.Clear();
            gvlist.Rows[0].Cells.Add(new TableCell());

        }
    }

    /// <summary>
    /// Handles the per-row delete command. Any exception is written to the error file and no
    /// message reaches the user.
    /// </summary>
    protected void gvlist_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        //删除
        try
        {
            if (e.CommandName == "del")
            {
               
                InviteBusinessType bll = new InviteBusinessType();
                // CommandArgument holds the row's index on the current page, which is used to look
                // up that row's data key.
                string ID = gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString();
                // A result above 0 means the category has children, so deletion is refused and the
                // user is told to delete them first.
                int result = bll.IsHaveSonType(ID);
                if (result <= 0)
                {
                    int reDel = bll.Delete(ID);

                    // Any non-negative return counts as success, including 0.
                    if (reDel >= 0)
                    {
                        Log add = new Log();
                        ELog eLog = new ELog();

                        eLog.L_Title = "招商代理类别管理";
                        eLog.L_Content = "管理招商代理类别信息";
                        eLog.L_MF = "删除招商代理类别信息成功";
                        // The operator id is attached to the log entry only when UM_ID is
                        // non-empty.
                        if (Session["UM_ID"].ToString() != "")
                            eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());

                        add.add(eLog);

                        if (Request.QueryString["IT_ParentID"] != null)
                        {
                            long IT_ParentID = long.Parse(Request.QueryString["IT_ParentID"]);

                            // The script is registered under key "01". alertmsg shows the message
                            // and navigates to the given URL, which keeps the same IT_ParentID so
                            // the user stays at this level.
                            ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"" + "删除招商代理类别信息成功." + "\",\"InviteBusinessTypeList.aspx?IT_ParentID=" + IT_ParentID + "\");</script>");
                        }
                        else
                            ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"" + "删除招商代理类别信息成功." + "\",\"InviteBusinessTypeList.aspx\");</script>");
                    }
                    else
                    {
                        Log add = new Log();
                        ELog eLog = new ELog();

                        eLog.L_Title = "招商代理类别管理";
                        eLog.L_Content = "管理招商代理类别信息";
                        eLog.L_MF = "删除招商代理类别信息失败";
                        if (Session["UM_ID"].ToString() != "")
                            eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());

                        add.add(eLog);

                        if (Request.QueryString["IT_ParentID"] != null)
                        {
                            long IT_ParentID = long.Parse(Request.QueryString["IT_ParentID"]);

                            ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"" + "删除招商代理类别信息失败,可重新操作" + "\",\"InviteBusinessTypeList.aspx?IT_ParentID=" + IT_ParentID + "\");</script>");
                        }
                        else
                            ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"" + "删除招商代理类别信息失败,可重新操作." + "\",\"InviteBusinessTypeList.aspx\");</script>");
                    }
                }
                else
                {
                    if (Request.QueryString["IT_ParentID"] != null)
                    {

                        long IT_ParentID = long.Parse(Request.QueryString["IT_ParentID"]);

                        ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"" + "你选择的类别下还有子类别,请先删除子类别." + "\",\"InviteBusinessTypeList.aspx?IT_ParentID=" + IT_ParentID + "\");</script>");
                    }
                    else
                        ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"" + "你选择的类别下还有子类别,请先删除子类别." + "\",\"InviteBusinessTypeList.aspx\");</script>");
                }
            }
        }
        catch (Exception ex)
        {
            // Errors from parsing, the BLL or logging all end here and are only written to the
            // error file.
            ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }

    //绑定数据给控件
    protected void gvlist_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // The cell indexes below are tied to the column order in the grid's markup. Reordering
        // columns breaks the casts to HyperLink and LinkButton.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            /////////////绑定序号
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);
            HyperLink hlType = (HyperLink)e.Row.Cells[3].Controls[0];
            hlType.Text = Utils.IsLength(20, hlType.Text);

            LinkButton btnDel = (LinkButton)e.Row.Cells[7].Controls[0];
            // Adds a browser confirm to the row's delete link. Cancelling it stops the postback,
            // so RowCommand never runs.
            btnDel.Attributes.Add("onclick", "return confirm('确定删除吗?')");


            // GridView writes "&nbsp;" for an empty bound value, so a blank column 5 is shown with
            // a default label instead.
            if(e.Row.Cells[5].Text=="&nbsp;")
                e.Row.Cells[5].Text="招商代理信息";
        }

    }

    //信息录入--一级栏目添加信息
    protected void lnkA_Click(object sender, EventArgs e)
    {
        // lnkA is made visible only when IT_ParentID is present, so the query value read here
        // comes from a list opened at a parent level. The target gets that id with Type=0.
        ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>window.location.href = \"" + "InviteBusinessTyepInfo.aspx?IT_ID=" + long.Parse(Request.QueryString["IT_ParentID"].ToString()) + "&Type=0\";</script>");
    }

    //添加
    protected void lnkAdd_Click(object sender, EventArgs e)
    {
        // In a child list this button reads as "back" and sends the parent id along. At the top
        // level it goes to the add page instead.
        if (Request.QueryString["IT_ParentID"] != null)
        {
            ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>window.location.href = \"" + "InviteBusinessTypeList.aspx?IT_ID=" + long.Parse(Request.QueryString["IT_ParentID"].ToString()) + "\";</script>");
        }
        else
            Response.Redirect("TyepInfo.aspx");
    }

    //全选删除任务
    protected void lnkDel_Click(object sender, EventArgs e)
    {
        try
        {
            InviteBusinessType bll = new InviteBusinessType();
            string ID = "";
            // Collects the keys of all checked rows on the current page. Keys 5 and 9 build
            // ",5,9". An empty selection leaves ID as an empty string.
            foreach (GridViewRow gr in gvlist.Rows)
            {
                if (((CheckBox)gr.FindControl("chkExport")).Checked == true)
                {
                    ID = ID + "," + gvlist.DataKeys[gr.DataItemIndex].Value.ToString();
                }
            }
            // Strips the leading comma, so ",5,9" becomes "5,9" before the list goes to
            // IsHaveSonType and Delete as a whole.
            if (ID.IndexOf(",") == 0)
                ID = ID.Substring(1);
            int result = bll.IsHaveSonType(ID);
            // The whole list is deleted or refused as one. If any selected category has children,
            // none of them are deleted.
            if (result <= 0)
            {
                int reDel = bll.Delete(ID);

                if (reDel >= 0)
                {
                    Log add = new Log();
                    ELog eLog = new ELog();

                    eLog.L_Title = "招商代理类别管理";
                    eLog.L_Content = "管理招商代理类别信息";
                    eLog.L_MF = "删除招商代理类别信息成功";
                    if (Session["UM_ID"].ToString() != "")
                        eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());

                    add.add(eLog);

                    if (Request.QueryString["IT_ParentID"] != null)
                    {
                        long IT_ParentID = long.Parse(Request.QueryString["IT_ParentID"]);

                        ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"" + "删除招商代理类别信息成功." + "\",\"InviteBusinessTypeList.aspx?IT_ParentID=" + IT_ParentID + "\");</script>");
                    }
                    else
                        ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"" + "删除招商代理类别信息成功." + "\",\"InviteBusinessTypeList.aspx\");</script>");
                }
                else
                {
                    Log add = new Log();
                    ELog eLog = new ELog();

                    eLog.L_Title = "招商代理类别管理";
                    eLog.L_Content = "管理招商代理类别信息";
                    eLog.L_MF = "删除招商代理类别信息失败";
                    if (Session["UM_ID"].ToString() != "")
                        eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());

                    add.add(eLog);

                    if (Request.QueryString["IT_ParentID"] != null)
                    {
                        long IT_ParentID = long.Parse(Request.QueryString["IT_ParentID"]);

                        ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"" + "删除招商代理类别信息失败,可重新操作" + "\",\"InviteBusinessTypeList.aspx?IT_ParentID=" + IT_ParentID + "\");</script>");
                    }
                    else
                        ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"" + "删除招商代理类别信息失败,可重新操作." + "\",\"InviteBusinessTypeList.aspx\");</script>");
                }
            }
            else
            {
                if (Request.QueryString["IT_ParentID"] != null)
                {
                    long IT_ParentID = long.Parse(Request.QueryString["IT_ParentID"]);

                    ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"" + "你选择的类别下还有子类别,请先删除子类别." + "\",\"InviteBusinessTypeList.aspx?IT_ParentID=" + IT_ParentID + "\");</script>");
                }
                else
                    ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"" + "你选择的类别下还有子类别,请先删除子类别." + "\",\"InviteBusinessTypeList.aspx\");</script>");
           
            }
        }
        catch (Exception ex)
        {
            // As in RowCommand, failures are only written to the error file.
            ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }



    #region 分页绑定事件
    //邦定分页
    private void Page1_PageChanged(object sender, EventArgs e)
    {

        // The pager has already changed CurPage, so rebinding fetches that page with the same
        // filter.
        BindData();
    }

    #endregion


    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        InitializeCulture();
        // The handler is attached on every request during OnInit, before postback events are
        // raised, so a pager click on a postback reaches Page1_PageChanged.
        page1.PageChanged += new fenvatia_UserControl_page.EventHandler(Page1_PageChanged);
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.Load += new System.EventHandler(this.Page_Load);
        this.page1.PageChanged += new fenvatia_UserControl_page.EventHandler(this.Page1_PageChanged);//分页事件

    }
    #endregion
}
