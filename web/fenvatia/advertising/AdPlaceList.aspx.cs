/*
 * Lists advertising places from the uv_AdPlaceInfoType view in pages of ten, newest first, and
 * lets a signed-in user with the b_AdPlaceInfo permission delete checked rows or switch a row's
 * enabled flag. Every request first passes IsUse. BindData then reads the row count and one page
 * through Function, and a pager control calls BindData again when the page changes. Row binding
 * relabels the enabled column as 启用 or 不启用, and the toggle command reads that label back to choose
 * the new value. Deletes and toggles are recorded through Log, and exceptions are written with
 * ErrMessage.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draleviaFactory;
using draleviaCommon;
using BLL;
using System.Diagnostics;

public partial class advertising_AdPlaceList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        #region 判断用户合法
        // The access check runs on postbacks as well, so each delete, toggle or page change is
        // checked again.
        IsUse();
        if (!IsPostBack)
        {
            lnkDel.Attributes.Add("onclick", "javascript:return del();");

            // The size must be set before BindData, because both the row count and the page query
            // read it.
            Page1.PageSize = 10;

            BindData();
        }
        #endregion
    }


    /// <summary>
    /// 判断用户是否合法
    /// </summary>
    private void IsUse()
    {
        // Both session keys must be present. Otherwise the parent window is sent to the logout
        // page and the response ends.
        if (Session["A_Name"] == null || Session["UM_ID"] == null)
        {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
            return;
        }

        if (FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
        {
            int licenseType = Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
            if (licenseType == 0)
            {
                Response.Redirect("../err.aspx?key=004", true);
            }
            else if (licenseType == 1 || licenseType == 2)
            {
                Response.Redirect("../err.aspx?key=005", true);
            }
            else if (licenseType == -1)
            {
                Response.Redirect("../err.aspx?key=006", true);
            }
        }

        // The permission is looked up under the b_AdPlaceInfo key for the session's UM_ID, and a
        // user without it goes to error key 001.
        if (!UserPopedom.isuser("b_AdPlaceInfo", Convert.ToInt64(Session["UM_ID"].ToString())))
        {
            String strURL = "../err.aspx?key=001";
            Response.Redirect(strURL, true);
        }
    }
    protected void BindData()
    {
        try
        {
            string where = " where 1=1";
            // The total is given to the pager before the page is fetched, so that the pager can
            // work out the page count.
            Page1.RecTotal = Function.GetRows("uv_AdPlaceInfoType", "AP_ID", where);
            #region 分页
            // AP_ID DESC puts the highest ids first. Page size and current page come from the
            // pager.
            DataTable dt = Function.GetPages(Page1.PageSize, Page1.CurPage, where, " Order by AP_ID DESC", " uv_AdPlaceInfoType", " AP_ID,AP_Name,AP_Alt,AT_ID,AP_IsUse,AT_Name", "AP_ID");

            #endregion

            if (dt.Rows.Count > 0)
            {
                gvlist.DataSource = dt;
                gvlist.DataBind();
            }
            else
            {
                // With no rows, the grid is bound without a data source and the message reads "no
                // related information".
                gvlist.DataBind();
                lblMessage.Text = "没有相关信息！";
            }
        }
        catch (Exception e)
        {
            // Errors are only logged, so the page still renders, possibly with an empty grid.
            ErrMessage.WriteErrFile(e, "dralevia");
        }

    }

    protected void lnkDel_Click(object sender, EventArgs e)
    {
        try
        {
            String strID = "";
            foreach (GridViewRow myDataGridItem in gvlist.Rows)
            {
                // Collects the DataKey of each row whose chkExport box is checked. For example,
                // checked ids 7 and 3 give ",7,3".
                if (((CheckBox)(myDataGridItem.FindControl("chkExport"))).Checked)
                    strID = strID + "," + gvlist.DataKeys[myDataGridItem.DataItemIndex].Value.ToString();
            }
            // Drops the leading comma, turning ",7,3" into "7,3". With nothing checked, Delete
            // receives an empty string.
            if (strID.IndexOf(",") == 0)
                strID = strID.Substring(1);
            int i = AdPlaceFactory.Delete(strID);
            Log l = new Log();
            ELog el = new ELog();
            el.L_Title = "广告模块管理";
            el.L_MF = "广告位管理";
            if (Session["UM_ID"].ToString() != "")
            {
                el.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }
            // Any result of zero or more counts as success and gets the success log entry and
            // alert.
            if (i >= 0)
            {
                el.L_Content = "删除广告位成功";
                l.add(el);
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除广告位成功.\",\"AdPlaceList.aspx\")</script>");
            }
            else
            {
                el.L_Content = "删除广告位失败";
                l.add(el);
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除广告位失败,可以选择重新操作.\",\"AdPlaceList.aspx\")</script>");
            }
        }
        catch (Exception e2)
        {
            ErrMessage.WriteErrFile(e2, "dralevia");
        }
    }
    protected void gvlist_RowDataBound(object sender, GridViewRowEventArgs e)
    {        
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Cell 1 shows the row's 1-based position on the current page, so the third row reads
            // 3 on every page.
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);
            if (e.Row.Cells[5].Text.Length > 20)
                e.Row.Cells[5].Text = Utils.IsLength(20, e.Row.Cells[5].Text);
            // Cell 6 holds a LinkButton whose text is the bound boolean. The toggle in
            // gvlist_RowCommand depends on these two labels.
            LinkButton lb = (LinkButton)e.Row.Cells[6].Controls[0];
            if (lb.Text == "True")
                lb.Text = "启用";
            else if (lb.Text == "False")
                lb.Text = "不启用";
        }
    }
    protected void lnkAdd_Click(object sender, EventArgs e)
    {
        Response.Redirect("advertisingadd.aspx");
    }
    private void Page1_PageChanged(object sender, EventArgs e)
    {
        BindData();
    }
    protected override void OnInit(EventArgs e)
    {
        InitializeCulture();
        // Subscribes the pager's PageChanged event so that changing the page rebinds the grid.
        this.Page1.PageChanged += new fenvatia_UserControl_page.EventHandler(Page1_PageChanged);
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
    protected void gvlist_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // CommandArgument is the row index within the current page, used for both DataKeys and
        // Rows.
        int index = Convert.ToInt32(e.CommandArgument);
        int id = Convert.ToInt32(gvlist.DataKeys[index].Value);
        LinkButton lb = (LinkButton)gvlist.Rows[index].Cells[6].Controls[0];
        if (e.CommandName == "ChangeIsUse")
        {
            try
            {
                Log l = new Log();
                ELog el = new ELog();
                el.L_Title = "广告模块管理";
                el.L_MF = "广告条管理";
                if (Session["UM_ID"].ToString() != "")
                {
                    el.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                // The label drives the toggle: 启用 saves false and 不启用 saves true. Any other text
                // changes nothing.
                if (lb.Text == "启用")
                {
                    AdPlaceFactory.UpdateForIsUse(id, false);
                    el.L_Content = "更改广告条状态至不启用";
                    l.add(el);
                }
                else if (lb.Text == "不启用")
                {
                    AdPlaceFactory.UpdateForIsUse(id, true);
                    el.L_Content = "更改广告条状态至启用";
                    l.add(el);
                }
            }
            catch (Exception e2)
            {
                ErrMessage.WriteErrFile(e2, "dralevia");
            }
        }
        // The message is cleared and the grid rebound after every command, whatever its name, so
        // that the new state shows.
        lblMessage.Text = "";
        BindData();
    }
}
