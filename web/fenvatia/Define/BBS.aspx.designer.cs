#pragma warning disable 1591

    public partial class fenvatia_Define_BBS {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox tbid;
        protected global::System.Web.UI.WebControls.TextBox tbpasswordkey;
        protected global::System.Web.UI.WebControls.TextBox tbdomain;
        protected global::System.Web.UI.WebControls.TextBox tbconnectionstring;
        protected global::System.Web.UI.WebControls.TextBox tburl;
        protected global::System.Web.UI.WebControls.RadioButton rbstate;
        protected global::System.Web.UI.WebControls.RadioButton rbnotstate;
        protected global::System.Web.UI.WebControls.Button btnok;
    }
