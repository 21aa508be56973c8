/*
 * Serves the form that adds or edits an advertising place type, with the mode chosen from the Type
 * and AT_ID query-string values. Every request first passes IsUse, which sends users without a
 * session name to the logout page and redirects to an error page when the licence or permission
 * check fails. On the first load PostType fills the parent-name box: Type 0 shows the parent named
 * by AT_ID, Type 1 has BindData load the row being edited, and no parameters gives the root label.
 * The hidden adtypeid field carries the parent id into btadd_Click and btcancoo_ServerClick, which
 * test the same query string again to choose between adding a child, updating and adding a root
 * type.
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

public class fenvatia_advertising_AdPlaceType : System.Web.UI.Page
{
    protected TextBox tbadtypename;
    protected TextBox tbpadtypename;
    /// <summary>
    /// Holds the parent type's id: the AT_ID from the query string when adding a child, or the
    /// row's AT_PID when editing; the click handlers read it back on postback.
    /// </summary>
    protected HtmlInputHidden adtypeid;
    protected TextBox tbadtypeexp;
    protected Button btadd;
    protected HtmlInputButton btcancoo;
    protected HtmlForm form1;
   
    protected void Page_Load(object sender, EventArgs e)
    {
        // IsUse runs before the IsPostBack test, so the session, licence and permission checks
        // also guard postbacks such as the save button.
        IsUse();
        if (!IsPostBack)
        {
            // The click runs the page script Input(); when it returns false the browser does not
            // post back.
            btadd.Attributes.Add("onclick", "javascript:return Input();");
            PostType();
        }
    }
    private void IsUse()
    {
        // Response.End stops the request here, so the permission lookup below, which parses
        // Session["UM_ID"], does not run without a session name.
        if (Session["A_Name"] == null)
        {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
        }
        else
        {
            //用于检测版本
            if (System.Diagnostics.FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
            {
                // The licence is checked only when the product name of draleviaFactory.dll contains
                // BUSINESS. Codes 0, 1 or 2, and -1 each lead to their own error page; any other
                // code lets the request through.
                int resultcode= draleviaCommon.Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
                if (resultcode == 0)
                {
                    Response.Redirect("../err.aspx?key=004", true);
                }
                else if (resultcode == 1 || resultcode == 2)
                {
                    Response.Redirect("../err.aspx?key=005", true);
                }
                else if (resultcode == -1)
                {
                    Response.Redirect("../err.aspx?key=006", true);
                }
            }
            // Session["UM_ID"] must hold a number or Convert.ToInt64 throws; users whom
            // UserPopedom.isuser refuses for b_AdPlaceType are redirected.
            bool isuser = UserPopedom.isuser("b_AdPlaceType", Convert.ToInt64(Session["UM_ID"].ToString()));
            if (!isuser)
            {
                string messageStr;
                messageStr = "../err.aspx?key=001";
                Response.Redirect(messageStr, true);
            }
        }
    }
    //新增提交并绑定类别
    private void PostType()
    {
        // Both parameters must be present for the add-child or edit modes; otherwise the form
        // creates a root type.
        if (Request.QueryString["Type"] != null && Request.QueryString["AT_ID"] != null)
        {
            if (int.Parse(Request.QueryString["Type"]) == 0)
            {
                // A non-empty AT_ID becomes the hidden parent id, and its name fills the locked
                // parent box; for example ?Type=0&AT_ID=5 preloads parent 5.
                if (Request.QueryString["AT_ID"].ToString () != "" && Request.QueryString["AT_ID"].ToString () != null)
                {
                    adtypeid.Value = Request.QueryString["AT_ID"].ToString();
                    tbpadtypename.Text = AdPlaceTypeFactory.GetAdPlaceTypeName(int.Parse(Request.QueryString["AT_ID"]));
                    tbpadtypename.ReadOnly = true;
                }
            }//修改提交并绑定类别
            else if (int.Parse(Request.QueryString["Type"]) == 1)
            {
                if (Request.QueryString["AT_ID"].ToString () != "" && Request.QueryString["AT_ID"].ToString () != null)
                    BindData(int.Parse(Request.QueryString["AT_ID"]));
            }
        }
        else
        {
            // With no query string the new type is a root, so the parent box shows the root label
            // and is locked.
            tbpadtypename.Text = "根目录";
            tbpadtypename.ReadOnly = true;
        }
    }
    //修改绑定
    protected void BindData(int id)
    {
        // The id is an int, so the filter is built from a number; for example id 7 gives "where
        // AT_ID=7".
        string id1 = "where AT_ID=" + id ;
        DataTable dt = AdPlaceTypeFactory .GetDataTable (id1,"");
        if (dt.Rows.Count > 0)
        {
            tbadtypename.Text = dt.Rows[0]["AT_Name"].ToString();
            tbadtypeexp.Text = dt.Rows[0]["AT_Alt"].ToString();
            // The hidden field receives the parent id, not the row's own id; btadd_Click writes it
            // back as AT_PID, so an edit keeps the type under the same parent.
            adtypeid.Value = dt.Rows[0]["AT_PID"].ToString();
            // Parent id 0 marks a root type, which is shown with the root label instead of a name
            // lookup.
            if (int.Parse(dt.Rows[0]["AT_PID"].ToString()) == 0)
            {
                tbpadtypename.Text = "根目录";
            }
            else
            {
                tbpadtypename.Text = AdPlaceTypeFactory.GetAdPlaceTypeName(int.Parse(dt.Rows[0]["AT_PID"].ToString()));
            }
            tbpadtypename.ReadOnly = true;
        }
    }
    /// <summary>
    /// Builds an AdPlaceType from the form, then uses the same query-string test as PostType to add
    /// a child, update or add a root type; the factory's return value picks the log text and the
    /// alertmsg script.
    /// </summary>
    protected void btadd_Click(object sender, EventArgs e)
    {
        try
        {
            int retidval = 0;
            int reval = 0;
            AdPlaceType added = new AdPlaceType();
            // When the name box is empty, AT_Name is left unset on the new object.
            if (tbadtypename.Text.ToString() != "")
                added.AT_Name = tbadtypename.Text;
            added.AT_Alt = tbadtypeexp.Text;
            Log log = new Log();
            ELog elog = new ELog();
            elog.L_Title = "广告模块管理";
            elog.L_MF = "广告类别管理";
            // If Session["UM_ID"] is missing, ToString throws, and the catch block below handles
            // it.
            if (Session["UM_ID"].ToString() != "")
            {
                elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }
            //添加广告子类型
            if (Request.QueryString["Type"] != null && Request.QueryString["AT_ID"] != null)
            {
                //addsontype
                if (int.Parse(Request.QueryString["Type"]) == 0)
                {
                    added.AT_PID = System.Convert.ToInt32(Request.QueryString["AT_ID"].ToString());
                    // Add returns a status and puts the new id in retidval; the branches below
                    // treat zero or more as success, -2 as a failed insert and -1 as a duplicate
                    // name.
                    reval = AdPlaceTypeFactory.Add(added, out retidval);
                    if (reval >= 0)
                    {
                        elog.L_Content = "添加广告子类别成功";
                        log.add(elog);
                        // On success the script goes to AdPtList.aspx filtered by the parent; for
                        // example AT_ID=5 gives AT_PID=5.
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加子类别成功.\",\"AdPtList.aspx?AT_PID=" + int.Parse(Request.QueryString["AT_ID"].ToString()) + "\")</script>");  
                    }
                    else if (reval == -2)
                    {
                        elog.L_Content = "添加广告类子别失败";
                        log.add(elog);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加子类别失败.\",\"AdPtList.aspx?AT_PID=" + int.Parse(Request.QueryString["AT_ID"].ToString()) + "\")</script>");  
                    }//名字重复
                    else if (reval == -1)
                    {
                        elog.L_Content = "添加广告子类别失败,该类别名称已经存在";
                        log.add(elog);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg('该广告位类别名称已经存在!请重新输入.','',false)</script>");
                    }
                }//修改广告类别
                else 
                {
                    //updatetype
                    added.AT_ID = int.Parse(Request.QueryString["AT_ID"].ToString());
                    // Any Type other than 0 arrives here as an update of AT_ID, and the parent
                    // comes from the hidden field that BindData filled.
                    added.AT_PID = int.Parse(adtypeid.Value.Trim());
                    // Update reports only success (zero or more) or failure, with no separate
                    // duplicate-name case.
                    reval = AdPlaceTypeFactory.Update(added);
                    if (reval >= 0)
                    {
                        elog.L_Content = "修改广告类别成功";
                        log.add(elog);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>alertmsg(\"修改广告类别成功.\",\"AdPtList.aspx?AT_PID=" + int.Parse(adtypeid.Value.Trim()) + "\")</script>");
                    }
                    else
                    {
                        elog.L_Content = "修改广告类别失败";
                        log.add(elog);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"修改广告类别失败,可以选择重新操作.\",\"AdPtList.aspx\")</script>");
                    }
                }
            }
            else
            {
                // A root type has AT_PID 0, the same value that BindData and the list page treat
                // as the root.
                added.AT_PID = 0;
                reval = AdPlaceTypeFactory.Add(added, out  retidval);
                if (reval >= 0)
                {
                    elog.L_Content = "添加广告根类别成功";
                    log.add(elog);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加根广告类别成功\",\"AdPtList.aspx\")</script>");
                }
                else if (reval == -2)
                {
                    elog.L_Content = "添加广告根类别失败";
                    log.add(elog);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加根广告类别失败,可以选择重新操作.\",\"AdPtList.aspx\")</script>");
                }
                else if (reval == -1)
                {
                    elog.L_Content = "添加广告根类别失败,该名称已经存在";
                    log.add(elog);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg('该广告位类别名称已经存在!请重新输入名称.','',false)</script>");
                }
           }
        }
        catch (Exception ex)
        {
            // Any exception, including a non-numeric query value reaching int.Parse, is written to
            // the error file, and the page renders without an alert.
            BLL.ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }
    /// <summary>
    /// Cancel returns to AdPlaceTypeList.aspx: to the top level in add-child mode, or to the
    /// parent's level, taken from adtypeid, when editing.
    /// </summary>
    protected void btcancoo_ServerClick(object sender, EventArgs e)
    {
        if (Request.QueryString["Type"] != null && Request.QueryString["AT_ID"] != null)
        {
            if (int.Parse(Request.QueryString["Type"]) == 0)
                ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>window.location.href = \"AdPlaceTypeList.aspx\";</script>");
            else
                ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>window.location.href = \"AdPlaceTypeList.aspx?AT_PID=" + int.Parse(adtypeid.Value.Trim()) + "\";</script>");
        }
        else
        {
            ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>window.location.href = \"AdPlaceTypeList.aspx\"</script>");
        }
    }
}
