/*
 * Shows modules in a paged grid for signed-in users, after a login check, an optional licence
 * check and a module permission check. Page_Load runs the checks on every request but binds only
 * on the first load. Later pages come through the pager's PageChanged event, which rebinds using
 * the pager's current page. Each bound row is adjusted for numbering, parent label, links by
 * module level and state text. Row commands delete a module with its records and folders, or flip
 * its state, then log the action and reload through client script.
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
using System.Data.OleDb;

using BLL;
using Model;
using System.IO;

public partial class fenvatia_ModuleManage_ModuleList : System.Web.UI.Page
{
    #region page's funtion
    /// <summary>
    /// The access checks run before anything else, so postbacks are checked too.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //权限检测
        IsUse();

        if (!IsPostBack)
        {
            // Set before the first bind, because gvListDataBind passes Page1.PageSize and
            // Page1.CurPage to the paging query.
            Page1.PageSize = 10;
            gvListDataBind();
        }
    }
    /// <summary>
    /// Each failing check ends the request: a missing A_Name writes a redirect script and ends the
    /// response, and the redirects below pass true. The licence check applies only when the factory
    /// assembly's product name contains "BUSINESS".
    /// </summary>
    private void IsUse()
    {
        int GetUserpermissionLevel;
        string redirectStr;
        if (Session["A_Name"] == null)
        {
            // The script targets window.parent, so a framed page sends the whole window to the
            // logout page.
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
        }
        else
        {
            ///注册,无限制权限验证
            # region
            if (FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)//证书验证
            {
                // Results 0, 1 or 2, and -1 each redirect to an error page with its own key. Any
                // other value lets the request go on.
                GetUserpermissionLevel = draleviaCommon.Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
                if (GetUserpermissionLevel == 0)
                {
                    Response.Redirect("../err.aspx?key=004", true);
                }
                else if (GetUserpermissionLevel == 1 || GetUserpermissionLevel == 2)
                {
                    Response.Redirect("../err.aspx?key=005", true);
                }
                else if (GetUserpermissionLevel == -1)
                {
                    Response.Redirect("../err.aspx?key=006", true);
                }
            }
            # endregion //注册,无限制权限验证

            // Session["UM_ID"] must be present here, since it is read and converted to Int64 for
            // the "b_Module" permission.
            if (draleviaFactory.UserPopedom.isuser("b_Module", Convert.ToInt64(Session["UM_ID"].ToString())) == false)//权限验证
            {
                redirectStr = "../err.aspx?key=001";
                Response.Redirect(redirectStr, true);
            }
        }
    }
    /// <summary>
    /// Requests one page of uv_module rows ordered by M_Order, with M_ID as the paging key.
    /// </summary>
    private void gvListDataBind()
    {
        lblMessage.Text = "";
        string GTables, GWhere, fields, PageStr, key;

        #region //列表数据绑定
        GTables = "uv_module";
        GWhere = " where 1=1 ";
        fields = " * ";
        PageStr = " order by M_Order ";
        key = "M_ID";
        DataTable dt = draleviaCommon.Function.GetPages(Page1.PageSize, Page1.CurPage, GWhere, PageStr, GTables, fields, key);                               
            
        if (dt.Rows.Count > 0)
        {
            gvList.DataSource = dt;
            gvList.DataBind();
        }
        else
        {
            lblMessage.Text = "没有相关模块信息！";

            // DataBind is still called without assigning a source, and the label shows the
            // no-module message instead.
            gvList.DataBind();
        }
        #endregion //列表数据绑定
    }
    #endregion

    #region 用户界面控件事件
    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }
    /// <summary>
    /// Wires Load and the pager's PageChanged event; it runs from OnInit before the base call.
    /// </summary>
    private void InitializeComponent()
    {
        this.Load += new System.EventHandler(this.Page_Load);
        Page1.PageChanged += new fenvatia_UserControl_page.EventHandler(this.Page1_PageChanged);
    }
    private void Page1_PageChanged(object sender, System.EventArgs e)
    {
        gvListDataBind();
    }

    /// <summary>
    /// 数据列表显示数据时控件的事件
    /// </summary>
    protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Numbering is 1-based within the current page. The third row shows 3 on every page,
            // because RowIndex restarts at 0 on each bind.
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);


            // GridView renders an empty or null bound value as "&nbsp;", so a module with no
            // parent name is shown as a base module.
            if (e.Row.Cells[5].Text == "&nbsp;")
                e.Row.Cells[5].Text = "基本模块";

            // An M_PID of "0" marks a top-level module. It gets a create-sub-module link with its
            // M_ID and shown name in cell 7, plain text in cell 8, and cell 11 disabled. Sub
            // modules get plain text in cell 7 and a template-management link in cell 8.
            if (gvList.DataKeys[e.Row.RowIndex]["M_PID"].ToString() == "0")//只有基本模块才有创建子模块连接
            {
                e.Row.Cells[11].Enabled = false;

                HyperLink hlCreateSubModel = new HyperLink();
                hlCreateSubModel.Text = "创建子模块";
                hlCreateSubModel.NavigateUrl = "ModuleAdd.aspx?m_id=" + gvList.DataKeys[e.Row.RowIndex]["M_ID"].ToString() + "&m_name=" + e.Row.Cells[3].Text;

                e.Row.Cells[7].Controls.Add(hlCreateSubModel);

                e.Row.Cells[8].Text = "模板管理";
            }
            else
            {
                e.Row.Cells[7].Text = "创建子模块";

                //加入模板管理连接，只于子模块加入
                HyperLink hlTemplatesManage = new HyperLink();
                hlTemplatesManage.Text = "模板管理";
                hlTemplatesManage.NavigateUrl = "../TemplatesManage/PublicTemplateTree.aspx?m_id=" + gvList.DataKeys[e.Row.RowIndex]["M_ID"].ToString();

                e.Row.Cells[8].Controls.Add(hlTemplatesManage);
            }

            //状态管理
            LinkButton lbState = (LinkButton)e.Row.Cells[9].Controls[0];
            // The bound boolean arrives as "true" or "false" text. It is replaced with enabled or
            // stopped labels, which gvList_RowCommand later reads to choose the toggle direction.
            string strState = lbState.Text.ToLower();

            if (strState == "true")
                lbState.Text = "启用";
            else if (strState == "false")
                lbState.Text = "停止";
        }
    }
    /// <summary>
    /// 数据列表触发RowCommand事件
    /// </summary>
    protected void gvList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // An exception in either command is written to the error file and swallowed, so no alert
        // or reload follows.
        try
        {
            draleviaFactory.Log logSystem = new draleviaFactory.Log();
            draleviaFactory.ELog dc = new draleviaFactory.ELog();
            //删除
            if (e.CommandName == "del")
            {
                // CommandArgument holds the row index, used with DataKeys to find that row's M_ID.
                BLL.Module BllModule = new BLL.Module();
                //删除前取得模块信息，用于删除物理目录
                Model.ModuleInfo moduleInfo=BllModule.GetInfo(Convert.ToInt32(gvList.DataKeys[Convert.ToInt32(e.CommandArgument)]["M_ID"].ToString()));

                //删除数据库中的相关记录
                BllModule.Delete(Convert.ToInt32(gvList.DataKeys[Convert.ToInt32(e.CommandArgument)]["M_ID"].ToString()));
                // The module's config records are removed with the same M_ID after the module
                // itself.
                BLL.ModuleConfig BllModuleConfig = new BLL.ModuleConfig();
                BllModuleConfig.Delete(Convert.ToInt32(gvList.DataKeys[Convert.ToInt32(e.CommandArgument)]["M_ID"].ToString()));

                //删除物理目录中的模板和aspx文件
                BLL.WebConfig BllWebConfig=new BLL.WebConfig();
                // Folders named by the module's M_EName under the configured template path are
                // deleted recursively, first under templates and then under aspx, each only if it
                // exists.
                string strPath=Server.MapPath("../../templates/"+BllWebConfig.GetWebConfigInfo().Templatepath+"/");
                if (Directory.Exists (strPath+moduleInfo.M_EName)==true)
                {                    
                    Directory.Delete(strPath+moduleInfo.M_EName, true);
                }

                strPath = Server.MapPath("../../aspx/" + BllWebConfig.GetWebConfigInfo().Templatepath + "/");
                if (Directory.Exists(strPath + moduleInfo.M_EName) == true)
                {
                    Directory.Delete(strPath + moduleInfo.M_EName, true);
                }

                dc.L_Title = "自定义模块管理";
                dc.L_Content = "删除自定义模块成功";
                dc.L_MF = "标签模板管理";
                // UM_ID is set on the log entry only when the session value is not empty.
                if (Session["UM_ID"].ToString() != "")
                {
                    dc.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                logSystem.add(dc);

                // The alert script also takes the user back to ModuleList.aspx, so the list is
                // loaded fresh.
                ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"删除成功！\",\"ModuleList.aspx\")</script>");
            }
            else if (e.CommandName == "state")
            {
                dc.L_Title = "自定义模块管理";
                dc.L_MF = "标签模板管理";

                BLL.Module Bllmodule = new BLL.Module();

                LinkButton lbState = (LinkButton)gvList.Rows[Convert.ToInt32(e.CommandArgument)].Cells[9].Controls[0];

                // The direction comes from the label set in gvList_RowDataBound. A row showing the
                // enabled label is set to false, and any other text sets it to true.
                if (lbState.Text == "启用")
                {
                    Bllmodule.UpdateState(Convert.ToInt32(gvList.DataKeys[Convert.ToInt32(e.CommandArgument)]["M_ID"].ToString()), false);
                    dc.L_Content = "更改模块信息的状态至停止";
                }
                else
                {
                    Bllmodule.UpdateState(Convert.ToInt32(gvList.DataKeys[Convert.ToInt32(e.CommandArgument)]["M_ID"].ToString()), true);
                    dc.L_Content = "更改模块信息的状态至启用";
                }
                logSystem.add(dc);

                // The command does not rebind the grid, so a script reloads the page to show the
                // new state.
                ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>window.location.href=window.location.href;</script>");
            }
        }
        catch (Exception _e)
        {
            BLL.ErrMessage.WriteErrFile(_e, "xyecom");
        }        
    }

    #endregion
}
