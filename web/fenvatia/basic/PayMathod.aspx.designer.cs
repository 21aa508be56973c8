public partial class fenvatia_basic_PayMathod
{
    protected global::System.Web.UI.WebControls.GridView gvlist;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::fenvatia_UserControl_page Page1;
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.TextBox remark;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden2;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden key;
    protected global::System.Web.UI.WebControls.TextBox txtUpdate;
    protected global::System.Web.UI.WebControls.TextBox remark1;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.Button Button3;
}
