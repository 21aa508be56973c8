/*
 * Shows and saves the permission settings of one user grade, whose id is read from the UG_ID query
 * string. IsUse runs on every request and lets it continue only for a logged-in operator who
 * passes the licence check and holds the b_UserGradePopedom right. On the first request, Page_Load
 * loads the grade's row and fills the grade name, three yes/no radio pairs and three numeric
 * refresh fields. Button1_Click builds an EUserGradePopedomFactory from those controls and reloads
 * the row for the same UG_ID to decide whether to update the existing permission record or add a
 * new one. Either way, it logs the outcome and registers an alert that leads back to
 * UserGrade.aspx.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using draleviaFactory;
using BLL;
public partial class fenvatia_basic_UserGradePopedom : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        IsUse();
        if (!this.Page.IsPostBack)
        {
            // The save button's click handler returns the result of the client function
            // isNumber(), so a false result from the browser cancels the postback.
            Button1.Attributes.Add("onclick", "javascript:return isNumber() ;");
            // Request.QueryString["UG_ID"] is read with ToString(), so the page needs a UG_ID
            // parameter; when the parameter is present but empty, the controls are left blank.
            if (Request.QueryString["UG_ID"].ToString() != "")
            {
                UserGradePopedomFactory itemgradepop = new UserGradePopedomFactory();

                DataTable dt = itemgradepop.getdatatable(Convert.ToInt32(Request.QueryString["UG_ID"].ToString()));
                if (dt.Rows.Count > 0)
                {
                    lbusergradetype.Text = dt.Rows[0]["UG_Name"].ToString();
                }
                else
                {
                    // With no row for this grade, the page returns before any control is filled,
                    // leaving the name label blank and no radio button checked.
                    return;
                }


                // Only the text "true", in any case, checks the yes button; any other value,
                // including an empty one, checks the no button.
                if (dt.Rows[0]["UGP_IsShop"].ToString().ToLower() == "true")
                {
                    rbshopyes.Checked = true;
                }
                else
                {
                    rbshopno.Checked = true;
                }
                if (dt.Rows[0]["UGP_IsMessage"].ToString().ToLower() == "true")
                {
                    rbmessageyes.Checked = true;
                }
                else
                {
                    rbmessageno.Checked = true;
                }
                if (dt.Rows[0]["UGP_IsLinkMathod"].ToString().ToLower() == "true")
                {
                    rblinkmathodyes.Checked = true;
                }
                else
                {
                    rblinkmathodno.Checked = true;
                }

                // An empty refresh field is shown as "0". These text boxes are what Button1_Click
                // later converts to integers.
                if (dt.Rows[0]["UGP_RefurbishTime"].ToString() != "")
                {
                    refashtime.Text = dt.Rows[0]["UGP_RefurbishTime"].ToString();
                }
                else
                {
                    refashtime.Text = "0";
                }
                if (dt.Rows[0]["UGP_RefubishTimes"].ToString() != "")
                {
                    refashtimes.Text = dt.Rows[0]["UGP_RefubishTimes"].ToString();
                }
                else
                {
                    refashtimes.Text = "0";
                }
                if (dt.Rows[0]["UGP_RefubishNum"].ToString() != "")
                {
                    refashnum.Text = dt.Rows[0]["UGP_RefubishNum"].ToString();
                }
                else
                {
                    refashnum.Text = "0";
                }
            }
        }
    }
    #region 检查操作员是否存在
    private void IsUse()
    {
        if (Session["A_Name"] == null)
        {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
        }
        else
        {
            // The licence check runs only when the ProductName in the draleviaFactory assembly's
            // version info contains "BUSINESS". Each known serial value goes to its own error key,
            // and any other value continues.
            if ((FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).
                ProductName.IndexOf("BUSINESS") != -1))
            {
                int serial = draleviaCommon.Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
                if (serial == 0)
                {
                    Response.Redirect("../err.aspx?key=004", true);
                }
                else if (serial == 1 || serial == 2)
                {
                    Response.Redirect("../err.aspx?key=005", true);
                }
                else if (serial == -1)
                {
                    Response.Redirect("../err.aspx?key=006", true);
                }
            }

            //判断是否有权查看此页面权限
            if (!UserPopedom.isuser("b_UserGradePopedom", Convert.ToInt64(Session["UM_ID"].ToString())))
            {
                // Lacking the right sends the operator to the error page with index.aspx as the
                // return URL, and Redirect with true ends the response.
                string str = "../err.aspx?key=001&url=index.aspx";
                Response.Redirect(str, true);
            }
        }
    }
    #endregion

    protected void Button1_Click(object sender, EventArgs e)
    {
        EUserGradePopedomFactory itemgradepop = new EUserGradePopedomFactory();
        UserGradePopedomFactory itempop = new UserGradePopedomFactory();
        // Each flag is true only when its yes button is checked, so a pair with neither button
        // checked saves false.
        if (rbshopyes.Checked == true)
        {
            itemgradepop.UGP_IsShop = true;
        }
        else
        {
            itemgradepop.UGP_IsShop = false;
        }
        if (rbmessageyes.Checked == true)
        {
            itemgradepop.UGP_IsMessage = true;
        }
        else
        {
            itemgradepop.UGP_IsMessage = false;
        }
        if (rblinkmathodyes.Checked == true)
        {
            itemgradepop.UGP_IsLinkMathod = true;
        }
        else
        {
            itemgradepop.UGP_IsLinkMathod = false;
        }

        // A numeric field is copied only when its text is not empty; otherwise that property keeps
        // its default. Convert.ToInt32 throws on text such as "1.5" or "abc", and this runs before
        // either try block, so such an error is not passed to WriteErrFile.
        if (refashtime != null && refashtime.Text != "")
        {
            itemgradepop.UGP_RefurbishTime = Convert.ToInt32(refashtime.Text);
        }
        if (refashtimes != null && refashtimes.Text != "")
        {
            itemgradepop.UGP_RefubishTimes = Convert.ToInt32(refashtimes.Text);
        }

        if (refashnum != null && refashnum.Text != "")
        {
            itemgradepop.UGP_RefubishNum = Convert.ToInt32(refashnum.Text);
        }

        // The grade id comes from the query string again on postback, so the form must post back
        // to a URL that still carries UG_ID.
        itemgradepop.UG_ID = Convert.ToInt32(Request.QueryString["UG_ID"].ToString());
        int i = 0;

        UserGradePopedomFactory itemoffergradepop = new UserGradePopedomFactory();
        Log Log = new Log();
        ELog ELog = new ELog();

        // The row is reloaded here at save time to choose between update and insert, so the choice
        // reflects the current database state.
        DataTable dt = itemoffergradepop.getdatatable(itemgradepop.UG_ID);

        if (dt.Rows.Count > 0)
        {
            try
            {
                // The update targets the existing UGP_ID from the reloaded row; without it, the
                // update would not know which permission record to change.
                itemgradepop.UGP_ID = Convert.ToInt32(dt.Rows[0]["UGP_ID"].ToString());
                i = itempop.UpdateUserGradePopedom(itemgradepop);
                // A return value of zero or more is treated as success, so an update that affects
                // no rows is still reported as "设置成功".
                if (i >= 0)
                {
                    ELog.L_Title = "用户等级管理";
                    ELog.L_Content = "用户等级设置成功";
                    ELog.L_MF = "财务管理";
                    // Convert.ToInt32 on the session object gives 0 when UM_ID is null, so the log
                    // entry is still written.
                    ELog.UM_ID = Convert.ToInt32(Session["UM_ID"]);
                    Log.add(ELog);

                    string str = "UserGrade.aspx";
                    // The alert receives UserGrade.aspx as its target URL, so after the message
                    // the operator is taken back to the grade list.
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"设置成功！\",\"" + str + "\")</script>");
                }
                else
                {
                    ELog.L_Title = "用户等级管理";
                    ELog.L_Content = "用户等级设置失败";
                    ELog.L_MF = "财务管理";
                    ELog.UM_ID = Convert.ToInt32(Session["UM_ID"]);
                    Log.add(ELog);

                    string str = "UserGrade.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"设置失败！\",\"" + str + "\")</script>");
                }
            }
            catch (Exception ex)
            {
                #region 记录错误日志
                ErrMessage.WriteErrFile(ex, "xyecom");
                #endregion
            }
        }
        else
        {
            try
            {

                // No row exists yet for this grade, so a new permission record is added with the
                // UG_ID and the values collected above; UGP_ID stays unset.
                i = itempop.AddUserGradePopedom(itemgradepop);
                if (i >= 0)
                {
                    ELog.L_Title = "用户等级管理";
                    ELog.L_Content = "用户等级设置成功";
                    ELog.L_MF = "财务管理";
                    ELog.UM_ID = Convert.ToInt32(Session["UM_ID"]);
                    Log.add(ELog);

                    string str = "UserGrade.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"设置成功！\",\"" + str + "\")</script>");
                }
                else
                {
                    ELog.L_Title = "用户等级管理";
                    ELog.L_Content = "用户等级设置失败";
                    ELog.L_MF = "财务管理";
                    ELog.UM_ID = Convert.ToInt32(Session["UM_ID"]);
                    Log.add(ELog);

                    string str = "UserGrade.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"设置失败！\",\"" + str + "\")</script>");
                }
            }
            catch (Exception ex)
            {
                #region 记录错误日志
                // Exceptions from the insert are only written to the error file, so no alert is
                // registered and the user gets no message.
                ErrMessage.WriteErrFile(ex, "xyecom");
                #endregion
            }
        }
    }
}
