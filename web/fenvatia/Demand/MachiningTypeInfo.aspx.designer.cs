public partial class fenvatia_Demand_MachiningTypeInfo
{
    protected System.Web.UI.WebControls.TextBox tbpmtname;
    protected System.Web.UI.WebControls.TextBox tbmtname;
    protected System.Web.UI.WebControls.DropDownList ddlmodul;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdmtid;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdbid;
    protected System.Web.UI.WebControls.Button btadd;
}
