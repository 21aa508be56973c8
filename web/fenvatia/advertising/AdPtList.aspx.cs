/*
 * Admin page that lists ad categories, ad places and a paged list of ads, narrowed by the AT_PID
 * and AP_ID query-string values, and lets the user delete, enable or disable ads. Every request
 * first passes IsUse, which checks the login session, the licence (on some builds) and the
 * "b_AdInfo" right. BindData then picks filters from the query string and fills three grids
 * through draleviaCommon.Function queries: gvlist for categories, gvlist2 for places and gvlist3
 * for ads. The page1 pager supplies PageSize and CurPage to the ad queries and raises PageChanged
 * to rebind. Bulk actions collect the checked ad keys, call AdFactory, write an ELog entry and
 * register an alertmsg script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using BLL;
using draleviaCommon;
using draleviaFactory;

public partial class fenvatia_advertising_AdPtList : System.Web.UI.Page
{

    /// <summary>
    /// remark:initial data
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on postbacks too, so every button click and page change is checked again for
        // session, licence and permission before its handler runs.
        IsUse();
        if (!IsPostBack)
        {
            // Set only on first load; BindData passes PageSize to GetPages, so it must be set
            // before the first bind.
            this.page1.PageSize = 10;
            BindData();
        }
    }

    private void IsUse()
    {
        string url = "";
        if (Session["A_Name"] == null)
        {
            // Without a login name, the script sends the enclosing frame (window.parent) to the
            // logout page, and Response.End stops this page so no later step runs.
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
            return;
        }

        // The licence check applies only when the product name of draleviaFactory.dll contains
        // "BUSINESS"; the match is case-sensitive. Any other build goes straight to the permission
        // check.
        if (System.Diagnostics.FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
        {
            // 0 leads to error key 004, 1 or 2 to key 005 and -1 to key 006; any other value lets
            // the request go on. Redirect with true ends the response, so the permission check is
            // not reached after a licence error.
            int n = draleviaCommon.Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
            if (n == 0)
            {

                Response.Redirect("../err.aspx?key=004", true);
            }
            else if ((n == 1) || (n == 2))
            {
                Response.Redirect("../err.aspx?key=005", true);
            }
            else if (n == -1)
            {
                Response.Redirect("../err.aspx?key=006", true);
            }
        }

        // The user id in Session["UM_ID"] must hold the "b_AdInfo" right; otherwise the request
        // goes to error key 001.
        if (draleviaFactory.UserPopedom.isuser("b_AdInfo", Convert.ToInt64(Session["UM_ID"].ToString())) == false)
        {
            url = "../err.aspx?key=001";
            Response.Redirect(url, true);
            return;
        }
    }

    protected void BindData()
    {
        try
        {
            // The default filter selects root categories (AT_PID=0) for the category grid. The
            // branches below may overwrite it, and the final query at the end of the try block
            // uses whatever value is left.
            string strWhere = " where AT_PID=0";
            if (Request.QueryString["AT_PID"] != null)
            {
                // AT_PID is parsed as Int32 before it is concatenated into the SQL text, so a
                // non-numeric value throws here and control goes to the catch block with nothing
                // further bound.
                strWhere = " where AT_PID=" + Int32.Parse(Request.QueryString["AT_PID"].ToString()).ToString();
                this.caption.InnerHtml = AdPlaceTypeFactory.GetAdPlaceTypeName(Int32.Parse(Request.QueryString["AT_PID"].ToString())) + "--类别列表";
                this.Placecaption.InnerHtml = AdPlaceTypeFactory.GetAdPlaceTypeName(Int32.Parse(Request.QueryString["AT_PID"].ToString())) + "--广告位列表";
                // Fills the places grid for this category, or for the single place given by AP_ID.
                BindData2(Int32.Parse(Request.QueryString["AT_PID"].ToString()));
                if (Request.QueryString["AP_ID"] != null)
                {
                    // With both values, the category grid shows the children of AT_PID and the ad
                    // grid is limited to the place AP_ID.
                    strWhere = " where AT_PID=" + Int32.Parse(Request.QueryString["AT_PID"].ToString()).ToString();
                    this.caption3.InnerHtml = AdPlaceTypeFactory.GetAdPlaceTypeNames(Int32.Parse(Request.QueryString["AP_ID"].ToString())) + "--广告位列表";
                    BindData3(Int32.Parse(Request.QueryString["AP_ID"].ToString()));
                }
                else
                {
                    // Without AP_ID the filter switches to AT_ID. It is used for the place lookup
                    // below and, at the end, makes the category grid show only the selected
                    // category itself.
                    strWhere = " where AT_ID=" + Int32.Parse(Request.QueryString["AT_PID"].ToString()).ToString();

                    //根据广告栏目找广告栏位
                    DataTable tb = draleviaCommon.Function.GetDataTable(strWhere, " Order by AP_ID DESC", " uv_AdPlaceInfoType");
                    // Example: places 7 and 5 give " -1,7,5", so the IN list is never empty even
                    // when the category has no places. Because the string starts with a space, the
                    // first comma is never at index 0.
                    string ATID = " -1";
                    if (tb.Rows.Count > 0)
                    {
                        for (int i = 0; i < tb.Rows.Count; i++)
                        {
                            DataRow dr = tb.Rows[i];
                            ATID += "," + dr["AP_ID"];
                        }
                        if (ATID.IndexOf(",") == 0) ATID = ATID.Substring(1);
                    }


                    string strRecordWhere = " where AP_ID in (" + ATID + ")  ";
                    // The count and the page query use the same where clause, so the pager's page
                    // count matches the rows it can fetch.
                    this.page1.RecTotal = draleviaCommon.Function.GetRows("uv_b_AdInfo", "AD_ID", strRecordWhere);
                    DataTable tbRecord = draleviaCommon.Function.GetPages(this.page1.PageSize, this.page1.CurPage, strRecordWhere, " Order by AD_ID DESC", " uv_b_AdInfo", "*", "AD_ID");
                    if (tbRecord.Rows.Count > 0)
                    {
                        this.Label2.Text = "";
                        this.gvlist3.DataSource = tbRecord;
                        this.gvlist3.DataBind();
                    }
                    else
                    {
                        this.gvlist3.DataBind();
                        this.Label2.Text = "没有相关信息！";
                    }
                }
            }
            else
            {
                //广告栏位
                DataTable tb2 = draleviaCommon.Function.GetDataTable(" where 1=1", " Order by AP_ID DESC", " uv_AdPlaceInfoType");
                // Reached only when no category is selected: every place and every ad is listed.
                if (tb2.Rows.Count > 0)
                {
                    this.gvlist2.DataSource = tb2;
                    this.gvlist2.DataBind();
                }
                else
                {
                    this.gvlist2.DataBind();
                    this.Label1.Text = "没有相关信息！";
                }

                this.page1.RecTotal = draleviaCommon.Function.GetRows("uv_b_AdInfo", "AD_ID", " where 1=1 ");
                DataTable tb = draleviaCommon.Function.GetPages(this.page1.PageSize, this.page1.CurPage, " where 1=1", " Order by AD_ID DESC", " uv_b_AdInfo", "*", "AD_ID");
                if (tb.Rows.Count > 0)
                {
                    this.Label2.Text = "";
                    this.gvlist3.DataSource = tb;
                    this.gvlist3.DataBind();
                }
                else
                {
                    this.gvlist3.DataBind();
                    this.Label2.Text = "没有相关信息！";
                }
            }
            // Example outcomes: no AT_PID gives root categories; AT_PID=4 with AP_ID gives
            // children of 4; AT_PID=4 alone gives category 4 only.
            DataTable dt = draleviaCommon.Function.GetDataTable(strWhere, " Order by AT_ID DESC", "b_AdPlaceType");
            if (dt.Rows.Count > 0)
            {
                this.gvlist.DataSource = dt;
                this.gvlist.DataBind();
            }
            else
            {
                this.gvlist.DataBind();
                this.lblMessage.Text = "没有相关信息";
            }
        }
        catch (Exception exp)
        {
            // Errors are written to the log file and swallowed, so grids bound before the failure
            // keep their data and the user sees no message.
            ErrMessage.WriteErrFile(exp, "dralevia");
        }
    }

    #region   分页

    /// <summary>
    /// remark:initial data
    /// </summary>
    private void Page1_PageChanged(object sender, EventArgs e)
    {
        // Rebinds with the pager's new CurPage; the filters are read again from the query string.
        this.BindData();
    }
    #endregion
    override protected void OnInit(EventArgs e)
    {
        InitializeCulture();
        // Subscribed before base.OnInit, so the handler is attached before the pager can raise its
        // event.
        this.page1.PageChanged += new fenvatia_UserControl_page.EventHandler(this.Page1_PageChanged);
        base.OnInit(e);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.Load += new System.EventHandler(this.Page_Load);
        this.page1.PageChanged += new fenvatia_UserControl_page.EventHandler(this.Page1_PageChanged);
    }



    /// <summary>
    /// remark:initial data
    /// </summary>
    protected void gvlist_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header and footer rows are skipped; only data rows get a 1-based sequence number and a
        // parent name.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //序号
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);

            //父栏目
            if (e.Row.Cells[3].Text != "")
            {
                // Cell 3 holds the parent id: "0" shows the root label, and any other value is
                // looked up as a category name.
                if (e.Row.Cells[3].Text == "0")
                {
                    e.Row.Cells[3].Text = "根类别";
                }
                else
                {
                    int pid = Convert.ToInt32(e.Row.Cells[3].Text);
                    e.Row.Cells[3].Text = AdPlaceTypeFactory.GetAdPlaceTypeName(pid).ToString();
                }
            }
        }
    }

    protected void lnkA_Click(object sender, EventArgs e)
    {
        // AT_PID is parsed as int before it is placed in the script, so only a number can reach
        // the generated URL.
        ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>window.location.href = \"AdPlaceType.aspx?AT_ID=" + int.Parse(Request.QueryString["AT_PID"].ToString()) + "&Type=0\"</script>");
    }

    #region   栏位模块

    /// <summary>
    /// remark:bind data
    /// </summary>
    protected void BindData2(int ATID)
    {
        try
        {
            // By default the places of category ATID are listed; an AP_ID in the query string
            // narrows this to that one place.
            string strWhere = " where AT_ID=" + ATID.ToString();
            if (Request.QueryString["AP_ID"] != null)
            {
                strWhere = " where AP_ID=" + Int32.Parse(Request.QueryString["AP_ID"].ToString()).ToString();
                this.caption3.InnerHtml = draleviaFactory.AdPlaceTypeFactory.GetAdPlaceTypeName(Int32.Parse(Request.QueryString["AP_ID"].ToString())) + "广告位列表";
                // Also binds the ad grid for that place, since BindData2 is only called when
                // AT_PID is present.
                BindData3(Int32.Parse(Request.QueryString["AP_ID"].ToString()));
            }
            DataTable tb = draleviaCommon.Function.GetDataTable(strWhere, " Order by AP_ID DESC", " uv_AdPlaceInfoType");
            if (tb.Rows.Count > 0)
            {
                this.gvlist2.DataSource = tb;
                this.gvlist2.DataBind();
            }
            else
            {
                this.gvlist2.DataBind();
                this.Label1.Text = "没有相关信息！";
            }
        }
        catch (Exception exp)
        {
            ErrMessage.WriteErrFile(exp, "dralevia");
        }
    }

    /// <summary>
    /// remark:initial data
    /// </summary>
    protected void gvlist2_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //序号
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);

        }
    }
    #endregion

    #region   广告模块

    /// <summary>
    /// remark:bind data
    /// </summary>
    protected void BindData3(int APID)
    {
        try
        {
            // The count and the page fetch share this filter, so the pager's total matches the ads
            // of this place.
            string strWhere = " where AP_ID=" + APID.ToString();
            this.page1.RecTotal = draleviaCommon.Function.GetRows("uv_b_AdInfo", "AD_ID", strWhere);
            DataTable tb = draleviaCommon.Function.GetPages(this.page1.PageSize, this.page1.CurPage, strWhere, " Order by AD_ID DESC", " uv_b_AdInfo", "*", "AD_ID");
            if (tb.Rows.Count > 0)
            {
                this.Label2.Text = "";
                this.gvlist3.DataSource = tb;
                this.gvlist3.DataBind();
            }
            else
            {
                this.gvlist3.DataBind();
                this.Label2.Text = "没有相关信息！";
            }
        }
        catch (Exception exp)
        {
            ErrMessage.WriteErrFile(exp, "dralevia");
        }
    }
    /// <summary>
    /// remark:initial data
    /// </summary>
    protected void gvlist3_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // RowIndex restarts at 0 on each page because the grid holds only the current page, so
        // numbering restarts at 1 on each page.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //序号
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);

            //广告名称
            if (e.Row.Cells[7].Text.Length > 20)
                e.Row.Cells[7].Text = Utils.IsLength(20, e.Row.Cells[7].Text);
            // GridView renders an empty cell as "&nbsp;", so ads without text get an explanatory
            // note. The 20-character cut above cannot affect this 6-character value.
            if (e.Row.Cells[7].Text.ToString() == "&nbsp;")
                e.Row.Cells[7].Text = "非文字广告，无文字内容！";

            //广告说明
            if (e.Row.Cells[8].Text.Length > 25)
                e.Row.Cells[8].Text = Utils.IsLength(25, e.Row.Cells[8].Text);


            //是否启用
            LinkButton lb = (LinkButton)e.Row.Cells[8].Controls[0];
            // The bound "True"/"False" becomes a Chinese label; gvlist3_RowCommand compares these
            // same labels, so both places must change together.
            if (lb.Text == "True")
                lb.Text = "启用";
            else if (lb.Text == "False")
                lb.Text = "不启用";


        }
    }

    public string GetPic(string type)
    {
        // "1" gives the text icon and "2" the picture icon; any other value, including empty,
        // gives the flash icon.
        if (type == "1")
        {
            return "<div align=center><img src='../images/text.gif' alt='文字广告' /></div>";
        }
        else if (type == "2")
        {
            return "<div align=center><img src='../images/picture.gif' alt='图片广告' /></div>";
        }
        else
            return "<div align=center><img src='../images/flash.gif' alt='flash广告' /></div>";
    }

    protected void lnkDel_Click(object sender, EventArgs e)
    {
        try
        {
            string ID = "";
            // Example: checked ads 12 and 9 build ",12,9", and the leading comma is removed to
            // give "12,9". With nothing checked, an empty string is passed on.
            foreach (GridViewRow gvr in this.gvlist3.Rows)
            {
                if (((CheckBox)gvr.FindControl("chkExport")).Checked)
                    ID = ID + "," + gvlist3.DataKeys[gvr.DataItemIndex].Value.ToString();
            }
            if (ID.IndexOf(",") == 0) ID = ID.Substring(1);

            int flags = draleviaFactory.AdFactory.Delete(ID);


            // A result of zero or more counts as success. Both outcomes are logged and then
            // alertmsg is given AdPtList.aspx without the current query string.
            if (flags >= 0)
            {
                Log log = new Log();
                ELog elog = new ELog();
                elog.L_Title = "广告条管理";
                elog.L_Content = "删除广告条信息成功";
                elog.L_MF = "广告条管理";
                // UM_ID is set on the log entry only when the session value is non-empty.
                if (Session["UM_ID"].ToString() != "")
                {
                    elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                log.add(elog);
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除成功.\",\"AdPtList.aspx\")</script>");
            }
            else
            {
                Log log = new Log();
                ELog elog = new ELog();
                elog.L_Title = "广告条管理";
                elog.L_Content = "删除广告条信息失败";
                elog.L_MF = "广告条管理";
                if (Session["UM_ID"].ToString() != "")
                {
                    elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                log.add(elog);
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除失败.\",\"AdPtList.aspx\")</script>");
            }
        }
        catch (Exception exp)
        {
            ErrMessage.WriteErrFile(exp, "dralevia");
        }
    }




    protected void lnkAdd_Click(object sender, EventArgs e)
    {
        // Plain redirect to the add page; no filter is carried over.
        Response.Redirect("AdAdd.aspx");
    }

    protected void lnkisuse_Click(object sender, EventArgs e)
    {
        try
        {
            string ID = "";
            foreach (GridViewRow gvr in this.gvlist3.Rows)
            {
                if (((CheckBox)gvr.FindControl("chkExport")).Checked)
                    ID = ID + "," + gvlist3.DataKeys[gvr.DataItemIndex].Value.ToString();
            }
            if (ID.IndexOf(",") == 0) ID = ID.Substring(1);

            // Same key collection as the delete action; true marks every listed ad as enabled.
            int flags = draleviaFactory.AdFactory.UpdateForIsUse(ID, true);


            if (flags >= 0)
            {
                Log log = new Log();
                ELog elog = new ELog();
                elog.L_Title = "广告条管理";
                elog.L_Content = "启用多条广告条信息成功";
                elog.L_MF = "广告条管理";
                if (Session["UM_ID"].ToString() != "")
                {
                    elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                log.add(elog);
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"启用成功.\",\"AdPtList.aspx\")</script>");
            }
            else
            {
                Log log = new Log();
                ELog elog = new ELog();
                elog.L_Title = "广告条管理";
                elog.L_Content = "启用多条广告条信息失败";
                elog.L_MF = "广告条管理";
                if (Session["UM_ID"].ToString() != "")
                {
                    elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                log.add(elog);
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"启用失败.\",\"AdPtList.aspx\")</script>");
            }
        }
        catch (Exception exp)
        {
            ErrMessage.WriteErrFile(exp, "dralevia");
        }
    }

    protected void lnknotisuse_Click(object sender, EventArgs e)
    {
        try
        {
            string ID = "";
            foreach (GridViewRow gvr in this.gvlist3.Rows)
            {
                if (((CheckBox)gvr.FindControl("chkExport")).Checked)
                    ID = ID + "," + gvlist3.DataKeys[gvr.DataItemIndex].Value.ToString();
            }
            if (ID.IndexOf(",") == 0) ID = ID.Substring(1);

            // Same key collection as the delete action; false marks every listed ad as disabled.
            int flags = draleviaFactory.AdFactory.UpdateForIsUse(ID, false);


            if (flags >= 0)
            {
                Log log = new Log();
                ELog elog = new ELog();
                elog.L_Title = "广告条管理";
                elog.L_Content = "不启用多条广告条信息成功";
                elog.L_MF = "广告条管理";
                if (Session["UM_ID"].ToString() != "")
                {
                    elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                log.add(elog);
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"不启用成功.\",\"AdPtList.aspx\")</script>");
            }
            else
            {
                Log log = new Log();
                ELog elog = new ELog();
                elog.L_Title = "广告条管理";
                elog.L_Content = "不启用多条广告条信息失败";
                elog.L_MF = "广告条管理";
                if (Session["UM_ID"].ToString() != "")
                {
                    elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                log.add(elog);
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"不启用失败.\",\"AdPtList.aspx\")</script>");
            }
        }
        catch (Exception exp)
        {
            ErrMessage.WriteErrFile(exp, "dralevia");
        }
    }

    #endregion

    //更改状态
    protected void gvlist3_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // CommandArgument is read as a row index before the command name is checked, so every
        // command raised by gvlist3 must carry a row index. Example: row 3 gives DataKeys[3] as
        // the ad id and that row's cell 8 link.
        int columIndex = Convert.ToInt32(e.CommandArgument);
        int m_id = Convert.ToInt32(gvlist3.DataKeys[columIndex].Value);
        LinkButton lb = (LinkButton)gvlist3.Rows[columIndex].Cells[8].Controls[0];

        if (e.CommandName == "ChangeIsuse")
        {
            try
            {
                Log log = new Log();
                ELog elog = new ELog();
                elog.L_Title = "广告模块管理";
                elog.L_MF = "广告条管理";
                if (Session["UM_ID"].ToString() != "")
                {
                    elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                // The link label decides the direction: "启用" sets the ad to disabled, "不启用" sets
                // it to enabled; any other label changes and logs nothing.
                if ((lb.Text == "启用"))
                {
                    draleviaFactory.AdFactory.UpdateForIsUse(m_id.ToString(), false);
                    elog.L_Content = "更改广告条状态至不启用";
                    log.add(elog);
                }
                else if ((lb.Text == "不启用"))
                {
                    draleviaFactory.AdFactory.UpdateForIsUse(m_id.ToString(), true);
                    elog.L_Content = "更改广告条状态至启用";
                    log.add(elog);
                }
            }
            catch (Exception exp)
            {
                ErrMessage.WriteErrFile(exp, "dralevia");
            }
        }

        // Rebinds after every command so the grid shows the new state and refreshed labels.
        BindData();
    }
}
