public partial class fenvatia_engaggeinfo_list
{
    protected global::System.Web.UI.WebControls.TextBox txtTitle;
    protected global::System.Web.UI.WebControls.DropDownList ddlType;
    protected global::System.Web.UI.WebControls.Button btnFind;
    protected global::System.Web.UI.WebControls.GridView GV1;
    protected global::System.Web.UI.WebControls.Label lbmanage;
    protected global::System.Web.UI.WebControls.Button lnkDel;
    protected global::fenvatia_UserControl_page Page1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
