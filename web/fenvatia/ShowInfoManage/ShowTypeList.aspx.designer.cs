public partial class fenvatia_ShowInfoManage_ShowTypeList
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl caption;
    protected global::System.Web.UI.WebControls.GridView gvlist;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.Button lnkDel;
    protected global::System.Web.UI.WebControls.Button lnkAdd;
    protected global::System.Web.UI.WebControls.Button lnkA;
    protected global::fenvatia_UserControl_page page1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
