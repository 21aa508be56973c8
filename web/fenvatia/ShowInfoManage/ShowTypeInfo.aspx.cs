/*
 * Serves the form that adds or edits a show category in a tree of categories stored through
 * BLL.ShowType. On first load, IsUse checks login, licence and the i_ShowType right, ddlBind fills
 * the module list, and PostType reads the Type and SHT_ID query values to choose a mode. With
 * neither value the form makes a new top-level category, Type 0 makes a new child of SHT_ID, and
 * Type 1 edits SHT_ID. The hidden fields hdctid and hdmtid carry the parent id and SHT_BID from
 * the first load to the postback. btadd_Click rereads the same query values to choose Insert or
 * Update, logs the outcome and shows a client alert.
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

public partial class fenvatia_ShowInfoManage_ShowTypeInfo : System.Web.UI.Page
{
    /// <summary>
    /// All setup runs only on the first request. On postback the hidden fields come back with the
    /// form, so the values set here are still there when btadd_Click runs.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // IsUse runs before any data is read, so a request without login or rights ends or
            // redirects before the form is filled.
            IsUse();
            ddlBind();
            PostType();
            // The button's client click returns the result of the page script Input(), so a false
            // result there stops the postback.
            btadd.Attributes.Add("onclick", "javascript:return Input();");
        }
    }
    
    /// <summary>
    /// Guards the page. A missing A_Name session value makes the parent window load the logout page
    /// and ends the response. Otherwise, when the draleviaFactory assembly's product name contains
    /// BUSINESS, the licence check result picks an error page: 0 gives key 004, 1 or 2 give 005, -1
    /// gives 006, and any other value continues. Last, UserPopedom.isuser must grant i_ShowType to
    /// the session's UM_ID, or the request goes to the 001 error page.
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
            
            // Convert.ToInt64 here expects the session to hold a numeric UM_ID whenever A_Name is
            // set.
            bool IsPostRight = UserPopedom.isuser("i_ShowType", Convert.ToInt64(Session["UM_ID"].ToString()));  
            
            if (!IsPostRight)
            {
                String url = "../err.aspx?key=001&url=index.aspx";
                Response.Redirect(url, true);
            }
        }
    }
    
    /// <summary>
    /// Example: ?Type=0&amp;SHT_ID=7 stores 7 in hdctid and shows category 7's name as the
    /// read-only parent. ?Type=1&amp;SHT_ID=7 locks the module list and loads row 7 through
    /// BindData. With either query value missing, the parent box shows the root label. A Type value
    /// that is not an integer makes int.Parse throw here.
    /// </summary>
    private void PostType()
    {
        BLL.ShowType bll = new BLL.ShowType();
        if (Request.QueryString["Type"] != null && Request.QueryString["SHT_ID"] != null)
        {
            if (int.Parse(Request.QueryString["Type"]) == 0)
            {
                // Only a non-empty SHT_ID is parsed; an empty one leaves the parent box unfilled.
                if (Request.QueryString["SHT_ID"].ToString() != "" && Request.QueryString["SHT_ID"].ToString() != null)
                {
                    this.hdctid.Value = Request.QueryString["SHT_ID"].ToString();
                    this.tbpctname.Text = bll.GetShowTypeName(long.Parse(Request.QueryString["SHT_ID"].ToString()));
                    tbpctname.ReadOnly = true;                    
                }
            }
            else if (int.Parse(Request.QueryString["Type"]) == 1)
            {
                ddlmodul.Enabled = false;
                if (Request.QueryString["SHT_ID"].ToString() != "" && Request.QueryString["SHT_ID"].ToString() != null)
                    BindData(long.Parse(Request.QueryString["SHT_ID"]));
            }
        }
        else
        {
            this.tbpctname.Text = "根目录";
            tbpctname.ReadOnly = true;
        }
    }
    
    /// <summary>
    /// Loads one category row by id for editing. hdctid receives the row's parent id, not its own
    /// id, and hdmtid receives its SHT_BID, because btadd_Click rebuilds the Update model from
    /// these hidden fields. The category's own id is read again from the query string. A parent id
    /// of 0 shows the root label instead of looking up a name. If no row matches, an alert sends
    /// the user back to ShowTypeList.aspx.
    /// </summary>
    private void BindData(long ctid)
    {
        BLL.ShowType bll = new BLL.ShowType();
        string strWhere = " where SHT_ID =" + ctid;

        DataTable dt = bll.GetDataTable(strWhere, "");
        if (dt.Rows.Count > 0)
        {
            tbctname.Text = dt.Rows[0]["SHT_Name"].ToString();
            this.hdctid.Value = dt.Rows[0]["SHT_ParentID"].ToString();
            if (long.Parse(dt.Rows[0]["SHT_ParentID"].ToString()) == 0)
                tbpctname.Text = "根目录";
            else  
                tbpctname.Text = bll.GetShowTypeName(long.Parse(dt.Rows[0]["SHT_ParentID"].ToString()));

            tbpctname.ReadOnly = true;
            this.hdmtid.Value = dt.Rows[0]["SHT_BID"].ToString();
            // SelectedValue has to match an item that ddlBind added, which is why Page_Load runs
            // ddlBind before PostType.
            ddlmodul.SelectedValue = dt.Rows[0]["M_ID"].ToString();
        }
        else
            ClientScript.RegisterClientScriptBlock(GetType(), "01",  "<script>alertmsg(\"抱歉,你要编辑的展会类别信息错误,可重新选择.\",\"ShowTypeList.aspx\");</script>");
    }
    
    /// <summary>
    /// Fills ddlmodul from BLL.Module.GetDataTable(5), using M_CName as the text and M_ID as the
    /// value. It then puts a fixed item with value 5 at index 0, so that item is the default
    /// selection for new categories.
    /// </summary>
    protected void ddlBind()
    {
        BLL.Module bll = new BLL.Module();
        DataTable dt = bll.GetDataTable(5);
        for (int i=0;i<dt.Rows.Count;i++)
        {
            ddlmodul.Items.Add(new ListItem(dt.Rows[i]["M_CName"].ToString(), dt.Rows[i]["M_ID"].ToString()));
        }
        ddlmodul.Items.Insert(0, new ListItem("展会信息", "5"));
    }    
  
    /// <summary>
    /// Checks access again on postback, because Page_Load skips IsUse then. With no session, IsUse
    /// ends the response; without the right, the redirect ends it. The model takes its name from
    /// tbctname and its module from ddlmodul, and the query string then picks the action the same
    /// way PostType does. For inserts, a result of 0 or more counts as success and -2 and -1 get
    /// their own messages. For updates, any negative result is a failure. Every outcome writes a
    /// Log entry, tagged with UM_ID when the session holds one.
    /// </summary>
    protected void btadd_Click(object sender, EventArgs e)
    {
        if (Session["A_Name"] == null)
        {
            IsUse();
        }
        else if (!UserPopedom.isuser("i_ShowType", Convert.ToInt64(Session["UM_ID"].ToString())))
        {
            Response.Redirect("../err.aspx?key=001&url=index.aspx", true);
        }
        try
        {
            int result = 0;
            ShowType bll = new ShowType();
            ShowTypeInfo model = new ShowTypeInfo();

            model.SHT_Name = tbctname.Text;
            model.M_ID    = Convert.ToInt32(ddlmodul.SelectedValue);
            if (Request.QueryString["Type"] != null && Request.QueryString["SHT_ID"] != null)
            {
                if (int.Parse(Request.QueryString["Type"]) == 0)
                {
                    // A child's SHT_BID comes from the session, which ShowTypeList sets when it
                    // lists the children of a top-level category; if it is absent, the model keeps
                    // its default.
                    if (Session["SHT_BID"] != null)
                        model.SHT_BID = long.Parse(Session["SHT_BID"].ToString());
                    // In this mode the SHT_ID in the query is the parent of the new row, not the
                    // row's own id.
                    model.SHT_ParentID = Convert.ToInt64(Request.QueryString["SHT_ID"]);
                    result = bll.Insert(model);
                    if (result >= 0)
                    {
                        Log log = new Log();
                        ELog log_me = new ELog();
                        log_me.L_Title = "展会信息管理";
                        log_me.L_Content = "添加展会信息类别信息成功";
                        log_me.L_MF = "展会信息类别管理";
                        if (Session["UM_ID"].ToString() != "")
                        {
                            log_me.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        log.add(log_me);
                        ClientScript.RegisterClientScriptBlock(GetType(), "01",
                           "<script>alertmsg(\"添加展会信息子类别成功.\",\"ShowTypeList.aspx\");</script>"
                           );
                    }
                    else if (result == -2)
                    {
                        Log log = new Log();
                        ELog log_me = new ELog();
                        log_me.L_Title = "展会信息管理";
                        log_me.L_Content = "添加展会信息类别信息失败";
                        log_me.L_MF = "展会信息类别管理";
                        if (Session["UM_ID"].ToString() != "")
                        {
                            log_me.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        log.add(log_me);
                        ClientScript.RegisterClientScriptBlock(GetType(), "01",
                           "<script>alertmsg(\"添加展会信息子类别失败,可重新添加.\",\"ShowTypeList.aspx\");</script>"
                           );
                    }
                    else if (result == -1)
                    {
                        Log log = new Log();
                        ELog log_me = new ELog();
                        log_me.L_Title = "展会信息管理";
                        log_me.L_Content = "添加展会信息类别信息失败";
                        log_me.L_MF = "展会信息类别管理";
                        if (Session["UM_ID"].ToString() != "")
                        {
                            log_me.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        log.add(log_me);
                        // Unlike the other alerts, this one passes no return page, so the user
                        // stays on the form to change the name.
                        ClientScript.RegisterClientScriptBlock(GetType(), "01",
                           "<script>alertmsg(\"该类别下已有雷同展会子类别,请重新添加.\");</script>"
                           ); 
                    }
                }
                else
                {
                    // Update takes the row id from the query string, and the parent id and SHT_BID
                    // from the hidden fields that BindData filled on the first load.
                    model.SHT_ID = long.Parse(Request.QueryString["SHT_ID"].ToString());
                    model.SHT_BID = long.Parse(this.hdmtid.Value.Trim());
                    model.SHT_ParentID = long.Parse(this.hdctid.Value.Trim());
                    result = bll.Update(model);
                    if (result >= 0)
                    {
                        Log log = new Log();
                        ELog log_me = new ELog();
                        log_me.L_Title = "展会信息管理";
                        log_me.L_Content = "编辑展会信息类别信息成功";
                        log_me.L_MF = "展会信息类别管理";
                        if (Session["UM_ID"].ToString() != "")
                        {
                            log_me.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        log.add(log_me);
                        ClientScript.RegisterClientScriptBlock(GetType(), "01",
                           "<script>alertmsg(\"编辑展会信息类别成功.\",\"ShowTypeList.aspx\");</script>"
                           );
                    }
                    else
                    {
                        Log log = new Log();
                        ELog log_me = new ELog();
                        log_me.L_Title = "展会信息管理";
                        log_me.L_Content = "编辑展会信息类别信息失败";
                        log_me.L_MF = "展会信息类别管理";
                        if (Session["UM_ID"].ToString() != "")
                        {
                            log_me.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        log.add(log_me);
                        ClientScript.RegisterClientScriptBlock(GetType(), "01",
                           "<script>alertmsg(\"编辑指定展会信息类别失败,可重新编辑.\",\"ShowTypeList.aspx\");</script>"
                        );
                    }
                }
            }
            else
            {
                // A category added with no query values is top level: parent 0 and SHT_BID 0,
                // which places it under ShowTypeList's default SHT_ParentID = 0 filter.
                model.SHT_ParentID = 0;
                model.SHT_BID = 0;
                result = bll.Insert(model);
                if (result >= 0)
                {
                    Log log = new Log();
                    ELog log_me = new ELog();
                    log_me.L_Title = "展会信息管理";
                    log_me.L_Content = "添加展会信息类别信息成功";
                    log_me.L_MF = "展会信息类别管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        log_me.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    log.add(log_me);
                    ClientScript.RegisterClientScriptBlock(GetType(), "01",
                       "<script>alertmsg(\"添加展会信息类别成功.\",\"ShowTypeList.aspx\");</script>"
                       );
                }
                else if (result == -2)
                {
                    Log log = new Log();
                    ELog log_me = new ELog();
                    log_me.L_Title = "展会信息管理";
                    log_me.L_Content = "添加展会信息类别信息失败";
                    log_me.L_MF = "展会信息类别管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        log_me.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    log.add(log_me);
                    ClientScript.RegisterClientScriptBlock(GetType(), "01",
                       "<script>alertmsg(\"添加展会信息类别失败,可重新添加.\",\"ShowTypeList.aspx\");</script>"
                       );
                }
                else if (result == -1)
                {
                    Log log = new Log();
                    ELog log_me = new ELog();
                    log_me.L_Title = "展会信息管理";
                    log_me.L_Content = "添加展会信息类别信息失败";
                    log_me.L_MF = "展会信息类别管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        log_me.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    log.add(log_me);
                    ClientScript.RegisterClientScriptBlock(GetType(), "01",
                       "<script>alertmsg(\"该类别下已有雷同展会类别,请重新添加.\");</script>"
                       );
                }
            }
        }

        catch (Exception ex)
        {
            // Any exception, such as a non-numeric value in the query string or hidden fields, is
            // written to the error file and no alert is shown.
            ErrMessage.WriteErrFile(ex, "xyecom");
        }  
    }
}
