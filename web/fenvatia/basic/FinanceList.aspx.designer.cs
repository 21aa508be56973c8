public partial class fenvatia_basic_FinanceList
{
    protected global::System.Web.UI.WebControls.GridView gvlist;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::fenvatia_UserControl_page Page1;
    protected global::System.Web.UI.WebControls.DropDownList ddlRose;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtname;
    protected global::System.Web.UI.WebControls.TextBox txtuser;
    protected global::System.Web.UI.WebControls.TextBox txtbeizhu;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden va;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden key;
    protected global::System.Web.UI.WebControls.DropDownList ddlUpdate;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtNewPwd;
    protected global::System.Web.UI.WebControls.TextBox txtuser1;
    protected global::System.Web.UI.WebControls.TextBox txtbeizhu1;
    protected global::System.Web.UI.WebControls.Button Button2;
}
