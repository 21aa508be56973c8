/*
 * Lists show categories one level at a time and deletes them. Without a SHT_ParentID query value
 * the grid shows top-level rows, those with parent 0. With one, it shows that category's children
 * and retitles the page. When that parent is itself top level, its id is stored in
 * Session["SHT_BID"] for ShowTypeInfo to use when adding a child. The page1 pager supplies the
 * page size and current page, and its PageChanged event rebinds the grid. Deleting checked rows or
 * a single row refuses any category that still has children, logs the result and reloads the same
 * level through a client alert.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using Model;
using draleviaFactory;

public partial class fenvatia_ShowInfoManage_ShowTypeList : System.Web.UI.Page
{
    /// <summary>
    /// First load only: access check, a client confirm on the bulk delete link, a page size of 10,
    /// then the first bind.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            IsUse();
            lnkDel.Attributes.Add("onclick", "javascript:return del();");
            page1.PageSize = 10;
            BindData();
        }
    }
    
    /// <summary>
    /// Same checks as ShowTypeInfo. With no A_Name session value, the parent window goes to the
    /// logout page and the response ends. When the factory assembly's product name contains
    /// BUSINESS, the licence result picks error key 004, 005 or 006. A user without the i_ShowType
    /// right is sent to key 001, with no url value in the redirect.
    /// </summary>
    private void IsUse()
    {
        if (Session["A_Name"] == null)
        {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
        }
        else
        {
            if (FileVersionInfo.GetVersionInfo(Page.Server.MapPath("/bin/" + "draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
            {
                int isPrimary = draleviaCommon.Function.IsLicenceExist(Page.Server.MapPath("/licence")); 
                
                if (isPrimary == 0)
                {
                    Response.Redirect("../err.aspx?key=004", true);
                }
                else if (isPrimary == 1 || isPrimary == 2)
                {
                    Response.Redirect("../err.aspx?key=005", true);
                }
                else if (isPrimary == -1)
                {
                    Response.Redirect("../err.aspx?key=006", true);
                } 
            }
            
            bool IsPostRight = UserPopedom.isuser("i_ShowType", Convert.ToInt64(Session["UM_ID"].ToString()));  
            
            if (!IsPostRight)
            {
                String url = "../err.aspx?key=001";
                Response.Redirect(url, true);
            }
        }
    }    

    /// <summary>
    /// Builds the WHERE text, counts the matching rows of the uv_i_ShowTypeInfo view for the pager,
    /// then fetches one page ordered by SHT_ID descending. Example: with ?SHT_ParentID=12 the
    /// filter is parent 12; with 25 matching rows and a PageSize of 10, page 3 holds the last 5
    /// rows.
    /// </summary>
    protected void BindData()
    {
        BLL.ShowType bll = new BLL.ShowType();
        string strWhere = " where SHT_ParentID = 0 ";
        if (Request.QueryString["SHT_ParentID"] != null)
        {
            strWhere = " where SHT_ParentID=" + long.Parse(Request.QueryString["SHT_ParentID"].ToString());
            // GetShowType loads the parent so its name can head the list.
            Model.ShowTypeInfo model = bll.GetShowType(long.Parse(Request.QueryString["SHT_ParentID"].ToString()));
            // Only a parent whose own SHT_BID is 0, a top-level category, writes the session
            // value. Deeper levels leave the value already in the session unchanged.
            if (model.SHT_BID == 0)
                Session["SHT_BID"] = Request.QueryString["SHT_ParentID"].ToString();
            caption.InnerHtml = model.SHT_Name + "合作类别列表";
            // At a child level, lnkAdd becomes a back link and lnkA, which adds a child, is shown.
            lnkAdd.Text = "返回";
            lnkA.Visible = true;
        }

        // The count and the page query use the same strWhere, so the pager's total matches the
        // rows it pages through.
        page1.RecTotal = draleviaCommon.Function.GetRows("uv_i_ShowTypeInfo", "SHT_ID", strWhere);
        System.Data.DataTable dt = draleviaCommon.Function.GetPages(page1.PageSize, page1.CurPage, strWhere," order by SHT_ID desc", " uv_i_ShowTypeInfo ", " * ", " SHT_ID ");
        if (dt.Rows.Count > 0)
        {
            gvlist.DataSource = dt;
            gvlist.DataBind();

        }
        else
        {
            lblMessage.Text = "没有相关信息";
            // With no rows, a blank row is added so the GridView still renders its header. That
            // row's cells are then replaced by one empty cell so no empty values or buttons show.
            dt.Rows.Add(dt.NewRow());
            gvlist.DataSource = dt;
            gvlist.DataBind();
            gvlist.Rows[0].Cells.Clear();
            gvlist.Rows[0].Cells.Add(new TableCell());
        }
    }

    /// <summary>
    /// Rebinds the grid with the pager's current page.
    /// </summary>
    private void Page1_PageChanged(object sender, EventArgs e)
    {
        BindData();
    }

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {

        InitializeCulture();
        // Event handlers are not kept between requests, so the pager's handler is attached here on
        // every request, before postback events are raised.
        page1.PageChanged += new fenvatia_UserControl_page.EventHandler(this.Page1_PageChanged);
        base.OnInit(e);
    }

    /// <summary>
    ///		设计器支持所需的方法 - 不要使用代码编辑器修改
    ///		此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {    
        this.Load += new System.EventHandler(this.Page_Load);
        page1.PageChanged += new fenvatia_UserControl_page.EventHandler(this.Page1_PageChanged); 

    }
    #endregion
    /// <summary>
    /// Sends the browser to ShowTypeInfo in add-child mode (Type=0) under the parent being listed.
    /// lnkA is shown only when SHT_ParentID is present.
    /// </summary>
    protected void lnkA_Click(object sender, EventArgs e)
    {
        ClientScript.RegisterClientScriptBlock(GetType(), "01",
            "<script>window.location.href = \"ShowTypeInfo.aspx?SHT_ID=" + long.Parse(Request.QueryString["SHT_ParentID"].ToString()) + "&Type=0\";</script>"
            );
    }

    /// <summary>
    /// At top level this opens the add form with no query values, which creates a top-level
    /// category. At a child level it is the back link. Its target URL carries SHT_ID, which
    /// BindData does not read, so the list opens at the top level.
    /// </summary>
    protected void lnkAdd_Click(object sender, EventArgs e)
    {
        if (Request.QueryString["SHT_ParentID"] != null)
            ClientScript.RegisterClientScriptBlock(GetType(), "01",
                    "<script>window.location.href = \"ShowTypeList.aspx?SHT_ID=" + long.Parse(Request.QueryString["SHT_ParentID"].ToString()) + "\";</script>"
                    );
        else
            Response.Redirect("ShowTypeInfo.aspx");
    }

    /// <summary>
    /// Collects the DataKeys of the checked rows into a comma list. For example, rows with keys 3
    /// and 5 give ",3,5", which is trimmed to "3,5". The whole list goes to IsHaveSonType and then
    /// to Delete, so a positive IsHaveSonType result blocks the delete of every selected row. After
    /// any outcome the alert returns to the same level, keeping SHT_ParentID.
    /// </summary>
    protected void lnkDel_Click(object sender, EventArgs e)
    {
        try
        {
            BLL.ShowType bll = new ShowType();
            string strId = "";
            foreach (GridViewRow gr in gvlist.Rows)
            {
                if (((CheckBox)gr.FindControl("chkExport")).Checked)
                    strId = strId + ',' + gvlist.DataKeys[gr.DataItemIndex].Value.ToString();
            }
            if (strId.IndexOf(',') == 0)
                strId = strId.Substring(1);
            int ishave = bll.IsHaveSonType(strId);
            if (ishave <= 0)
            {
                int Result = bll.Delete(strId);
                if (Result >= 0)
                {
                    Log log = new Log();
                    ELog log_me = new ELog();
                    log_me.L_Title = "合作类别管理";
                    log_me.L_Content = "管理合作类别信息";
                    log_me.L_MF = "删除合作类别信息成功";
                    // The log entry gets a UM_ID only when the session value's text is non-empty.
                    if (Session["UM_ID"].ToString() != "")
                        log_me.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    log.add(log_me);
                    if (Request.QueryString["SHT_ParentID"] != null)
                    {
                        long ctid = long.Parse(Request.QueryString["SHT_ParentID"]);
                        ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除合作类别信息成功.\",\"ShowTypeList.aspx?SHT_ParentID=" + ctid + "\");</script>");
                    }
                    else
                        ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除合作类别信息成功.\",\"ShowTypeList.aspx\");</script>");
                }
                else
                {
                    Log log = new Log();
                    ELog log_me = new ELog();
                    log_me.L_Title = "合作类别管理";
                    log_me.L_Content = "管理合作类别信息";
                    log_me.L_MF = "删除合作类别信息失败";
                    if (Session["UM_ID"].ToString() != "")
                        log_me.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    log.add(log_me);
                    if (Request.QueryString["SHT_ParentID"] != null)
                    {
                        long ctid = long.Parse(Request.QueryString["SHT_ParentID"]);
                        ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除合作类别信息失败,可重新操作\",\"ShowTypeList.aspx?SHT_ParentID=" + ctid + "\");</script>");
                    }
                    else
                    ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除合作类别信息失败,可重新操作.\",\"ShowTypeList.aspx\");</script>");
                }
            }
            else
            {
                if (Request.QueryString["SHT_ParentID"] != null)
                {
                    long ctid = long.Parse(Request.QueryString["SHT_ParentID"]);
                    ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"你选择的类别下还有子类别,请先删除子类别.\",\"ShowTypeList.aspx?SHT_ParentID=" + ctid + "\");</script>");
                }
                else
                ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"你选择的类别下还有子类别,请先删除子类别.\",\"ShowTypeList.aspx\");</script>");
            }
        }

        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }

    /// <summary>
    /// Handles the per-row del command. CommandArgument is used as the row index into DataKeys, and
    /// that single id then goes through the same child check, delete, log and alert steps as
    /// lnkDel_Click.
    /// </summary>
    protected void gvlist_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            if (e.CommandName == "del")
            {
                BLL.ShowType bll = new ShowType();
                string strId = gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString();
                int ishave = bll.IsHaveSonType(strId);
                if (ishave <= 0)
                {
                    int Result = bll.Delete(strId);
                    if (Result >= 0)
                    {
                        Log log = new Log();
                        ELog log_me = new ELog();
                        log_me.L_Title = "合作类别管理";
                        log_me.L_Content = "管理合作类别信息";
                        log_me.L_MF = "删除合作类别信息成功";
                        if (Session["UM_ID"].ToString() != "")
                            log_me.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        log.add(log_me);
                        if (Request.QueryString["SHT_ParentID"] != null)
                        {
                            long ctid = long.Parse(Request.QueryString["SHT_ParentID"]);
                            ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除合作类别信息成功.\",\"ShowTypeList.aspx?SHT_ParentID=" + ctid + "\");</script>");
                        }
                        else
                        ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除合作类别信息成功.\",\"ShowTypeList.aspx\");</script>");
                    }
                    else
                    {
                        Log log = new Log();
                        ELog log_me = new ELog();
                        log_me.L_Title = "合作类别管理";
                        log_me.L_Content = "管理合作类别信息";
                        log_me.L_MF = "删除合作类别信息失败";
                        if (Session["UM_ID"].ToString() != "")
                            log_me.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        log.add(log_me);
                        if (Request.QueryString["SHT_ParentID"] != null)
                        {
                            long ctid = long.Parse(Request.QueryString["SHT_ParentID"]);
                            ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除合作类别信息失败,可重新操作\",\"ShowTypeList.aspx?SHT_ParentID=" + ctid + "\");</script>");
                        }
                        else
                        ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除合作类别信息失败,可重新操作.\",\"ShowTypeList.aspx\");</script>");
                    }
                }
                else
                {
                    if (Request.QueryString["SHT_ParentID"] != null)
                    {
                        long ctid = long.Parse(Request.QueryString["SHT_ParentID"]);
                        ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"你选择的类别下还有子类别,请先删除子类别.\",\"ShowTypeList.aspx?SHT_ParentID=" + ctid + "\");</script>");
                    }
                    else
                    ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"你选择的类别下还有子类别,请先删除子类别.\",\"ShowTypeList.aspx\");</script>");
                }
            }
        }

        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }
    /// <summary>
    /// Adjusts each data row by column position, so any change to the column order in the markup
    /// must be matched here. Column 1 gets a number counting from 1 on each page, and column 3's
    /// link text goes through draleviaCommon.Utils.IsLength with 20. Column 7's delete button asks
    /// for confirmation, and an empty column 5 gets a default label.
    /// </summary>
    protected void gvlist_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);
            HyperLink lnkMAZE_TITLEcaption = (HyperLink)e.Row.Cells[3].Controls[0];
            lnkMAZE_TITLEcaption.Text = draleviaCommon.Utils.IsLength(20, lnkMAZE_TITLEcaption.Text.ToString());
            LinkButton lnkCTypeDel = (LinkButton)e.Row.Cells[7].Controls[0];
            lnkCTypeDel.Attributes.Add("onclick", "return confirm('确定删除吗?')");
            // GridView renders an empty bound value as &nbsp;, so this test catches a null or
            // empty value in column 5.
            if (e.Row.Cells[5].Text == "&nbsp;")
                e.Row.Cells[5].Text = "合作信息";
        }
    }
    
} 
