public partial class fenvatia_HtmlPageManage_Default
{
    protected System.Web.UI.WebControls.Label lblindexdate;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnindex;
    protected System.Web.UI.WebControls.HyperLink hlindex;
    protected System.Web.UI.WebControls.DropDownList ddlmodule;
    protected System.Web.UI.WebControls.Label lblmoduleindex;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnmodule;
    protected System.Web.UI.WebControls.HyperLink hlmodule;
    protected System.Web.UI.WebControls.Label lblcorporationindex;
    protected System.Web.UI.HtmlControls.HtmlInputButton btncorporationindex;
    protected System.Web.UI.WebControls.HyperLink hlcorporationindex;
    protected System.Web.UI.WebControls.Label lblnewsindex;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnnewsindex;
    protected System.Web.UI.WebControls.HyperLink hlnewsindex;
    protected System.Web.UI.WebControls.Label lbljobindex;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnjobindex;
    protected System.Web.UI.WebControls.HyperLink hljobindex;
    protected System.Web.UI.WebControls.Label lblbrandindex;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnbrandindex;
    protected System.Web.UI.WebControls.HyperLink hlbrandindex;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
