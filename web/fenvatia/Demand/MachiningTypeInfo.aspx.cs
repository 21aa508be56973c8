/*
 * Maintains the tree of machining categories, adding a top-level category, adding a child under a
 * given category, or renaming an existing one, depending on the Type and MT_ID query values. Every
 * request first passes the login, licence and permission checks in IsUse. On first load the module
 * list is filled before PostType reads the query, so an edit can preselect the stored module. On
 * submit, btadd_Click reads the same query values again to choose insert or update, records the
 * outcome in the operation log, and answers with a client-side alertmsg call that usually returns
 * to MachiningTypeList.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using Model;

public partial class fenvatia_Demand_MachiningTypeInfo :System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs on postbacks too, so a session that expires between loading the form and
        // submitting it is turned away before btadd_Click executes.
        IsUse();
        if (!IsPostBack)
        {
            // ddlBind must run before PostType, because BindData sets ddlmodul.SelectedValue and
            // that value can only be matched against list items that already exist.
            ddlBind();
            PostType();
            // The button posts back only when the page's client-side Input() function returns
            // true.
            btadd.Attributes.Add("onclick", "javascript:return Input();");

        }
    }
    /// <summary>
    /// 判断用户是否登录，判断是否具有访问权限：
    /// </summary>
    private void IsUse()
    {
        //判断是否得到使用授权
        if (Session["A_Name"] == null)
        {
            // With no logged-in name in the session, the whole parent window is sent to the logout
            // page, and Response.End stops the request so none of the later checks run.
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
        }
        else
        {
            // The licence check applies only when the product name of the factory assembly in /bin
            // contains "BUSINESS"; otherwise it is skipped entirely.
            if (System.Diagnostics.FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
            {
                // Each listed return value leads to the error page under its own key; any value
                // other than 0, 1, 2 and -1 lets the request continue to the permission check.
                int num = draleviaCommon.Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
                if (num == 0)
                {
                    // Passing true ends the response, so nothing after a licence redirect runs.
                    Response.Redirect("../err.aspx?key=004", true);
                }
                else if (num == 1 || num == 2)
                {
                    Response.Redirect("../err.aspx?key=005", true);
                }
                else if (num == -1)
                {
                    Response.Redirect("../err.aspx?key=006", true);
                }
            }
            //判断用户权限
            if (draleviaFactory.UserPopedom.isuser("i_MachiningType", Convert.ToInt64(Session["UM_ID"].ToString())) == false)
            {
                // A denied user is sent to the error page with index.aspx as the return URL.
                string url = "../err.aspx?key=001&url=index.aspx";
                Response.Redirect(url, true);
            }
        }
    }
    private void PostType()
    {
        MachiningType mt = new MachiningType();
        // Both query values must be present; if either is missing the page is in top-level add
        // mode and the parent box shows the fixed root label.
        if (Request.QueryString["Type"] != null && Request.QueryString["MT_ID"] != null)
        {
            // Type 0 means adding a child: hdmtid holds the parent ID taken from MT_ID, and the
            // parent's name is shown read-only. A non-numeric Type makes int.Parse throw here,
            // outside any try block.
            if (int.Parse(Request.QueryString["Type"]) == 0)
            {
                if (Request.QueryString["MT_ID"].ToString() != "" && Request.QueryString["MT_ID"].ToString() != null)
                {
                    hdmtid.Value = Request.QueryString["MT_ID"].ToString();
                    tbpmtname.Text = mt.GetMachiningTypeName(long.Parse(Request.QueryString["MT_ID"].ToString()));
                    tbpmtname.ReadOnly = true;
                }
            }
            else if (int.Parse(Request.QueryString["Type"]) == 1)
            {
                // Type 1 means editing the category MT_ID, and the disabled list only displays its
                // stored module. Any other Type value leaves the form empty and the parent box
                // editable.
                ddlmodul.Enabled = false;
                if (Request.QueryString["MT_ID"].ToString() != "" && Request.QueryString["MT_ID"].ToString() != null)
                    BindData(long.Parse(Request.QueryString["MT_ID"]));
            }
        }
        else
        {
            tbpmtname.Text = "根目录";
            tbpmtname.ReadOnly = true;
        }
    }
    /// <summary>
    /// With no matching row, an alert is shown instead and the user is sent back to the list.
    /// </summary>
    private void BindData(long ctid)
    {
        BLL.MachiningType stbll = new BLL.MachiningType();
        // The ID arrives as a long, so the filter is plain digits, for example " where MT_ID =15".
        string strWhere = " where MT_ID =" + ctid;
        DataTable dt = stbll.GetDataTable(strWhere, "");
        if (dt.Rows.Count > 0)
        {
            tbmtname.Text = dt.Rows[0]["MT_Name"].ToString();
            // Here hdmtid receives the record's parent ID rather than its own ID, which is the
            // same meaning it has in add-child mode.
            hdmtid.Value = dt.Rows[0]["MT_ParentID"].ToString();
            // A parent ID of 0 marks a top-level category, so the fixed root label is shown
            // instead of a looked-up name.
            if (long.Parse(dt.Rows[0]["MT_ParentID"].ToString()) == 0)
                tbpmtname.Text = "根目录";
            else
                tbpmtname.Text = stbll.GetMachiningTypeName(long.Parse(dt.Rows[0]["MT_ParentID"].ToString()));
            tbpmtname.ReadOnly = true;
            hdbid.Value = dt.Rows[0]["MT_BID"].ToString();
            // M_ID has to match a value that ddlBind loaded for the stored module to be
            // preselected.
            ddlmodul.SelectedValue = dt.Rows[0]["M_ID"].ToString();
        }
        else
            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"抱歉,你要编辑的加工类别信息错误,可重新选择.\",\"MachiningTypeList.aspx\");</script>");
    }
    protected void ddlBind()
    {
        BLL.Module mbll = new BLL.Module();
        DataTable dt = mbll.GetDataTable(2);
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            // Each returned module row becomes one item, with M_CName as the text and M_ID as the
            // value.
            ddlmodul.Items.Add(new ListItem(dt.Rows[i]["M_CName"].ToString(), dt.Rows[i]["M_ID"].ToString()));
        }
        // A fixed entry with value "2" is inserted at index 0. It is therefore selected by default
        // for new categories, and the list still offers one choice when the query returns no rows.
        ddlmodul.Items.Insert(0, new ListItem("加工信息", "2"));
    }

    protected void btadd_Click(object sender, EventArgs e)
    {
        try
        {
            int num = 0;
            BLL.MachiningType stbll = new BLL.MachiningType();
            Model.MachiningTypeInfo st = new Model.MachiningTypeInfo();
            st.MT_Name = tbmtname.Text;
            //判断type以及ID
            if (Request.QueryString["Type"] != null && Request.QueryString["MT_ID"] != null)
            {
                if (int.Parse(Request.QueryString["Type"]) == 0)
                {
                    // MachiningTypeList sets Session["MT_BID"] while listing the children of a
                    // category whose own MT_BID is 0; without it, MT_BID keeps the model's
                    // default.
                    if (Session["MT_BID"] != null)
                        st.MT_BID = long.Parse(Session["MT_BID"].ToString());
                    st.MT_ParentID = Convert.ToInt64(Request.QueryString["MT_ID"]);
                    st.M_ID = Convert.ToInt32(ddlmodul.SelectedValue.ToString());
                    // Insert results: any value of 0 or more is success, -2 is a failed insert,
                    // and -1 is reported as a duplicate category under this parent. Other negative
                    // values show no alert and write no log.
                    num = stbll.Insert(st);
                    if (num >= 0)
                    {
                        draleviaFactory.Log log = new draleviaFactory.Log();
                        draleviaFactory.ELog ELog = new draleviaFactory.ELog();
                        ELog.L_Title = "加工信息管理";
                        ELog.L_Content = "添加加工信息类别信息成功";
                        ELog.L_MF = "加工信息类别管理";
                        // UM_ID is assigned only when the session value is non-empty; otherwise
                        // the log entry keeps the ELog default.
                        if (Session["UM_ID"].ToString() != "")
                        {
                            ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        log.add(ELog);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加加工子类别成功.\",\"MachiningTypeList.aspx\");</script>");

                    }

                    else if (num == -2)
                    {
                        draleviaFactory.Log log = new draleviaFactory.Log();
                        draleviaFactory.ELog ELog = new draleviaFactory.ELog();
                        ELog.L_Title = "加工信息管理";
                        ELog.L_Content = "添加加工信息类别信息失败";
                        ELog.L_MF = "加工信息类别管理";
                        if (Session["UM_ID"].ToString() != "")
                        {
                            ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        log.add(ELog);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加加工子类别失败,可重新添加.\",\"MachiningTypeList.aspx\");</script>");

                    }
                    else if (num == -1)
                    {
                        draleviaFactory.Log log = new draleviaFactory.Log();
                        draleviaFactory.ELog ELog = new draleviaFactory.ELog();
                        ELog.L_Title = "加工信息管理";
                        ELog.L_Content = "添加加工信息类别信息失败";
                        ELog.L_MF = "加工信息类别管理";
                        if (Session["UM_ID"].ToString() != "")
                        {
                            ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        log.add(ELog);
                        // This alert passes no return URL, so the user stays on the form to
                        // correct the name.
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"该类别下已有雷同加工子类别,请重新添加.\");</script>");
                    }
                }
                else
                {
                    // Every Type other than 0 ends up here as an update. Only MT_Name and MT_ID
                    // are assigned, so parent, MT_BID and module reach Update with the model's
                    // default values.
                    st.MT_ID = long.Parse(Request.QueryString["MT_ID"].ToString());
                    num = stbll.Update(st);
                    // Unlike insert, every negative Update result is handled as one general
                    // failure.
                    if (num >= 0)
                    {
                        draleviaFactory.Log log = new draleviaFactory.Log();
                        draleviaFactory.ELog ELog = new draleviaFactory.ELog();
                        ELog.L_Title = "加工信息管理";
                        ELog.L_Content = "编辑加工信息类别信息成功";
                        ELog.L_MF = "加工信息类别管理";
                        if (Session["UM_ID"].ToString() != "")
                        {
                            ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        log.add(ELog);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"编辑加工信息类别成功.\",\"MachiningTypeList.aspx\");</script>");
                    }

                    else
                    {
                        draleviaFactory.Log log = new draleviaFactory.Log();
                        draleviaFactory.ELog ELog = new draleviaFactory.ELog();
                        ELog.L_Title = "加工信息管理";
                        ELog.L_Content = "编辑加工信息类别信息失败";
                        ELog.L_MF = "加工信息类别管理";
                        if (Session["UM_ID"].ToString() != "")
                        {
                            ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        }
                        log.add(ELog);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"编辑指定加工类别失败,可重新编辑.\",\"MachiningTypeList.aspx\");</script>");
                    }
                }
            }
            else//添加顶级栏目类
            {
                // A top-level category always gets parent 0 and MT_BID 0. The 0 is the value
                // MachiningTypeList checks before it stores a parent's ID in Session["MT_BID"].
                st.MT_ParentID = 0;
                st.MT_BID = 0;
                st.M_ID = Convert.ToInt32(ddlmodul.SelectedValue.ToString());
                num = stbll.Insert(st);
                if (num >= 0)
                {
                    draleviaFactory.Log log = new draleviaFactory.Log();
                    draleviaFactory.ELog ELog = new draleviaFactory.ELog();
                    ELog.L_Title = "加工信息管理";
                    ELog.L_Content = "添加加工信息类别信息成功";
                    ELog.L_MF = "加工信息类别管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    log.add(ELog);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加加工信息类别成功.\",\"MachiningTypeList.aspx\");</script>");
                }

                else if (num == -2)
                {
                    draleviaFactory.Log log = new draleviaFactory.Log();
                    draleviaFactory.ELog ELog = new draleviaFactory.ELog();
                    ELog.L_Title = "加工信息管理";
                    ELog.L_Content = "添加加工信息类别信息失败";
                    ELog.L_MF = "加工信息类别管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    log.add(ELog);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加加工类别失败,可重新添加.\",\"MachiningTypeList.aspx\");</script>");
                }
                else if (num == -1)
                {
                    draleviaFactory.Log log = new draleviaFactory.Log();
                    draleviaFactory.ELog ELog = new draleviaFactory.ELog();
                    ELog.L_Title = "加工信息管理";
                    ELog.L_Content = "添加加工信息类别信息失败";
                    ELog.L_MF = "加工信息类别管理";
                    if (Session["UM_ID"].ToString() != "")
                    {
                        ELog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                    }
                    log.add(ELog);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"该类别下已有雷同加工类别,请重新添加.\");</script>");
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception, including one from a non-numeric query value, is only written to the
            // error file; the user gets no alert and the form is shown again.
            ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }
}
