/*
 * Shows when each static home page was last written, with buttons and links to regenerate or view
 * it. The pages covered are the site root, the job, brand, company and news sections, and one
 * module picked from a drop-down. Every request first passes IsUse, which ends the response or
 * redirects when there is no login, the licence check fails or the user lacks the b_HTMLPageSet
 * right. On first load pageinit reads the site settings, probes each index file under strMapPath
 * and binds the module list. htmlDataBind then fills the module row and runs again when the
 * selection changes.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Diagnostics;
using draleviaCommon;
using draleviaFactory;
using BLL;
using Model;

public partial class fenvatia_HtmlPageManage_Default : System.Web.UI.Page
{  
    protected void Page_Load(object sender, EventArgs e)
    {
        // IsUse sits outside the IsPostBack test, so the login, licence and permission checks run
        // on postbacks too, before any data is read.
        IsUse();
        if (!IsPostBack)
        {
            // Controls are filled only on the first request; a module-change postback refreshes
            // just the module row through htmlDataBind.
            pageinit();
        }
    }

    private void pageinit()
    {
 
        // Only the first row of the site-info table is used; each section below tests Rows.Count
        // first, so an empty table marks the page as not generated instead of throwing.
        DataTable dt = WebInfoFactory.GetWebInfo();
        if (dt.Rows.Count > 0)
        {
            // The file name is index plus the configured suffix, e.g. WI_StaticPageSuffix "html"
            // gives <root>/index.html.
            if (Utils.FileExists(strMapPath + "/index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString()))
            {
                FileInfo fi = new FileInfo(strMapPath + "/index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString());
                lblindexdate.Text = fi.LastWriteTime.ToString();//首页最后生成时间
                btnindex.Value = "重新生成网站首页";
                hlindex.NavigateUrl = dt.Rows[0]["WI_DomanName"].ToString() + "index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString();
            }
            else
            {
                lblindexdate.Text = "未生成";
                btnindex.Value = "生成网站首页";
            }
        }
        else
        {
            lblindexdate.Text = "未生成";
            btnindex.Value = "生成网站首页";
        }
        #region 人才首页
        if (dt.Rows.Count > 0)
        {
            // Same pattern as the site home page, one folder down; the job, brand, company and
            // news blocks differ only in subfolder and controls.
            if (Utils.FileExists(strMapPath + "/job/index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString()))
            {
                FileInfo fi = new FileInfo(strMapPath + "/job/index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString());
                lbljobindex.Text = fi.LastWriteTime.ToString();//人才首页最后生成时间
                btnjobindex.Value = "重新生成人才首页";
                hljobindex.NavigateUrl = dt.Rows[0]["WI_DomanName"].ToString() + "job/index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString();
            }
            else
            {
                lbljobindex.Text = "未生成";
                btnjobindex.Value = "生成人才首页";
            }
        }
        else
        {
            lbljobindex.Text = "未生成";
            btnjobindex.Value = "生成人才首页";
        }
        #endregion

        #region 品牌首页
        if (dt.Rows.Count > 0)
        {
            if (Utils.FileExists(strMapPath + "/brand/index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString()))
            {
                FileInfo fi = new FileInfo(strMapPath + "/brand/index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString());
                lblbrandindex.Text = fi.LastWriteTime.ToString();//品牌首页最后生成时间
                btnbrandindex.Value = "重新生成品牌首页";
                hlbrandindex.NavigateUrl = dt.Rows[0]["WI_DomanName"].ToString() + "brand/index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString();
            }
            else
            {
                lblbrandindex.Text = "未生成";
                btnbrandindex.Value = "生成品牌首页";
            }
        }
        else
        {
            lblbrandindex.Text = "未生成";
            btnbrandindex.Value = "生成品牌首页";
        }
        #endregion

        #region 企业首页
        if (dt.Rows.Count > 0)
        {
            if (Utils.FileExists(strMapPath + "/company/index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString()))
            {
                FileInfo fi = new FileInfo(strMapPath + "/company/index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString());
                lblcorporationindex.Text = fi.LastWriteTime.ToString();//企业首页最后生成时间
                btncorporationindex.Value = "重新生成企业首页";
                hlcorporationindex.NavigateUrl = dt.Rows[0]["WI_DomanName"].ToString() + "company/index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString();
            }
            else
            {
                lblcorporationindex.Text = "未生成";
                btncorporationindex.Value = "生成企业首页";
            }
        }
        else
        {
            lblcorporationindex.Text = "未生成";
            btncorporationindex.Value = "生成企业首页";
        }
        //资讯首页
        if (dt.Rows.Count > 0)
        {
            if (Utils.FileExists(strMapPath + "/news/index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString()))
            {
                FileInfo fi = new FileInfo(strMapPath + "/news/index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString());
                lblnewsindex.Text = fi.LastWriteTime.ToString();//资讯首页最后生成时间
                btnnewsindex.Value = "重新生成资讯首页";
                hlnewsindex.NavigateUrl = dt.Rows[0]["WI_DomanName"].ToString() + "news/index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString();
            }
            else
            {
                lblnewsindex.Text = "未生成";
                btnnewsindex.Value = "生成资讯首页";
            }
        }
        else
        {
            lblnewsindex.Text = "未生成";
            btnnewsindex.Value = "生成资讯首页";
        }

       #endregion

        // Modules are bound with M_CName as shown text and M_EName as value; GetDataTable is
        // called with -1.
        Module bll = new Module();
        DataTable dtmodule = bll.GetDataTable(-1);
        ddlmodule.DataSource = dtmodule;
        ddlmodule.DataTextField = "M_CName";
        ddlmodule.DataValueField = "M_EName";
        ddlmodule.DataBind();
        // Must follow DataBind, because htmlDataBind reads the selected item, which is the first
        // module right after binding.
        htmlDataBind();
    }
    private void htmlDataBind()
    {
        DataTable dt = WebInfoFactory.GetWebInfo();
        ModuleConfig bll = new ModuleConfig();
        // The selected M_EName looks up the module's config; its SEName is the subfolder where
        // that module's static index is looked for.
        ModuleConfigInfo model = bll.GetInfo(ddlmodule.SelectedValue);
        if (dt.Rows.Count > 0)
        {
            if (Utils.FileExists(strMapPath + "/" + model.SEName + "/index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString()))
            {
                FileInfo fi = new FileInfo(strMapPath + "/" + model.SEName + "/index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString());
                lblmoduleindex.Text = fi.LastWriteTime.ToString();//首页最后生成时间
                btnmodule.Value = "重新生成" + ddlmodule.SelectedItem.Text + "首页";
                hlmodule.NavigateUrl = dt.Rows[0]["WI_DomanName"].ToString() + model.SEName + "/index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString();
            }
            else
            {
                lblmoduleindex.Text = "未生成";
                btnmodule.Value = "生成" + ddlmodule.SelectedItem.Text + "首页";
            }
        }
        else
        {
            lblmoduleindex.Text = "未生成";
            btnmodule.Value = "生成" + ddlmodule.SelectedItem.Text + "首页";
        }
        // The onclick is set on every call so the client createindex script receives the folder of
        // the module currently selected.
        btnmodule.Attributes.Add("onclick", "javascript:createindex('" + model.SEName + "');");
    }
    private void IsUse()
    {
        if (Session["A_Name"] == null)
        {
            // With no login the script sends the parent frame to the logout page, and Response.End
            // stops this page so nothing else renders.
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
        }
        else
        {
            // The licence is checked only when the factory assembly's product name contains
            // BUSINESS. Codes 0, 1 or 2, and -1 each map to their own error key, and any other
            // value passes.
            if (FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
            {
                int yye = Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
                if (yye == 0)
                {
                    Response.Redirect("../err.aspx?key=004", true);
                }
                else if (yye == 1 || yye == 2)
                {
                    Response.Redirect("../err.aspx?key=005", true);
                }
                else if (yye == -1)
                {
                    Response.Redirect("../err.aspx?key=006", true);
                }
            }
            // UM_ID is read once A_Name is present; a missing or non-numeric value throws before
            // the permission test.
            if (!UserPopedom.isuser("b_HTMLPageSet", Convert.ToInt64(Session["UM_ID"].ToString())))
            {
                String jumpUrl = "../err.aspx?key=001&url=index.aspx";
                Response.Redirect(jumpUrl, true);
            }
        }
    }
    private string strMapPath
    {
        // Resolved two levels above the page's folder; the root index file and the section
        // subfolders are looked for there.
        get { return this.Page.Server.MapPath("../../"); }
    }

    protected void ddlmodule_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Only the module row is refreshed; the fixed section rows are not recomputed here.
        htmlDataBind();
    }
}
