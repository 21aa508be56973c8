/*
 * Manages finance records: a paged list read from uv_Finance, an add form and an edit form, each
 * with a type dropdown filled from the finance types. IsUse gates the first request, and any
 * postback without a login, on login, licence and the b_Finance right. The "up" row command loads
 * one record into the edit form and keeps its id in the hidden va field. Button2_Click later reads
 * that id to update the record. Add, update and delete each write an audit entry and register an
 * alertmsg call naming this page, and none of them rebinds the grid.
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

public partial class fenvatia_basic_FinanceList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        

        // On a postback with a live session, nothing is reloaded here, so the dropdowns and grid
        // keep the items restored from view state.
        if (!Page.IsPostBack)
        {
            IsUse();
            // Each onclick returns its client function's result, so a false return keeps that form
            // from posting.
            Button1.Attributes.Add("onclick", "javascript:return FinanceInfo();");
            Button2.Attributes.Add("onclick","javascript:return FinanceInfoEdit();");

        datafinancetypeadd();
           
        datagrewlist();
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
        // Licence results are checked only when the factory assembly's product name contains
        // BUSINESS. Unrecognised results fall through to the permission check.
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

        // The b_Finance right is checked against the UM_ID stored in session, which must be
        // present whenever A_Name is.
        if (draleviaFactory.UserPopedom.isuser("b_Finance", Convert.ToInt64(Session["UM_ID"].ToString())) == false)
        {
            string url = "../err.aspx?key=001";
            url = url + "&url=index.aspx";
            Response.Redirect(url, true);
        }

    }



    #region 数据列表

    private void datagrewlist()
    {
        

        string strWhere = "";
        lblMessage.Text = "";
       
       
        // The page size is set on every load of the list, so both the first page and each page
        // change use 10 rows.
        Page1.PageSize = 10;

        // An empty filter means every row of the view is counted and paged.
        Page1.RecTotal = draleviaCommon.Function.GetRows("uv_Finance", "F_ID", strWhere);

        // Newest records come first, ordered by addtime.
        DataTable dt = draleviaCommon.Function.GetPages(Page1.PageSize, Page1.CurPage, strWhere, " order by addtime desc ", "uv_Finance", "*", "F_ID");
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

    #region 财务类型数据读取

    private void datafinancetypeadd()
    {
        draleviaFactory.FinanceType finacetype = new draleviaFactory.FinanceType();
        // Each dropdown gets its own table from a separate gettable call.
        ddlRose.DataSource = finacetype.gettable();
        ddlRose.DataTextField = "FT_Type";
        ddlRose.DataValueField = "FT_ID";
        ddlRose.DataBind();
        // The placeholder is inserted after DataBind, because binding replaces the items. Its
        // value -1 marks that no type was chosen.
        ddlRose.Items.Insert(0, new ListItem("请选择财务类型", "-1"));

        ddlUpdate.DataSource = finacetype.gettable();
        ddlUpdate.DataTextField = "FT_Type";
        ddlUpdate.DataValueField = "FT_ID";
        ddlUpdate.DataBind();
        ddlUpdate.Items.Insert(0, new ListItem("请选择财务类型", "-1"));
    }
    #endregion

    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {


            draleviaFactory.Finance finance = new draleviaFactory.Finance();
            draleviaFactory.EFinance EFinance = new draleviaFactory.EFinance();

            draleviaFactory.Log Log = new draleviaFactory.Log();
            draleviaFactory.ELog ELog = new draleviaFactory.ELog();
            int leg = 0;
            // The new record is tied to the logged-in user's UM_ID.
            EFinance.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            // Convert.ToDecimal throws on empty or non-numeric text such as "12a". The catch
            // writes the error file, and no alert appears.
            EFinance.M_Money = Convert.ToDecimal(txtname .Value);
            // If the placeholder is still selected, FT_ID becomes -1.
            EFinance.FT_ID = Convert.ToInt32(ddlRose .SelectedValue);
            EFinance.U_Name = txtuser.Text;
            EFinance.F_Remark = txtbeizhu.Text;


            leg = finance.add(EFinance);
            // Any non-negative result counts as success. The grid is not rebound in this request.
            if (leg >= 0)
            {

                ELog.L_Title = "财务信息管理";
                ELog.L_Content = "添加财务信息成功";
                ELog.L_MF = "财务管理"; 
                if (Session["UM_ID"].ToString() != "")
                {
                    // Here the session object is converted directly instead of through its string
                    // form.
                    ELog.UM_ID = Convert.ToInt32(Session["UM_ID"]);
                }
                Log.add(ELog);

                string url = "FinanceList.aspx";

                ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"添加成功！\",\"" + url + "\")</script>");

            }
            else
            {
                ELog.L_Title = "财务信息管理";
                ELog.L_Content = "添加财务信息失败";
                ELog.L_MF = "财务管理"; 
                if (Session["UM_ID"].ToString() != "")
                {
                    ELog.UM_ID = Convert.ToInt32(Session["UM_ID"]);
                }


                Log.add(ELog);

                string url = "FinanceList.aspx";

                ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"添加失败！\",\"" + url + "\")</script>");
               
            }
        }
        catch (Exception err)
        {
            ErrMessage.WriteErrFile(err, "xyecom");
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {

        try
        {
            draleviaFactory.Finance finance = new draleviaFactory.Finance();
            draleviaFactory.EFinance EFinance = new draleviaFactory.EFinance();

            draleviaFactory.Log Log = new draleviaFactory.Log();
            draleviaFactory.ELog ELog = new draleviaFactory.ELog();
            int leg = 0;
            Int32 F_ID = 0;
            // va holds the id stored by the "up" row command. When it is empty, F_ID stays 0.
            if (va.Value != "")
            {
                F_ID = Convert.ToInt32(va.Value);
            }
            Int32 FT_ID = 0;
           // An empty selected value gives FT_ID 0. The placeholder gives -1.
           if (ddlUpdate.SelectedValue.ToString ()!="")
            FT_ID = Convert.ToInt32(ddlUpdate.SelectedValue.ToString ());
            decimal M_Money = new decimal(0);
            // A blank amount is sent as 0 instead of throwing, unlike in Button1_Click.
            if (txtNewPwd.Value != "")
                M_Money = Convert.ToDecimal(txtNewPwd.Value);


            // Every field is passed to update, including blank ones.
            leg = finance.update(F_ID, FT_ID, M_Money , txtuser1.Text, txtbeizhu1.Text);
            if (leg >= 0)
            {

                ELog.L_Title = "财务信息管理";
                ELog.L_Content = "修改财务信息成功";
                ELog.L_MF = "财务信息"; 
                if (Session["UM_ID"].ToString() != "")
                {
                    ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }


                Log.add(ELog);

                string url = "FinanceList.aspx";
                ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"修改成功！\",\"" + url + "\")</script>");
            }
            else
            {
                ELog.L_Title = "财务信息管理";
                ELog.L_Content = "修改财务信息失败";
                ELog.L_MF = "财务信息"; 
                if (Session["UM_ID"].ToString() != "")
                {
                    ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                Log.add(ELog);
                string url = "FinanceList.aspx";

                ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"修改失败！\",\"" + url + "\")</script>");

            }
        }
        catch (Exception err)
        {
            ErrMessage.WriteErrFile(err, "xyecom");
        }

    }
    protected void gvlist_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);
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
                draleviaFactory.Finance finance = new draleviaFactory.Finance();
                int leg = 0;
                // CommandArgument is the row's index in the grid, and that row's data key is the
                // finance id.
                leg = finance.delete(Convert.ToInt32(gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString()));
                if (leg >= 0)
                {

                    ELog.L_Title = "财务信息管理";
                    ELog.L_Content = "删除财务信息成功";
                    ELog.L_MF = "财务信息"; 
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(ELog);

                    string url = "FinanceList.aspx";

                    ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除成功！\",\"" + url + "\")</script>");
                    
                }
                else
                {
                    ELog.L_Title = "财务信息管理";
                    ELog.L_Content = "删除财务信息失败";
                    ELog.L_MF = "财务信息"; 
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(ELog);

                    string url = "FinanceList.aspx";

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
                // key is set to 2 and va to the row's id. Button2_Click later reads va as F_ID.
                key.Value = "2";
                draleviaFactory.Finance finance = new draleviaFactory.Finance();
                IDataReader sqlreader = null;
                va.Value = gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString();
                sqlreader = finance.getdatareder(Convert.ToInt32(gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString()));
                // Only the first row of the reader is used. If there is none, the edit fields keep
                // their current values.
                if (sqlreader.Read())
                {
                    // The type is matched by its display text, because the reader supplies FT_Type
                    // as a name.
                    ListItem typeItem = ddlUpdate.Items.FindByText(sqlreader["FT_Type"].ToString());
                    if (typeItem != null)
                    {
                        // ClearSelection comes first because a DropDownList allows only one
                        // selected item. If no item matches, the selected item's text is
                        // overwritten and its value kept.
                        ddlUpdate.ClearSelection();
                        typeItem.Selected = true;
                    }
                    else
                        ddlUpdate.SelectedItem.Text = sqlreader["FT_Type"].ToString();
                    txtNewPwd.Value = sqlreader["M_Money"].ToString();
                    txtuser1.Text = sqlreader["U_Name"].ToString();
                    txtbeizhu1.Text =sqlreader["F_Remark"].ToString();
                }
                // The reader is closed only after its values have been copied into the form.
                sqlreader.Close();
            }
            catch (Exception err)
            {
                // Errors from reading or converting the key go to the error file, and the form is
                // left as it was.
                ErrMessage.WriteErrFile(err, "xyecom");
            }




        }

    }
    private void Page1_PageChanged(object sender, EventArgs e)
    {
        // Reloads the list for the page that Page1 now holds in CurPage.
        datagrewlist();

    }
    protected override void OnInit(EventArgs e)
    {
        // Load and PageChanged are attached before base.OnInit runs.
        InitializeComponent();

        base.OnInit(e);
    }
    private void InitializeComponent()
    {
        this.Load += new EventHandler(Page_Load);
        Page1.PageChanged += new fenvatia_UserControl_page.EventHandler(Page1_PageChanged);
    }
}
