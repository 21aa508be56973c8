public partial class fenvatia_ShowInfoManage_ShowInfoShow
{
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdCIID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdAID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden U_ID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden Email;
    protected global::System.Web.UI.WebControls.Label lbtitle;
    protected global::System.Web.UI.WebControls.Label lbuname;
    protected global::System.Web.UI.WebControls.Label lbctname;
    protected global::System.Web.UI.WebControls.Label lbbegintime;
    protected global::System.Web.UI.WebControls.Label lbendtime;
    protected global::System.Web.UI.WebControls.Label lbplace;
    protected global::System.Web.UI.WebControls.Label lbsponsor;
    protected global::System.Web.UI.WebControls.Label lbundertake;
    protected global::System.Web.UI.WebControls.Label lbcoorganizor;
    protected global::System.Web.UI.WebControls.Label lbaddtime;
    protected global::System.Web.UI.WebControls.Label lbcontent;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.RadioButton rbnoerror;
    protected global::System.Web.UI.WebControls.RadioButton rbcommonerror;
    protected global::System.Web.UI.WebControls.RadioButton rbgravenesserror;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea tareason;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea taadvice;
    protected global::System.Web.UI.WebControls.Button btAuditing;
    protected global::System.Web.UI.WebControls.Button btadd;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
