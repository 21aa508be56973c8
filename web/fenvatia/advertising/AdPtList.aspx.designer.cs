public partial class fenvatia_advertising_AdPtList
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl caption;
    protected global::System.Web.UI.WebControls.GridView gvlist;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.Button lnkA;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Placecaption;
    protected global::System.Web.UI.WebControls.GridView gvlist2;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl caption3;
    protected global::System.Web.UI.WebControls.GridView gvlist3;
    protected global::System.Web.UI.WebControls.Label Label2;
    protected global::System.Web.UI.WebControls.Button lnkDel;
    protected global::System.Web.UI.WebControls.Button lnkisuse;
    protected global::System.Web.UI.WebControls.Button lnknotisuse;
    protected global::System.Web.UI.WebControls.Button lnkAdd;
    protected global::fenvatia_UserControl_page page1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
