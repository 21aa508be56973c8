/*
 * Sends anyone without an admin name in session to the login page.
 */
using System;

/// <summary>
/// 后台首页：没有登录时转到登录页。
/// </summary>
public partial class fenvatia_index : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["A_Name"] == null)
            Response.Redirect("login.aspx");
    }
}
