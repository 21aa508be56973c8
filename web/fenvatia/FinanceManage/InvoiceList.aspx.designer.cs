public partial class fenvatia_FinanceManage_InvoiceList
{
    protected global::System.Web.UI.WebControls.TextBox txtTitle;
    protected global::System.Web.UI.WebControls.TextBox txtname;
    protected global::System.Web.UI.WebControls.TextBox txtproduct;
    protected global::System.Web.UI.WebControls.GridView gvList;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::fenvatia_UserControl_page Page1;
    protected global::System.Web.UI.WebControls.Button Button3;
}
