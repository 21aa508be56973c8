public partial class fenvatia_ModuleManage_ModuleList
{
    protected global::System.Web.UI.WebControls.GridView gvList;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::fenvatia_UserControl_page Page1;
}
