/*
 * Maintains the list of finance types: a paged list from b_FinanceType, an add form, an edit form
 * and row delete. IsUse gates the first request, and any postback without a login, on login,
 * licence and the b_FinanceType right. The "up" row command puts the chosen type's id in the
 * hidden va field and its name in the name box. Button3_Click then saves that name under that id.
 * Each add, update or delete writes an audit entry and registers an alertmsg call naming this
 * page, and none of them rebinds the grid.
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
using System.Diagnostics;
using draleviaCommon;

public partial class fenvatia_basic_FinanceType : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Checks and client setup run only on the first request. A postback re-runs IsUse only
        // after the login session is gone.
        if (!Page.IsPostBack)
        {
            IsUse();
            Page1.PageSize = 10;

            // Each onclick returns its client function's result, so a false return keeps that form
            // from posting.
            Button1.Attributes.Add("onclick", "javascript:return FinanceTypeAdd();");
            Button3.Attributes.Add("onclick","javascript:return FinanceTypeedit();");

            datafinanceTypelist();
        }
        else if (Session["A_Name"] == null)
        {
            IsUse();
        }
    }
    //检测用户类型
    private void IsUse()
    {
        if (Session["A_Name"] == null)
        {
             // Response.End stops the request, so no later check runs without a login. The script
             // replaces the parent frame's page.
             Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
             Response.End();
             return;
        }

        // The licence is checked only when the factory assembly's product name contains BUSINESS.
        // Unrecognised results fall through to the permission check.
        if (System.Diagnostics.FileVersionInfo.GetVersionInfo(Page .Server .MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS")!=-1) //证书验证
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

        // The right is checked against the UM_ID stored in session, which must be present whenever
        // A_Name is.
        if (draleviaFactory.UserPopedom.isuser("b_FinanceType", Convert.ToInt64(Session["UM_ID"].ToString())) == false)
        {
            string url = "../err.aspx?key=001";
            url = url + "&url=index.aspx";
            Response.Redirect(url, true);
        }

    }

    #region 列表数据
    private void datafinanceTypelist()
    {

        string strWhere = "";
        lblMessage.Text = "";
       
      

        // The empty order string gives GetPages no ordering column, so the row order is left to
        // the database.
        string order = "";
        // The count passes an empty filter, the same as strWhere, so the total matches the rows
        // paged.
        Page1.RecTotal = draleviaCommon.Function.GetRows("b_FinanceType","FT_ID","");

        DataTable dt = draleviaCommon.Function.GetPages(Page1.PageSize, Page1.CurPage, strWhere, order, "b_FinanceType", "*", "FT_ID");
        if (dt.Rows.Count > 0)
        {
            gvlist.DataSource = dt;
            gvlist.DataBind();
        }
        else
        {
            // With no rows, the message is shown and the grid is bound without being given the
            // empty table.
            lblMessage.Text = "没有相关记录";
            gvlist.DataBind();


        }

    }
    #endregion

    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {


            draleviaFactory.EFinanceType EFinanceType = new draleviaFactory.EFinanceType();
            draleviaFactory.FinanceType finacetype = new draleviaFactory.FinanceType();
            draleviaFactory.Log Log = new draleviaFactory.Log();
            draleviaFactory.ELog ELog = new draleviaFactory.ELog();
            int leg = 0;
            // Only the type name is sent, and the id is left to add.
            EFinanceType.FT_Type = txtName.Text;
            leg = finacetype.add(EFinanceType);
            // Any non-negative result counts as success.
            if (leg >= 0)
            {

                ELog.L_Title = "财务类别管理";
                ELog.L_Content = "添加财务类别信息成功";
                ELog.L_MF = "财务管理"; 
                if (Session["UM_ID"].ToString() != "")
                {
                    ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                Log.add(ELog);

                string url = "FinanceType.aspx";

                ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"添加成功！\",\"" + url + "\")</script>");

            }
            else
            {
                // A result of -1 is reported as a type that already exists. Any other negative
                // result is reported as a plain failure.
                if (leg == -1)
                {
                    ELog.L_Title = "财务类别管理";
                    ELog.L_Content = "该类别已经存在，请重新输入";
                    ELog.L_MF = "财务管理"; 
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(ELog);

                    string url = "FinanceType.aspx";

                    ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"该类别已经存在，请重新输入！\",\"" + url + "\")</script>");
                 
                }
                else
                {
                    ELog.L_Title = "财务类别管理";
                    ELog.L_Content = "添加财务类别信息失败";
                    ELog.L_MF = "财务管理"; 
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(ELog);

                    string url = "FinanceType.aspx";

                    ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"添加失败！\",\"" + url + "\")</script>");
                }
            }
        }
        catch (Exception err)
        {
            ErrMessage.WriteErrFile(err, "xyecom");
        }
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        try
        {
            draleviaFactory.EFinanceType EFinanceType = new draleviaFactory.EFinanceType();
            draleviaFactory.FinanceType finacetype = new draleviaFactory.FinanceType();
            draleviaFactory.Log Log = new draleviaFactory.Log();
            draleviaFactory.ELog ELog = new draleviaFactory.ELog();
            int leg = 0;

            EFinanceType.FT_Type = name.Text;
            // va is filled only by the "up" row command. If it is empty, Convert.ToInt32 throws,
            // the catch writes the error file, and no alert or log entry is made.
            EFinanceType.FT_ID = Convert.ToInt32(va.Value);

            leg = finacetype.update(EFinanceType);

                // Any non-negative result counts as success.
                if (leg >= 0)
                {


                    ELog.L_Title = "支付方式管理";
                    ELog.L_Content = "修改财务类别信息成功";
                    ELog.L_MF = "财务管理"; 
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(ELog);

                    string url = "FinanceType.aspx";

                    ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"修改成功！\",\"" + url + "\")</script>");
                }
                else
                {



                    ELog.L_Title = "支付方式管理";
                    ELog.L_Content = "修改财务类别信息失败";
                    ELog.L_MF = "财务管理"; 
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(ELog);

                    string url = "FinanceType.aspx";

                    ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"修改失败！\",\"" + url + "\")</script>");

                }
        }
        catch (Exception err)
        {
            ErrMessage.WriteErrFile(err, "xyecom");
        }
    }
    protected void gvlist_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // "del" and "up" are tested one after another, and a command name matches at most one of
        // them.
        if (e.CommandName == "del")
        {
            draleviaFactory.Log Log = new draleviaFactory.Log();
            draleviaFactory.ELog ELog = new draleviaFactory.ELog();
            try
            {
               

                draleviaFactory.FinanceType finacetype = new draleviaFactory.FinanceType();
                int leg = 0;
                // CommandArgument is the row's index in the grid, and that row's data key is the
                // type id passed to delete.
                leg = finacetype.delete(Convert.ToInt32(gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString()));
                if (leg >= 0)
                {

                    ELog.L_Title = "支付方式管理";
                    ELog.L_Content = "删除财务类别信息成功";
                    ELog.L_MF = "财务管理"; 
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(ELog);

                    string url = "FinanceType.aspx";

                    ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除成功！\",\"" + url + "\")</script>");
                }
                else
                {

                    ELog.L_Title = "支付方式管理";
                    ELog.L_Content = "删除财务类别信息失败";
                    ELog.L_MF = "财务管理"; 
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(ELog);
                    string url = "FinanceType.aspx";

                    ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除失败！\",\"" + url + "\")</script>");
                   
                
                }
            }
            catch (Exception err)
            {
                ErrMessage.WriteErrFile(err, "xyecom");
            }

        }

        if (e.CommandName == "up")
        {
            try
            {

                IDataReader sqlreader = null;
                // key is set to 2 and va to the row's id. Button3_Click later reads va as FT_ID.
                key.Value = "2";
                draleviaFactory.FinanceType finanacetype = new draleviaFactory.FinanceType();
                va.Value = gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString();
                sqlreader = finanacetype.getreder(Convert.ToInt32(gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString()));
                // Only the first row is used. If there is none, the name box keeps its current
                // text.
                if (sqlreader.Read())
                {

                    name.Text = sqlreader["FT_Type"].ToString();

                }
                // The reader is closed only after the name has been copied.
                sqlreader.Close();
            }
            catch (Exception err)
            {
                // Errors from reading or converting the key go to the error file, and the edit
                // form is left unchanged.
                ErrMessage.WriteErrFile(err, "xyecom");
            }



        }
    }
    protected void gvlist_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Column 1 gets a number that restarts on each page: RowIndex counts from 0 within the
            // grid, so the second row of any page shows 2.
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);

        }
    }

    private void Page1_PageChanged(object sender, EventArgs e)
    {
        // Reloads the list for the page that Page1 now holds in CurPage.
        datafinanceTypelist();

    }
    protected override void OnInit(EventArgs e)
    {
        
        // The handlers are attached before base.OnInit runs.
        InitializeComponent();
        Page1.PageChanged += new fenvatia_UserControl_page.EventHandler(Page1_PageChanged);
        base.OnInit(e);
    }
    private void InitializeComponent()
    {
        this.Load += new EventHandler(Page_Load);
        Page1.PageChanged += new fenvatia_UserControl_page.EventHandler(Page1_PageChanged);

    }
}
