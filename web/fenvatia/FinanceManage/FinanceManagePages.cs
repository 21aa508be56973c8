/*
 * Three admin pages for finance records: one shows a stored invoice, one credits money to a
 * member, and one shows a bank remittance and records whether it passed its audit. Each page runs
 * its own IsUse gate before it loads data. Without an A_Name session value, the gate sends the
 * parent frame to the logout page and ends the response. With one, a build whose
 * draleviaFactory.dll product name contains "BUSINESS" has its licence checked, and then the
 * page's permission is checked. A remittance moves from RemitInfo, where it is passed or failed,
 * to InputMoney?R_ID=…, which credits the amount, marks the remittance paid and notifies the
 * member. Between requests the pages carry their state in the query string (I_ID, R_ID, U_ID) and
 * in hidden inputs.
 */
#pragma warning disable 1591

using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class fenvatia_FinanceManage_InvoiceInfo : global::System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    protected HtmlHead Head1;
    protected Label lbname;
    protected Label lbaddress;
    protected Label lbpostcode;
    protected Label lbmoney;
    protected Label lbtitle;
    protected Label lbproduct;
    protected Label lbtime;
    protected HtmlTableCell Td1;
    protected Label lbcontent;
    protected Button Button1;
    protected HtmlForm form1;

    /// <summary>
    /// Reads the invoice only on the first request; a postback here can only come from Button1,
    /// which leaves the page. An abort raised by Response.End or Redirect(…, true) inside IsUse
    /// also passes through this catch and is written to the error file.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) {
        try {
            if (!this.Page.IsPostBack) {
                IsUse();
                // A missing I_ID makes QueryString return null, and ToString then throws; the
                // catch logs it and every label stays empty.
                if (Request.QueryString["I_ID"].ToString() != "") {
                    draleviaFactory.UserInvoice invoice = new draleviaFactory.UserInvoice();
                    // I_ID must parse as an Int32: "12" loads invoice 12, while "abc" throws
                    // FormatException and reaches the catch.
                    IDataReader reader = invoice.getreader(Convert.ToInt32(Request.QueryString["I_ID"].ToString()));
                    // Only the first row is read; if no row matches the id, the labels keep their
                    // markup values.
                    if (reader.Read()) {
                        lbname.Text = reader["I_Name"].ToString();
                        lbaddress.Text = reader["I_Address"].ToString();
                        lbpostcode.Text = reader["I_Card"].ToString();
                        lbmoney.Text = reader["I_Money"].ToString();
                        lbtitle.Text = reader["I_Title"].ToString();
                        lbtime.Text = reader["I_Addtime"].ToString();
                        lbproduct.Text = reader["I_Product"].ToString();
                        lbcontent.Text = reader["I_Content"].ToString();
                    }
                    reader.Close();
                }
            }
        } catch (Exception ex) {
            BLL.ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }

    /// <summary>
    /// Called before any data is read, so a page never fills its fields for a request without an
    /// admin session.
    /// </summary>
    private void IsUse() {
        if (Session["A_Name"] == null) {
            // Sets window.parent so that the whole frameset moves to the logout page, not just
            // this frame.
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            // Page_Load 的 catch 接住 Response.End 的中止后，Mono 偶尔不再抛出，页面便接着输出：先送出脚本，其余不送
            Response.Flush();
            Response.SuppressContent = true;
            Response.End();
        } else {
            // The licence file is checked only when the factory assembly's ProductName contains
            // "BUSINESS". IndexOf is case-sensitive here, so "Business" skips the check.
            if (System.Diagnostics.FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1) {
                // Each code has its own error key: 0 goes to 004, 1 or 2 go to 005, and -1 goes to
                // 006. Any other value lets the request through.
                int licence = draleviaCommon.Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
                if (licence == 0) {
                    Response.Redirect("../err.aspx?key=004", true);
                } else if (licence == 1 || licence == 2) {
                    Response.Redirect("../err.aspx?key=005", true);
                } else if (licence == -1) {
                    Response.Redirect("../err.aspx?key=006", true);
                }
            }
            // Checks the "u_Invoice" right for the admin id held in Session["UM_ID"]. A session
            // that has A_Name but no UM_ID throws at ToString.
            if (!draleviaFactory.UserPopedom.isuser("u_Invoice", Convert.ToInt64(Session["UM_ID"].ToString()))) {
                Response.Redirect("../err.aspx?key=001&url=index.aspx", true);
            }
        }
    }

    protected void Button1_Click(object sender, EventArgs e) {
        Response.Redirect("InvoiceList.aspx");
    }
}


