public partial class fenvatia_Demand_list
{
    protected System.Web.UI.WebControls.TextBox txtname;
    protected System.Web.UI.WebControls.DropDownList ddlType;
    protected System.Web.UI.WebControls.DropDownList DropDownList1;
    protected System.Web.UI.WebControls.Button Button4;
    protected System.Web.UI.WebControls.GridView GV1;
    protected System.Web.UI.WebControls.Label lblMessage;
    protected System.Web.UI.WebControls.Button Btndel;
    protected fenvatia_UserControl_page Page1;
}
