/*
 * Displays one demand record, chosen by the SD_ID query value, so that a signed-in user with the
 * i_Demand permission can audit it and save the verdict. On the first GET, IsUse checks the
 * session, an optional licence and the permission, and getlist then fills the labels and hidden
 * fields from the uv_Demand_UserInfo_City_Province view. The approve and reject handlers first
 * call LoadDemandOwner to reload the owner, audit and email values from the same view. They then
 * update the existing audit row or add a new one. A rejection also notifies the owner by site
 * message and email, and can apply the FaithSet penalties for the selected error type.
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
using System.Text;
using BLL;
using System.Web.Security;
using System.Web.Profile;
using draleviaCommon;
using draleviaFactory;
public partial class fenvatia_Demand_LookDemand : System.Web.UI.Page
{
    public string title = "";
    protected void Page_Load(object sender, EventArgs e)
    {

        // The checks and the data loading run only on the first request; postbacks rely on view
        // state and on LoadDemandOwner.
        if (!IsPostBack)
        {
            IsUse();
            // IsUse does not stop the request when the session is missing; it only registers a
            // script. This second check keeps getlist from running without a session.
            if (Session["A_Name"] != null) getlist();

         }
       
    }
    /// <summary>
    /// Gatekeeper for the page. With no A_Name in session it emits a script that sends the parent
    /// window to the logout page. Otherwise it runs the licence check and then the permission
    /// check, and each failure ends the response with a redirect to err.aspx.
    /// </summary>
    private void IsUse()
    {
        if (Session["A_Name"] == null)
        {
            ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>window.parent.location.href='../outlogin.aspx'</script>");

        }

        else
        {
            // The licence check runs only when the product name of draleviaFactory.dll contains
            // "BUSINESS". A result of 0 maps to key 004, 1 or 2 to 005, and -1 to 006. Any other
            // value continues.
            if (System.Diagnostics.FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
            {
                int res = Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
                if (res == 0)
                {
                    Response.Redirect("../err.aspx?key=004", true);
                }
                else
                {
                    if ((res == 1) || (res == 2))
                    {
                        Response.Redirect("../err.aspx?key=005", true);
                    }
                    else
                    {
                        if (res == -1)
                        {
                            Response.Redirect("../err.aspx?key=006", true);
                        }
                    }
                }
            }
            // Throws if UM_ID is missing from the session even though A_Name is present. Because
            // IsUse has no catch, that exception reaches the page.
            bool flag = UserPopedom.isuser("i_Demand",Convert.ToInt64( Session["UM_ID"].ToString()));
            if (!flag)
            {
                string RawUrl="../err.aspx?key=001&url=index.aspx";
                Response.Redirect(RawUrl, true);
            }

        }
        
    }
    /// <summary>
    /// Loads the single row for SD_ID and copies it into the display controls and hidden fields. If
    /// no row matches, Rows[0] throws and the catch only logs it, so the controls keep their markup
    /// values.
    /// </summary>
    public void getlist()
    {
        try
        {
            long sdId;
            // A missing or non-numeric SD_ID leaves sdId at 0. For example, SD_ID=abc produces "
            // where SD_ID=0". Because only a long is concatenated, the query text never contains
            // raw input.
            long.TryParse(Request.QueryString["SD_ID"], out sdId);
            string wherestr = " where SD_ID=" + sdId;
            DataTable list = Function.GetDataTable(wherestr, "", " uv_Demand_UserInfo_City_Province ");

            // The title is HTML-encoded twice, once for the label and once for the public title
            // field.
            lbSD_Title.Text = HttpUtility.HtmlEncode(list.Rows[0]["SD_Title"].ToString());
            title = HttpUtility.HtmlEncode(list.Rows[0]["SD_Title"].ToString());
            lbU_Name.Text = HttpUtility.HtmlEncode(list.Rows[0]["U_Name"].ToString());
            lbdesoretion.Text = list.Rows[0]["SD_Description"].ToString();
            lbtype.Text = list.Rows[0]["MT_Name"].ToString();
            lbdate.Text = list.Rows[0]["SD_PublishDate"].ToString();
            lbjianyi.Text = list.Rows[0]["A_Advice"].ToString();
            LBread.Text = list.Rows[0]["A_Reason"].ToString();
            // A non-empty At_Path is appended directly to S_URL, so S_URL must already end with
            // any separator the path needs.
            if (list.Rows[0]["At_Path"].ToString() != "")
            {
                Image1.ImageUrl = list.Rows[0]["S_URL"].ToString() + list.Rows[0]["At_Path"].ToString();
            }
            else
            {
                WebConfig webconfig = new WebConfig();
                Model.WebConfigInfo Model = new Model.WebConfigInfo();
                Model = webconfig.GetWebConfigInfo();
                //发布类型把模板属性添加在/templates/defautl/images/WelcomeInfro_32.gif地址前边
                Image1.ImageUrl = "/templates/" + Model.Templatepath + "/images/WelcomeInfro_32.gif";
            }
            // U_ID is only written when non-empty. On a first load with an empty value, the hidden
            // field keeps its markup value.
            if (list.Rows[0]["U_ID"].ToString() != "")
            {

                U_ID.Value = list.Rows[0]["U_ID"].ToString();
            }
            // Each fax part is appended with a "-" separator after whatever the label already
            // holds. For example, parts "86", "10" and "1234567" with an empty fourth part give
            // "86-10-1234567".
            if (list.Rows[0]["UI_FaxGuoBao"].ToString() != "")
            {
                lbUI_Fax.Text = list.Rows[0]["UI_FaxGuoBao"].ToString();
            }

            if (list.Rows[0]["UI_Fax"].ToString() != "")
            {
                lbUI_Fax.Text = lbUI_Fax.Text + "-" + list.Rows[0]["UI_Fax"].ToString();
            }
            if (list.Rows[0]["UI_FHaoMa"].ToString() != "")
            {
                lbUI_Fax.Text = lbUI_Fax.Text + "-" + list.Rows[0]["UI_FHaoMa"].ToString();
            }
            if (list.Rows[0]["UI_FJiHao"].ToString() != "")
            {
                lbUI_Fax.Text = lbUI_Fax.Text + "-" + list.Rows[0]["UI_FJiHao"].ToString();
            }

            // The telephone parts are built the same way as the fax number. A set first part
            // followed by an empty second part simply skips that separator.
            if (list.Rows[0]["UI_LinkTelephone"].ToString() != "")
            {
                lbUI_LinkTelephone.Text = list.Rows[0]["UI_LinkTelephone"].ToString();
            }
            if (list.Rows[0]["UI_LinkQuHao"].ToString() != "")
            {
                lbUI_LinkTelephone.Text = lbUI_LinkTelephone.Text + "-" + list.Rows[0]["UI_LinkQuHao"].ToString();
            }
            if (list.Rows[0]["UI_LinkCard"].ToString() != "")
            {
                lbUI_LinkTelephone.Text = lbUI_LinkTelephone.Text + "-" + list.Rows[0]["UI_LinkCard"].ToString();
            }
            if (list.Rows[0]["UI_LinkFenJiHao"].ToString() != "")
            {
                lbUI_LinkTelephone.Text = lbUI_LinkTelephone.Text + "-" + list.Rows[0]["UI_LinkFenJiHao"].ToString();
            }

            lbUI_Mobil.Text = list.Rows[0]["UI_Mobil"].ToString();
            lbUI_Name.Text = list.Rows[0]["UI_Name"].ToString();

            // A_ID stays empty when the demand has no audit row yet. The button handlers use that
            // empty value to choose Add over UpdateIsAuditing.
            if (list.Rows[0]["A_ID"].ToString() != "")
            {
                A_ID.Value = list.Rows[0]["A_ID"].ToString();
            }
            else
            {
                A_ID.Value = "";
            }
            if (list.Rows[0]["U_Email"].ToString() != "")
            {
                Email.Value = list.Rows[0]["U_Email"].ToString();
            }
            // A DBNull A_IsAudited converts to "", which shows the not-yet-audited text. A boolean
            // column converts to "True" or "False", which picks the passed or failed text.
            if (list.Rows[0]["A_IsAudited"].ToString() != "")
            {
                if (list.Rows[0]["A_IsAudited"].ToString() == "True")
                {
                    lblMessage.Text = "通过审核";

                }
                else if (list.Rows[0]["A_IsAudited"].ToString() == "False")
                {
                    lblMessage.Text = "未通过审核";

                }
            }
            else
            {
                lblMessage.Text = "未审核";
            }
            // The earlier advice and reason are placed back in the editable boxes, so a second
            // rejection starts from the previous wording.
            tbA_Advice.Text = list.Rows[0]["A_Advice"].ToString();
            tbA_Reason.Text = list.Rows[0]["A_Reason"].ToString();
            
        }

        catch (Exception u)
        {

            ErrMessage.WriteErrFile(u, "dralevia");

        }
    
    }
    /// <summary>
    /// Approves the demand. It writes A_IsAudited = true into an existing audit row or a new one,
    /// shows an alert that leads to list.aspx, and adds a log entry. Approval sends no notice and
    /// applies no penalty.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        try
        {
            #region 日志
            Log log = new Log();
            ELog elog = new ELog(); elog.L_Title = "招商信息管理"; elog.L_MF = "商业信息管理";
            // A null UM_ID session value throws here. The catch then logs the error, and no audit
            // is written.
            if (Session["UM_ID"].ToString() != "") { elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString()); }
            #endregion
            
            // Must run before A_ID is read. It replaces the posted hidden values with database
            // values, so the Add-or-Update choice follows the current state of the audit row.
            LoadDemandOwner();
            EAuditing auditing = new EAuditing();
            Auditing audt = new Auditing();
            // A non-empty A_ID means an audit row already exists and is updated in place. An empty
            // one means a new row is added for this SD_ID.
            if (A_ID.Value.ToString() != "")
            {
                auditing.A_IsAudited = true;
                if (A_ID.Value != "")
                {
                    auditing.A_ID = Convert.ToInt64( A_ID.Value);
                }
                // A missing SD_ID makes ToString throw. A non-numeric SD_ID makes Convert.ToInt64
                // throw. Both land in the catch, and nothing is saved.
                if (Request.QueryString["SD_ID"].ToString() != "")
                {
                    auditing.DescTabID = Convert.ToInt64(Request.QueryString["SD_ID"].ToString());

                }
                auditing.DescTabName = "i_Demand";
                // A result greater than 0 counts as success. Any other value shows the failure
                // alert, and the log entry is still written.
                int res = 0; res = audt.UpdateIsAuditing(auditing);
                if (res > 0)
                {
                    elog.L_Content = "审核招商信息成功";//log 
                    string RawUrl = "list.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + RawUrl + "\")</script>");
                }
                else
                {
                    elog.L_Content = "审核招商信息失败";//log
                    string RawUrl = "list.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + RawUrl + "\")</script>");

                }
                log.add(elog);
            }
            else
            {
                auditing.A_IsAudited = true;
                if (Request.QueryString["SD_ID"].ToString() != "")
                {
                    auditing.DescTabID = Convert.ToInt64(Request.QueryString["SD_ID"].ToString());

                }
                auditing.DescTabName = "i_Demand";
                int res = 0; res = audt.Add(auditing);
                if (res > 0)
                {
                    elog.L_Content = "审核招商信息成功";//log 
                    string RawUrl = "list.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + RawUrl + "\")</script>");
                }
                else
                {
                    elog.L_Content = "审核招商信息失败";//log
                    string RawUrl = "list.aspx";
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + RawUrl + "\")</script>");

                }
                log.add(elog);
            }
        }
        catch (Exception u)
        {

            ErrMessage.WriteErrFile(u, "dralevia");

        }
    }
    /// <summary>
    /// Rejects the demand. It saves A_IsAudited = false with the trimmed reason and advice,
    /// notifies the owner, and then applies the penalty for the selected error type. Both branches
    /// repeat the same post-save steps and differ only in Update versus Add.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {

        try
        {
            #region 日志
            EAuditing auditing = new EAuditing();
            Auditing audt = new Auditing();
            Log log = new Log();
            ELog elog = new ELog(); elog.L_Title = "招商信息管理"; elog.L_MF = "商业信息管理";
            if (Session["UM_ID"].ToString() != "") { elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString()); }
            #endregion

                // Reloads U_ID, A_ID and Email from the database, so the notice and the deductions
                // target the demand's actual owner rather than posted hidden values.
                LoadDemandOwner();
                if (A_ID.Value != "")
                {

                    auditing.A_IsAudited = false;
                    auditing.A_Reason = tbA_Reason.Text.Trim();
                    auditing.A_Advice = tbA_Advice.Text.Trim();
                    if (A_ID.Value != "")
                    {
                        auditing.A_ID = Convert.ToInt64( A_ID.Value);
                    }
                    if (Request.QueryString["SD_ID"].ToString() != "")
                    {
                        auditing.DescTabID = Convert.ToInt64( Request.QueryString["SD_ID"].ToString());

                    }
                    auditing.DescTabName = "i_Demand";
                    int res = 0; res = audt.UpdateIsAuditing(auditing);
                    if (res > 0)
                    {
                        // The site message and the email are only attempted after the audit is
                        // saved. Each one swallows its own errors, so a failed notice does not
                        // undo the rejection.
                        if (U_ID.Value != "")
                        {
                            SendMessage(Convert.ToInt64( U_ID.Value));
                        }
                        if (Email.Value != "")
                        {
                            SendEmail(lbSD_Title.Text, Email.Value);
                        }
                        // FaithSet supplies the penalty amounts from its first row. With no rows,
                        // no amounts are deducted, but the error counter below still goes up by 1.
                        BLL.FaithSet faithset = new BLL.FaithSet();
                        DataTable dt = faithset.getdatatable();
                        // Common error: deducts BF_ErrMoney from the user's fictitious count and
                        // BF_ErrFath from the faith value, then increments the common-error count.
                        // When neither radio button is checked, nothing is deducted or counted.
                        if (rbcommonerror.Checked == true)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                if (dt.Rows[0]["BF_ErrMoney"].ToString() != "")
                                {
                                    // Uses U_ID.Value without checking it. If the owner id is
                                    // empty, this throws after the audit was saved, which skips
                                    // the remaining steps and the log entry.
                                    draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToDecimal(dt.Rows[0]["BF_ErrMoney"].ToString()));
                                }
                                if (dt.Rows[0]["BF_ErrFath"].ToString() != "")
                                {
                                    draleviaFactory.UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_ErrFath"].ToString()));
                                }

                            }
                            draleviaFactory.UserReg.AddUserCommonErr(Convert.ToInt64(U_ID.Value), 1);
                        }
                        else if (rbgravenesserror.Checked == true)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                if (dt.Rows[0]["BF_Fath"].ToString() != "")
                                {
                                    draleviaFactory.UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_Fath"].ToString()));
                                }
                                if (dt.Rows[0]["BF_Money"].ToString() != "")
                                {
                                    draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToDecimal(dt.Rows[0]["BF_Money"].ToString()));
                                }
                            }
                            draleviaFactory.UserReg.AddUserMaliceErr(Convert.ToInt64(U_ID.Value), 1);
                        }
                        elog.L_Content = "审核招商信息成功";//log 
                        string RawUrl = "list.aspx";
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + RawUrl + "\")</script>");
                    }
                    else
                    {
                        elog.L_Content = "审核招商信息失败";//log 
                        string RawUrl = "list.aspx";
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + RawUrl + "\")</script>");

                    }
                    log.add(elog);
                }

                else
                {
                    // No audit row exists yet, so a new one is added carrying the rejection,
                    // reason and advice. The following steps mirror the update branch.
                    auditing.A_IsAudited = false;
                    auditing.A_Reason = tbA_Reason.Text.Trim();
                    auditing.A_Advice = tbA_Advice.Text.Trim();
                    if (Request.QueryString["SD_ID"].ToString() != "")
                    {
                        auditing.DescTabID = Convert.ToInt64(Request.QueryString["SD_ID"].ToString());

                    }
                    auditing.DescTabName = "i_Demand";
                    int res = 0; res = audt.Add(auditing);
                    if (res > 0)
                    {
                        if (U_ID.Value != "")
                        {
                            SendMessage(Convert.ToInt64(U_ID.Value));
                        }
                        if (Email.Value != "")
                        {
                            SendEmail(lbSD_Title.Text, Email.Value);
                        }
                        BLL.FaithSet faithset = new BLL.FaithSet();
                        DataTable dt = faithset.getdatatable();
                        if (rbcommonerror.Checked == true)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                if (dt.Rows[0]["BF_ErrMoney"].ToString() != "")
                                {
                                    draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToDecimal(dt.Rows[0]["BF_ErrMoney"].ToString()));
                                }
                                if (dt.Rows[0]["BF_ErrFath"].ToString() != "")
                                {
                                    draleviaFactory.UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_ErrFath"].ToString()));
                                }

                            }
                            draleviaFactory.UserReg.AddUserCommonErr(Convert.ToInt64(U_ID.Value), 1);
                        }
                        else if (rbgravenesserror.Checked == true)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                if (dt.Rows[0]["BF_Fath"].ToString() != "")
                                {
                                    draleviaFactory.UserReg.deductfaithmongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dt.Rows[0]["BF_Fath"].ToString()));
                                }
                                if (dt.Rows[0]["BF_Money"].ToString() != "")
                                {
                                    draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToDecimal(dt.Rows[0]["BF_Money"].ToString()));
                                }
                            }
                            draleviaFactory.UserReg.AddUserMaliceErr(Convert.ToInt64(U_ID.Value), 1);
                        }
                        elog.L_Content = "审核招商信息成功";
                        string RawUrl = "list.aspx";
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核成功！\",\"" + RawUrl + "\")</script>");
                    }
                    else
                    {
                        elog.L_Content = "审核招商信息失败";//log
                        string RawUrl = "list.aspx";
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"" + RawUrl + "\")</script>");

                    }
                    log.add(elog);
                }
            }
        
 catch (Exception u)
 {

     ErrMessage.WriteErrFile(u, "dralevia");

 }
       
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        Response.Redirect("list.aspx");
    }
    protected void Btnexit_Click1(object sender, EventArgs e)
    {
        Response.Redirect("list.aspx");
    }
    /// <summary>
    /// Runs the same SD_ID query as getlist and overwrites the three hidden fields. When the query
    /// returns null or no rows, each field becomes "" instead of throwing.
    /// </summary>
    private void LoadDemandOwner()
    {
        long sdId;
        long.TryParse(Request.QueryString["SD_ID"], out sdId);
        DataTable list = Function.GetDataTable(" where SD_ID=" + sdId, "", " uv_Demand_UserInfo_City_Province ");
        bool found = list != null && list.Rows.Count > 0;
        U_ID.Value = found ? list.Rows[0]["U_ID"].ToString() : "";
        A_ID.Value = found ? list.Rows[0]["A_ID"].ToString() : "";
        Email.Value = found ? list.Rows[0]["U_Email"].ToString() : "";
    }
    /// <summary>
    /// Posts an internal message to the user id passed in, using the site's configured note title
    /// and text. It does this only when WI_IsNote reads "true" in any letter case. Errors are
    /// logged and not rethrown.
    /// </summary>
    private void SendMessage(long U_ID)
    {

        try
        {
            DataTable dtM = WebInfoFactory.GetWebInfo();
             if (dtM.Rows.Count > 0)
                        {
                            if (dtM.Rows[0]["WI_IsNote"].ToString().ToLower() == "true")
                            {
                                //发信息
                                draleviaFactory.EMessage message = new draleviaFactory.EMessage();
                                draleviaFactory.Message ms = new draleviaFactory.Message();
                                // Every contact field is blanked and the id fields are set to -1.
                                // Only UR_ID carries the recipient, with sender type "user" and
                                // receiver type "administrator".
                                message.C_ID = -1; message.M_Adress = ""; message.M_CompanyName = ""; message.M_Email = ""; message.M_FFHM = ""; message.M_FGH = "";
                                message.M_FHM = ""; message.M_FQH = ""; message.M_HasReply = false; message.M_Moblie = ""; message.M_PFHao = ""; message.M_PHMa = "";
                                message.M_Phone = ""; message.M_PQHao = ""; message.M_RecverType = "administrator"; message.M_Restore = false; message.M_SenderType = "user";
                                if (dtM.Rows[0]["WI_NoteTitle"].ToString() != "")
                                {
                                    message.M_Title = dtM.Rows[0]["WI_NoteTitle"].ToString();
                                }
                                else
                                    message.M_Title = "";
                                if (dtM.Rows[0]["WI_NoteText"].ToString() != "")
                                {
                                    message.M_Content = dtM.Rows[0]["WI_NoteText"].ToString();
                                }
                                else
                                    message.M_Content = "";
                                // The parameter U_ID shadows the page's hidden field of the same
                                // name. Here it is the long that was passed in, not the control.
                                message.M_UserName = ""; message.M_UserType = false; message.Province_ID = -1; message.U_ID = -1; message.UR_ID = U_ID; int res = 0;
                                // The result code from Add is written into res and then ignored.
                                ms.Add(message, ref res);
                            }
                        }
             

        }
        catch (Exception u)
        {

            ErrMessage.WriteErrFile(u, "dralevia");

        }
    }
    /// <summary>
    /// Emails the demand owner a rejection notice when WI_IsEmail reads "true". The title argument
    /// is the label text, which getlist already HTML-encoded, so it can be placed in the HTML body
    /// as is.
    /// </summary>
    private void SendEmail(string title,string Email)
    {
     
         try
        { 
       
           DataTable dtM = WebInfoFactory.GetWebInfo();
                                BLL.SendMail xs = new BLL.SendMail();
                            // Rows[0] is read without a row-count check. With no site-info row
                            // this throws, and the catch only logs it.
                            if (dtM.Rows[0]["WI_IsEmail"].ToString().ToLower() == "true")
                            {
                                // The login link in the message is built from the URL of the
                                // current server record.
                                int currentId = draleviaFactory.Server.GetCurrentServerID();
                                Server s = new Server();
                                EServer es = new EServer(); es = s.GetDataReader(currentId);
                                string ss="商业信息审核报告";
                                 
                                StringBuilder message = new StringBuilder();
                                // The link target is S_URL followed by "login." and WI_Suffix. For
                                // example, a suffix of "aspx" yields a link ending in
                                // "login.aspx". No slash is inserted, so S_URL needs its own
                                // trailing separator.
                                message.Append( "您在" + dtM.Rows[0]["WI_Name"].ToString() + "“"+title+"”审核未通过"+"<br/>快到以下地址修改：<a href=" + es.S_URL.ToString() + "" + "login." + dtM.Rows[0]["WI_Suffix"].ToString() + ">" + dtM.Rows[0]["WI_Name"].ToString() + "</a>");

                                 // The built HTML is passed to TemplateEmail.GetContent together
                                 // with the {$samil$} token and the template path. The result is
                                 // sent with the subject held in ss.
                                 xs.SendEnail(Email, ss, TemplateEmail.GetContent(new string[] { message.ToString() }, new string[] { "{$samil$}" }, "/templateEmail/SentEmail.htm"));
                                 
                            }
            }
                    

        catch (Exception u)
        {

            ErrMessage.WriteErrFile(u, "dralevia");

        }


    }
    
  
}
