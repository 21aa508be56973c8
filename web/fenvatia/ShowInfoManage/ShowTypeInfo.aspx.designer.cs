public partial class fenvatia_ShowInfoManage_ShowTypeInfo
{
    protected global::System.Web.UI.WebControls.TextBox tbpctname;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdctid;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdmtid;
    protected global::System.Web.UI.WebControls.TextBox tbctname;
    protected global::System.Web.UI.WebControls.DropDownList ddlmodul;
    protected global::System.Web.UI.WebControls.Button btadd;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
