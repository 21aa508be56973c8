public partial class fenvatia_Demand_MachiningTypeList
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl caption;
    protected System.Web.UI.WebControls.LinkButton lnkAdd;
    protected System.Web.UI.WebControls.LinkButton lnkA;
    protected System.Web.UI.WebControls.LinkButton lnkDel;
    protected System.Web.UI.WebControls.GridView gvlist;
    protected System.Web.UI.WebControls.Label lblMessage;
    protected fenvatia_UserControl_page page1;
}
