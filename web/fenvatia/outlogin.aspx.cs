/*
 * Removes the admin session keys that other pages check, then abandons the whole session.
 */
using System;

/// <summary>
/// 管理员退出：清除 Session 。
/// </summary>
public partial class fenvatia_outlogin : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Session.Remove("A_Name");
        Session.Remove("UM_ID");
        Session.Abandon();
    }
}
