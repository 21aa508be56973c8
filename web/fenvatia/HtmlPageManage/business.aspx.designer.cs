public partial class fenvatia_HtmlPageManage_business
{
    protected System.Web.UI.HtmlControls.HtmlInputHidden hidweburl;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hidsuffix;
    protected System.Web.UI.WebControls.DropDownList ddlmodule;
    protected System.Web.UI.WebControls.DropDownList ddlothermodule;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
