/*
 * Shows one brand record from the uv_barnd view to an administrator and stores an audit decision
 * on it. Every first load, and every postback without a session, runs the access check in IsUse
 * before anything else. Postbacks that have a session only recheck the permission. Getlist fills
 * labels, text boxes and the hidden fields A_ID, U_ID and Email, and the button handlers read
 * those hidden fields back later, so they depend on what the first load rendered. Button1_Click
 * stores a rejection, notifies the owner and can apply penalties, while Button2_Click stores an
 * approval; both log the action and queue a client alert that returns to BranList.aspx.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
public partial class fenvatia_BrandManage_BarndInfo : System.Web.UI.Page
{
    /// <summary>
    /// Getlist runs only on the first request; on postbacks the click handlers work from the hidden
    /// field values it rendered earlier.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            IsUse();//防止不同用户直接输入URL访问，而引起的权限问题
            Getlist();
        }
        else if (Session["A_Name"] == null)
        {
            // With no session on a postback, IsUse writes the logout script and ends the response,
            // so no click handler runs.
            IsUse();
        }
        else if (!draleviaFactory.UserPopedom.isuser("i_Demand", Convert.ToInt64(Session["UM_ID"].ToString())))
        {
            // With a session, only the i_Demand permission is checked again and the licence check
            // is skipped. Redirect with true ends the response before any click handler can run.
            Response.Redirect("../err.aspx?key=001&url=index.aspx", true);
        }
    }
    /// <summary>
    /// Shared gate for first loads and session-less postbacks. Every failing path ends the response
    /// by script or redirect, so code after a call to it runs only for a user who passes.
    /// </summary>
    private void IsUse()
    {
        int licstatus;
        string powerurl;
        if (Session["A_Name"] == null)
        {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
        }
        else
        {
            // The licence check applies only when the product name of draleviaFactory.dll contains
            // BUSINESS; for any other build it is skipped entirely.
            if (System.Diagnostics.FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
            {
                // IsLicenceExist returns a status code. Only 0, 1, 2 and -1 redirect, and any
                // other value lets the request continue.
                licstatus = draleviaCommon.Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
                if (licstatus == 0)
                {
                    Response.Redirect("../err.aspx?key=004", true);//license不存在
                }
                else if (licstatus == 1 || licstatus == 2)
                {
                    Response.Redirect("../err.aspx?key=005", true);//license路径下license数量大于1或者license解密后XML文件不存在
                }
                else if (licstatus == -1)
                {
                    Response.Redirect("../err.aspx?key=006", true);//license中的机器序列号和本机不符
                }
            }
            // Session UM_ID must hold a number here; Convert throws otherwise, and IsUse does not
            // catch it.
            if (!draleviaFactory.UserPopedom.isuser("i_Demand", Convert.ToInt64(Session["UM_ID"].ToString())))
            {
                powerurl = "../err.aspx?key=001&url=index.aspx";
                Response.Redirect(powerurl, true);
            }
        }
    }
    /// <summary>
    /// Reads the single brand row for the B_ID query value and copies its fields into the page
    /// controls. Text shown as markup is HTML-encoded first, while counts, the date and text box
    /// values are assigned as they come. Any exception is written to the error file, and the page
    /// then renders with whatever controls were filled before the failure.
    /// </summary>
    public void Getlist()
    {
        try
        {
            long B_ID;
            // TryParse leaves B_ID at 0 when the query value is missing or not a number, so the
            // filter becomes where B_ID=0. Because the value is a long, only its digits and an
            // optional sign reach the SQL text.
            long.TryParse(Request.QueryString["B_ID"], out B_ID);
            string strWhere = " where B_ID=" + B_ID;
            DataTable Blist = draleviaCommon.Function.GetDataTable(strWhere, "", "uv_barnd");
            // Every field below reads Rows[0]. With no matching row this line throws and control
            // jumps straight to the catch.
            LbB_Type.Text = HttpUtility.HtmlEncode(Blist.Rows[0]["B_Type"].ToString());
            lbB_AddTime.Text = Blist.Rows[0]["addTime"].ToString();
            lbB_ClickNum.Text = Blist.Rows[0]["B_ClickNum"].ToString();
            lbB_HtmlPage.Text = HttpUtility.HtmlEncode(Blist.Rows[0]["B_HtmlPage"].ToString());
            lbB_MessageNum.Text = Blist.Rows[0]["B_MessageNum"].ToString();
            lbPT_Name.Text = HttpUtility.HtmlEncode(Blist.Rows[0]["PT_Name"].ToString());
            lbB_Reamrk.Text = HttpUtility.HtmlEncode(Blist.Rows[0]["B_Remark"].ToString());
            // The shop link uses U_Name twice: attribute-encoded in the href and HTML-encoded as
            // the visible text.
            lbU_Name.Text = "<a href='/shop/" + HttpUtility.HtmlAttributeEncode(Blist.Rows[0]["U_Name"].ToString()) + "/index.aspx'target ='_blank' >" + HttpUtility.HtmlEncode(Blist.Rows[0]["U_Name"].ToString())+"</a>";
            // Fax parts are joined with dashes, and each part is added only when it is non-empty.
            // Parts 86, 10, 12345678 and an empty extension give 86-10-12345678. Later parts
            // append to whatever the label already holds, so if the first part is empty and the
            // label starts empty, the result begins with a dash, as in -10-12345678.
            if (Blist.Rows[0]["UI_FaxGuoBao"].ToString() != "")
            {
                lbUI_Fax.Text = HttpUtility.HtmlEncode(Blist.Rows[0]["UI_FaxGuoBao"].ToString()) ;
            }
            if (Blist.Rows[0]["UI_Fax"].ToString() != "")
            {
                lbUI_Fax.Text += "-" + HttpUtility.HtmlEncode(Blist.Rows[0]["UI_Fax"].ToString());
            }
            if (Blist.Rows[0]["UI_FHaoMa"].ToString() != "")
            {
                lbUI_Fax.Text += "-" + HttpUtility.HtmlEncode(Blist.Rows[0]["UI_FHaoMa"].ToString());
            }
            if (Blist.Rows[0]["UI_FJiHao"].ToString() != "")
            {
                lbUI_Fax.Text += "-" + HttpUtility.HtmlEncode(Blist.Rows[0]["UI_FJiHao"].ToString());
            }
            // The contact telephone is built from four parts by the same append-with-dash steps as
            // the fax.
            if (Blist.Rows[0]["UI_LinkTelephone"].ToString() != "")
            {
                lbUI_LinkTelephone.Text = HttpUtility.HtmlEncode(Blist.Rows[0]["UI_LinkTelephone"].ToString());

            }
            if (Blist.Rows[0]["UI_LinkQuHao"].ToString() != "")
            {
                lbUI_LinkTelephone.Text += "-" + HttpUtility.HtmlEncode(Blist.Rows[0]["UI_LinkQuHao"].ToString());
            }
            if (Blist.Rows[0]["UI_LinkCard"].ToString() != "")
            {
                lbUI_LinkTelephone.Text += "-" + HttpUtility.HtmlEncode(Blist.Rows[0]["UI_LinkCard"].ToString());
            }
            if (Blist.Rows[0]["UI_LinkFenJiHao"].ToString() != "")
            {
                lbUI_LinkTelephone.Text += "-" + HttpUtility.HtmlEncode(Blist.Rows[0]["UI_LinkFenJiHao"].ToString());
            }

            // lbUI_Name shows UI_Name but links to the shop of U_Name, the same target as
            // lbU_Name.
            lbUI_Mobil.Text = HttpUtility.HtmlEncode(Blist.Rows[0]["UI_Mobil"].ToString());
            lbUI_Name.Text = "<a href='/shop/" + HttpUtility.HtmlAttributeEncode(Blist.Rows[0]["U_Name"].ToString()) + "/index.aspx'target ='_blank' >" + HttpUtility.HtmlEncode(Blist.Rows[0]["UI_Name"].ToString())+"</a>";
            // A_ID holds the id of an existing audit record. An empty value tells both button
            // handlers to add a new audit record instead of updating one.
            if (Blist.Rows[0]["A_ID"].ToString() != "")
            {
                A_ID.Value = Blist.Rows[0]["A_ID"].ToString() ;
            }
            else
            {
                A_ID.Value = "";
            }
            // U_ID is left untouched when empty, and the rejection handler skips the system
            // message when it is empty.
            if (Blist.Rows[0]["U_ID"].ToString() != "")
            {
                U_ID.Value = Blist.Rows[0]["U_ID"].ToString();

            }
            // A boolean column converts to True or False, and an empty string means the brand has
            // no audit value yet. Any other text leaves the label as the markup set it.
            if (Blist.Rows[0]["A_IsAudited"].ToString() != "")
            {
                if (Blist.Rows[0]["A_IsAudited"].ToString() == "True")
                {
                    lblMessage.Text = "通过审核";

                }
                else if (Blist.Rows[0]["A_IsAudited"].ToString() == "False")
                {
                    lblMessage.Text = "未通过审核";
                }
            }
            else
            {
                lblMessage.Text = "未审核";
            }
            tbA_Advice.Text = Blist.Rows[0]["A_Advice"].ToString();
            tbA_Reason.Text = Blist.Rows[0]["A_Reason"].ToString();
            // Email is set only when an address exists, and the rejection handler sends mail only
            // when this field is non-empty.
            if (Blist.Rows[0]["U_Email"].ToString() != "")
            {
                Email.Value = Blist.Rows[0]["U_Email"].ToString();
            }
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }
    /// <summary>
    /// Records a rejection, with A_IsAudited false and the reason and advice typed by the
    /// administrator. It updates the audit record named by A_ID, or adds a new one when A_ID is
    /// empty. Only when the store returns more than zero does it notify the owner and apply the
    /// penalty chosen by the radio buttons. It then logs the outcome and queues an alert pointing
    /// back to BranList.aspx.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            draleviaFactory.EAuditing eAuditing = new draleviaFactory.EAuditing();
            draleviaFactory.Auditing bAuditing = new draleviaFactory.Auditing();
            draleviaFactory.Log eLog = new draleviaFactory.Log();
            draleviaFactory.ELog bLog = new draleviaFactory.ELog();
            bLog.L_MF = "商业信息管理";
            bLog.L_Title = "品牌管理";
            // Session UM_ID is read with ToString, so a missing session value throws and lands in
            // the catch before anything is stored.
            if (Session["UM_ID"].ToString() != "")
            {
                bLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }
            // Both branches below repeat the same steps. They differ only in calling
            // UpdateIsAuditing with the existing A_ID versus calling Add without one.
            if (A_ID.Value.ToString() != "")
            {
                eAuditing.A_IsAudited = false;
                eAuditing.A_Reason = tbA_Reason.Text.Trim();
                eAuditing.A_Advice = tbA_Advice.Text.Trim();
                eAuditing.A_ID = Convert.ToInt64(A_ID.Value.ToString());
                // B_ID must be present and numeric in the query string; Convert throws otherwise,
                // and nothing is saved.
                eAuditing.DescTabID = Convert.ToInt32(Request.QueryString["B_ID"].ToString());
                eAuditing.DescTabName ="u_Barnd"; ;
                int auditResult = 0;
                auditResult = bAuditing.UpdateIsAuditing(eAuditing);
                if (auditResult > 0)
                {
                    if (U_ID.Value != "")
                    {
                        // The message and mail go out before the penalties, so they are sent even
                        // if a later penalty step throws.
                        SendMessage(Convert.ToInt64(U_ID.Value));
                    }
                    if (Email.Value != "")
                    {
                        // The title passed is the label text, which Getlist has already
                        // HTML-encoded.
                        SendEmail(LbB_Type.Text, Email.Value);
                    }
                    FaithSet Faithset = new FaithSet();
                    // Penalty amounts come from the first FaithSet row. With no rows, no points or
                    // coins are deducted, but the violation count is still raised by one.
                    DataTable Faithsetlist = Faithset.getdatatable();
                    // The two radio buttons choose the penalty kind. With neither checked, the
                    // rejection is stored with no penalty.
                    if (rbcommonerror.Checked)
                    {
                        if (Faithsetlist.Rows.Count > 0)
                        {
                            // An empty setting skips that deduction. A non-numeric value makes
                            // Convert throw, which ends the handler in the catch after the audit
                            // is already saved and before the log entry is written.
                            if (Faithsetlist.Rows[0]["BF_ErrMoney"].ToString() != "")
                            {
                                //扣虚拟币
                                draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToInt32(Faithsetlist.Rows[0]["BF_ErrMoney"].ToString()));
                            }
                            if (Faithsetlist.Rows[0]["BF_ErrFath"].ToString() != "")
                            {
                                //扣诚信点
                                draleviaFactory.UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(Faithsetlist.Rows[0]["BF_ErrFath"].ToString()));
                            }
                        }
                        //扣违规次数
                        draleviaFactory.UserReg.AddUserCommonErr(Convert.ToInt64(U_ID.Value), 1);



                    }
                    else if (rbgravenesserror.Checked)
                    {
                        // The heavier penalty deducts faith points first and then coins, and
                        // raises the malice count rather than the common violation count.
                        if (Faithsetlist.Rows.Count > 0)
                        {
                            if (Faithsetlist.Rows[0]["BF_Fath"].ToString() != "")
                            {
                                //扣诚信点
                                draleviaFactory.UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(Faithsetlist.Rows[0]["BF_Fath"].ToString()));
                            }
                            // BF_Money is converted with ToDecimal, so a setting such as 1.5 is
                            // accepted on this path.
                            if (Faithsetlist.Rows[0]["BF_Money"].ToString() != "")
                            {
                                //扣虚拟币
                                draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToDecimal(Faithsetlist.Rows[0]["BF_Money"].ToString()));
                            }
                        }
                        //扣恶意次数
                        draleviaFactory.UserReg.AddUserMaliceErr(Convert.ToInt64(U_ID.Value), 1);

                    }
                    bLog.L_Content = "审核品牌信息";
                    string back = "BranList.aspx";
                    // Every path uses the same script key 01, so at most one alert is registered
                    // per request. alertmsg receives the text and the page to return to.
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + back + "\")</script>");
                }
                else
                {
                    bLog.L_Content = "审核品牌信息失败";
                    string back = "BranList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"拒绝失败！\",\"" + back + "\")</script>");
                }
                // The log entry is written on both success and failure, but not when an exception
                // reaches the catch.
                eLog.add(bLog);
            }
            else
            {
                // No A_ID is set here, so Add creates a new audit record for this brand.
                eAuditing.A_IsAudited = false;
                eAuditing.A_Reason = tbA_Reason.Text.Trim();
                eAuditing.A_Advice = tbA_Advice.Text.Trim();
                eAuditing.DescTabID = Convert.ToInt32(Request.QueryString["B_ID"].ToString());
                eAuditing.DescTabName = "u_Barnd";
                int auditResult = 0;
                // Add's return value is treated like UpdateIsAuditing's: any value above zero
                // counts as success.
                auditResult = bAuditing.Add(eAuditing);

                if (auditResult > 0)
                {
                    if (U_ID.Value != "")
                    {
                        SendMessage(Convert.ToInt64(U_ID.Value));
                    }
                    if (Email.Value != "")
                    {
                        SendEmail(LbB_Type.Text, Email.Value);
                    }
                    FaithSet Faithset = new FaithSet();
                    DataTable Faithsetlist = Faithset.getdatatable();
                    if (rbcommonerror.Checked)
                    {
                        if (Faithsetlist.Rows.Count > 0)
                        {
                            if (Faithsetlist.Rows[0]["BF_ErrMoney"].ToString() != "")
                            {
                                //扣虚拟币
                                draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToInt32(Faithsetlist.Rows[0]["BF_ErrMoney"].ToString()));
                            }
                            if (Faithsetlist.Rows[0]["BF_ErrFath"].ToString() != "")
                            {
                                //扣诚信点
                                draleviaFactory.UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(Faithsetlist.Rows[0]["BF_ErrFath"].ToString()));
                            }
                        }
                        //扣违规次数
                        draleviaFactory.UserReg.AddUserCommonErr(Convert.ToInt64(U_ID.Value), 1);



                    }
                    else if (rbgravenesserror.Checked)
                    {
                        if (Faithsetlist.Rows.Count > 0)
                        {
                            if (Faithsetlist.Rows[0]["BF_Fath"].ToString() != "")
                            {
                                //扣诚信点
                                draleviaFactory.UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(Faithsetlist.Rows[0]["BF_Fath"].ToString()));
                            }
                            if (Faithsetlist.Rows[0]["BF_Money"].ToString() != "")
                            {
                                //扣虚拟币
                                draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToDecimal(Faithsetlist.Rows[0]["BF_Money"].ToString()));
                            }
                        }
                        //扣恶意次数
                        draleviaFactory.UserReg.AddUserMaliceErr(Convert.ToInt64(U_ID.Value), 1);
                    }

                    bLog.L_Content = "审核品牌信息";
                    string back = "BranList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + back + "\")</script>");
                }
                else
                {
                    bLog.L_Content = "审核品牌信息失败";
                    string back = "BranList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"拒绝失败！\",\"" + back + "\")</script>");
                }
                eLog.add(bLog);
            }
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "xyecom");
        }


    }

    /// <summary>
    /// Records an approval, with A_IsAudited true, by updating the existing audit record or adding
    /// one, then logs and alerts the outcome. This path sends no message or mail and applies no
    /// penalty.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        try
        {
            draleviaFactory.Log eLog = new draleviaFactory.Log();
            draleviaFactory.ELog bLog = new draleviaFactory.ELog();
            draleviaFactory.EAuditing eAuditing = new draleviaFactory.EAuditing();
            bLog.L_Title = "商业信息管理";
            bLog.L_MF = "品牌管理";
            if (Session["UM_ID"].ToString() != "")
            {
                bLog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }
            draleviaFactory.Auditing bAuditing = new draleviaFactory.Auditing();
            if (A_ID.Value.ToString() != "")
            {
                eAuditing.A_IsAudited = true;
                eAuditing.A_ID = Convert.ToInt64(A_ID.Value.ToString());
                eAuditing.DescTabID = Convert.ToInt32(Request.QueryString["B_ID"].ToString());
                eAuditing.DescTabName = "u_Barnd";
                int auditResult = 0;
                auditResult = bAuditing.UpdateIsAuditing(eAuditing);
                // UpdateReason runs on the same entity right after the status update, whatever
                // that update returned. Only the status update's result decides which alert is
                // shown.
                bAuditing.UpdateReason(eAuditing);
                if (auditResult > 0)
                {
                    bLog.L_Content = "审核品牌信息成功";
                    string back = "BranList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + back + "\")</script>");
                }
                else
                {
                    bLog.L_Content = "审核品牌信息失败";
                    string back = "BranList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + back + "\")</script>");
                }
            }
            else
            {
                eAuditing.A_IsAudited = true;
                // The new-record path converts B_ID to a long, so it must still be present and
                // numeric.
                eAuditing.DescTabID = Convert.ToInt64(Request.QueryString["B_ID"].ToString());
                eAuditing.DescTabName = "u_Barnd";
                int auditResult = 0;
                auditResult = bAuditing.Add(eAuditing);
                if (auditResult > 0)
                {
                    bLog.L_Content = "审核品牌信息成功";
                    string back = "BranList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + back + "\")</script>");
                }
                else
                {
                    bLog.L_Content = "审核品牌信息失败";
                    string back = "BranList.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + back + "\")</script>");
                }
            }
            // A single log call covers both branches and runs after the alert is registered.
            eLog.add(bLog);
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }
    #region 发送系统消息
    /// <summary>
    /// Sends an internal message to user U_ID with the title and text configured in the site info,
    /// but only when WI_IsNote is true, ignoring case. Nothing happens when the site info table is
    /// empty. Errors are logged and never reach the caller, so a failed message does not stop the
    /// rejection flow.
    /// </summary>
    private void SendMessage(long U_ID)
    {
        try
        {
            DataTable Webinfo = draleviaFactory.WebInfoFactory.GetWebInfo();
            if (Webinfo.Rows.Count > 0)
            {
                if (Webinfo.Rows[0]["WI_IsNote"].ToString().ToLower() == "true")
                {
                    draleviaFactory.EMessage eMessage = new draleviaFactory.EMessage();
                    draleviaFactory.Message Message = new draleviaFactory.Message();
                    // The unused contact fields are filled with empty strings and the id fields
                    // with -1 rather than left unset.
                    eMessage.C_ID = -1;
                    eMessage.M_Adress = "";
                    eMessage.M_CompanyName = "";
                    eMessage.M_Email = "";
                    eMessage.M_FFHM = "";
                    eMessage.M_FGH = "";
                    eMessage.M_FHM = "";
                    eMessage.M_FQH = "";
                    eMessage.M_HasReply = false;
                    eMessage.M_Moblie = "";
                    eMessage.M_PFHao = "";
                    eMessage.M_PHMa = "";
                    eMessage.M_Phone = "";
                    eMessage.M_PQHao = "";
                    eMessage.M_RecverType = "administrator";
                    eMessage.M_Restore = false;
                    eMessage.M_SenderType = "user";
                    // An empty configured title or text becomes an empty string, so the message is
                    // still sent.
                    if (Webinfo.Rows[0]["WI_NoteTitle"].ToString() != "")
                    {
                        eMessage.M_Title = Webinfo.Rows[0]["WI_NoteTitle"].ToString();
                    }
                    else
                    {
                        eMessage.M_Title = "";
                    }
                    if (Webinfo.Rows[0]["WI_NoteText"].ToString() != "")
                    {
                        eMessage.M_Content = Webinfo.Rows[0]["WI_NoteText"].ToString();
                    }
                    else
                    {
                        eMessage.M_Content = "";
                    }
                    eMessage.M_UserName = "";
                    eMessage.M_UserType = false;
                    eMessage.Province_ID = -1;
                    // The sender id is fixed at 1, and the recipient UR_ID is the user id passed
                    // in.
                    eMessage.U_ID = 1;
                    eMessage.UR_ID = U_ID;
                    int result=0;
                    // result is passed by ref for Add to fill, but its value is not read
                    // afterwards.
                    Message.Add(eMessage, ref result);
                }
            }
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }
    #endregion

    #region 发送email
    #region 发送email
    /// <summary>
    /// Emails the owner that the item named by title failed audit, with a link to the current
    /// server's login page, but only when WI_IsEmail is true. Unlike SendMessage, it reads Rows[0]
    /// without a count check, so an empty site info table throws and is only logged.
    /// </summary>
    private void SendEmail(string title, string Email)
    {
        try
        {
            DataTable Webinfo = draleviaFactory.WebInfoFactory.GetWebInfo();
            SendMail send = new SendMail();
            if (Webinfo.Rows[0]["WI_IsEmail"].ToString().ToLower() ==  "true")
            {
                // The link base S_URL comes from the server record for the current server id.
                int currentserverid = draleviaFactory.Server.GetCurrentServerID();
                draleviaFactory.Server server = new draleviaFactory.Server();
                draleviaFactory.EServer eserver = new draleviaFactory.EServer();
                eserver = server.GetDataReader(currentserverid);
                string title1 = "商业信息审核报告";
                StringBuilder strContent = new StringBuilder();
                // The link target is S_URL followed by login. and WI_Suffix, so a suffix of aspx
                // makes it end in login.aspx. The site name appears both in the sentence and as
                // the link text.
                string[] strDetail = new string[]
                {
                    "您在"+Webinfo.Rows[0]["WI_Name"].ToString() +"“"+title+"”审核未通过<br/>快到以下地址修改："
                       +"<a href="+eserver.S_URL.ToString()+"login."+Webinfo.Rows[0]["WI_Suffix"]+">"+Webinfo.Rows[0]["WI_Name"].ToString()+"</a>"
                };
                // The single detail string and the single placeholder string are passed, along
                // with the template path, to TemplateEmail.GetContent, and its result becomes the
                // mail body.
                string[] strsamil = new string[]{
                    "{$samil$}"
                };
                
               // The subject is the fixed audit report title, and the recipient is the address
               // read from the hidden Email field.
               send.SendEnail(Email, title1, TemplateEmail.GetContent(strDetail, strsamil, "/templateEmail/SentEmail.htm"));
            }
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }
    #endregion
    #endregion
}
