using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Diagnostics;
using BLL;
using draleviaCommon;

public class fenvatia_SEO_Default : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// The selected value is the ID used both to look up an SEO record in pageinit and to set M_ID
    /// when saving.
    /// </summary>
    protected DropDownList ddlmodel;
    protected TextBox tbtitle;
    protected TextBox tbdsp;
    protected TextBox tbkw;
    /// <summary>
    /// When checked, the record is saved with IS_Robots true; rbuse stands for false. When no
    /// record is found, both are left unchecked.
    /// </summary>
    protected RadioButton rbisuse;
    protected RadioButton rbuse;
    /// <summary>
    /// Carries IS_Nav to the client and back, so whatever client script writes here is saved on
    /// submit.
    /// </summary>
    protected HtmlInputHidden NavValue;
    protected Button btnset;
    protected HtmlForm form1;

    /// <summary>
    /// IsUse runs on every request, postbacks included, so each submit re-checks the session,
    /// licence and permission. The list is bound only on the first request because ViewState
    /// restores its items; binding again on postback would add duplicates.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        IsUse();
        if (!IsPostBack)
        {
            ddlBindData();
            pageinit();
        }
    }

    /// <summary>
    /// Module rows are added first, then the five fixed entries are inserted at indexes 0 to 4 so
    /// they come before them. On first load the entry at index 0 is therefore selected, and
    /// pageinit reads ID -5.
    /// </summary>
    protected void ddlBindData()
    {
        Module bl = new Module();
        DataTable dt = bl.GetDataTable(-1);

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            ddlmodel.Items.Add(new ListItem(dt.Rows[i]["M_CName"].ToString(), dt.Rows[i]["M_ID"].ToString()));
        }
        ddlmodel.Items.Insert(0, new ListItem("网站首页设置", "-5"));
        ddlmodel.Items.Insert(1, new ListItem("品牌设置", "-4"));
        ddlmodel.Items.Insert(2, new ListItem("企业设置", "-3"));
        ddlmodel.Items.Insert(3, new ListItem("资讯设置", "-2"));
        ddlmodel.Items.Insert(4, new ListItem("人才设置", "-1"));
    }

    /// <summary>
    /// Response.End and Redirect with true both end the request, so the checks below never run once
    /// one of them fires.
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
            // The licence is checked only when the product name of draleviaFactory.dll contains
            // "BUSINESS". A result of 0 gives key 004, 1 or 2 gives key 005, and -1 gives key 006.
            // Any other value passes.
            if (FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
            {
                int num_c = 0;

                num_c = draleviaCommon.Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
                if (num_c == 0)
                {
                    Response.Redirect("../err.aspx?key=004", true);
                }
                else
                    if (num_c == 1 || num_c == 2)
                    {
                        Response.Redirect("../err.aspx?key=005", true);
                    }
                    else
                        if (num_c == -1)
                        {
                            Response.Redirect("../err.aspx?key=006", true);
                        }
            }

            if (!draleviaFactory.UserPopedom.isuser("b_IndexSEO", Convert.ToInt64(Session["UM_ID"].ToString())))
            {
                string url = "../err.aspx?key=001&url=index.aspx";
                Response.Redirect(url, true);
            }
        }
    }

    /// <summary>
    /// The record's IS_ID is kept in SI_ID, and btnset_Click uses it to choose between an add and
    /// an update. With no record, the fields are cleared and SI_ID is set to 0, so the next save
    /// adds a new row.
    /// </summary>
    private void pageinit()
    {
        int id = Convert.ToInt32(ddlmodel.SelectedValue);
        draleviaFactory.EIndexSEO ym = draleviaFactory.SEOFactory.GetInfo(id);

        if (ym != null)
        {
            SI_ID = ym.IS_ID;
            tbdsp.Text = ym.IS_DSP;
            tbkw.Text = ym.IS_KW;
            tbtitle.Text = ym.IS_Title;
            ddlmodel.SelectedValue = ym.M_ID.ToString();
            if (ym.IS_Robots == true)
            {
                rbuse.Checked = false;
                rbisuse.Checked = true;
            }
            else
            {
                rbisuse.Checked = false;
                rbuse.Checked = true;
            }
            NavValue.Value = ym.IS_Nav;
        }
        else
        {
            tbtitle.Text = "";
            tbdsp.Text = "";
            tbkw.Text = "";
            rbisuse.Checked = false;
            rbuse.Checked = false;
            NavValue.Value = "";
            SI_ID = 0;
        }
    }

    /// <summary>
    /// Kept in ViewState so the loaded record ID survives postbacks; a missing entry reads as 0.
    /// </summary>
    private int SI_ID
    {
        get
        {
            if (this.ViewState["SI_ID"] != null) return Convert.ToInt32(this.ViewState["SI_ID"].ToString());
            else return 0;
        }
        set
        {
            this.ViewState["SI_ID"] = value;
        }
    }

    protected void btnset_Click(object sender, EventArgs e)
    {
        try
        {
            draleviaFactory.EIndexSEO ym = new draleviaFactory.EIndexSEO();
            ym.IS_DSP = tbdsp.Text.Trim();
            ym.IS_KW = tbkw.Text.Trim();
            // The length test runs on the untrimmed value, so a value of only spaces is saved as
            // "".
            if (NavValue.Value.Length > 0) ym.IS_Nav = NavValue.Value.Trim(); else ym.IS_Nav = "";
            if (rbisuse.Checked == true) ym.IS_Robots = true; else ym.IS_Robots = false;
            ym.IS_Title = tbtitle.Text.Trim();
            ym.M_ID = Convert.ToInt32(ddlmodel.SelectedValue);
            int result = 0;
            draleviaFactory.Log log = new draleviaFactory.Log();
            draleviaFactory.ELog elog = new draleviaFactory.ELog();
            //开始写入
            if (SI_ID == 0) result = draleviaFactory.SEOFactory.Add(ym);
            else
            {
                ym.IS_ID = SI_ID;
                result = draleviaFactory.SEOFactory.update(ym);
            }
            // Only a negative result counts as failure, so 0 is logged as success. Both branches
            // write a log entry and show a message that sends the user to ../index.aspx.
            if (result < 0)
            {
                elog.L_Title = "SEO信息管理";
                elog.L_Content = "设置SEO信息失败";
                elog.L_MF = "系统信息设置";
                // UM_ID is left unset on the log when the session value is empty.
                if (Session["UM_ID"].ToString() != "")
                {
                    elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                log.add(elog);
                ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>alertmsg(\"设置失败！\",\"../index.aspx\");</script>");
            }
            else
            {
                elog.L_Title = "SEO信息管理";
                elog.L_Content = "设置SEO信息成功";
                elog.L_MF = "系统信息设置";
                if (Session["UM_ID"].ToString() != "")
                {
                    elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                log.add(elog);
                ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>alertmsg(\"设置成功！\",\"../index.aspx\");</script>");
            }

        }
        catch (Exception ex)
        {
            // The exception is only written to the error file, and the user gets no message.
            ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }

    /// <summary>
    /// Reloads the fields for the newly chosen ID and resets SI_ID, so the next save targets that
    /// entry.
    /// </summary>
    protected void ddlmodel_SelectedIndexChanged(object sender, EventArgs e)
    {
        pageinit();
    }
}
