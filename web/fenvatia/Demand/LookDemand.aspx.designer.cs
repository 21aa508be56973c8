public partial class fenvatia_Demand_LookDemand
{
    protected System.Web.UI.WebControls.Label lbSD_Title;
    protected System.Web.UI.WebControls.Label lbU_Name;
    protected System.Web.UI.WebControls.Label lbdesoretion;
    protected System.Web.UI.WebControls.Label lbtype;
    protected System.Web.UI.WebControls.Label lbdate;
    protected System.Web.UI.WebControls.Image Image1;
    protected System.Web.UI.WebControls.Label LBread;
    protected System.Web.UI.WebControls.Label lbjianyi;
    protected System.Web.UI.WebControls.Label lbUI_Name;
    protected System.Web.UI.WebControls.Label lbUI_LinkTelephone;
    protected System.Web.UI.WebControls.Label lbUI_Fax;
    protected System.Web.UI.WebControls.Label lbUI_Mobil;
    protected System.Web.UI.WebControls.Label lblMessage;
    protected System.Web.UI.HtmlControls.HtmlInputHidden Email;
    protected System.Web.UI.HtmlControls.HtmlInputHidden A_ID;
    protected System.Web.UI.HtmlControls.HtmlInputHidden U_ID;
    protected System.Web.UI.WebControls.RadioButton rbcommonerror;
    protected System.Web.UI.WebControls.RadioButton rbgravenesserror;
    protected System.Web.UI.WebControls.TextBox tbA_Reason;
    protected System.Web.UI.WebControls.TextBox tbA_Advice;
}
