/*
 * Lists invoice records one page at a time, filtered by a title, name or product search, and
 * deletes them one at a time from a row command or several at once from checked rows. A first
 * request and a postback without a login pass through IsUse, which ends the request for a missing
 * login, a licence result or a missing invoice right. invoicedatalist builds the filter, gets the
 * total and the current page from the Function helpers, and binds the grid. Search, paging and
 * successful deletes all call it again. Each delete writes an audit entry through Log and
 * registers an alertmsg call naming this page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data .SqlClient;
using BLL;
using draleviaFactory;
using System.Diagnostics;
using draleviaCommon;

public partial class fenvatia_FinanceManage_InvoiceList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Checks and client setup run only on the first request. A postback re-runs IsUse only
        // once the login session is gone, so a timed-out user is sent out before any handler acts.
        if (!Page.IsPostBack)
        {
            IsUse();
            // The onclick returns del()'s result, so a false return keeps the bulk delete from
            // posting back.
            Button3.Attributes.Add("onclick", "javascript:return del();");
            Page1.PageSize = 10;

            invoicedatalist();
        }
        else if (Session["A_Name"] == null)
        {
            IsUse();
        }
    }
    private void IsUse()
    {
        // Response.End stops the request, so no later check runs without a login. The script sets
        // window.parent's location, so the enclosing frame page is replaced.
        if (Session["A_Name"] == null)
        {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
            return;
        }
        // The licence check runs only when the factory assembly's product name contains BUSINESS.
        // Each recognised IsLicenceExist result redirects with its own key, and any other value
        // falls through to the permission check.
        if (System.Diagnostics.FileVersionInfo.GetVersionInfo(Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1) //证书验证
        {

            int b = draleviaCommon.Function.IsLicenceExist(Page.Server.MapPath("/licence"));
            if (b == 0)
            {
                Response.Redirect("../err.aspx?key=004", true);
                return;
            }

            else if (b == 1 || b == 2)
                Response.Redirect("../err.aspx?key=005", true);
            else if (b == -1)
                Response.Redirect("../err.aspx?key=006", true);

        }

        // This needs UM_ID in session whenever A_Name is set, because the u_Invoice right is
        // checked against that numeric id.
        if (UserPopedom.isuser("u_Invoice", Convert.ToInt64(Session["UM_ID"].ToString())) == false)
        {
            string url = "../err.aspx?key=001";
            url = url + "&url=index.aspx";
            Response.Redirect(url, true);
        }

    }
    private void invoicedatalist()
    {


        lblMessage.Text = "";
        // Starting with 1=1 lets each filter be appended as " and ...".
        string str1 = " where 1=1";
        string st2 = "order by I_Addtime desc";
        // Only the first non-empty box counts: with both title and name filled, only the title
        // filters.
        if (txtTitle.Text != "")
        {
            // Single quotes are doubled inside the SQL literal, so O'Neil becomes I_Title like
            // '%O''Neil%'.
            str1 = str1 + " and I_Title like '%" + txtTitle.Text.Replace("'", "''") + "%'";
        }
        else if (txtname.Text != "")
        {
            str1 = str1 + " and I_Name like '%" + txtname.Text.Replace("'", "''") + "%'";
        }
        else if (txtproduct.Text != "")
        {
            str1 = str1 + " and I_Product like '%" + txtproduct.Text.Replace("'", "''") + "%'";
        }
       

        // The total uses the same filter as the page query, so the pager's count matches the rows
        // it pages through.
        Page1.RecTotal =Function .GetRows ("u_Invoice","I_ID",str1);

        DataTable dt = Function.GetPages (Page1.PageSize, Page1.CurPage, str1, st2, "u_Invoice", "*", "I_ID");
        if (dt.Rows.Count > 0)
        {
            gvList.DataSource = dt;
            gvList.DataBind();
        }
        else
        {
            // With no rows, the message is shown and the grid is bound without being given the
            // empty table.
            lblMessage.Text = "没有相关记录";
            gvList.DataBind();


        }
    }
    protected void gvList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            if (e.CommandName == "del")
            {
                draleviaFactory.UserInvoice UserInvoice = new draleviaFactory.UserInvoice();

                draleviaFactory.Log Log = new draleviaFactory.Log();
                draleviaFactory.ELog ELog = new draleviaFactory.ELog();
                int leg = 0;
                // CommandArgument is the row's index in the grid, and that row's data key is the
                // invoice id passed to delete.
                leg = UserInvoice.delete(Convert.ToInt32(gvList.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString()));
                // Any non-negative result counts as success.
                if (leg >= 0)
                {

                    ELog.L_Title = "发票信息管理";
                    ELog.L_Content = "删除发票信息成功";
                    ELog.L_MF = "财务管理"; 
                    // UM_ID goes into the log entry only when the session value is non-empty.
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(ELog);

                    string url = "InvoiceList.aspx";

                    ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除成功！\",\"" + url + "\")</script>");
                    invoicedatalist();
                }
                else
                {
                    ELog.L_Title = "发票信息管理";
                    ELog.L_Content = "删除发票信息失败";
                    ELog.L_MF = "财务管理"; 
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(ELog);

                    string url = "InvoiceList.aspx";

                    ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除失败！\",\"" + url + "\")</script>");


                }

            }
        }
        catch (Exception err)
        {
            // Any exception, including a failed key conversion, is written to the error file, and
            // no alert is registered.
            ErrMessage.WriteErrFile(err, "xyecom");
        }


    }
    protected void btnFind_Click(object sender, EventArgs e)
    {
        invoicedatalist();
    }
    protected override void OnInit(EventArgs e)
    {
        // CODEGEN: This call is required by the ASP.NET Web Form Designer.
        InitializeComponent();

        // InitializeComponent attaches Load and PageChanged before base.OnInit runs.
        base.OnInit(e);
    }
    
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
       
       this.Load += new EventHandler(Page_Load);
        Page1.PageChanged += new fenvatia_UserControl_page.EventHandler(Page1_PageChanged);

    }
    private void Page1_PageChanged(object sender, EventArgs e)
    {
        // Reloads with the current search boxes and the page that Page1 now holds in CurPage.
        invoicedatalist();

    }
   
  
   
    protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Column 2 gets a number that restarts on each page: RowIndex counts from 0 within the
            // grid, so the third row on any page shows 3.
            e.Row.Cells[2].Text = Convert.ToString(e.Row.RowIndex + 1);
          
        }

    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        try
        {


            string strTmp = "";
            draleviaFactory.Log Log = new draleviaFactory.Log();
            draleviaFactory.ELog ELog = new draleviaFactory.ELog();

            foreach (GridViewRow gvr in gvList.Rows)
            {
                // Each checked chkExport box appends ",id", so rows with keys 5 and 9 give ",5,9".
                if (((CheckBox)gvr.FindControl("chkExport")).Checked)
                {
                    strTmp = strTmp + "," + gvList.DataKeys[gvr.DataItemIndex].Value.ToString();
                }
            }
            // A leading comma exists only if at least one box was checked. With none checked,
            // nothing is deleted, logged or alerted.
            if (strTmp.IndexOf(",") == 0)
            {
                // Dropping the first comma turns ",5,9" into "5,9", the id list passed to Deletes.
                strTmp = strTmp.Substring(1);



                int res = 0;

                res = UserInvoice.Deletes(strTmp);
                if (res >= 0)
                {
                    ELog.L_Title = "发票信息管理";
                    ELog.L_Content = "删除多条发票信息成功";
                    ELog.L_MF = "财务管理"; 
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(ELog);

                    string url = "InvoiceList.aspx";
                    ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除成功！\",\"" + url + "\")</script>");
                    // Rebinding removes the deleted rows from this response.
                    invoicedatalist();
                }
                else
                {

                    ELog.L_Title = "发票信息管理";
                    ELog.L_Content = "删除发票信息失败";
                    ELog.L_MF = "财务管理"; 
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(ELog);

                    string url = "InvoiceList.aspx";

                    ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除失败！\",\"" + url + "\")</script>");

                }

            }
        }
        catch (Exception err)
        {
            ErrMessage.WriteErrFile(err, "xyecom");
        }

    }
}
