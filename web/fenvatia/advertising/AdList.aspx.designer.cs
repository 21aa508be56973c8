public partial class advertising_AdList
{
    protected global::System.Web.UI.WebControls.GridView gvlist;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.Button lnkDel;
    protected global::System.Web.UI.WebControls.Button lnkAdd;
    protected global::fenvatia_UserControl_page page1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
