public partial class fenvatia_InviteBusinessman_Details
{
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidA_ID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden U_ID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden Email;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl UI_Name;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl IBI_Sign;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl IBI_Title;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbname;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl IBI_Support;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl IBI_PublishDate;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl IBI_HTMLPage;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl IBI_Description;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbdescription;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl IBI_Demand;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl IBI_Content;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl IBI_ClickNum;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl IBI_Pause;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl A_Area;
    protected global::System.Web.UI.WebControls.Image Image1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbUI_Name;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbUI_Mobil;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbUI_LinkTelephone;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbUI_Fax;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbrea;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbjianyi;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.RadioButton rbnoerror;
    protected global::System.Web.UI.WebControls.RadioButton rbcommonerror;
    protected global::System.Web.UI.WebControls.RadioButton rbgravenesserror;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea txtReason;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea txtAdvice;
    protected global::System.Web.UI.WebControls.Button btnAuditing;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
