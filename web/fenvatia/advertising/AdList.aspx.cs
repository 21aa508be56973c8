/*
 * Lists ads a page at a time and deletes the checked ones. Page_Load checks access through IsUse,
 * and BindData fills gvlist from uv_b_AdInfo using page1's current page and page size. page1's
 * PageChanged event calls BindData again. gvlist_RowDataBound numbers and shortens cells as rows
 * bind, and lnkDel_Click deletes by the grid's data keys, then registers a script that reloads
 * AdList.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using draleviaCommon;
using draleviaFactory;
using BLL;

public partial class advertising_AdList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //验证是否存在用户Session
            IsUse();

            this.lnkDel.Attributes.Add("onclick", "javascript:return del();");

            this.page1.PageSize = 10;
            BindData();
        }
        else if (Session["A_Name"] == null)
        {
            IsUse();
        }
    }
    /// <summary>
    /// Runs the same session, licence and b_AdInfo permission checks as the add page.
    /// </summary>
    private void IsUse()
    {
        if (Session["A_Name"] == null)
        {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
        }
        else
        {
            if ((System.Diagnostics.FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1))
            {
                int experied;
                experied = Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
                if (experied == 0)
                {
                    this.Response.Redirect("../err.aspx?key=004", true);
                }
                else if ((experied == 1) || (experied == 2))
                {
                    this.Response.Redirect("../err.aspx?key=005", true);
                }
                else if (experied == -1)
                {
                    this.Response.Redirect("../err.aspx?key=006", true);
                }
            }

            if (!UserPopedom.isuser("b_AdInfo", Convert.ToInt64(Session["UM_ID"].ToString())))
            {
                string url = "../err.aspx?key=001";
                Response.Redirect(url, true);
            }
        }
    }

    //绑定列表信息
    protected void BindData()
    {
        // The clause matches every row. The count and the page query share it, so RecTotal agrees
        // with the pages shown.
        string where = " where 1=1 ";
        page1.RecTotal = Function.GetRows("uv_b_AdInfo", "AD_ID", where);
        // Rows come newest AD_ID first, and page1.CurPage picks which slice of PageSize rows is
        // returned.
        DataTable dt = Function.GetPages(page1.PageSize, page1.CurPage, where, " Order by AD_ID DESC", " uv_b_AdInfo", "AD_ID,AD_Name,AP_Name,AD_LinkURL,AD_Type,AD_NoteText,AD_PicURL,AD_Alt", "AD_ID");
        if (dt.Rows.Count > 0)
        {
            lblMessage.Text = "";
            this.gvlist.DataSource = dt;
            this.gvlist.DataBind();
        }
        else
        {
            // Binding with no data source clears the grid, and the message shows instead.
            this.gvlist.DataBind();
            lblMessage.Text = "没有相关信息！";

        }

    }

    //列表中的序号及文字长度处理
    protected void gvlist_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Numbers rows from 1 within the current page, so every page restarts at 1.
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);
            if (e.Row.Cells[7].Text.Length > 20)
                e.Row.Cells[7].Text = Utils.IsLength(20, e.Row.Cells[7].Text);
            // An empty cell renders as the six-character &nbsp;, which escapes the 20-character
            // cut above and is replaced here.
            if (e.Row.Cells[7].Text.ToString() == "&nbsp;")
                e.Row.Cells[7].Text = "非文字广告，无文字内容！";
            if (e.Row.Cells[8].Text.Length > 25)
                e.Row.Cells[8].Text = Utils.IsLength(25, e.Row.Cells[8].Text);
        }
    }
    protected void lnkDel_Click(object sender, EventArgs e)
    {
        try
        {
            string id = "";
            // For example, checked rows with keys 12 and 9 give ",12,9", which is trimmed to
            // "12,9". With none checked, an empty string is passed to Delete.
            foreach (GridViewRow v in this.gvlist.Rows)
            {
                if (((CheckBox)v.FindControl("chkExport")).Checked)
                    id = id + "," + gvlist.DataKeys[v.DataItemIndex].Value.ToString();
            }
            if (id.IndexOf(",") == 0)
                id = id.Substring(1);
           
            int success = AdFactory.Delete(id);

            #region 添加日志

            Log Log = new Log();
            ELog Elog = new ELog();
            Elog.L_Title = "广告模块管理";
            Elog.L_MF = "广告条管理";
            if (Session["UM_ID"].ToString() != "")
            {
                Elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }

            #endregion

            // A return of 0 or more from AdFactory.Delete is treated as success.
            if (success >= 0)
            {
                //添加日志
                Elog.L_Content = "删除广告条信息成功";
                Log.add(Elog);
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除成功.\",\"AdList.aspx\")</script>");
            }
            else
            {
                //添加日志
                Elog.L_Content = "删除广告条信息失败";
                Log.add(Elog);
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除失败.\",\"AdList.aspx\")</script>");
            }
        }
        catch (Exception exp)
        {
            //写错误日志
            ErrMessage.WriteErrFile(exp, "dralevia");
        }

    }



    #region Web 窗体设计器生成的代码
    //Web 窗体设计器所必需的
    protected void lnkAdd_Click(object sender, EventArgs e)
    {
        Response.Redirect("AdAdd.aspx");
    }
    private void Page1_PageChanged(object sender, EventArgs e)
    {
        //分页控件PageChanged事件
        BindData();
    }

    override protected void OnInit(EventArgs e)
    {
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        InitializeComponent();
        // Subscribing here makes a page change in page1 rebind the grid through BindData.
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
        page1.PageChanged += new fenvatia_UserControl_page.EventHandler(Page1_PageChanged);
    }
    #endregion

    /// <summary>
    /// Maps the AD_Type text to an icon: 1 gives text, 2 gives picture, and any other value gives
    /// flash.
    /// </summary>
    public string GetPic(string type)
    {
        if (type == "1")
        {
            return "<div align=center><img src='../images/text.gif' alt='文字广告' /></div>";
        }
        else if (type == "2")
        {
            return "<div align=center><img src='../images/picture.gif' alt='图片广告' /></div>";
        }
        else
        {
            return "<div align=center><img src='../images/flash.gif' alt='图片广告' /></div>";
        }
    }
}
