/*
 * Lists machining categories one tree level at a time and deletes them. Without MT_ParentID the
 * grid shows top-level categories; with it, it shows that parent's children and offers a link to
 * MachiningTypeInfo in add-child mode. While showing the children of a category whose MT_BID is 0,
 * the page stores that category's ID in Session["MT_BID"], which MachiningTypeInfo reads when
 * inserting a child. Rows come one page at a time from the uv_i_MachiningTypeInfo view, and the
 * pager's PageChanged event, wired in OnInit, rebinds the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using Model;

public partial class fenvatia_Demand_MachiningTypeList :System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs on postbacks as well, so the login and permission checks also guard the delete
        // and navigation handlers.
        IsUse();
        if (!IsPostBack)
        {

            lnkDel.Attributes.Add("onclick", "javascript:return del();");
            //绑定数据
            page1.PageSize = 10;
            // BindData runs only on first load; after that, pager clicks rebind through
            // PageChanged and deletions reload the list through the alertmsg redirect.
            BindData();
        }
    }

    /// <summary>
    /// 判断用户是否登录，判断是否具有访问权限：
    /// </summary>
    private void IsUse()
    {
        //判断是否得到使用授权
        if (Session["A_Name"] == null)
        {
            // The parent window goes to the logout page and Response.End stops the request here.
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
        }
        else
        {
            // The licence check applies only when the factory assembly's product name contains
            // "BUSINESS"; return values other than 0, 1, 2 and -1 let the request through.
            if (System.Diagnostics.FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
            {
                int num = draleviaCommon.Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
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
            if (draleviaFactory.UserPopedom.isuser("i_MachiningType", Convert.ToInt64(Session["UM_ID"].ToString())) == false)
            {
                // Unlike the redirect in MachiningTypeInfo, this one carries no return page.
                string url = "../err.aspx?key=001";
                Response.Redirect(url, true);
            }
        }
    }

    //加工类别列表；根据加工类别不同，名称绑定不同
    protected void BindData()
    {
        Model.MachiningTypeInfo ef;
        MachiningType typeinfo = new MachiningType();
        // The default filter selects top-level categories, which are stored with parent 0.
        string strWhere = " where MT_ParentID = 0 ";
        if (Request.QueryString["MT_ParentID"] != null)
        {
            //判断子类别不为空，绑定内容
            strWhere = " where MT_ParentID=" + long.Parse(Request.QueryString["MT_ParentID"].ToString());
            ef = typeinfo.GetMachiningType(long.Parse(Request.QueryString["MT_ParentID"].ToString()));
            // Only a parent with MT_BID 0, the value every top-level insert stores, overwrites
            // Session["MT_BID"]. Browsing a deeper level keeps the ID of the last such parent, and
            // children added there inherit that ID.
            if (ef.MT_BID == 0)
            {
                Session["MT_BID"] = Request.QueryString["MT_ParentID"].ToString();
            }
            caption.InnerHtml = ef.MT_Name + "加工类别列表";
            // In child view lnkAdd becomes a back link, and lnkA, which opens the add-child form,
            // is shown.
            lnkAdd.Text = "返回";
            lnkA.Visible = true;
        }
        // RecTotal counts rows under the same filter so that the pager can work out its number of
        // pages.
        page1.RecTotal = draleviaCommon.Function.GetRows("uv_i_MachiningTypeInfo", "MT_ID", strWhere);
        // Only the current page is fetched, using the pager's page size and CurPage, with the
        // newest MT_ID first.
        DataTable dt = draleviaCommon.Function.GetPages(page1.PageSize, page1.CurPage, strWhere, " order by MT_ID desc", " uv_i_MachiningTypeInfo ", " * ", " MT_ID ");
        if (dt.Rows.Count > 0)
        {
            gvlist.DataSource = dt;
            gvlist.DataBind();
        }
        else
        {
            lblMessage.Text = "没有相关信息";
            // An empty data source would render no header, so one blank row is bound and then
            // reduced to a single empty cell, while lblMessage shows the no-data text.
            dt.Rows.Add(dt.NewRow());
            gvlist.DataSource = dt;
            gvlist.DataBind();
            gvlist.Rows[0].Cells.Clear();
            gvlist.Rows[0].Cells.Add(new TableCell());
        }
    }
    private void Page1_PageChanged(object sender, System.EventArgs e)
    {
        // This rebinds with the pager's new CurPage and keeps the MT_ParentID filter from the
        // query string.
        BindData();
    }

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeCulture();
        // Subscribing in OnInit, before postback events are raised, is what lets a pager click
        // reach Page1_PageChanged.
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
        page1.PageChanged += new fenvatia_UserControl_page.EventHandler(Page1_PageChanged);
    }
    #endregion

    protected void gvlist_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            if (e.CommandName == "del")
            {
                BLL.MachiningType MTbll = new BLL.MachiningType();
                // CommandArgument carries the grid row index, which picks that row's key out of
                // DataKeys.
                string id = gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString();
                // A result of 0 or less is treated as having no child categories, and only then
                // does Delete run.
                int num = MTbll.IsHaveSonType(id);
                if (num <= 0)
                {
                    int i = MTbll.Delete(id);
                    if (i >= 0)
                    {
                        draleviaFactory.Log log = new draleviaFactory.Log();
                        draleviaFactory.ELog ELog = new draleviaFactory.ELog();
                        ELog.L_Title = "合作类别管理";
                        ELog.L_Content = "管理合作类别信息";
                        ELog.L_MF = "删除合作类别信息成功";
                        if (Session["UM_ID"].ToString() != "")
                        {
                            ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        log.add(ELog);
                        // Both the success and the failure alerts return to the same tree level by
                        // repeating MT_ParentID in the return URL.
                        if (Request.QueryString["MT_ParentID"] != null)
                        {
                            long id2 = long.Parse(Request.QueryString["MT_ParentID"]);
                            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除加工类别信息成功.\",\"MachiningTypeList.aspx?MT_ParentID=" + id2 + "\");</script>");
                        }
                        else
                            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除加工类别信息成功.\",\"MachiningTypeList.aspx\");</script>");
                    }
                    else
                    {
                        draleviaFactory.Log log = new draleviaFactory.Log();
                        draleviaFactory.ELog ELog = new draleviaFactory.ELog();
                        ELog.L_Title = "合作类别管理";
                        ELog.L_Content = "管理合作类别信息";
                        ELog.L_MF = "删除合作类别信息失败";
                        if (Session["UM_ID"].ToString() != "")
                        {
                            ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        log.add(ELog);
                        if (Request.QueryString["MT_ParentID"] != null)
                        {
                            long id2 = long.Parse(Request.QueryString["MT_ParentID"]);
                            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除加工类别信息失败,可重新操作\",\"MachiningTypeList.aspx?MT_ParentID=" + id2 + "\");</script>");
                        }
                        else
                            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除合作类别信息失败,可重新操作.\",\"MachiningTypeList.aspx\");</script>");
                    }
                }
                else
                {
                    if (Request.QueryString["MT_ParentID"] != null)
                    {
                        long id2 = long.Parse(Request.QueryString["MT_ParentID"]);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"你选择的类别下还有子类别,请先删除子类别.\",\"MachiningTypeList.aspx?MT_ParentID=" + id2 + "\");</script>");
                    }
                    else
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"你选择的类别下还有子类别,请先删除子类别.\",\"MachiningTypeList.aspx\");</script>");
                }
            }
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }
    protected void gvlist_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The numbering uses RowIndex within the bound page, so it restarts on every page:
            // with a page size of 10, the first row of page 2 shows 1, not 11.
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);
            // The fixed cell indexes and the Controls[0] casts depend on the grid's column order,
            // and moving a column makes these casts fail.
            HyperLink hyperlink1 = (HyperLink)e.Row.Cells[3].Controls[0];
            // The link text is shortened by IsLength with a limit of 20.
            hyperlink1.Text = draleviaCommon.Utils.IsLength(20, hyperlink1.Text);
            LinkButton lbtdel = (LinkButton)e.Row.Cells[7].Controls[0];
            // The browser confirm lets the del command post back only after the user accepts.
            lbtdel.Attributes.Add("onclick", "return confirm('确定删除吗?')");
            // An empty bound cell renders as "&nbsp;". It gets the same label that
            // MachiningTypeInfo uses for its default module entry.
            if (e.Row.Cells[5].Text == "&nbsp;")
                e.Row.Cells[5].Text = "加工信息";
        }
    }
    protected void lnkDel_Click(object sender, EventArgs e)
    {
        try
        {
            BLL.MachiningType stbll = new BLL.MachiningType();
            string strid = "";
            // Each checked key is appended after a comma: checking rows with keys 5 and 9 gives
            // ",5,9", and the leading comma is stripped below to leave "5,9".
            foreach (GridViewRow gr in gvlist.Rows)
            {
                if (((CheckBox)gr.FindControl("chkExport")).Checked)
                {
                    strid = strid + "," + gvlist.DataKeys[gr.DataItemIndex].Value.ToString();
                }
            }
            // With nothing checked, strid stays empty and that empty string is still passed to
            // IsHaveSonType and Delete.
            if (strid.IndexOf(",") == 0)
                strid = strid.Substring(1);
            // The child check and Delete both receive the whole comma-separated list at once, so a
            // positive result from the check cancels the deletion of every selected row.
            int num = stbll.IsHaveSonType(strid);
            if (num <= 0)
            {
                int i = stbll.Delete(strid);
                if (i >= 0)
                {
                    draleviaFactory.Log log = new draleviaFactory.Log();
                    draleviaFactory.ELog ELog = new draleviaFactory.ELog();
                    ELog.L_Title = "合作类别管理";
                    ELog.L_Content = "管理合作类别信息";
                    ELog.L_MF = "删除合作类别信息成功";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    log.add(ELog);
                    if (Request.QueryString["MT_ParentID"] != null)
                    {
                        long id = long.Parse(Request.QueryString["MT_ParentID"]);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除加工类别信息成功.\",\"MachiningTypeList.aspx?MT_ParentID=" + id + "\");</script>");
                    }
                    else
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除加工类别信息成功.\",\"MachiningTypeList.aspx\");</script>");
                }
                else
                {
                    draleviaFactory.Log log = new draleviaFactory.Log();
                    draleviaFactory.ELog ELog = new draleviaFactory.ELog();
                    ELog.L_Title = "合作类别管理";
                    ELog.L_Content = "管理合作类别信息";
                    ELog.L_MF = "删除合作类别信息失败";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    log.add(ELog);
                    if (Request.QueryString["MT_ParentID"] != null)
                    {
                        long id = long.Parse(Request.QueryString["MT_ParentID"]);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除加工类别信息失败,可重新操作\",\"MachiningTypeList.aspx?MT_ParentID=" + id + "\");</script>");
                    }
                    else
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除加工类别信息失败,可重新操作.\",\"MachiningTypeList.aspx\");</script>");
                }
            }
            else
            {
                if (Request.QueryString["MT_ParentID"] != null)
                {
                    long id = long.Parse(Request.QueryString["MT_ParentID"]);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"你选择的类别下还有子类别,请先删除子类别.\",\"MachiningTypeList.aspx?MT_ParentID=" + id + "\");</script>");
                }
                else
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"你选择的类别下还有子类别,请先删除子类别.\",\"MachiningTypeList.aspx\");</script>");
                
            }
        
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "xyecom");

        }
    }
    //新增：根据不同的栏目类别做处理
    protected void lnkAdd_Click(object sender, EventArgs e)
    {
        // When MT_ParentID is present, lnkAdd acts as a back link. It navigates with MT_ID set,
        // but BindData filters only on MT_ParentID, so the target URL lists the top level.
        if (Request.QueryString["MT_ParentID"] != null)
        {
            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>window.location.href = \"MachiningTypeList.aspx?MT_ID=" + long.Parse(Request.QueryString["MT_ParentID"].ToString()) + "\";</script>");
        }
        else
            Response.Redirect("MachiningTypeInfo.aspx");
    }

    protected void lnkA_Click(object sender, EventArgs e)
    {
        // lnkA is only visible when MT_ParentID is present, and Type=0 opens MachiningTypeInfo in
        // add-child mode with that parent as MT_ID.
        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>window.location.href = \"MachiningTypeInfo.aspx?MT_ID=" + long.Parse(Request.QueryString["MT_ParentID"].ToString()) + "&Type=0\";</script>");
    }

}
