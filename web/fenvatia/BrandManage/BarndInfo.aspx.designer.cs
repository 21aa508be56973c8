public partial class fenvatia_BrandManage_BarndInfo
{
    protected System.Web.UI.WebControls.Label LbB_Type;
    protected System.Web.UI.WebControls.Label lbPT_Name;
    protected System.Web.UI.WebControls.Label lbB_AddTime;
    protected System.Web.UI.WebControls.Label lbB_ClickNum;
    protected System.Web.UI.WebControls.Label lbB_MessageNum;
    protected System.Web.UI.WebControls.Label lbB_HtmlPage;
    protected System.Web.UI.WebControls.Label lbB_Reamrk;
    protected System.Web.UI.WebControls.Label lbU_Name;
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
