/*
 * Pager for back-office lists whose page state lives in view state, so it survives postbacks. The
 * host sets PageSize and RecTotal, Go moves CurPage within 1 to PageCount and raises PageChanged
 * for the host to requery, and PreRender then refreshes the label and button states.
 */
using System;
using System.Web.UI.WebControls;

/// <summary>
/// 后台列表的分页控件：页面设 PageSize 和 RecTotal，按 CurPage 取数据；翻页时引发 PageChanged 。
/// </summary>
public partial class fenvatia_UserControl_page : System.Web.UI.UserControl
{
    public delegate void EventHandler(object sender, EventArgs e);

    public event EventHandler PageChanged;

    protected Label lbinfo;
    protected Button btnfirst;
    protected Button btnprev;
    protected Button btnnext;
    protected Button btnlast;

    public int PageSize
    {
        get { return ViewState["PageSize"] == null ? 10 : (int)ViewState["PageSize"]; }
        set { ViewState["PageSize"] = value; }
    }

    public int RecTotal
    {
        get { return ViewState["RecTotal"] == null ? 0 : (int)ViewState["RecTotal"]; }
        set { ViewState["RecTotal"] = value; }
    }

    public int CurPage
    {
        get { return ViewState["CurPage"] == null ? 1 : (int)ViewState["CurPage"]; }
        set { ViewState["CurPage"] = value; }
    }

    public int PageCount
    {
        // Ceiling division with a floor of 1: 25 records at 10 per page give (25+9)/10 = 3 pages,
        // and 0 records still give 1.
        get { return PageSize <= 0 ? 1 : Math.Max(1, (RecTotal + PageSize - 1) / PageSize); }
    }

    protected void Go(object sender, CommandEventArgs e)
    {
        switch (e.CommandName)
        {
            case "first": CurPage = 1; break;
            case "prev": CurPage = Math.Max(1, CurPage - 1); break;
            case "next": CurPage = Math.Min(PageCount, CurPage + 1); break;
            case "last": CurPage = PageCount; break;
        }
        if (PageChanged != null)
            PageChanged(this, EventArgs.Empty);
    }

    protected void Page_PreRender(object sender, EventArgs e)
    {
        lbinfo.Text = "共" + RecTotal + "条 第" + CurPage + "/" + PageCount + "页";
        // Runs after the host's requery, so RecTotal is current; first and previous are disabled
        // on page 1, next and last on the final page.
        btnfirst.Enabled = btnprev.Enabled = CurPage > 1;
        btnnext.Enabled = btnlast.Enabled = CurPage < PageCount;
    }
}
