/*
 * Code-behind for a page that lists, adds, edits and deletes payment method records in table
 * b_PayMathod. Each request first passes IsUse, which ends or redirects the response when there is
 * no session user, a licence status is rejected, or the user lacks the b_PayMathod right. The grid
 * is filled one page at a time by PayMathodDataList, and the pager re-runs it on a page change.
 * Editing takes two postbacks: the "up" row command loads a record into txtUpdate, remark1 and
 * Hidden2, and a later Button2 click saves it using the ID kept in Hidden2. Each add, update or
 * delete that returns a result writes an ELog entry and registers an alertmsg script with the
 * outcome.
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
using draleviaCommon;
using BLL;
public partial class fenvatia_basic_PayMathod :System.Web.UI.Page
{
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // IsUse runs on every request, postbacks included, before anything is bound; Response.End
        // and Redirect with true stop the page there, so no event handler runs for a user who
        // fails the checks.
        this.IsUse();
        if (!this.Page.IsPostBack)
        {
            // Setup runs only on the first request; on postbacks the grid is rebound only through
            // the handlers below.
            Page1.PageSize = 10;
            // Each onclick returns the client function's result, so a false return cancels the
            // postback and the matching server Click handler does not run.
            Button1.Attributes.Add("onclick", "javascript:return paymathodadd();");
            Button2.Attributes.Add("onclick", "javascript:return paymathodedit();");
            Button3.Attributes.Add("onclick", "javascript:return del();");
            PayMathodDataList();
        }
    }
    #region 判断是否登陆并赋予权限
    /// <summary>
    /// 判断是否登陆
    /// </summary>
    private void IsUse()
    {
        int status;
        string url;
        // A missing A_Name means no login; the script sends the top-level window, not just this
        // frame, to the logout page, and Response.End stops the page.
        if (Session["A_Name"] == null)
        {
            Response.Clear();
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
        }
        else
        {
            // The licence is checked only when the product name of draleviaFactory.dll contains
            // "BUSINESS". The match is case-sensitive.
            if (System.Diagnostics.FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
            {
                // The licence status is checked against three groups, 0, then 1 or 2, then -1,
                // each redirecting to its own error key; any other value passes on to the
                // permission check.
                status = Function.IsLicenceExist(Page.Server.MapPath("/licence"));
                if (status == 0)
                {
                    Response.Redirect("../err.aspx?key=004", true);
                }
                if (status == 1 || status == 2)
                {
                    Response.Redirect("../err.aspx?key=005", true);
                }
                if (status == -1)
                {
                    Response.Redirect("../err.aspx?key=006", true);
                }
            }
            // UM_ID is parsed as Int64 here, while the handlers below parse the same session value
            // with ToInt32.
            if (!UserPopedom.isuser("b_PayMathod", System.Convert.ToInt64(Session["UM_ID"].ToString())))
            {
                url = "../err.aspx?key=001&url=index.aspx";
                Response.Redirect(url, true);
            }
        }
    }
    #endregion

    #region 初始化数据

    private void PayMathodDataList()
    {
        string fileds = "";
        string strWhere = "";
        lblMessage.Text = "";
        // Both calls get only empty filter strings, so RecTotal counts and the page reads the
        // whole of b_PayMathod, keyed on PM_ID and selecting all columns.
        Page1.RecTotal = Function.GetRows("b_PayMathod", "PM_ID", fileds);
        DataTable dt = Function.GetPages(Page1.PageSize, Page1.CurPage, fileds, strWhere, "b_PayMathod", "*", "PM_ID");
        if (dt.Rows.Count > 0)
        {
            gvlist.DataSource = dt;
            gvlist.DataBind();

        }
        else
        {
            // With no rows the message is shown and the grid is rebound without assigning dt, so
            // it keeps whatever data source it already had.
            lblMessage.Text = "没有相关记录";
            gvlist.DataBind();    //重新绑定数据
        }
    }
    #endregion

    //删除操作
    protected void gvlist_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // CommandArgument carries the row index, which selects the DataKeys entry holding that
        // record's PM_ID.
        if (e.CommandName == "del")
        {//删除操作,提供对该行记录自定义ID的访问
            Log log = new Log();
            ELog eLog = new ELog();
            try
            {
                //删除方法,参数解释:要删除的行的自定义值,在行中无自定义值时则为该行的Cells[i].Text
                int i = 0;
                i = PayMathod.delete(Convert.ToInt32(gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)].Value));
                // Any non-negative result counts as success; only a negative one is reported as
                // failure.
                if (i >= 0)
                {
                    eLog.L_Title = "支付方式管理";
                    eLog.L_Content = "删除支付方式成功";
                    eLog.L_MF = "财务管理";
                    // The log entry gets a user ID only when the session value is non-empty.
                    if (Session["UM_ID"] .ToString()!= "")
                    {
                        eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    log.add(eLog);
                    string url;
                    url = "PayMathod.aspx";
                    // All handlers register their alert under the same type and key "01", so at
                    // most one such script is emitted per request.
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除成功！\",\"" + url + "\")</script>");
                }
                else
                {
                    eLog.L_Title = "支付方式管理";
                    eLog.L_Content = "删除支付方式失败";
                    eLog.L_MF = "财务管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    log.add(eLog);
                    string url;
                    url = "PayMathod.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除失败！\",\"" + url + "\")</script>");
                }
            }
            catch (Exception ex)
            {
                // Errors are written to the error file only; the user gets no alert.
                ErrMessage.WriteErrFile(ex, "xyecom");
            }
        }
        else if (e.CommandName == "up")
        {
            //根据主键获取对应的值信息
            try
            {
                // key is set to 2 when a row is loaded for editing, to 1 after a successful add
                // and to 3 after a successful update.
                key.Value = "2";
                EPayMonth pm = new EPayMonth();
                PayMathod me = new PayMathod();
                // Hidden2 keeps the PM_ID across postbacks so Button2_Click knows which record to
                // update.
                Hidden2.Value = gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString();
                pm = me.datareader(Convert.ToInt32(gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)].Value));
                txtUpdate.Text = pm.PM_Name;
                remark1.Text = pm.PM_Remark;
            }
            catch (Exception ex)
            {
                ErrMessage.WriteErrFile(ex, "xyecom");
            }
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            PayMathod pm = new PayMathod();
            EPayMonth ep = new EPayMonth();
            ep.PM_Name = Utils.StrFormat(txtName.Text);
            ep.PM_Remark = Utils.StrFormat(remark.Text);
            Log log = new Log();
            ELog eLog = new ELog();
            int i=0;
            i = pm.Add(ep);
            // Add returning -1 is reported separately as a duplicate record; other negative values
            // are plain failures, and zero or more is success.
            if ( i>= 0)
            {
                eLog.L_Title = "支付方式管理";
                eLog.L_Content = "添加支付方式成功";
                eLog.L_MF = "财务管理";
                if (Session["UM_ID"].ToString() != "")
                {
                    eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                log.add(eLog);
                string url;
                url = "PayMathod.aspx";
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加成功！\",\"" + url + "\")</script>");
                key.Value = "1";
            }
            else if(i==-1)
            {
                eLog.L_Title = "支付方式管理";
                eLog.L_Content = "该记录已存在！请重新输入信息";
                eLog.L_MF = "财务管理";
                if (Session["UM_ID"].ToString() != "")
                {
                    eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                log.add(eLog);
                string url;
                url = "PayMathod.aspx";
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"该记录已存在！请重新输入信息！\",\"" + url + "\")</script>");
            }
            else
            {
                eLog.L_Title = "支付方式管理";
                eLog.L_Content = "添加支付方式失败";
                eLog.L_MF = "财务管理";
                if (Session["UM_ID"].ToString() != "")
                {
                    eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                log.add(eLog);
                string url;
                url = "PayMathod.aspx";
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加失败！\",\"" + url + "\")</script>");
            }
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "xyecom");
        }

    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        try
        {
            EPayMonth ep = new EPayMonth();
            PayMathod pm = new PayMathod();
            // Both inputs pass through Utils.StrFormat, as in Button1_Click, before being stored.
            ep.PM_Name = Utils.StrFormat(txtUpdate.Text);
            ep.PM_Remark = Utils.StrFormat(remark1.Text);
            // If Hidden2 holds no number, such as when no row was loaded with "up" first,
            // Convert.ToInt32 throws and the catch only logs it.
            ep.PM_ID = Convert.ToInt32(Hidden2.Value);
            Log log = new Log();
            ELog eLog = new ELog();
            int i = 0;
            i = pm.Update(ep);
            if (i >= 0)
            {
                eLog.L_Title = "支付方式管理";
                eLog.L_Content = "修改支付方式成功";
                eLog.L_MF = "财务管理";
                if (Session["UM_ID"].ToString() != "")
                {
                    eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                log.add(eLog);
                string url;
                url = "PayMathod.aspx";
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"修改成功！\",\"" + url + "\")</script>");
                key.Value = "3";
            }
            else
            {
                eLog.L_Title = "支付方式管理";
                eLog.L_Content = "修改支付方式失败";
                eLog.L_MF = "财务管理";
                if (Session["UM_ID"].ToString() != "")
                {
                    eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                log.add(eLog);
                string url;
                url = "PayMathod.aspx";
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"修改失败！\",\"" + url + "\")</script>");
            }
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "xyecom");
        }
        
    }

    /// <summary>
    /// 序号
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvlist_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Row numbers are RowIndex + 1 within the current page, so they restart at 1 on each page:
        // the third row of page 2 shows 3, not 13.
        if (e.Row.RowType == DataControlRowType.DataRow)

        {
            // 行号
            e.Row.Cells[2].Text = Convert.ToString(e.Row.RowIndex + 1);
        }
    }

    #region 页面改变
    private void Page1_PageChanged(object sender, EventArgs e)
    {
        // Re-reads the record count and the rows for Page1.CurPage.
        PayMathodDataList();
    }
    #endregion
    #region
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        // Handlers are attached before base.OnInit so they are in place when the pager and Load
        // events fire later in the request.
        Page1.PageChanged += new fenvatia_UserControl_page.EventHandler(Page1_PageChanged);
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.Load += new EventHandler(this.Page_Load);
        Page1.PageChanged += new fenvatia_UserControl_page.EventHandler(Page1_PageChanged);
    }
    #endregion
    protected void Button3_Click(object sender, EventArgs e)
    {
        try
        {
            string type = "";
            Log log = new Log();
            ELog eLog = new ELog();
            // Each checked row's key is appended with a leading comma, so rows with keys 5 and 9
            // give ",5,9", which becomes "5,9" before Deletes.
            foreach (GridViewRow _oColumn in gvlist.Rows)
            {
                if (((CheckBox)_oColumn.FindControl("chkExport")).Checked)
                {
                    type = type + "," + gvlist.DataKeys[_oColumn.DataItemIndex].Value.ToString();
                }
            }
            // A leading comma exists only when at least one box was checked; with none, type stays
            // empty, IndexOf returns -1 and nothing is deleted or reported.
            if (type.IndexOf(",") == 0)
            {
                type = type.Substring(1);
                int i = 0;
                i = PayMathod.Deletes(type);
                if (i >= 0)
                {
                    eLog.L_Title = "支付方式管理";
                    eLog.L_Content = "删除多条支付方式成功";
                    eLog.L_MF = "财务管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    log.add(eLog);
                    string url;
                    url = "PayMathod.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除成功！\",\"" + url + "\")</script>");
                    // Unlike the single-row delete, success here also reloads the grid directly.
                    PayMathodDataList();
                }
                else
                {
                    eLog.L_Title = "支付方式管理";
                    eLog.L_Content = "删除多条支付方式失败";
                    eLog.L_MF = "财务管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        eLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    log.add(eLog);
                    string url;
                    url = "PayMathod.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除失败！\",\"" + url + "\")</script>");
                }
            }
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }
}
