public partial class fenvatia_basic_UserGradePopedom
{
    protected global::System.Web.UI.WebControls.Label lbusergradetype;
    protected global::System.Web.UI.WebControls.RadioButton rbshopyes;
    protected global::System.Web.UI.WebControls.RadioButton rbshopno;
    protected global::System.Web.UI.WebControls.RadioButton rbmessageyes;
    protected global::System.Web.UI.WebControls.RadioButton rbmessageno;
    protected global::System.Web.UI.WebControls.RadioButton rblinkmathodyes;
    protected global::System.Web.UI.WebControls.RadioButton rblinkmathodno;
    protected global::System.Web.UI.WebControls.TextBox refashtime;
    protected global::System.Web.UI.WebControls.TextBox refashtimes;
    protected global::System.Web.UI.WebControls.TextBox refashnum;
    protected global::System.Web.UI.WebControls.Button Button1;
}
