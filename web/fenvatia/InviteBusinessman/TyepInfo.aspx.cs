/*
 * Serves an admin form that adds a root invite-business category, adds a child under an existing
 * one, or edits one, choosing the mode from the Type and IT_ID query values. On first load
 * Page_Load checks the session and permission, fills the module list, then PostType prefills the
 * form, with BindData doing the edit prefill. On postback btadd_Click reads the same query values
 * again to choose between InviteBusinessType.Insert and Update, writes an admin log entry and
 * registers an alertmsg script reporting the outcome. The hidden fields are the only form state
 * that BindData sets for btadd_Click to read back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Diagnostics;

using BLL;
using Model;
using draleviaFactory;
using draleviaCommon;
public class fenvatia_InviteBusinessman_TyepInfo : System.Web.UI.Page
{
    protected TextBox tbitname;
    /// <summary>
    /// Holds IT_BID of the edited row between the first load and the click, where Update reads it
    /// back; it stays empty outside edit mode.
    /// </summary>
    protected HtmlInputHidden hdbid;
    /// <summary>
    /// Shows the parent category name and is made read-only in every mode PostType handles.
    /// </summary>
    protected TextBox tbpitname;
    /// <summary>
    /// Holds the parent category id: the query IT_ID in add-child mode, or the row's IT_ParentID in
    /// edit mode; only the edit path reads it back.
    /// </summary>
    protected HtmlInputHidden hditid;
    protected DropDownList ddlmodul;
    protected Button btadd;
    protected HtmlInputButton btcancol;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Runs first so that a missing session or permission ends or redirects the response
            // before any data is loaded.
            IsUse();
            // The list must be filled before PostType, because BindData selects the row's M_ID in
            // it.
            ddlBind();
            PostType();
            // The postback happens only when the client function Input returns true, since
            // returning false from onclick cancels the submit.
            btadd.Attributes.Add("onclick", "javascript:return Input();");
        }
    }
    /// <summary>
    /// 验证用户是否合法
    /// </summary>
    private void IsUse()
    {
        
            
        // Without A_Name in session, the parent frame is sent to the logout page and the response
        // stops here, so nothing below runs.
        if (Session["A_Name"] == null)
        {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
        }
        else
        {
            // The licence check applies only when the product name of the factory assembly in /bin
            // contains BUSINESS; each of the handled flag values leads to its own error key, and
            // any other value lets the request continue.
            if (FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
            {
                int flg = Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
                if (flg == 0)
                {
                    Response.Redirect("../err.aspx?key=004", true);
                }
                else if (flg == 1 || flg == 2)
                {
                    Response.Redirect("../err.aspx?key=005", true);
                }
                else if (flg == -1)
                {
                    Response.Redirect("../err.aspx?key=006", true);
                }

            }
            // Needs UM_ID in session as a number; users lacking the i_InviteBusinessType right go
            // to the error page with a return url.
            if (!UserPopedom.isuser("i_InviteBusinessType", Convert.ToInt64(Session["UM_ID"].ToString())))
            {
                string url = "../err.aspx?key=001&url=index.aspx";
               
                Response.Redirect(url,true);

            }

        }

    }
    /// <summary>
    ///判断传过来的，类别是否是根分类
    /// </summary>
    private void PostType()
    {
        InviteBusinessType inviteb = new InviteBusinessType();
        // Both query values must be present for add-child or edit mode; otherwise the form adds a
        // root category.
        if (Request.QueryString["Type"] != null && Request.QueryString["IT_ID"] !=null)
        {
            // Type 0 means add a child under IT_ID: the parent id goes into hditid and its name is
            // shown.
            if (int.Parse(Request.QueryString["Type"]) == 0)
            {
                if (Request.QueryString["IT_ID"].ToString() != "" && Request.QueryString["IT_ID"].ToString() !=null)
                {
                    hditid.Value = Request.QueryString["IT_ID"].ToString();

                    tbpitname. Text = inviteb.GetInviteBusinessTypeName(long.Parse(Request.QueryString["IT_ID"].ToString()));
                    tbpitname.ReadOnly = true;
                }

            }
            else if (int.Parse(Request.QueryString["Type"]) == 1)
            {
                // Type 1 means edit IT_ID: the module cannot be changed, and BindData fills the
                // other fields; any other Type leaves the form as it is.
                ddlmodul.Enabled = false;
                if (Request.QueryString["IT_ID"].ToString() != "" && Request.QueryString["IT_ID"].ToString() != null) 
                    BindData(long.Parse(Request.QueryString["IT_ID"]));
            }
        }
        else
        {
            // Root mode shows a fixed root label as the parent; btadd_Click then saves parent 0.
            tbpitname.Text = "根目录";
            tbpitname.ReadOnly = true;
        }
    }
    /// <summary>
    /// 取得类别信息
    /// </summary>
    /// <param name="ctid">分类id</param>
    private void BindData(long ctid)
    {
        InviteBusinessType inviteb = new InviteBusinessType();
        // The filter is built from a long, so for example ctid 12 gives " where IT_ID =12".
        string where = " where IT_ID ="+ctid;
        DataTable dt = inviteb.GetDataTable(where, "");
        // When no row matches, an alert pointing back to the list page is registered instead.
        if (dt.Rows.Count > 0)
        {
            tbitname.Text = dt.Rows[0]["IT_Name"].ToString();
            hditid.Value = dt.Rows[0]["IT_ParentID"].ToString();
            // A parent id of 0 marks a root category, so the fixed root label is shown instead of
            // looking up a name.
            if (long.Parse(dt.Rows[0]["IT_ParentID"].ToString()) == 0)
                tbpitname.Text = "根目录";
            else
                tbpitname.Text = inviteb.GetInviteBusinessTypeName(long.Parse(dt.Rows[0]["IT_ParentID"].ToString()));

            tbpitname.ReadOnly = true;
            // IT_BID and the parent id are kept in hidden fields so the click handler can pass
            // them unchanged to Update.
            hdbid.Value = dt.Rows[0]["IT_BID"].ToString();
            // Setting SelectedValue needs an item with this M_ID already in the list, which is why
            // ddlBind runs before this.
            ddlmodul.SelectedValue = dt.Rows[0]["M_ID"].ToString();
        }
        else
            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"抱歉,你要编辑的招商代理类别信息错误,可重新选择.\",\"InviteBusinessTypeList.aspx\");</script>");

        
    }
    /// <summary>
    /// 绑定类别的信息
    /// </summary>
    protected void ddlBind()
    {
         
        Module module = new Module();
        DataTable dt = module.GetDataTable(5);
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            // Each module row becomes an item with M_CName as its text and M_ID as its value.
            ddlmodul.Items.Add(new ListItem(dt.Rows[i]["M_CName"].ToString(), dt.Rows[i]["M_ID"].ToString()));
        }
        // Inserted at index 0 after the loop, this fixed item comes first and is selected by
        // default unless BindData picks another.
        ddlmodul.Items.Insert(0, new ListItem("招商代理信息", "3"));
    }
    protected void btadd_Click(object sender, EventArgs e)
    {
        // A lost session makes the click do nothing, and no message is shown.
        if (Session["A_Name"] == null)
            return;
        try
        {
           
            int n = 0;
            InviteBusinessType inviteb = new InviteBusinessType();
            InviteBusinessTypeInfo inviteinfo = new InviteBusinessTypeInfo();
            inviteinfo.IT_Name = tbitname.Text.Trim();
            // Read before the mode branch, so every insert and update takes its module from the
            // list.
            inviteinfo.M_ID = int.Parse(ddlmodul.SelectedValue.ToString());

           
            // The mode is decided again from the query string, which stays on the postback URL;
            // any Type other than 0 with both values present takes the update branch.
            if (Request.QueryString["Type"] != null && Request.QueryString["IT_ID"] !=null)
            {
                if (int.Parse(Request.QueryString["Type"]) == 0)
                {
                    // IT_BID is taken from session only when it is present; otherwise it keeps the
                    // model's default.
                    if (Session["IT_BID"] != null)
                        inviteinfo.IT_BID = long.Parse(Session["IT_BID"].ToString());
                    // In add-child mode the parent comes from the query IT_ID, not from hditid.
                    inviteinfo.IT_ParentID = Convert.ToInt64(Request.QueryString["IT_ID"]);

                    n = inviteb.Insert(inviteinfo);

                    // Insert results: zero or more counts as success, -2 and -1 each get their own
                    // message, and any other negative value shows nothing.
                    if (n >= 0)
                    {
                        //写系统管理员日志
                        Log log= new Log();
                        ELog logmodel = new ELog();
                        logmodel.L_Title = "招商代理信息管理";
                      
                        logmodel.L_Content = "添加招商代理类别信息成功";
                        logmodel.L_MF = "招商代理类别管理";
                       
                        // The user id is attached only when UM_ID is non-empty; the same
                        // log-then-alert pattern repeats in every branch below.
                        if (Session["UM_ID"].ToString() != "")
                        {
                            logmodel.UM_ID =Convert.ToInt32( Session["UM_ID"].ToString());
                        }
                        log.add(logmodel);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加招商代理子类别成功.\",\"InviteBusinessTypeList.aspx\");</script>");
                    }
                    else if (n == -2)
                    {
                        Log log = new Log();
                        ELog logmodel = new ELog();
                        logmodel.L_Title = "招商代理管理";
                       
                        logmodel.L_Content = "添加招商代理类别信息失败";
                        logmodel.L_MF = "招商代理类别管理";
                        
                        if (Session["UM_ID"].ToString() != "")
                        {
                            logmodel.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        log.add(logmodel);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加招商代理子类别失败,可重新添加.\",\"InviteBusinessTypeList.aspx\");</script>");
                    }
                    else if (n == -1)
                    {
                        Log log = new Log();
                        ELog logmodel = new ELog();
                        logmodel.L_Title = "招商代理管理";
                    
                        logmodel.L_Content = "添加招商代理类别信息失败";
                        logmodel.L_MF = "招商代理类别管理";
                       
                        if (Session["UM_ID"].ToString() != "")
                        {
                            logmodel.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        log.add(logmodel);
                        // This alert gives no target page, unlike the others, so the user stays on
                        // the form to enter another name.
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"该类别下已有雷同合作子类别,请重新添加.\");</script>");
                    }
                 }
                else
                {
                    // Update takes the id from the query and the parent and IT_BID from the hidden
                    // fields that BindData filled; an empty hidden field makes long.Parse throw,
                    // and the catch below records it.
                    inviteinfo.IT_ID = long.Parse(Request.QueryString["IT_ID"].ToString());
                    inviteinfo.IT_ParentID = long.Parse(hditid.Value.Trim());
                    inviteinfo.IT_BID = long.Parse(hdbid.Value.Trim());
                    n = inviteb.Update(inviteinfo);
                    // Any non-negative result counts as success; every negative one shows the same
                    // edit failure message.
                    if (n >= 0)
                    {
                        Log log = new Log();
                        ELog logmodel = new ELog();
                        logmodel.L_Title = "招商代理管理";
                        
                        logmodel.L_Content = "添加招商代理类别信息失败";
                        logmodel.L_MF = "招商代理类别管理";
                      
                        if (Session["UM_ID"].ToString() != "")
                        {
                            logmodel.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        log.add(logmodel);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"编辑招商代理类别成功.\",\"InviteBusinessTypeList.aspx\");</script>");
                    }
                    else
                    {
                        Log log = new Log();
                        ELog logmodel = new ELog();
                        logmodel.L_Title = "招商代理管理";
                        
                        logmodel.L_Content = "添加招商代理类别信息失败";
                        logmodel.L_MF = "招商代理类别管理";
                      
                        if (Session["UM_ID"].ToString() != "")
                        {
                            logmodel.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        log.add(logmodel);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"编辑指定招商代理类别失败,可重新编辑.\",\"InviteBusinessTypeList.aspx\");</script>");
                    }
                }
            }
            else
            {
                // A root category always gets parent 0 and IT_BID 0.
                inviteinfo.IT_ParentID = 0;
                inviteinfo.IT_BID = 0;
                n = inviteb.Insert(inviteinfo);
                if (n >= 0)
                {
                    Log log = new Log();
                    ELog logmodel = new ELog();
                    logmodel.L_Title = "招商代理管理";
                   
                    logmodel.L_Content = "添加招商代理类别信息失败";
                    logmodel.L_MF = "招商代理类别管理";
                   
                    if (Session["UM_ID"].ToString() != "")
                    {
                        logmodel.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    log.add(logmodel);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加招商代理类别成功.\",\"InviteBusinessTypeList.aspx\");</script>");
                }
                else if (n == -2)
                {
                    Log log = new Log();
                    ELog logmodel = new ELog();
                    logmodel.L_Title = "招商代理管理";
                    
                    logmodel.L_Content = "添加招商代理类别信息失败";
                    logmodel.L_MF = "招商代理类别管理";
                    
                    if (Session["UM_ID"].ToString() != "")
                    {
                        logmodel.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    log.add(logmodel);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加招商代理类别失败,可重新添加.\",\"InviteBusinessTypeList.aspx\");</script>");
                }
                else if (n == -1)
                {
                    Log log = new Log();
                    ELog logmodel = new ELog();
                    logmodel.L_Title = "招商代理管理";
                    
                    logmodel.L_Content = "添加招商代理类别信息失败";
                    logmodel.L_MF = "招商代理类别管理";
                   
                    if (Session["UM_ID"].ToString() != "")
                    {
                        logmodel.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    log.add(logmodel);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"该类别下已有雷同合作类别,请重新添加.\");</script>");
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception, including a parse error on query or hidden values, is written to the
            // error file and no alert is shown.
            BLL.ErrMessage.WriteErrFile(ex, "xyecom");
        }

    }
}
