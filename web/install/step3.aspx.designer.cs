#pragma warning disable 1591

    public partial class install_step3 {
        protected global::System.Web.UI.WebControls.Button btnrun;
    }
