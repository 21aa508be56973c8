public partial class fenvatia_basic_FinanceType
{
    protected global::System.Web.UI.WebControls.GridView gvlist;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::fenvatia_UserControl_page Page1;
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden va;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden key;
    protected global::System.Web.UI.WebControls.TextBox name;
    protected global::System.Web.UI.WebControls.Button Button3;
}
