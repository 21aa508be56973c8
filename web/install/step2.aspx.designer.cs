#pragma warning disable 1591

    public partial class install_step2 {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
