/*
 * Lists remittance confirmation records from the uv_Remit view, ten per page with the newest
 * R_Time first, and lets an operator delete one record or several. Every request first goes
 * through IsUse, which ends or redirects the response when there is no login, the licence check
 * fails or the operator lacks the u_Remit right. remitdatalist builds a WHERE clause from the two
 * search boxes, gives the row total to the Page1 pager and binds the current page to gvList.
 * Searching, changing page and each successful delete all call it again. Each delete writes an
 * ELog entry and registers a client alert that points back to RemitList.aspx.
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

using draleviaFactory;
using BLL;
public partial class fenvatia_FinanceManage_RemitList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on postbacks too, so a session that expires between clicks is caught before any
        // grid command or delete runs.
        IsUse();
        if (!this.Page.IsPostBack)
        {
            // The button's click handler returns the result of the client function del(), so a
            // false result from the browser cancels the bulk-delete postback.
            Button3.Attributes.Add("onclick", "javascript:return del();");
            // The page size is set before the first query because remitdatalist passes
            // Page1.PageSize to both the pager and GetPages.
            this.Page1.PageSize = 10;
            remitdatalist();
        }
    }
    #region 检查操作员是否存在
    /// <summary>
    /// Either ends the request or lets it go on; when it returns normally, the session has a login,
    /// the licence is accepted or not checked, and the operator has the u_Remit right.
    /// </summary>
    private void IsUse()
    {
        if (Session["A_Name"] == null)
        {
            // The script changes the parent window, so a page shown inside a frame sends the whole
            // frameset to the logout page, and Response.End stops all further processing.
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
        }
        else
        {
            // The licence check runs only when the ProductName in the version info of the
            // draleviaFactory assembly contains "BUSINESS"; for any other build it is skipped.
            if ((FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).
                ProductName.IndexOf("BUSINESS") != -1))
            {
                // The values 0, 1, 2 and -1 each go to their own error key, and any other value
                // falls through to the permission check.
                int serial = draleviaCommon.Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
                if (serial == 0)
                {
                    Response.Redirect("../err.aspx?key=004", true);
                }
                else if (serial == 1 || serial == 2)
                {
                    Response.Redirect("../err.aspx?key=005", true);
                }
                else if (serial == -1)
                {
                    Response.Redirect("../err.aspx?key=006", true);
                }
            }

            //判断是否有权查看此页面权限
            if (!UserPopedom.isuser("u_Remit", Convert.ToInt64(Session["UM_ID"].ToString())))
            {
                // Session["UM_ID"] is read with ToString(), so the session must hold it whenever
                // A_Name is set.
                string str = "../err.aspx?key=001&url=index.aspx";
                Response.Redirect(str, true);
            }
        }
    }
    #endregion

    #region 查询方法
    private void remitdatalist()
    {
        // "where 1=1" lets each filter be added as " and ..." without checking whether it is the
        // first condition.
        string strsql = " where 1=1";

        lblMessage.Text = "";

        // Only one filter applies: when the title box has text, the name box is ignored. Single
        // quotes are doubled, so O'Neil becomes O''Neil inside the LIKE pattern.
        if (txtTitle.Text != "")
        {
            strsql = strsql + " and R_Name like '%" + txtTitle.Text.Replace("'", "''") + "%'";
        }
        else if (txtname.Text != "")
        {
            strsql = strsql + " and R_RName like '%" + txtname.Text.Replace("'", "''") + "%'";
        }


        // The total is counted with the same clause as the page query, so the pager's page count
        // matches the rows that GetPages can return.
        Page1.RecTotal = draleviaCommon.Function.GetRows("uv_Remit", "R_ID", strsql);
        // Only the rows for Page1.CurPage are fetched, sorted by R_Time descending and keyed by
        // R_ID.
        DataTable dt = draleviaCommon.Function.GetPages(Page1.PageSize, Page1.CurPage, strsql
            , " order by R_Time desc", "uv_Remit", "*", "R_ID");
        if (dt.Rows.Count > 0)
        {
            gvList.DataSource = dt;
            gvList.DataBind();
        }
        else
        {
            lblMessage.Text = "没有相关记录";
            gvList.DataBind();
        }

    }
    #endregion

    #region  删除数据
    protected void gvList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            Log Log = new Log();
            ELog ELog = new ELog();
            if (e.CommandName == "del")
            {
                UserRemit itemrem = new UserRemit();
                int i = 0;

                // CommandArgument holds the index of the clicked row, which is used to look up
                // that row's R_ID in DataKeys.
                i = itemrem.delete(Convert.ToInt32(gvList.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString()));

                // Any return value of zero or more counts as success, so a delete that removes no
                // rows is still logged and reported as deleted.
                if (i >= 0)
                {
                    ELog.L_Title = "汇款确认信息管理";
                    ELog.L_Content = "删除汇款确认信息成功";
                    ELog.L_MF = "财务管理";
                    // UM_ID is left unset on the log entry when the session value is an empty
                    // string.
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(ELog);

                    string str = "RemitList.aspx";
                    // The alert script gets the message and the URL of this page. The list is then
                    // requeried so the deleted row no longer shows.
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除成功！\",\"" + str + "\")</script>");
                    remitdatalist();
                }
                else
                {
                    ELog.L_Title = "汇款确认信息管理";
                    ELog.L_Content = "删除汇款确认信息失败";
                    ELog.L_MF = "财务管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(ELog);

                    string str = "RemitList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除失败！\",\"" + str + "\")</script>");
                }
            }
        }
        catch (Exception ex)
        {
            #region 记录错误日志
            // Any exception is only written to the error file; no alert is registered, so the user
            // sees no message.
            ErrMessage.WriteErrFile(ex, "xyecom");
            #endregion
        }
    }
    #endregion

    protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The fourth cell is overwritten with a 1-based number within the current page, so the
            // first row of page 2 also shows 1.
            e.Row.Cells[3].Text = Convert.ToString(e.Row.RowIndex + 1);
            // Cell 10 holds a boolean rendered as text; only "true", in any case, shows as
            // recharged, and every other value, including empty, shows as not recharged.
            if (e.Row.Cells[10].Text.ToLower() == "true")
            {
                e.Row.Cells[10].Text = "已充值";
            }
            else
            {
                e.Row.Cells[10].Text = "未充值";
            }

            // Cell 11 has three states: "true" means approved, "false" means not approved, and any
            // other text means not yet reviewed.
            if (e.Row.Cells[11].Text.ToLower() == "true")
            {
                e.Row.Cells[11].Text = "审核通过";
            }
            else if (e.Row.Cells[11].Text.ToLower() == "false")
            {
                e.Row.Cells[11].Text = "审核未通过";
            }
            else
            {
                e.Row.Cells[11].Text = "未审核";
            }
        }
    }


    protected void btnFind_Click(object sender, EventArgs e)
    {
        remitdatalist();
    }

    /// <summary>
    /// The pager has already changed CurPage by the time this runs, so requerying shows the new
    /// page with the same search filters.
    /// </summary>
    private void Page1_PageChanged(object sender, EventArgs e)
    {
        this.remitdatalist();
    }

    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        this.Page1.PageChanged += new fenvatia_UserControl_page.EventHandler(this.Page1_PageChanged);
        base.OnInit(e);
    }
    private void InitializeComponent()
    {
        this.Load += new System.EventHandler(this.Page_Load);
        this.Page1.PageChanged += new fenvatia_UserControl_page.EventHandler(this.Page1_PageChanged);

    }



    protected void Button3_Click(object sender, System.EventArgs e)
    {
        try
        {
            string sTempId = "";
            Log Log = new Log();
            ELog ELog = new ELog();
            foreach (GridViewRow gvr in gvList.Rows)
            {
                if (((CheckBox)gvr.FindControl("chkExport")).Checked)
                {
                    // Builds a list of the keys of the checked rows, each with a leading comma;
                    // rows with keys 5 and 9 give ",5,9".
                    sTempId = sTempId + "," + gvList.DataKeys[gvr.DataItemIndex].Value.ToString();
                }
            }
            // A leading comma exists only if at least one box was checked; with none checked,
            // nothing is deleted and no message is shown. Removing the first character turns
            // ",5,9" into "5,9" for Deletes.
            if (sTempId.IndexOf(",") == 0)
            {
                sTempId = sTempId.Substring(1);
                int iCount = 0;
                iCount = UserRemit.Deletes(sTempId);
                if (iCount >= 0)
                {
                    ELog.L_Title = "汇款确认信息管理";
                    ELog.L_Content = "删除多条汇款确认信息成功";
                    ELog.L_MF = "财务管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(ELog);

                    string str = "RemitList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除成功！\",\"" + str + "\")</script>");
                    remitdatalist();
                }
                else
                {
                    ELog.L_Title = "汇款确认信息管理";
                    ELog.L_Content = "删除多条汇款确认信息失败";
                    ELog.L_MF = "财务管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(ELog);

                    string str = "RemitList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除失败！\",\"" + str + "\")</script>");
                }
            }
        }
        catch (Exception ex)
        {
            #region 记录错误日志
            // Exceptions from the bulk delete are handled as they are for a single delete: they
            // are written to the error file with no alert.
            ErrMessage.WriteErrFile(ex, "xyecom");
            #endregion
        }
    }

}
