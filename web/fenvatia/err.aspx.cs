/*
 * Turns the key query value into a message held in the public msg field; a missing or unknown key
 * gets the generic error text.
 */
using System;

/// <summary>
/// 后台提示页：key=001 没有权限，004/005/006 授权问题。
/// </summary>
public partial class fenvatia_err : System.Web.UI.Page
{
    public string msg = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        switch (Request.QueryString["key"])
        {
            case "001": msg = "您没有此项操作的权限！"; break;
            case "004": msg = "授权文件不存在！"; break;
            case "005": msg = "授权码不正确或已过期！"; break;
            case "006": msg = "此功能模块未授权！"; break;
            default: msg = "操作出错！"; break;
        }
    }
}
