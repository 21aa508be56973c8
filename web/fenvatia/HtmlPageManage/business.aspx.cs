/*
 * Prepares the client-side page for generating module pages. After the access check it binds the
 * module list and hooks both drop-downs to client script handlers. It also hands the site URL and
 * page suffix to that script through hidden fields. All of this happens only on the first request;
 * postbacks do nothing here.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Diagnostics;
using BLL;
using Model;
using draleviaCommon;
using draleviaFactory;

public partial class fenvatia_HtmlPageManage_business : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The access check runs first in the first-load branch, so a rejected request stops
            // before the module list is read.
            IsUse();
            ddlothermodule.Attributes.Add("onchange", "selectothermodlue(this);");
            // Both drop-downs are handled in the browser through onchange scripts rather than
            // server events.
            ddlmodule.Attributes.Add("onchange", "selecthtmlmodule(this);");
            Module bllmodule = new Module();
            ddlmodule.DataSource = bllmodule.GetDataTable(-1);
            ddlmodule.DataTextField = "M_CName";
            ddlmodule.DataValueField = "M_EName";
            ddlmodule.DataBind();
            WebConfig weconfig = new WebConfig();
            WebConfigInfo webconfiginfo = weconfig.GetWebConfigInfo();
            // The hidden fields expose the configured site URL and static suffix to client script
            // without another request.
            hidweburl.Value = webconfiginfo.WebURL;
            hidsuffix.Value = webconfiginfo.Suffix;
        }
    }
    private void IsUse()
    {
        if (Session["A_Name"] == null)
        {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
        }
        else
        {
            // Same licence rule as the Default page: only BUSINESS builds check the licence, and
            // an unmatched code falls through to the permission test.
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
            if (!UserPopedom.isuser("b_HTMLPageSet", Convert.ToInt64(Session["UM_ID"].ToString())))
            {
                String jumpUrl = "../err.aspx?key=001&url=index.aspx";
                Response.Redirect(jumpUrl, true);
            }
        }
    }
}
