/*
 * Loads the BBS integration settings into the form on the first request and saves the edited
 * values when OK is clicked. Every load first runs IsUse: a session without "A_Name" gets a script
 * that sends the parent window to the logout page. For a business build, the licence check picks
 * an error page. Save errors are logged, not shown.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Diagnostics;
public partial class fenvatia_Define_BBS : System.Web.UI.Page
{
 
    protected void Page_Load(object sender, EventArgs e)
    {
        IsUse();
        // Filling only on the first request keeps a postback from overwriting the user's edits
        // before btnok_Click reads them.
        if (!IsPostBack)
        {
            lanriLia.BBS.bbsconfig manage = new lanriLia.BBS.bbsconfig();
            lanriLia.BBS.Ebbsconfig eManage = manage.GetInfo();
            this.tbconnectionstring.Text = eManage.ConnectionString;
            this.tbdomain.Text = eManage.Domain;
            this.tbid.Text = eManage.ID; ;
            this.tbpasswordkey.Text = eManage.PassWordKey;

            // Both radio buttons reflect one bool, so each is set explicitly.
            if (eManage.State == true)
            {
                this.rbstate.Checked = true;
                this.rbnotstate.Checked = false;
            }
            else
            {
                this.rbnotstate.Checked = true;
                this.rbstate.Checked = false;
            }

            this.tburl.Text = eManage.URL;

        }
    }
    protected void btnok_Click(object sender, EventArgs e)
    {
        try
        {
            // State is true only when rbstate is checked; otherwise it saves false.
            bool state = false;
            if (this.rbstate.Checked == true)
                state = true;
            lanriLia.BBS.Ebbsconfig eManage = new lanriLia.BBS.Ebbsconfig(this.tbid.Text, this.tbpasswordkey.Text, this.tbdomain.Text, this.tbconnectionstring.Text,state,this.tburl.Text);
            lanriLia.BBS.bbsconfig manage = new lanriLia.BBS.bbsconfig();
            manage.Update(eManage);
        }
        catch (Exception ex)
        {
            // The user gets no message on failure, so the error file is the only trace.
            BLL.ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }
    //*****************************************************************
    //****    授权码验证
    //*****************************************************************
    private void IsUse()
    {
        //--验证用户是否登录
        if (Session["A_Name"] == null)
        {
            Response.Clear();
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
            return ;
        }

        //-----判断文件是商务版
        if (FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") == -1)
        {
            ////非商务版返回
            return;
        }

        //-----验证授权文件是否有效
        int Rs = draleviaCommon.Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
        // 0 redirects to key 004, 1 or 2 to 005, and -1 to 006. Any other result falls through and
        // the page loads normally.
        switch (Rs)
        {
            //**授权文件不存在
            case 0:
                Response.Redirect("../err.aspx?key=004", true);
                return;
            //**授权码不对
            case 1:
            case 2:
                Response.Redirect("../err.aspx?key=005", true);
                return;
            //**功能模块未授权
            case -1:
                Response.Redirect("../err.aspx?key=006", true);
                return;

        }


    }
}
