public partial class advertising_advertisingadd
{
    protected global::System.Web.UI.WebControls.TextBox tbadplacename;
    protected global::System.Web.UI.HtmlControls.HtmlInputText adtypeid;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl newsadtype;
    protected global::System.Web.UI.WebControls.RadioButton rbusetrue;
    protected global::System.Web.UI.WebControls.RadioButton rbusefalse;
    protected global::System.Web.UI.WebControls.TextBox tbadplacealt;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btcancle;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