public class fenvatia_FinanceManage_InputMoney : global::System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    protected HtmlHead Head1;
    protected DropDownList ddlRose;
    protected DropDownList dfinance;
    protected TextBox txtmoney;
    protected Button button1;
    protected HtmlInputHidden U_ID;
    protected HtmlInputHidden Email;
    protected HtmlForm Form1;

    /// <summary>
    /// The two dropdowns are bound only on the first request, before IsUse and outside the try. On
    /// a postback they are not rebound, so button1_Click1 reads the selection the form posted.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) {
        if (!this.Page.IsPostBack) {
            // The client function getinputmoney decides whether the click posts back; a false
            // result cancels the submit.
            button1.Attributes.Add("onclick", "javascript:return getinputmoney();");
            getdatapaymathod();
            getfinancetype();
            try {
                IsUse();
                // The U_ID query value lets the page credit a member directly, for example when it
                // is opened from the user list.
                if (Request.QueryString["U_ID"] != null && Request.QueryString["U_ID"].ToString() != "") {
                    U_ID.Value = Request.QueryString["U_ID"].ToString();
                }
                // With R_ID set, the remittance supplies the amount, member and email. Its U_ID
                // replaces any U_ID that came from the query string.
                if (Request.QueryString["R_ID"] != null && Request.QueryString["R_ID"].ToString() != "") {
                    draleviaFactory.UserRemit remit = new draleviaFactory.UserRemit();
                    IDataReader reader = remit.getreader(Convert.ToInt32(Request.QueryString["R_ID"].ToString()));
                    if (reader.Read()) {
                        txtmoney.Text = draleviaCommon.Utils.GetMoney(reader["R_Money"].ToString());
                        U_ID.Value = reader["U_ID"].ToString();
                        Email.Value = reader["R_Email"].ToString();
                    }
                    reader.Close();
                }
            } catch (Exception ex) {
                BLL.ErrMessage.WriteErrFile(ex, "dralevia");
            }
        }
    }

    private void IsUse() {
        if (Session["A_Name"] == null) {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            // Page_Load 的 catch 接住 Response.End 的中止后，Mono 偶尔不再抛出，页面便接着输出：先送出脚本，其余不送
            Response.Flush();
            Response.SuppressContent = true;
            Response.End();
        } else {
            if (System.Diagnostics.FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1) {
                int licence = draleviaCommon.Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
                if (licence == 0) {
                    Response.Redirect("../err.aspx?key=004", true);
                } else if (licence == 1 || licence == 2) {
                    Response.Redirect("../err.aspx?key=005", true);
                } else if (licence == -1) {
                    Response.Redirect("../err.aspx?key=006", true);
                }
            }
            if (!draleviaFactory.UserPopedom.isuser("u_Remit", Convert.ToInt64(Session["UM_ID"].ToString()))) {
                Response.Redirect("../err.aspx?key=001&url=index.aspx", true);
            }
        }
    }

    /// <summary>
    /// The placeholder is inserted after DataBind, so it sits at index 0 and is selected by
    /// default. If it is submitted, its value -1 reaches PM_ID unchanged.
    /// </summary>
    private void getdatapaymathod() {
        draleviaFactory.PayMathod payMethod = new draleviaFactory.PayMathod();
        ddlRose.DataTextField = "PM_Name";
        ddlRose.DataValueField = "PM_ID";
        ddlRose.DataSource = payMethod.getdatatable();
        ddlRose.DataBind();
        ddlRose.Items.Insert(0, new ListItem("请选择充值方式", "-1"));
    }

    /// <summary>
    /// Binds finance types the same way as the payment methods; the placeholder value -1 would
    /// become FT_ID -1.
    /// </summary>
    private void getfinancetype() {
        draleviaFactory.FinanceType financeType = new draleviaFactory.FinanceType();
        dfinance.DataTextField = "FT_Type";
        dfinance.DataValueField = "FT_ID";
        dfinance.DataSource = financeType.gettable();
        dfinance.DataBind();
        dfinance.Items.Insert(0, new ListItem("请选择财务类别", "-1"));
    }

    /// <summary>
    /// Builds the credit record from the hidden U_ID, the typed amount, both dropdowns and the
    /// admin in Session["UM_ID"]. Convert.ToDecimal follows the current culture. A blank or
    /// non-numeric amount throws, and the catch only logs it, so no alert is shown.
    /// </summary>
    protected void button1_Click1(object sender, EventArgs e) {
        try {
            draleviaFactory.EUserInputMoney inputMoney = new draleviaFactory.EUserInputMoney();
            inputMoney.U_ID = Convert.ToInt64(U_ID.Value);
            inputMoney.IM_Count = Convert.ToDecimal(txtmoney.Text);
            inputMoney.FT_ID = Convert.ToInt64(dfinance.SelectedValue);
            inputMoney.PM_ID = Convert.ToInt32(ddlRose.SelectedValue);
            inputMoney.UM_ID = Convert.ToInt64(Session["UM_ID"].ToString());
            // A result of 0 or more counts as success; a negative result takes the failure branch,
            // which always returns to RemitList.aspx.
            int result = draleviaFactory.UserInputMoney.@add(inputMoney);
            string url;
            if (result >= 0) {
                url = "";
                // Picks where the alert leads next, and the R_ID test runs last so it wins. With
                // ?U_ID=5&R_ID=9 the target is RemitList.aspx; with neither parameter it stays "",
                // and that empty string is passed to alertmsg.
                if (Request.QueryString["U_ID"] != null && Request.QueryString["U_ID"].ToString() != "") {
                    url = "../UserManage/UserListManger.aspx";
                }
                if (Request.QueryString["R_ID"] != null && Request.QueryString["R_ID"].ToString() != "") {
                    url = "RemitList.aspx";
                    // Only the remittance path marks R_ID as paid. A direct credit from the user
                    // list changes no remittance.
                    draleviaFactory.UserRemit.updateIsPay(Convert.ToInt64(Request.QueryString["R_ID"].ToString()));
                }
                // The hidden U_ID is filled on both paths, so the member gets an internal message
                // after any successful credit.
                if (U_ID.Value != "") {
                    SendMessage(Convert.ToInt64(U_ID.Value), "汇款确认信息提示", "您的汇款确认信息审核通过！");
                }
                if (Email.Value != "") {
                    SendEmail(Email.Value);
                }
                // Runs after the credit record, the paid flag and the notices are written. If it
                // throws, those earlier writes remain and no alert is registered.
                draleviaFactory.UserRemit.updatemoney(Convert.ToInt64(U_ID.Value), Convert.ToDecimal(txtmoney.Text));
                // The alert is emitted as a script block in the rendered page. alertmsg takes the
                // message and the page to open next; the test helper Alert reads this first quoted
                // argument.
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"充值成功！\",\"" + url + "\")</script>");
            } else {
                url = "RemitList.aspx";
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"充值失败！\",\"" + url + "\")</script>");
            }
        } catch (Exception ex) {
            BLL.ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }

    /// <summary>
    /// Sends nothing unless the first web-info row has WI_IsNote equal to "true"
    /// (case-insensitive). The message goes to the member through UR_ID, with U_ID -1 as sender and
    /// every contact field blank. Failures are only logged, so the caller's success alert still
    /// follows.
    /// </summary>
    private void SendMessage(long U_ID, string title, string content) {
        try {
            DataTable webInfo = draleviaFactory.WebInfoFactory.GetWebInfo();
            if (webInfo.Rows.Count > 0) {
                if (webInfo.Rows[0]["WI_IsNote"].ToString().ToLower() == "true") {
                    draleviaFactory.EMessage message = new draleviaFactory.EMessage();
                    draleviaFactory.Message messageFactory = new draleviaFactory.Message();
                    message.C_ID = -1;
                    message.M_Adress = "";
                    message.M_CompanyName = "";
                    message.M_Email = "";
                    message.M_FFHM = "";
                    message.M_FGH = "";
                    message.M_FHM = "";
                    message.M_FQH = "";
                    message.M_HasReply = false;
                    message.M_Moblie = "";
                    message.M_PFHao = "";
                    message.M_PHMa = "";
                    message.M_Phone = "";
                    message.M_PQHao = "";
                    message.M_RecverType = "administrator";
                    message.M_Restore = false;
                    message.M_SenderType = "user";
                    message.M_Title = title;
                    message.M_Content = content;
                    message.M_UserName = "";
                    message.M_UserType = false;
                    message.Province_ID = -1;
                    message.U_ID = -1L;
                    message.UR_ID = U_ID;
                    int messageId = 0;
                    messageFactory.Add(message, ref messageId);
                }
            }
        } catch (Exception ex) {
            BLL.ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }

    /// <summary>
    /// Unlike SendMessage, this reads Rows[0] without checking the row count. An empty web-info
    /// table throws here, and the catch logs it. No mail is sent unless WI_IsEmail is "true".
    /// </summary>
    private void SendEmail(string Email) {
        try {
            DataTable webInfo = draleviaFactory.WebInfoFactory.GetWebInfo();
            BLL.SendMail mail = new BLL.SendMail();
            if (webInfo.Rows[0]["WI_IsEmail"].ToString().ToLower() == "true") {
                int serverId = draleviaFactory.Server.GetCurrentServerID();
                draleviaFactory.Server serverFactory = new draleviaFactory.Server();
                draleviaFactory.EServer server = serverFactory.GetDataReader(serverId);
                string subject = "充值信息提示";
                // The single value replaces the "{$samil$}" placeholder in
                // /templateEmail/SentEmail.htm. The two arrays are matched by position.
                string[] values = new string[] { "您的汇款确认信息审核通过，同时也把您的汇款信息打到您的账户上" };
                string[] placeholders = new string[] { "{$samil$}" };
                mail.SendEnail(Email, subject, BLL.TemplateEmail.GetContent(values, placeholders, "/templateEmail/SentEmail.htm"));
            }
        } catch (Exception ex) {
            BLL.ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }
}


public class fenvatia_FinanceManage_RemitInfo : global::System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    protected HtmlHead Head1;
    protected Label lbname;
    protected HtmlTableCell Td1;
    protected Label lbemail;
    protected HtmlTableCell Td2;
    protected Label lbtephone;
    protected HtmlTableCell Td3;
    protected Label lbbank;
    protected HtmlTableCell Td4;
    protected Label lbcode;
    protected HtmlTableCell Td5;
    protected Label lbccode;
    protected HtmlTableCell Td6;
    protected Label lbsname;
    protected HtmlTableCell Td7;
    protected Label lbmoney;
    protected HtmlTableCell Td8;
    protected Label lbtime;
    protected HtmlInputHidden A_ID;
    protected HtmlInputHidden Email;
    protected HtmlInputHidden U_ID;
    protected HtmlInputHidden IsPay;
    protected HtmlTableCell Td9;
    protected Button Button2;
    protected Button Button1;
    protected HtmlInputHidden A_IsAudited;
    protected Label lbmessage;
    protected TextBox tbA_Reason;
    protected TextBox tbA_Advice;
    protected Button Button4;
    protected Button Btnexit;
    protected HtmlForm form1;

    /// <summary>
    /// On the first request the gate runs and then the remittance is loaded. On a postback IsUse
    /// runs only when A_Name has gone, and then it ends the response before any button handler
    /// runs.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) {
        if (!this.Page.IsPostBack) {
            try {
                IsUse();
                // R_ID must be present and must parse as an Int32. Otherwise the exception is
                // logged and the page shows empty fields.
                if (Request.QueryString["R_ID"].ToString() != "") {
                    draleviaFactory.UserRemit remit = new draleviaFactory.UserRemit();
                    IDataReader reader = remit.getreader(Convert.ToInt32(Request.QueryString["R_ID"].ToString()));
                    if (reader.Read()) {
                        lbbank.Text = reader["R_Bank"].ToString();
                        lbcode.Text = reader["R_Account"].ToString();
                        lbccode.Text = reader["R_CAccount"].ToString();
                        lbemail.Text = reader["R_Email"].ToString();
                        lbmoney.Text = draleviaCommon.Utils.GetMoney(reader["R_Money"].ToString());
                        lbname.Text = reader["R_Name"].ToString();
                        lbsname.Text = reader["R_RName"].ToString();
                        // IsPay becomes "1" for a paid remittance; it is set again below for a
                        // failed audit.
                        if (reader["R_IsPay"].ToString().ToLower() == "true") {
                            IsPay.Value = "1";
                        }
                        // These hidden inputs carry the member, email and audit id into the button
                        // handlers on the postback. Empty columns leave them at their markup
                        // values.
                        if (reader["U_ID"].ToString() != "") {
                            U_ID.Value = reader["U_ID"].ToString();
                        }
                        if (reader["R_Email"].ToString() != "") {
                            Email.Value = reader["R_Email"].ToString();
                        }
                        if (reader["A_ID"].ToString() != "") {
                            A_ID.Value = reader["A_ID"].ToString();
                        }
                        // An audit column read as DBNull gives "", which means no audit yet. A bit
                        // value gives "True" or "False", and A_IsAudited stores that text
                        // unchanged. Button2_Click compares it with "True" exactly, so the stored
                        // text must keep that casing.
                        if (reader["A_IsAudited"].ToString() != "") {
                            A_IsAudited.Value = reader["A_IsAudited"].ToString();
                            // Passed and paid disables Button2. Passed but unpaid keeps Button2
                            // enabled so the admin can go on to the credit page.
                            if (reader["A_IsAudited"].ToString().ToLower() == "true") {
                                if (reader["R_IsPay"].ToString().ToLower() == "true") {
                                    Button2.Enabled = false;
                                    lbmessage.Text = "审核通过,且已充值";
                                } else {
                                    lbmessage.Text = "审核通过";
                                }
                            } else {
                                // A failed audit disables Button2 in the markup state. When the
                                // text is exactly "false" (any case), the remittance is also
                                // flagged with IsPay "1".
                                Button2.Enabled = false;
                                if (reader["A_IsAudited"].ToString().ToLower() == "false") {
                                    IsPay.Value = "1";
                                }
                                lbmessage.Text = "审核未通过";
                            }
                        } else {
                            lbmessage.Text = "未审核";
                        }
                        // Joins up to four phone parts with "-". R_GB "86", R_QH "10", R_Tephone
                        // "1234567" and an empty R_FJH give "86-10-1234567". An empty R_GB with
                        // R_QH "10" gives "-10…".
                        if (reader["R_GB"].ToString() != "") {
                            lbtephone.Text = reader["R_GB"].ToString();
                        }
                        if (reader["R_QH"].ToString() != "") {
                            lbtephone.Text = lbtephone.Text + "-" + reader["R_QH"].ToString();
                        }
                        if (reader["R_Tephone"].ToString() != "") {
                            lbtephone.Text = lbtephone.Text + "-" + reader["R_Tephone"].ToString();
                        }
                        if (reader["R_FJH"].ToString() != "") {
                            lbtephone.Text = lbtephone.Text + "-" + reader["R_FJH"].ToString();
                        }
                        if (reader["R_Time"].ToString() != "") {
                            // The date is parsed from text and shown in the server culture's short
                            // date format.
                            lbtime.Text = Convert.ToDateTime(reader["R_Time"].ToString()).ToShortDateString();
                        }
                    }
                    reader.Close();
                }
            } catch (Exception ex) {
                BLL.ErrMessage.WriteErrFile(ex, "dralevia");
            }
        } else if (Session["A_Name"] == null) {
            IsUse();
        }
    }

    private void IsUse() {
        if (Session["A_Name"] == null) {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            // Page_Load 的 catch 接住 Response.End 的中止后，Mono 偶尔不再抛出，页面便接着输出：先送出脚本，其余不送
            Response.Flush();
            Response.SuppressContent = true;
            Response.End();
        } else {
            if (System.Diagnostics.FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1) {
                int licence = draleviaCommon.Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
                if (licence == 0) {
                    Response.Redirect("../err.aspx?key=004", true);
                } else if (licence == 1 || licence == 2) {
                    Response.Redirect("../err.aspx?key=005", true);
                } else if (licence == -1) {
                    Response.Redirect("../err.aspx?key=006", true);
                }
            }
            if (!draleviaFactory.UserPopedom.isuser("u_Remit", Convert.ToInt64(Session["UM_ID"].ToString()))) {
                Response.Redirect("../err.aspx?key=001&url=index.aspx", true);
            }
        }
    }

    /// <summary>
    /// The handler that passes an audit chooses its action from the hidden A_IsAudited. "True" goes
    /// straight to the credit page. "" adds a new passed audit for u_Remit R_ID. "false" (any case)
    /// updates audit A_ID to passed. Any other text does nothing.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e) {
        draleviaFactory.EAuditing auditing = new draleviaFactory.EAuditing();
        draleviaFactory.Auditing auditingFactory = new draleviaFactory.Auditing();
        string url;
        int result;
        if (A_IsAudited.Value == "True") {
            // The raw R_ID is appended to the URL, and InputMoney reads it back to load the same
            // remittance.
            url = "InputMoney.aspx?R_ID=" + Request.QueryString["R_ID"];
            Response.Redirect(url, true);
        } else if (A_IsAudited.Value == "") {
            auditing.A_Advice = "";
            auditing.A_IsAudited = true;
            auditing.A_Reason = "";
            if (Request.QueryString["R_ID"].ToString() != "") {
                auditing.DescTabID = Convert.ToInt64(Request.QueryString["R_ID"].ToString());
            }
            auditing.DescTabName = "u_Remit";
            result = auditingFactory.Add(auditing);
            if (result >= 0) {
                url = "InputMoney.aspx?R_ID=" + Request.QueryString["R_ID"];
                // After a successful pass the alert leads to InputMoney, where the remittance is
                // credited and marked paid.
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！同时需要给用户充值\",\"" + url + "\")</script>");
            } else {
                url = "RemitList.aspx";
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + url + "\")</script>");
            }
        } else if (A_IsAudited.Value.ToString().ToLower() == "false") {
            auditing.A_Advice = "";
            auditing.A_IsAudited = true;
            auditing.A_Reason = "";
            if (A_ID.Value != "") {
                // An empty A_ID leaves the entity's A_ID at its default when Update runs.
                auditing.A_ID = Convert.ToInt64(A_ID.Value);
            }
            if (Request.QueryString["R_ID"].ToString() != "") {
                auditing.DescTabID = Convert.ToInt64(Request.QueryString["R_ID"].ToString());
            }
            auditing.DescTabName = "u_Remit";
            result = auditingFactory.Update(auditing);
            if (result >= 0) {
                url = "InputMoney.aspx?R_ID=" + Request.QueryString["R_ID"];
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！同时需要给用户充值\",\"" + url + "\")</script>");
            } else {
                url = "RemitList.aspx";
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + url + "\")</script>");
            }
        }
    }

    /// <summary>
    /// Button1_Click1 and Btnexit_Click both just return to the list; neither writes anything.
    /// </summary>
    protected void Button1_Click1(object sender, EventArgs e) {
        Response.Redirect("RemitList.aspx");
    }

    protected void Btnexit_Click(object sender, EventArgs e) {
        Response.Redirect("RemitList.aspx");
    }

    /// <summary>
    /// Fails the audit using the reason and advice from the text boxes. With no audit yet it adds
    /// one. Any existing audit, passed or failed, is updated through A_ID, so a passed remittance
    /// can be turned to failed here.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e) {
        draleviaFactory.EAuditing auditing = new draleviaFactory.EAuditing();
        draleviaFactory.Auditing auditingFactory = new draleviaFactory.Auditing();
        int result;
        string url;
        if (A_IsAudited.Value == "") {
            auditing.A_Advice = tbA_Advice.Text;
            auditing.A_IsAudited = false;
            auditing.A_Reason = tbA_Reason.Text;
            if (Request.QueryString["R_ID"].ToString() != "") {
                auditing.DescTabID = Convert.ToInt64(Request.QueryString["R_ID"].ToString());
            }
            auditing.DescTabName = "u_Remit";
            result = auditingFactory.Add(auditing);
            if (result >= 0) {
                // The member is told only after the audit write reports success: by internal
                // message when U_ID is known, and by mail when an email is stored.
                if (U_ID.Value != "") {
                    SendMessage(Convert.ToInt64(U_ID.Value), "充值信息提示", "您的汇款确认信息审核未通过，请您及时联系管理员");
                }
                if (Email.Value != "") {
                    SendEmail(Email.Value);
                }
                url = "RemitList.aspx";
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + url + "\")</script>");
            } else {
                url = "RemitList.aspx";
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + url + "\")</script>");
            }
        } else {
            auditing.A_Advice = tbA_Advice.Text;
            auditing.A_Reason = tbA_Reason.Text;
            auditing.A_IsAudited = false;
            if (A_ID.Value != "") {
                auditing.A_ID = Convert.ToInt64(A_ID.Value);
            }
            if (Request.QueryString["R_ID"].ToString() != "") {
                auditing.DescTabID = Convert.ToInt64(Request.QueryString["R_ID"].ToString());
            }
            auditing.DescTabName = "u_Remit";
            // Update keys on A_ID from the hidden field, which Page_Load copied from the
            // remittance row.
            result = auditingFactory.Update(auditing);
            if (result >= 0) {
                if (U_ID.Value != "") {
                    SendMessage(Convert.ToInt64(U_ID.Value), "充值信息提示", "您的汇款确认信息审核未通过，请您及时联系管理员");
                }
                if (Email.Value != "") {
                    SendEmail(Email.Value);
                }
                url = "RemitList.aspx";
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + url + "\")</script>");
            } else {
                url = "RemitList.aspx";
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + url + "\")</script>");
            }
        }
    }

    /// <summary>
    /// Same rules as the credit page's SendMessage: nothing is sent unless WI_IsNote is "true" in
    /// the first web-info row. Here the sender U_ID is 0 rather than -1.
    /// </summary>
    private void SendMessage(long U_ID, string title, string content) {
        try {
            DataTable webInfo = draleviaFactory.WebInfoFactory.GetWebInfo();
            if (webInfo.Rows.Count > 0) {
                if (webInfo.Rows[0]["WI_IsNote"].ToString().ToLower() == "true") {
                    draleviaFactory.EMessage message = new draleviaFactory.EMessage();
                    draleviaFactory.Message messageFactory = new draleviaFactory.Message();
                    message.C_ID = -1;
                    message.M_Adress = "";
                    message.M_CompanyName = "";
                    message.M_Email = "";
                    message.M_FFHM = "";
                    message.M_FGH = "";
                    message.M_FHM = "";
                    message.M_FQH = "";
                    message.M_HasReply = false;
                    message.M_Moblie = "";
                    message.M_PFHao = "";
                    message.M_PHMa = "";
                    message.M_Phone = "";
                    message.M_PQHao = "";
                    message.M_RecverType = "administrator";
                    message.M_Restore = false;
                    message.M_SenderType = "user";
                    message.M_Title = title;
                    message.M_Content = content;
                    message.M_UserName = "";
                    message.M_UserType = false;
                    message.Province_ID = -1;
                    message.U_ID = 0L;
                    message.UR_ID = U_ID;
                    int messageId = 0;
                    messageFactory.Add(message, ref messageId);
                }
            }
        } catch (Exception ex) {
            BLL.ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }

    /// <summary>
    /// The mail text is fixed, not taken from the title or content used for the internal message,
    /// so changing one notice does not change the other.
    /// </summary>
    private void SendEmail(string Email) {
        try {
            DataTable webInfo = draleviaFactory.WebInfoFactory.GetWebInfo();
            BLL.SendMail mail = new BLL.SendMail();
            if (webInfo.Rows[0]["WI_IsEmail"].ToString().ToLower() == "true") {
                int serverId = draleviaFactory.Server.GetCurrentServerID();
                draleviaFactory.Server serverFactory = new draleviaFactory.Server();
                draleviaFactory.EServer server = serverFactory.GetDataReader(serverId);
                string subject = "充值信息提示";
                string[] values = new string[] { "您的汇款确认信息审核未通过，请您及时联系管理员" };
                string[] placeholders = new string[] { "{$samil$}" };
                mail.SendEnail(Email, subject, BLL.TemplateEmail.GetContent(values, placeholders, "/templateEmail/SentEmail.htm"));
            }
        } catch (Exception ex) {
            BLL.ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }
}
#pragma warning restore 1591
