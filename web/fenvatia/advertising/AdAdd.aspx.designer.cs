public partial class advertising_AdAdd
{
    protected global::System.Web.UI.WebControls.TextBox tbadname;
    protected global::System.Web.UI.WebControls.DropDownList ddladplace;
    protected global::System.Web.UI.WebControls.TextBox tbhladress;
    protected global::System.Web.UI.WebControls.RadioButton rbnote;
    protected global::System.Web.UI.WebControls.RadioButton rbpic;
    protected global::System.Web.UI.WebControls.RadioButton rbswf;
    protected global::System.Web.UI.WebControls.RadioButton rbnewwin;
    protected global::System.Web.UI.WebControls.RadioButton rboldwin;
    protected global::System.Web.UI.WebControls.TextBox tbadnote;
    protected global::System.Web.UI.WebControls.TextBox txtfont;
    protected global::System.Web.UI.WebControls.TextBox txtcolor;
    protected global::System.Web.UI.WebControls.TextBox txtsize;
    protected global::System.Web.UI.WebControls.RadioButton rburllink;
    protected global::System.Web.UI.WebControls.TextBox tbpicaddress;
    protected global::System.Web.UI.WebControls.RadioButton rbupload;
    protected global::System.Web.UI.HtmlControls.HtmlInputFile Fileload;
    protected global::System.Web.UI.WebControls.TextBox FileAddress;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden Fileloadid;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden imagetype;
    protected global::System.Web.UI.WebControls.TextBox txtwidth;
    protected global::System.Web.UI.WebControls.TextBox txthigh;
    protected global::System.Web.UI.WebControls.TextBox txtletter;
    protected global::System.Web.UI.WebControls.TextBox tbadalt;
    protected global::System.Web.UI.WebControls.Button btadadd;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
