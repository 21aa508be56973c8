public partial class fenvatia_InviteBusinessman_InfoList
{
    protected global::System.Web.UI.WebControls.TextBox txtTitle;
    protected global::System.Web.UI.WebControls.DropDownList ddlType;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
    protected global::System.Web.UI.WebControls.Button btnFind;
    protected global::System.Web.UI.WebControls.GridView gvList;
    protected global::System.Web.UI.WebControls.Label lbmanage;
    protected global::System.Web.UI.WebControls.Button lnkDel;
    protected global::fenvatia_UserControl_page Page1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
