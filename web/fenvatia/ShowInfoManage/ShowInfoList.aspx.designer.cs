public partial class fenvatia_ShowInfoManage_ShowInfoList
{
    protected global::System.Web.UI.WebControls.TextBox tbtitle;
    protected global::System.Web.UI.WebControls.DropDownList ddltype;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
    protected global::System.Web.UI.WebControls.Button btFind;
    protected global::System.Web.UI.WebControls.GridView gvlist;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.Button lnkDel;
    protected global::fenvatia_UserControl_page page1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
