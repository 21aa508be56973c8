/*
 * Serves one form both for adding an advertising place and for editing one, with the "id" query
 * string value choosing the mode. When id is present, the first load fills the fields from
 * AdPlaceFactory.GetAdPlace. On submit, the same key decides whether AdPlaceFactory.Update or Add
 * runs. Each handled result is logged and shown through a client alertmsg call that points back to
 * AdPlaceList.aspx. Access is checked on every request by IsUse, which uses the same session,
 * licence and b_AdPlaceInfo permission rules as the list page.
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
using draleviaCommon;
using BLL;
using System.Diagnostics;

public partial class advertising_advertisingadd : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        #region 判断用户合法
        IsUse();
        if (!IsPostBack)
        {
            #region 判断是否修改
            if (Request.QueryString["id"] != null)
            {
                // The id is parsed as Int64 outside any try block, so a non-numeric id throws
                // during load.
                BindData(Convert.ToInt64(Request.QueryString["id"].ToString()));
            }
            #endregion
            // Input() runs in the browser first, and a false return stops the postback.
            Button1.Attributes.Add("onclick", "javascript:return Input();");
        }
        #endregion
    }


    /// <summary>
    /// 判断用户是否合法
    /// </summary>
    private void IsUse()
    {
        // Without both session keys, the parent window goes to the logout page and the response
        // ends.
        if (Session["A_Name"] == null || Session["UM_ID"] == null)
        {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
            return;
        }

        // The licence file is checked only when the product name of draleviaFactory.dll contains
        // "BUSINESS". Each licence result leads to its own error key.
        if (FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
        {
            int licenseType = Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
            if (licenseType == 0)
            {
                Response.Redirect("../err.aspx?key=004", true);
            }
            else if (licenseType == 1 || licenseType == 2)
            {
                Response.Redirect("../err.aspx?key=005", true);
            }
            else if (licenseType == -1)
            {
                Response.Redirect("../err.aspx?key=006", true);
            }
        }

        // Users lacking the b_AdPlaceInfo permission for their UM_ID are redirected with error key
        // 001.
        if (!UserPopedom.isuser("b_AdPlaceInfo", Convert.ToInt64(Session["UM_ID"].ToString())))
        {
            String strURL = "../err.aspx?key=001";
            Response.Redirect(strURL, true);
        }
    }

    private void BindData(Int64 apid)
    {
        // The clause is built from the parsed Int64, so only a number is placed into it.
        string wherestr = "where AP_ID=" + apid;
        DataTable dt = AdPlaceFactory.GetAdPlace(wherestr, "");
        if (dt.Rows.Count > 0)
        {
            tbadplacename.Text = dt.Rows[0]["AP_Name"].ToString();
            // Sets whichever radio button matches the stored AP_IsUse flag.
            if (Convert.ToBoolean(dt.Rows[0]["AP_IsUse"]) == true)
                rbusetrue.Checked = true;
            else if (Convert.ToBoolean(dt.Rows[0]["AP_IsUse"]) == false)
                rbusefalse.Checked = true;
            if (dt.Rows[0]["AT_ID"].ToString() != null || dt.Rows[0]["AT_ID"].ToString() != null)
            {
                // The hidden adtypeid field carries AT_ID to Button1_Click, and newsadtype shows
                // that type's name.
                adtypeid.Value = dt.Rows[0]["AT_ID"].ToString();
                newsadtype.InnerHtml = AdPlaceTypeFactory.GetAdPlaceTypeName(int.Parse(adtypeid.Value));
            }
            if (dt.Rows[0]["AP_Alt"].ToString() != null && dt.Rows[0]["AP_Alt"].ToString() != "")
                tbadplacealt.Text = dt.Rows[0]["AP_Alt"].ToString();
            else
                tbadplacealt.Text = dt.Rows[0]["AP_Alt"].ToString();
            
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            AdPlace eap = new AdPlace();
            eap.AP_Name = tbadplacename.Text;

            // Any state other than rbusetrue being checked is saved as not in use.
            if (rbusetrue.Checked == true)
                eap.AP_IsUse = true;
            else
                eap.AP_IsUse = false;
            // An empty or non-numeric adtypeid makes int.Parse throw, which is caught and logged
            // below without any alert.
            eap.AT_ID = int.Parse(adtypeid.Value.ToString());
            if (tbadplacealt.Text != "")
                eap.AP_Alt = tbadplacealt.Text;
            else
                eap.AP_Alt = "";
            int i = 0;
            Log l = new Log();
            ELog el = new ELog();
            el.L_Title = "广告模块管理";
            el.L_MF = "广告位管理";
            // UM_ID is put on the log entry only when the session value is a non-empty string.
            if (Session["UM_ID"].ToString() != "")
            {
                el.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }
            if (Request.QueryString["id"] != null)
            {
                // In edit mode the id from the query string is parsed as int here, while BindData
                // reads it as Int64.
                eap.AP_ID = int.Parse(Request.QueryString["id"].ToString());
                i = AdPlaceFactory.Update(eap);
                // Update results other than a positive value or -2 lead to no log entry and no
                // alert.
                if (i > 0)
                {
                    el.L_Content = "修改广告位成功";
                    l.add(el);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"修改广告位成功.\",\"AdPlaceList.aspx\")</script>");
                }              
                else if (i == -2)
                {
                    el.L_Content = "修改广告位失败";
                   l.add(el);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"修改广告位失败,可以重新操作.\",\"AdPlaceList.aspx\")</script>");
                }
            }
            else
            {
                // Add returns a positive value on success, -2 on failure and -1 when the name
                // already exists. Any other value produces no feedback.
                i = AdPlaceFactory.Add(eap);
                if (i > 0)
                {
                    el.L_Content = "添加广告位成功";
                    l.add(el);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加广告位成功.\",\"AdPlaceList.aspx\")</script>");
                }               
                else if (i == -2)
                {
                    el.L_Content = "添加广告位失败";
                    l.add(el);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加广告位失败,可以重新操作.\",\"AdPlaceList.aspx\")</script>");
                }
                else if (i == -1)
                {
                    el.L_Content = "添加广告位失败,已有同名广告位";
                    l.add(el);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加失败，该广告位名称已经存在!\",\"AdPlaceList.aspx\")</script>");
                }
            }
        }
        catch (Exception e2)
        {
            ErrMessage.WriteErrFile(e2, "dralevia");
        }
    }
    protected void btcancle_ServerClick(object sender, EventArgs e)
    {
        // Cancel performs no server work and sends the browser back to the list with client
        // script.
        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>window.location.href = \"AdPlaceList.aspx\"</script>");
    }
}
