public partial class fenvatia_Supply_list
{
    protected System.Web.UI.WebControls.Label lblMessage;
}
