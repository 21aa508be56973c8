public partial class fenvatia_engaggeinfo_lookenage
{
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden A_ID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden U_ID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden Email;
    protected global::System.Web.UI.WebControls.Label lbEI_Job;
    protected global::System.Web.UI.WebControls.Label lbP_Name;
    protected global::System.Web.UI.WebControls.Label lbEI_Branch;
    protected global::System.Web.UI.WebControls.Label lbEI_Type;
    protected global::System.Web.UI.WebControls.Label lbC_Name;
    protected global::System.Web.UI.WebControls.Label lbEI_Request;
    protected global::System.Web.UI.WebControls.Label lbEI_Pay;
    protected global::System.Web.UI.WebControls.Label lbEI_Eb;
    protected global::System.Web.UI.WebControls.Label lbEI_Age;
    protected global::System.Web.UI.WebControls.Label lbEI_Sex;
    protected global::System.Web.UI.WebControls.Label lbEI_Experience;
    protected global::System.Web.UI.WebControls.Label lbEI_Nationality;
    protected global::System.Web.UI.WebControls.Label lbEI_AddDate;
    protected global::System.Web.UI.WebControls.Label lbEI_EndDate;
    protected global::System.Web.UI.WebControls.Label lbUI_Name;
    protected global::System.Web.UI.WebControls.Label lbUI_Mobil;
    protected global::System.Web.UI.WebControls.Label lbUI_LinkTelephone;
    protected global::System.Web.UI.WebControls.Label lbUI_Fax;
    protected global::System.Web.UI.WebControls.Label A_IsAudited;
    protected global::System.Web.UI.WebControls.RadioButton rbnoerror;
    protected global::System.Web.UI.WebControls.RadioButton rbcommonerror;
    protected global::System.Web.UI.WebControls.RadioButton rbgravenesserror;
    protected global::System.Web.UI.WebControls.TextBox tbA_Reason;
    protected global::System.Web.UI.WebControls.TextBox tbA_Advice;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button Button3;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
