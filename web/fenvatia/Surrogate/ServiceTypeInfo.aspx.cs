/*
 * Adds or edits a category in the service-type tree. Page_Load runs IsUse on every request, and on
 * the first load fills the module list and then sets up the form through PostType from the query
 * string. With no Type and ST_ID the form creates a root category, Type 0 creates a child of
 * ST_ID, and Type 1 edits ST_ID through BindData. btadd_Click reads the same query string to
 * choose Insert or Update, builds the model from the inputs and hidden fields, writes an operation
 * log and shows a client alert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class fenvatia_Surrogate_ServiceTypeInfo : System.Web.UI.Page
{
    protected TextBox tbstname;
    /// <summary>
    /// ST_BID of the category being edited; the update reads it back.
    /// </summary>
    protected HtmlInputHidden hdmid;
    /// <summary>
    /// Shows the parent name only and is always read-only.
    /// </summary>
    protected TextBox tbpstname;
    /// <summary>
    /// Parent id: ST_ID for a new child, or the stored ST_ParentID when editing, which an update
    /// reads back.
    /// </summary>
    protected HtmlInputHidden hdstid;
    protected DropDownList ddlmodul;
    protected Button btadd;
    protected HtmlInputButton btcancol;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        //加载权限.
        IsUse();
        if (!IsPostBack)
        {
            // The list must be filled before PostType, because BindData sets SelectedValue on it.
            ddlBind();
            PostType();
            // The client function Input() must return true, or the click does not post back.
            btadd.Attributes.Add("onclick", "javascript:return Input();");
        }
    }

    /// <summary>
    /// 判断用户是否登录及相应许可设置
    /// </summary>
    private void IsUse()
    {
        #region 用未登录退出
        // No A_Name in the session means no login: the parent frame goes to the logout page, and
        // Response.End stops the page.
        if (Session["A_Name"] == null)
        {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
            return;
        }
        #endregion

        #region 判断系统版本
        // Licence checks run only when the factory assembly's product name contains BUSINESS;
        // results 0, 1 or 2, and -1 redirect with keys 004, 005 and 006.
        if (System.Diagnostics.FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
        {
            int result = draleviaCommon.Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
            if (result == 0)
            {
                Response.Redirect("../err.aspx?key=004", true);
                return;
            }
            else if (result == 1 || result == 2)
            {
                Response.Redirect("../err.aspx?key=005", true);
                return;
            }
            else if (result == -1)
            {
                Response.Redirect("../err.aspx?key=006", true);
                return;
            }
        }
        #endregion

        #region 没有权限退出
        // The admin in Session UM_ID needs the i_ServiceType permission; the redirect passes true,
        // so it ends the response.
        if (!draleviaFactory.UserPopedom.isuser("i_ServiceType", Convert.ToInt64(Session["UM_ID"].ToString())))
        {
            string urlstr = "../err.aspx?key=001&url=index.aspx";
            Response.Redirect(urlstr, true);
        }
        #endregion

    }
    #region 方法：检查提交服务的类型，显示相应的界面
    /// <summary>
    /// 植入模块属性
    /// </summary>
    private void PostType()
    {
        BLL.ServiceType serviceTypebll = new BLL.ServiceType();
        // Both Type and ST_ID are required for child or edit mode; otherwise the form is set up
        // for a root category.
        if (Request.QueryString["Type"] != null && Request.QueryString["ST_ID"] != null)
        {
            // A non-numeric Type throws from int.Parse, and Page_Load has no catch.
            if (int.Parse(Request.QueryString["Type"]) == 0)
            {
                // Type 0 creates a child of ST_ID, so the parent's name is shown read-only.
                if ((Request.QueryString["ST_ID"].ToString() != "") && (Request.QueryString["ST_ID"].ToString() != null))
                {
                    this.hdstid.Value = Request.QueryString["ST_ID"].ToString();
                    this.tbpstname.Text = serviceTypebll.GetServiceTypeName(long.Parse(Request.QueryString["ST_ID"].ToString()));
                    this.tbpstname.ReadOnly = true;
                }
            }
            if (int.Parse(Request.QueryString["Type"]) == 1)
            {
                // Type 1 is edit mode; the module list is disabled and keeps the value BindData
                // selects.
                this.ddlmodul.Enabled = false;
                if ((Request.QueryString["ST_ID"].ToString() != "") && (Request.QueryString["ST_ID"].ToString() != null))
                    BindData(long.Parse(Request.QueryString["ST_ID"]));
            }
        }
        else
        {
            this.tbpstname.Text = "根目录";
            this.tbpstname.ReadOnly = true;
        }
    }

    /// <summary>
    /// 方法：显示指定的服务信息类别
    /// </summary>  
    private void BindData(long stid)
    {
        BLL.ServiceType serviceTypebll = new BLL.ServiceType();
        string StrWhere = " where ST_ID =" + stid;
        // Only the first matching row is used; no row shows an alert that leads back to the list.
        DataTable dt = serviceTypebll.GetDataTable(StrWhere, "");
        if (dt.Rows.Count > 0)
        {
            this.tbstname.Text = dt.Rows[0]["ST_Name"].ToString();
            // hdstid takes the stored parent, so an update keeps the category under the same
            // parent.
            this.hdstid.Value = dt.Rows[0]["ST_ParentID"].ToString();
            // A parent id of 0 means the category sits at the root.
            if (long.Parse(dt.Rows[0]["ST_ParentID"].ToString()) == 0)
                this.tbpstname.Text = "根目录";
            else
                this.tbpstname.Text = serviceTypebll.GetServiceTypeName(long.Parse(dt.Rows[0]["ST_ParentID"].ToString()));
            this.tbpstname.ReadOnly = true;
            this.hdmid.Value = dt.Rows[0]["ST_BID"].ToString();
            // The module list was filled by ddlBind beforehand, so this selects the stored module
            // among those items.
            this.ddlmodul.SelectedValue = dt.Rows[0]["M_ID"].ToString();

        }
        else
            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"抱歉,你要编辑的服务类别信息错误,可重新选择.\",\"ServiceTypeList.aspx\");</script>");
    }
    #endregion
    /// <summary>
    /// 方法：模块列表绑定
    /// </summary> 
    protected void ddlBind()
    {
        BLL.Module module = new BLL.Module();
        // Rows returned for module 4 are added in order, then a fixed 服务信息 item with value 4 is
        // put first, which makes it the default selection.
        DataTable dt = module.GetDataTable(4);
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            ddlmodul.Items.Add(new ListItem(dt.Rows[i]["M_CName"].ToString(), dt.Rows[i]["M_ID"].ToString()));
        }
        ddlmodul.Items.Insert(0, new ListItem("服务信息", "4"));
    }

    /// <summary>
    /// 方法：添加服务信息子类别按钮事件,根据请求的类型分别插入和更新
    /// </summary>  
    protected void btadd_Click(object sender, EventArgs e)
    {
        try
        {
            int RowsCount = 0;
            BLL.ServiceType serviceTypebll = new BLL.ServiceType();
            Model.ServiceTypeInfo model = new Model.ServiceTypeInfo();
            model.ST_Name = tbstname.Text;
            model.M_ID = Convert.ToInt32(this.ddlmodul.SelectedValue.ToString());

            // The query string chooses the mode again: Type 0 inserts a child, any other Type
            // updates ST_ID, and no Type or ST_ID inserts a root category.
            if (Request.QueryString["Type"] != null && Request.QueryString["ST_ID"] != null)
            {
                if (int.Parse(Request.QueryString["Type"]) == 0)
                {
                    // The new child's ST_BID comes from the session when it is present; otherwise
                    // the model field is left unset.
                    if (Session["ST_BID"] != null)
                        model.ST_BID = long.Parse(Session["ST_BID"].ToString());
                    model.ST_ParentID = Convert.ToInt64(Request.QueryString["ST_ID"]);
                    // A result of 0 or more counts as success. -2 shows a failure alert that
                    // returns to the list, -1 shows the duplicate alert, and any other negative
                    // value shows nothing and logs nothing.
                    RowsCount = serviceTypebll.Insert(model);
                    if (RowsCount >= 0)
                    {
                        //写操作日志
                        draleviaFactory.Log Log = new draleviaFactory.Log();
                        draleviaFactory.ELog Nodes = new draleviaFactory.ELog();
                        Nodes.L_Title = "服务信息管理";
                        Nodes.L_Content = "添加服务信息类别信息成功";
                        Nodes.L_MF = "服务信息类别管理";
                        if (Session["UM_ID"].ToString() != "")
                        {
                            Nodes.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        Log.add(Nodes);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加服务信息子类别成功.\",\"ServiceTypeList.aspx\");</script>");
                    }
                    else if (RowsCount == -2)
                    {
                        //写操作日志
                        draleviaFactory.Log Log = new draleviaFactory.Log();
                        draleviaFactory.ELog Nodes = new draleviaFactory.ELog();
                        Nodes.L_Title = "服务信息管理";
                        Nodes.L_Content = "添加服务信息类别信息失败";
                        Nodes.L_MF = "服务信息类别管理";
                        if (Session["UM_ID"].ToString() != "")
                        {
                            Nodes.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        Log.add(Nodes);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加服务信息子类别失败,可重新添加.\",\"ServiceTypeList.aspx\");</script>");
                    }
                    else if (RowsCount == -1)
                    {
                        //写操作日志
                        draleviaFactory.Log Log = new draleviaFactory.Log();
                        draleviaFactory.ELog Nodes = new draleviaFactory.ELog();
                        Nodes.L_Title = "服务信息管理";
                        Nodes.L_Content = "添加服务信息类别信息失败";
                        Nodes.L_MF = "服务信息类别管理";
                        if (Session["UM_ID"].ToString() != "")
                        {
                            Nodes.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        Log.add(Nodes);
                        // Unlike the other alerts, no return URL is passed here.
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"该类别下已有雷同服务子类别,请重新添加.\");</script>");
                    }
                }
                else
                {
                    // ST_BID and the parent are read back from the hidden fields that BindData
                    // filled; if a field is empty, long.Parse throws and the catch logs it.
                    model.ST_ID = long.Parse(Request.QueryString["ST_ID"].ToString());
                    model.ST_BID = long.Parse(hdmid.Value.Trim());
                    model.ST_ParentID = long.Parse(hdstid.Value.Trim());
                    // Any non-negative result counts as success, and every negative value shows
                    // the edit-failure alert.
                    RowsCount = serviceTypebll.Update(model);
                    if (RowsCount >= 0)
                    {
                        //写操作日志
                        draleviaFactory.Log Log = new draleviaFactory.Log();
                        draleviaFactory.ELog Nodes = new draleviaFactory.ELog();
                        Nodes.L_Title = "服务信息管理";
                        Nodes.L_Content = "编辑服务信息类别信息成功";
                        Nodes.L_MF = "服务信息类别管理";
                        if (Session["UM_ID"].ToString() != "")
                        {
                            Nodes.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        Log.add(Nodes);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"编辑服务信息类别成功.\",\"ServiceTypeList.aspx\");</script>");
                    }
                    else
                    {
                        //写操作日志
                        draleviaFactory.Log Log = new draleviaFactory.Log();
                        draleviaFactory.ELog Nodes = new draleviaFactory.ELog();
                        Nodes.L_Title = "服务信息管理";
                        Nodes.L_Content = "编辑服务信息类别信息失败";
                        Nodes.L_MF = "服务信息类别管理";
                        if (Session["UM_ID"].ToString() != "")
                        {
                            Nodes.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        Log.add(Nodes);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"编辑指定服务信息类别失败,可重新编辑.\",\"ServiceTypeList.aspx\");</script>");
                    }
                }
            }
            else
            {
                // A root category has both parent id and ST_BID set to 0.
                model.ST_ParentID = 0;
                model.ST_BID = 0;
                RowsCount = serviceTypebll.Insert(model);
                if (RowsCount >= 0)
                {
                    //写操作日志
                    draleviaFactory.Log Log = new draleviaFactory.Log();
                    draleviaFactory.ELog Nodes = new draleviaFactory.ELog();
                    Nodes.L_Title = "服务信息管理";
                    Nodes.L_Content = "添加服务信息类别信息成功";
                    Nodes.L_MF = "服务信息类别管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        // UM_ID is converted with Convert.ToInt32 even though IsUse reads it as a
                        // long.
                        Nodes.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(Nodes);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加服务信息类别成功.\",\"ServiceTypeList.aspx\");</script>");
                }
                else if (RowsCount == -2)
                {
                    //写操作日志
                    draleviaFactory.Log Log = new draleviaFactory.Log();
                    draleviaFactory.ELog Nodes = new draleviaFactory.ELog();
                    Nodes.L_Title = "服务信息管理";
                    Nodes.L_Content = "添加服务信息类别信息失败";
                    Nodes.L_MF = "服务信息类别管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        Nodes.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(Nodes);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加服务信息类别失败,可重新添加.\",\"ServiceTypeList.aspx\");</script>");
                }
                else if (RowsCount == -1)
                {
                    //写操作日志
                    draleviaFactory.Log Log = new draleviaFactory.Log();
                    draleviaFactory.ELog Nodes = new draleviaFactory.ELog();
                    Nodes.L_Title = "服务信息管理";
                    Nodes.L_Content = "添加服务信息类别信息失败";
                    Nodes.L_MF = "服务信息类别管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        Nodes.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    Log.add(Nodes);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"该类别下已有雷同服务类别,请重新添加.\");</script>");
                }
            }
        }
        catch (Exception ex)
        {
            // Exceptions are written to the error file only; the user sees no alert and stays on
            // the form.
            BLL.ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }
}
