/*
 * Looks up the admin by the trimmed name and the MD5 of the password exactly as typed. On a match
 * it stores the name and id in the session that the other admin pages check, then moves to the
 * index page.
 */
using System;
using System.Web.UI.WebControls;

/// <summary>
/// 管理员登录：用户名和密码对上时记下 Session A_Name 与 UM_ID，进入后台首页。
/// </summary>
public partial class fenvatia_login : System.Web.UI.Page
{
    protected TextBox txtname;
    protected TextBox txtpwd;
    protected Button btnlogin;
    protected Label lbmsg;

    protected void btnlogin_Click(object sender, EventArgs e)
    {
        BLL.EAdmin admin = new BLL.Admin().Login(txtname.Text.Trim(), draleviaCommon.Utils.MD5(txtpwd.Text));
        if (admin == null)
        {
            lbmsg.Text = "用户名或密码错误！";
            return;
        }
        Session["A_Name"] = admin.UM_Name;
        Session["UM_ID"] = admin.UM_ID.ToString();
        Response.Redirect("index.aspx");
    }
}
