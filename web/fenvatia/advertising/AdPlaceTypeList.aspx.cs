/*
 * Lists advertising place types one level at a time in a paged GridView, with the level set by the
 * AT_PID query value (0, the root, when absent). Page_Load runs the same session, licence and
 * permission guard as the edit form, and on the first load sets the page size to 10 before
 * BindData counts and fetches the rows. The pager user control raises PageChanged, wired in
 * OnInit, which rebinds the grid at the pager's new page. Delete removes the checked types only
 * when none of them has child types, and the remaining buttons lead to AdPlaceType.aspx or move
 * between levels.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draleviaFactory;


public class fenvatia_advertising_AdPlaceTypeList : System.Web.UI.Page
{
    protected HtmlGenericControl caption;
    protected GridView gvlist;
    protected Label lblMessage;
    protected HtmlInputCheckBox chkAll;
    protected Button lnkDel;
    protected Button lnkAdd;
    protected Button lnkA;
    protected fenvatia_UserControl_page page1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        IsUse();
        if (!IsPostBack)
        {
            lnkDel.Attributes.Add("onclick", "javascript:return del();");
            // PageSize must be set before BindData, which passes it to GetPages.
            page1.PageSize = 10;
            BindData();
        }
    }
    private void IsUse()
    {
        if (Session["A_Name"] == null)
        {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
        }
        else
        {
            //用于检测版本
            if (System.Diagnostics.FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
            {
                int resultcode = draleviaCommon.Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
                if (resultcode == 0)
                {
                    Response.Redirect("../err.aspx?key=004", true);
                }
                else if (resultcode == 1 || resultcode == 2)
                {
                    Response.Redirect("../err.aspx?key=005", true);
                }
                else if (resultcode == -1)
                {
                    Response.Redirect("../err.aspx?key=006", true);
                }
            }
            bool isuser = UserPopedom.isuser("b_AdPlaceType", Convert.ToInt64(Session["UM_ID"].ToString()));
            if (!isuser)
            {
                string messageStr;
                messageStr = "../err.aspx?key=001";
                Response.Redirect(messageStr, true);
            }
        }
    }
    protected void BindData()
    {
        string wheref=" where AT_PID=0";
        // With AT_PID the list shows that type's children; for example AT_PID=3 filters on "where
        // AT_PID=3", titles the caption with type 3's name, relabels lnkAdd as back and shows
        // lnkA.
        if (Request.QueryString["AT_PID"] != null)
        {
            wheref = " where AT_PID=" + int.Parse(Request.QueryString["AT_PID"].ToString());
            caption.InnerHtml = AdPlaceTypeFactory.GetAdPlaceTypeName(int.Parse(Request.QueryString["AT_PID"].ToString()))+"类别列表";
            lnkAdd.Text = "返回";
            lnkA.Visible = true;
        }
        // RecTotal is counted with the same filter that GetPages uses, so the pager's total
        // matches the rows fetched for CurPage, which are ordered newest AT_ID first.
        page1.RecTotal = draleviaCommon.Function.GetRows("b_AdPlaceType", "AT_ID", wheref);
        DataTable dt = draleviaCommon.Function.GetPages(page1.PageSize, page1.CurPage, wheref, " Order by AT_ID DESC", "b_AdPlaceType", "AT_ID,AT_Name,AT_PID,AT_Alt", "AT_ID");
        if (dt.Rows.Count > 0)
        {
            //绑定gv
            gvlist.DataSource = dt;
            gvlist.DataBind();
        }
        else
        {
            gvlist.DataBind();
            lblMessage.Text = "没有相关信息";
        }
     
    }
    protected void lnkDel_Click(object sender, EventArgs e)
    {
        try
        {
           
            string idvalue = "";
            // Collects the checked rows' keys into a comma list; for example checked ids 4 and 9
            // give ",4,9", which the next step trims to "4,9".
            foreach (GridViewRow row in gvlist.Rows)
            {
                if (((CheckBox)row.FindControl("chkExport")).Checked)
                    idvalue = idvalue + "," + gvlist.DataKeys[row.DataItemIndex].Value.ToString();
            }
            if (idvalue.IndexOf(",") == 0)
                idvalue = idvalue.Substring(1);
            // GetSonType receives the whole list, and a positive count blocks the entire delete,
            // showing an alert that asks for the child types to be removed first.
            int count = AdPlaceTypeFactory.GetSonType(idvalue);
            if (count <= 0)
            {
              
                int retval = AdPlaceTypeFactory.Delete(idvalue);
           
                Log log = new Log();
                ELog elog = new ELog();
                elog.L_Title = "广告类别管理";
                elog.L_MF = "广告类别管理";
                if (Session["UM_ID"].ToString() != "")
                {
                    elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                if (retval >= 0)
                {
                    elog.L_Content = "删除广告类别成功";
                    log.add(elog);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除广告类别成功\",\"AdPlaceTypeList.aspx\")</script>");
                }
                else
                {
                    elog.L_Content = "删除广告类别失败";
                    log.add(elog);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除广告类别失败,可以重新操作.\",\"AdPlaceTypeList.aspx\")</script>");
                }
            }
            else
            {
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"你所要删除的类别下面有子类别,请先删除子类别.\",'',false)</script>");
            }
        }
        catch (Exception ex)
        {
            BLL.ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }
    protected void lnkAdd_Click(object sender, EventArgs e)
    {
        // On a sub-level this button acts as back and sends the browser to AdPlaceTypeList.aspx
        // with the parent id as AT_ID; at the root it opens AdPlaceType.aspx to add a root type.
        if (Request.QueryString["AT_PID"] != null)
        {
            ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>window.location.href = \"AdPlaceTypeList.aspx?AT_ID=" + int.Parse(Request.QueryString["AT_PID"].ToString()) + "\"</script>");
        }
        else
        {
            Response.Redirect("AdPlaceType.aspx");
        }
    }
    void Page1_PageChanged(object sender, EventArgs e)
    {
        BindData();
    }

    protected override void OnInit(EventArgs e)
    {
        InitializeCulture();
        // The pager handler is attached on every request before postback events run, so a page
        // change raised by the pager reaches Page1_PageChanged.
        page1.PageChanged += new fenvatia_UserControl_page.EventHandler(Page1_PageChanged);
        base.OnInit(e);
    }
    
    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {    
        this.Load += new System.EventHandler(this.Page_Load);
        page1.PageChanged += new fenvatia_UserControl_page.EventHandler(this.Page1_PageChanged);
        
    }
    /// <summary>
    /// Rewrites each data row: cell 1 gets a 1-based number that restarts on every page, and cell
    /// 4, read as a type id, becomes the root label for 0 or that type's name otherwise.
    /// </summary>
    protected void gvlist_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);
            if (e.Row.Cells[4].Text != "")
            {
                if (e.Row.Cells[4].Text == "0")
                {
                    e.Row.Cells[4].Text = "根类别";
                }
                else
                {
                    int item = Convert.ToInt32(e.Row.Cells[4].Text);
                    e.Row.Cells[4].Text = AdPlaceTypeFactory.GetAdPlaceTypeName(item).ToString();
                }
            }
        }
    }
    /// <summary>
    /// Opens the form in add-child mode under the level being listed; for example AT_PID=3 gives
    /// AdPlaceType.aspx?AT_ID=3&amp;Type=0.
    /// </summary>
    protected void lnkA_Click(object sender, EventArgs e)
    {
        ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>window.location.href = \"AdPlaceType.aspx?AT_ID=" + int.Parse(Request.QueryString["AT_PID"].ToString()) + "&Type=0\"</script>");
    }
}
