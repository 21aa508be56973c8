/*
 * Shows one supply or demand record to an administrator and lets them approve or reject it,
 * recording the outcome as an audit row. Page_Load runs the access checks in IsUse and then fills
 * the labels and hidden fields through getlist, which reads the record by SD_ID from the
 * uv_Supply_UserInfo_City_Province view. The approve and reject handlers later recover the record
 * id through CurrentSupplyID and reload U_ID, A_ID and Email through LoadAuditTarget before
 * writing. A non-empty A_ID means an audit row already exists and is updated; an empty one makes
 * the handlers add a new row. Rejection can also notify the owner by site message and email and
 * deduct amounts configured in BLL.FaithSet.
 */
#pragma warning disable 1591

/// <summary>
///Web_fenvatia_Supply_LookSupply 的类
///</summary>
public class fenvatia_Supply_LookSupply : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
    
    /// <summary>
    ///Head1 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    
    /// <summary>
    ///lbSD_Title 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Label lbSD_Title;
    
    /// <summary>
    ///lbdescription 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Label lbdescription;
    
    /// <summary>
    ///lbname 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Label lbname;
    
    /// <summary>
    ///lbtype 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Label lbtype;
    
    /// <summary>
    ///lbU_Name 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Label lbU_Name;
    
    /// <summary>
    ///lbdate 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Label lbdate;
    
    /// <summary>
    ///Image1 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Image Image1;
    
    /// <summary>
    ///lbrea 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Label lbrea;
    
    /// <summary>
    ///lbjianyi 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Label lbjianyi;
    
    /// <summary>
    ///lbUI_Name 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Label lbUI_Name;
    
    /// <summary>
    ///lbUI_LinkTelephone 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Label lbUI_LinkTelephone;
    
    /// <summary>
    ///lbUI_Fax 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Label lbUI_Fax;
    
    /// <summary>
    ///lbUI_Mobil 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Label lbUI_Mobil;
    
    /// <summary>
    ///btnAuditing 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Button btnAuditing;
    
    /// <summary>
    ///Button3 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Button Button3;
    
    /// <summary>
    ///lblMessage 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Label lblMessage;
    
    /// <summary>
    ///Email 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden Email;
    
    /// <summary>
    ///A_ID 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden A_ID;
    
    /// <summary>
    ///U_ID 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden U_ID;
    
    /// <summary>
    ///rbnoerror 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.RadioButton rbnoerror;
    
    /// <summary>
    ///rbcommonerror 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.RadioButton rbcommonerror;
    
    /// <summary>
    ///rbgravenesserror 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.RadioButton rbgravenesserror;
    
    /// <summary>
    ///tbA_Reason 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.TextBox tbA_Reason;
    
    /// <summary>
    ///tbA_Advice 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.TextBox tbA_Advice;
    
    /// <summary>
    ///Button1 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Button Button1;
    
    /// <summary>
    ///Btnexit 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Button Btnexit;
    
    /// <summary>
    ///form1 控件。
    ///</summary>
    /// <remarks>
    ///自动生成的字段。
    ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    ///</remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    /// <summary>
    /// Record id taken from the query string on first load. Because it is static, it belongs to the
    /// class, so every request for this page reads and writes the same value; CurrentSupplyID
    /// therefore checks the per-page ViewState copy first and uses this field only as a fallback.
    /// </summary>
    public static int SD_ID;
    
    /// <summary>
    /// Holds the raw, un-encoded SD_Title from getlist; lbSD_Title gets the HTML-encoded form of
    /// the same value.
    /// </summary>
    public string title = "";
    
    /// <summary>
    /// Typed access to the request's profile, cast to DefaultProfile; nothing else in this class
    /// reads it.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// Returns the HttpApplication that is serving the current request context.
    /// </summary>
    protected global::System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
    
    /// <summary>
    /// All loading happens only on the first GET; on postbacks the controls keep their values
    /// through ViewState and the button handlers do the work.
    /// </summary>
    protected void Page_Load(object sender, global::System.EventArgs e) {
        if ((this.IsPostBack == false)) {
            // IsUse may end the response or redirect, so the rest of this block only runs for a
            // signed-in user with the i_Supply permission and an accepted licence state.
            this.IsUse();
            draleviaFactory.Server a = new draleviaFactory.Server();
            draleviaFactory.EServer b = new draleviaFactory.EServer();
            // Seeds Email with the current server's S_URL; getlist replaces it with the owner's
            // U_Email when that column is non-empty.
            b = a.GetDataReader(draleviaFactory.Server.GetCurrentServerID());
            this.Email.Value = b.S_URL.ToString();
            // An empty SD_ID parameter skips loading, and the page renders with the labels as the
            // markup defines them.
            if ((this.Request.QueryString["SD_ID"].ToString() != "")) {
                fenvatia_Supply_LookSupply.SD_ID = System.Convert.ToInt32(this.Request.QueryString["SD_ID"].ToString());
                // The id is copied into ViewState as a boxed int so that a postback from this same
                // page finds its own id and not whatever another request last wrote into the
                // static field.
                this.ViewState["SD_ID"] = fenvatia_Supply_LookSupply.SD_ID;
                this.getlist(System.Convert.ToInt32(this.Request.QueryString["SD_ID"].ToString()));
            }
        }
    }
    
    /// <summary>
    /// Returns the id for the current postback: the ViewState copy when present, or the static
    /// SD_ID otherwise. The unboxing cast works because Page_Load only ever stores an int under
    /// this key.
    /// </summary>
    private int CurrentSupplyID() {
        object value = this.ViewState["SD_ID"];
        if ((value != null)) {
            return ((int)(value));
        }
        return SD_ID;
    }
    
    /// <summary>
    /// Refreshes U_ID, A_ID and Email from the database so the audit handlers use stored values
    /// instead of the posted hidden fields. When no row matches, all three keep their posted
    /// values; Email is only replaced when U_Email is non-empty, so an empty column leaves the
    /// earlier value in place.
    /// </summary>
    private void LoadAuditTarget(long supplyID) {
        global::System.Data.DataTable Data = draleviaCommon.Function.GetDataTable((" where SD_ID=" + supplyID.ToString()), "", " uv_Supply_UserInfo_City_Province ");
        if ((Data.Rows.Count > 0)) {
            this.U_ID.Value = Data.Rows[0]["U_ID"].ToString();
            this.A_ID.Value = Data.Rows[0]["A_ID"].ToString();
            if ((Data.Rows[0]["U_Email"].ToString() != "")) {
                this.Email.Value = Data.Rows[0]["U_Email"].ToString();
            }
        }
    }
    
    /// <summary>
    /// Checks access in a fixed order: a session login first, then the licence check, which only
    /// runs for a BUSINESS build, then the module permission. Each failure ends the request, so
    /// later checks never run after an earlier one has failed.
    /// </summary>
    private void IsUse() {
        // A missing A_Name session value means no login; the script sends the parent frame to the
        // logout page, and Response.End stops the rest of the page from running.
        if ((this.Session["A_Name"] == null)) {
            this.Response.Write("<script>window.parent.location.href=\'../outlogin.aspx\'</script>");
            this.Response.End();
            return;
        }
        // The licence check only applies when the ProductName in the file version info of
        // /bin/draleviaFactory.dll contains BUSINESS; for any other build this whole block is
        // skipped.
        if ((global::System.Diagnostics.FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)) {
            // The returned code selects the error key: 0 leads to key 004, 1 or 2 to key 005, and
            // -1 to key 006. Any other value falls through to the permission check.
            int licence = draleviaCommon.Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
            if ((licence == 0)) {
                this.Response.Redirect("../err.aspx?key=004", true);
            }
            else {
                if (((licence == 1) 
                            || (licence == 2))) {
                    this.Response.Redirect("../err.aspx?key=005", true);
                }
                else {
                    if ((licence == -1)) {
                        this.Response.Redirect("../err.aspx?key=006", true);
                    }
                }
            }
        }
        // The signed-in manager's UM_ID must hold the i_Supply permission. The redirect passes
        // endResponse true, so nothing after it runs for a user who lacks it.
        if ((draleviaFactory.UserPopedom.isuser("i_Supply", System.Convert.ToInt64(this.Session["UM_ID"].ToString())) == false)) {
            string url = "../err.aspx?key=001&url=index.aspx";
            this.Response.Redirect(url, true);
        }
    }
    
    /// <summary>
    /// Fills the display from the first row returned for SD_ID. The try block also covers the empty
    /// case: with no rows, Rows[0] throws, the error is written to the error file, and the labels
    /// set so far stay as they are.
    /// </summary>
    public void getlist(long SD_ID) {
        try {
            string strWhere = (" where SD_ID=" + SD_ID.ToString());
            global::System.Data.DataTable Data = draleviaCommon.Function.GetDataTable(strWhere, "", " uv_Supply_UserInfo_City_Province ");
            // The title is HTML-encoded for display, but the title field gets the raw text.
            // SendEmail later reads the label, so the email carries the encoded form.
            this.lbSD_Title.Text = this.Server.HtmlEncode(Data.Rows[0]["SD_Title"].ToString());
            this.title = Data.Rows[0]["SD_Title"].ToString();
            this.lbU_Name.Text = Data.Rows[0]["U_Name"].ToString();
            // A stored attachment path is placed after the server's S_URL; with no attachment, the
            // image falls back to WelcomeInfro_32.gif in the configured template folder.
            if ((Data.Rows[0]["At_Path"].ToString() != "")) {
                this.Image1.ImageUrl = (Data.Rows[0]["S_URL"].ToString() + Data.Rows[0]["At_Path"].ToString());
            }
            else {
                BLL.WebConfig webconfig = new BLL.WebConfig();
                Model.WebConfigInfo webconfigInfo = new Model.WebConfigInfo();
                webconfigInfo = webconfig.GetWebConfigInfo();
                this.Image1.ImageUrl = ("/templates/" 
                            + (webconfigInfo.Templatepath + "/images/WelcomeInfro_32.gif"));
            }
            // The fax number is built from up to four columns, each appended after a dash. For
            // example, UI_FaxGuoBao 86, UI_Fax 10 and UI_FHaoMa 1234567 with an empty UI_FJiHao
            // give 86-10-1234567. When UI_FaxGuoBao is empty, the appended parts go after the
            // label's current text, so the result starts with a dash.
            if ((Data.Rows[0]["UI_FaxGuoBao"].ToString() != "")) {
                this.lbUI_Fax.Text = Data.Rows[0]["UI_FaxGuoBao"].ToString();
            }
            this.U_ID.Value = Data.Rows[0]["U_ID"].ToString();
            if ((Data.Rows[0]["SD_PublishDate"].ToString() != "")) {
                this.lbdate.Text = Data.Rows[0]["SD_PublishDate"].ToString();
            }
            if ((Data.Rows[0]["PT_Name"].ToString() != "")) {
                this.lbname.Text = Data.Rows[0]["PT_Name"].ToString();
            }
            if ((Data.Rows[0]["SD_Description"].ToString() != "")) {
                this.lbdescription.Text = Data.Rows[0]["SD_Description"].ToString();
            }
            if ((Data.Rows[0]["UI_Fax"].ToString() != "")) {
                this.lbUI_Fax.Text = (this.lbUI_Fax.Text + ("-" + Data.Rows[0]["UI_Fax"].ToString()));
            }
            if ((Data.Rows[0]["UI_FHaoMa"].ToString() != "")) {
                this.lbUI_Fax.Text = (this.lbUI_Fax.Text + ("-" + Data.Rows[0]["UI_FHaoMa"].ToString()));
            }
            if ((Data.Rows[0]["UI_FJiHao"].ToString() != "")) {
                this.lbUI_Fax.Text = (this.lbUI_Fax.Text + ("-" + Data.Rows[0]["UI_FJiHao"].ToString()));
            }
            // The phone number is built the same way as the fax: UI_LinkTelephone first, then
            // UI_LinkQuHao, UI_LinkCard and UI_LinkFenJiHao, each non-empty one added after a
            // dash.
            if ((Data.Rows[0]["UI_LinkTelephone"].ToString() != "")) {
                this.lbUI_LinkTelephone.Text = Data.Rows[0]["UI_LinkTelephone"].ToString();
            }
            if ((Data.Rows[0]["UI_LinkQuHao"].ToString() != "")) {
                this.lbUI_LinkTelephone.Text = (this.lbUI_LinkTelephone.Text + ("-" + Data.Rows[0]["UI_LinkQuHao"].ToString()));
            }
            if ((Data.Rows[0]["UI_LinkCard"].ToString() != "")) {
                this.lbUI_LinkTelephone.Text = (this.lbUI_LinkTelephone.Text + ("-" + Data.Rows[0]["UI_LinkCard"].ToString()));
            }
            if ((Data.Rows[0]["UI_LinkFenJiHao"].ToString() != "")) {
                this.lbUI_LinkTelephone.Text = (this.lbUI_LinkTelephone.Text + ("-" + Data.Rows[0]["UI_LinkFenJiHao"].ToString()));
            }
            this.lbUI_Mobil.Text = Data.Rows[0]["UI_Mobil"].ToString();
            this.lbUI_Name.Text = Data.Rows[0]["UI_Name"].ToString();
            if ((Data.Rows[0]["U_ID"].ToString() != "")) {
                this.U_ID.Value = Data.Rows[0]["U_ID"].ToString();
            }
            if ((Data.Rows[0]["U_Email"].ToString() != "")) {
                this.Email.Value = Data.Rows[0]["U_Email"].ToString();
            }
            // A_ID is cleared explicitly when the record has no audit row; the handlers treat an
            // empty A_ID as the signal to add an audit row instead of updating one.
            if ((Data.Rows[0]["A_ID"].ToString() != "")) {
                this.A_ID.Value = Data.Rows[0]["A_ID"].ToString();
            }
            else {
                this.A_ID.Value = "";
            }
            // SD_Flag 1 shows 供应 (supply) and 2 shows 求购 (wanted); every other value, including an
            // empty one, shows 紧急求购 (urgent wanted).
            if ((Data.Rows[0]["SD_Flag"].ToString() == "1")) {
                this.lbtype.Text = "供应";
            }
            else {
                if ((Data.Rows[0]["SD_Flag"].ToString() == "2")) {
                    this.lbtype.Text = "求购";
                }
                else {
                    this.lbtype.Text = "紧急求购";
                }
            }
            // Reason and advice from any earlier audit are shown unchanged, empty when no audit
            // row exists.
            this.lbrea.Text = Data.Rows[0]["A_Reason"].ToString();
            this.lbjianyi.Text = Data.Rows[0]["A_Advice"].ToString();
            // An empty A_IsAudited shows 未审核 (not audited), True shows 通过审核 (approved) and False
            // shows 未通过审核 (rejected). Any other text leaves lblMessage unchanged.
            if ((Data.Rows[0]["A_IsAudited"].ToString() != "")) {
                if ((Data.Rows[0]["A_IsAudited"].ToString() == "True")) {
                    this.lblMessage.Text = "通过审核";
                }
                else {
                    if ((Data.Rows[0]["A_IsAudited"].ToString() == "False")) {
                        this.lblMessage.Text = "未通过审核";
                    }
                }
            }
            else {
                this.lblMessage.Text = "未审核";
            }
        }
        catch (global::System.Exception err) {
            BLL.ErrMessage.WriteErrFile(err, "dralevia");
        }
    }
    
    /// <summary>
    /// Leaves without changing anything and goes back to the list page, as Button3 does.
    /// </summary>
    protected void Btnexit_Click(object sender, global::System.EventArgs e) {
        this.Response.Redirect("list.aspx");
    }
    
    /// <summary>
    /// Approves the record: A_IsAudited is set to true, and no reason, advice, notice or deduction
    /// is involved. Either outcome is written to the log with a matching L_Content and shown to the
    /// user through the client-side alertmsg function, which then goes to list.aspx.
    /// </summary>
    protected void btnAuditing_Click(object sender, global::System.EventArgs e) {
        try {
            draleviaFactory.EAuditing Ea = new draleviaFactory.EAuditing();
            draleviaFactory.Auditing a = new draleviaFactory.Auditing();
            draleviaFactory.Log Log = new draleviaFactory.Log();
            draleviaFactory.ELog EL = new draleviaFactory.ELog();
            EL.L_Title = "供求信息管理";
            EL.L_MF = "商业信息管理";
            // UM_ID is only set on the log entry when the session value is non-empty; otherwise
            // the log keeps ELog's default.
            if ((this.Session["UM_ID"].ToString() != "")) {
                EL.UM_ID = System.Convert.ToInt32(this.Session["UM_ID"].ToString());
            }
            int supplyID = this.CurrentSupplyID();
            // The target is reloaded first so that the branch below depends on the stored A_ID
            // rather than on the hidden field value that came back with the postback.
            this.LoadAuditTarget(supplyID);
            // An existing audit row is updated through UpdateIsAuditing; DescTabID and DescTabName
            // identify the i_Supply record it belongs to.
            if ((this.A_ID.Value.ToString() != "")) {
                Ea.A_IsAudited = true;
                if ((this.A_ID.Value.ToString() != "")) {
                    Ea.A_ID = System.Convert.ToInt64(this.A_ID.Value.ToString());
                }
                Ea.DescTabID = supplyID;
                Ea.DescTabName = "i_Supply";
                int i = 0;
                i = a.UpdateIsAuditing(Ea);
                // A positive return counts as success. All four alert scripts use the key 01 with
                // this page type, so only one of them is registered per response.
                if ((i > 0)) {
                    EL.L_Content = "审核供求信息成功";
                    string Url1 = "list.aspx";
                    this.ClientScript.RegisterClientScriptBlock(this.GetType(), "01", ("<script>alertmsg(\"审核成功！\",\"" 
                                    + (Url1 + "\")</script>")));
                }
                else {
                    EL.L_Content = "审核供求信息失败";
                    string Url1 = "list.aspx";
                    this.ClientScript.RegisterClientScriptBlock(this.GetType(), "01", ("<script>alertmsg(\"审核失败！\",\"" 
                                    + (Url1 + "\")</script>")));
                }
                // Logged after the script is registered, so the log records success and failure
                // alike.
                Log.add(EL);
            }
            else {
                Ea.A_IsAudited = true;
                if ((this.A_ID.Value.ToString() != "")) {
                    Ea.A_ID = System.Convert.ToInt64(this.A_ID.Value.ToString());
                }
                Ea.DescTabID = supplyID;
                Ea.DescTabName = "i_Supply";
                int i = 0;
                i = a.Add(Ea);
                if ((i > 0)) {
                    EL.L_Content = "审核供求信息成功";
                    string Url1 = "list.aspx";
                    this.ClientScript.RegisterClientScriptBlock(this.GetType(), "01", ("<script>alertmsg(\"审核成功！\",\"" 
                                    + (Url1 + "\")</script>")));
                }
                else {
                    EL.L_Content = "审核供求信息失败";
                    string Url1 = "list.aspx";
                    this.ClientScript.RegisterClientScriptBlock(this.GetType(), "01", ("<script>alertmsg(\"审核失败！\",\"" 
                                    + (Url1 + "\")</script>")));
                }
                Log.add(EL);
            }
        }
        catch (global::System.Exception err) {
            BLL.ErrMessage.WriteErrFile(err, "dralevia");
        }
    }
    
    /// <summary>
    /// Rejects the record, saving the trimmed reason and advice text. Only after the write succeeds
    /// does it notify the owner and apply any deduction, so a failed write never sends a notice or
    /// deducts anything. It has the same update-or-add branching and logging as btnAuditing_Click.
    /// </summary>
    protected void Button1_Click(object sender, global::System.EventArgs e) {
        try {
            draleviaFactory.EAuditing Ea = new draleviaFactory.EAuditing();
            draleviaFactory.Auditing a = new draleviaFactory.Auditing();
            draleviaFactory.Log Log = new draleviaFactory.Log();
            draleviaFactory.ELog EL = new draleviaFactory.ELog();
            EL.L_Title = "供求信息管理";
            EL.L_MF = "商业信息管理";
            if ((this.Session["UM_ID"].ToString() != "")) {
                EL.UM_ID = System.Convert.ToInt32(this.Session["UM_ID"].ToString());
            }
            int supplyID = this.CurrentSupplyID();
            this.LoadAuditTarget(supplyID);
            if ((this.A_ID.Value.ToString() != "")) {
                Ea.A_IsAudited = false;
                Ea.A_Reason = this.tbA_Reason.Text.Trim();
                Ea.A_Advice = this.tbA_Advice.Text.Trim();
                if ((this.A_ID.Value != "")) {
                    Ea.A_ID = System.Convert.ToInt64(this.A_ID.Value);
                }
                Ea.DescTabID = supplyID;
                Ea.DescTabName = "i_Supply";
                int i = a.UpdateIsAuditing(Ea);
                if ((i > 0)) {
                    // Each notice is skipped when its target is empty. Both calls catch and log
                    // their own errors, so a failed notice does not stop the deductions that
                    // follow.
                    if ((this.U_ID.Value != "")) {
                        this.SendMessage(System.Convert.ToInt64(this.U_ID.Value));
                    }
                    if ((this.Email.Value != "")) {
                        this.SendEmail(this.lbSD_Title.Text, this.Email.Value);
                    }
                    // The deduction amounts come from the first FaithSet row. With no row nothing
                    // is deducted, but the error counter below is still increased.
                    BLL.FaithSet FS = new BLL.FaithSet();
                    System.Data.DataTable Dt = FS.getdatatable();
                    // The radio buttons choose the deduction: common error uses BF_ErrFath and
                    // BF_ErrMoney and adds one to the common error count, graveness error uses
                    // BF_Fath and BF_Money and adds one to the malice count. With rbnoerror
                    // checked, neither branch runs and the rejection carries no deduction.
                    if (this.rbcommonerror.Checked) {
                        if ((Dt.Rows.Count > 0)) {
                            if ((Dt.Rows[0]["BF_ErrFath"].ToString() != "")) {
                                // An empty amount column skips that deduction. A non-empty one
                                // must parse as an int, or the exception ends the handler inside
                                // the try block, leaving the audit already saved and the notices
                                // already sent.
                                draleviaFactory.UserReg.deductfaithmongy(System.Convert.ToInt64(this.U_ID.Value), System.Convert.ToInt32(Dt.Rows[0]["BF_ErrFath"].ToString()));
                            }
                            if ((Dt.Rows[0]["BF_ErrMoney"].ToString() != "")) {
                                draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(System.Convert.ToInt64(this.U_ID.Value), System.Convert.ToInt32(Dt.Rows[0]["BF_ErrMoney"].ToString()));
                            }
                        }
                        draleviaFactory.UserReg.AddUserCommonErr(System.Convert.ToInt64(this.U_ID.Value), 1);
                    }
                    else {
                        if (this.rbgravenesserror.Checked) {
                            if ((Dt.Rows.Count > 0)) {
                                if ((Dt.Rows[0]["BF_Fath"].ToString() != "")) {
                                    draleviaFactory.UserReg.deductfaithmongy(System.Convert.ToInt64(this.U_ID.Value), System.Convert.ToInt32(Dt.Rows[0]["BF_Fath"].ToString()));
                                }
                                if ((Dt.Rows[0]["BF_Money"].ToString() != "")) {
                                    // BF_Money is converted to decimal here, while BF_ErrMoney in
                                    // the common-error branch goes through ToInt32.
                                    draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(System.Convert.ToInt64(this.U_ID.Value), System.Convert.ToDecimal(Dt.Rows[0]["BF_Money"].ToString()));
                                }
                            }
                            draleviaFactory.UserReg.AddUserMaliceErr(System.Convert.ToInt64(this.U_ID.Value), 1);
                        }
                    }
                    // The log text and the alert report success once the audit row was written,
                    // whichever deduction branch ran.
                    EL.L_Content = "审核供求信息成功";
                    string Url1 = "list.aspx";
                    this.ClientScript.RegisterClientScriptBlock(this.GetType(), "01", ("<script>alertmsg(\"审核成功！\",\"" 
                                    + (Url1 + "\")</script>")));
                }
                else {
                    EL.L_Content = "审核供求信息失败";
                    string Url1 = "list.aspx";
                    this.ClientScript.RegisterClientScriptBlock(this.GetType(), "01", ("<script>alertmsg(\"审核失败！\",\"" 
                                    + (Url1 + "\")</script>")));
                }
                Log.add(EL);
            }
            else {
                // The add branch mirrors the update branch, with the same reason, advice, notices
                // and deductions, and with A_ID left at EAuditing's default.
                Ea.A_IsAudited = false;
                Ea.A_Reason = this.tbA_Reason.Text.Trim();
                Ea.A_Advice = this.tbA_Advice.Text.Trim();
                Ea.DescTabID = supplyID;
                Ea.DescTabName = "i_Supply";
                int i = a.Add(Ea);
                if ((i > 0)) {
                    if ((this.U_ID.Value != "")) {
                        this.SendMessage(System.Convert.ToInt64(this.U_ID.Value));
                    }
                    if ((this.Email.Value != "")) {
                        this.SendEmail(this.lbSD_Title.Text, this.Email.Value);
                    }
                    BLL.FaithSet FS = new BLL.FaithSet();
                    System.Data.DataTable Dt = FS.getdatatable();
                    if (this.rbcommonerror.Checked) {
                        if ((Dt.Rows.Count > 0)) {
                            if ((Dt.Rows[0]["BF_ErrFath"].ToString() != "")) {
                                draleviaFactory.UserReg.deductfaithmongy(System.Convert.ToInt64(this.U_ID.Value), System.Convert.ToInt32(Dt.Rows[0]["BF_ErrFath"].ToString()));
                            }
                            if ((Dt.Rows[0]["BF_ErrMoney"].ToString() != "")) {
                                draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(System.Convert.ToInt64(this.U_ID.Value), System.Convert.ToInt32(Dt.Rows[0]["BF_ErrMoney"].ToString()));
                            }
                        }
                        draleviaFactory.UserReg.AddUserCommonErr(System.Convert.ToInt64(this.U_ID.Value), 1);
                    }
                    else {
                        if (this.rbgravenesserror.Checked) {
                            if ((Dt.Rows.Count > 0)) {
                                if ((Dt.Rows[0]["BF_Fath"].ToString() != "")) {
                                    draleviaFactory.UserReg.deductfaithmongy(System.Convert.ToInt64(this.U_ID.Value), System.Convert.ToInt32(Dt.Rows[0]["BF_Fath"].ToString()));
                                }
                                if ((Dt.Rows[0]["BF_Money"].ToString() != "")) {
                                    draleviaFactory.UserFictitiouCount.deductUserUUFictitiouCount(System.Convert.ToInt64(this.U_ID.Value), System.Convert.ToDecimal(Dt.Rows[0]["BF_Money"].ToString()));
                                }
                            }
                            draleviaFactory.UserReg.AddUserMaliceErr(System.Convert.ToInt64(this.U_ID.Value), 1);
                        }
                    }
                    EL.L_Content = "审核供求信息成功";
                    string Url1 = "list.aspx";
                    this.ClientScript.RegisterClientScriptBlock(this.GetType(), "01", ("<script>alertmsg(\"审核成功！\",\"" 
                                    + (Url1 + "\")</script>")));
                }
                else {
                    EL.L_Content = "审核供求信息失败";
                    string Url1 = "list.aspx";
                    this.ClientScript.RegisterClientScriptBlock(this.GetType(), "01", ("<script>alertmsg(\"审核失败！\",\"" 
                                    + (Url1 + "\")</script>")));
                }
                Log.add(EL);
            }
        }
        catch (global::System.Exception err) {
            BLL.ErrMessage.WriteErrFile(err, "dralevia");
        }
    }
    
    /// <summary>
    /// Goes back to the list page, as Btnexit does.
    /// </summary>
    protected void Button3_Click(object sender, global::System.EventArgs e) {
        this.Response.Redirect("list.aspx");
    }
    
    /// <summary>
    /// Sends the site's configured notice text as a message with UR_ID set to the given user.
    /// Nothing is sent when the site info table is empty or when WI_IsNote, compared in lower case,
    /// is not true. Errors are logged and not rethrown.
    /// </summary>
    private void SendMessage(long U_ID) {
        try {
            global::System.Data.DataTable WebInfo = draleviaFactory.WebInfoFactory.GetWebInfo();
            if ((WebInfo.Rows.Count > 0)) {
                if ((WebInfo.Rows[0]["WI_IsNote"].ToString().ToLower() == "true")) {
                    draleviaFactory.EMessage _EToUser = new draleviaFactory.EMessage();
                    draleviaFactory.Message _ToUser = new draleviaFactory.Message();
                    // The contact fields are filled with fixed placeholder values: -1 for the id
                    // fields and an empty string for the text fields. Only the title, content and
                    // UR_ID carry real data.
                    _EToUser.C_ID = -1;
                    _EToUser.M_Adress = "";
                    _EToUser.M_CompanyName = "";
                    _EToUser.M_Email = "";
                    _EToUser.M_FFHM = "";
                    _EToUser.M_FGH = "";
                    _EToUser.M_FHM = "";
                    _EToUser.M_FQH = "";
                    _EToUser.M_HasReply = false;
                    _EToUser.M_Moblie = "";
                    _EToUser.M_PFHao = "";
                    _EToUser.M_PHMa = "";
                    _EToUser.M_Phone = "";
                    _EToUser.M_PQHao = "";
                    // The sender and receiver types are the fixed strings user and administrator,
                    // set exactly as the Message call expects them.
                    _EToUser.M_RecverType = "administrator";
                    _EToUser.M_Restore = false;
                    _EToUser.M_SenderType = "user";
                    // An empty configured title or text produces an empty M_Title or M_Content, so
                    // the message is still sent.
                    if ((WebInfo.Rows[0]["WI_NoteTitle"].ToString() != "")) {
                        _EToUser.M_Title = WebInfo.Rows[0]["WI_NoteTitle"].ToString();
                    }
                    else {
                        _EToUser.M_Title = "";
                    }
                    if ((WebInfo.Rows[0]["WI_NoteText"].ToString() != "")) {
                        _EToUser.M_Content = WebInfo.Rows[0]["WI_NoteText"].ToString();
                    }
                    else {
                        _EToUser.M_Content = "";
                    }
                    _EToUser.M_UserName = "";
                    _EToUser.M_UserType = false;
                    _EToUser.Province_ID = -1;
                    _EToUser.U_ID = -1;
                    _EToUser.UR_ID = U_ID;
                    int intResult = 0;
                    // intResult is passed by ref but never read afterwards, so the result of the
                    // add is not checked.
                    _ToUser.Add(_EToUser, ref intResult);
                }
            }
        }
        catch (global::System.Exception err) {
            BLL.ErrMessage.WriteErrFile(err, "dralevia");
        }
    }
    
    /// <summary>
    /// Emails a rejection report for the given title to the given address, only when WI_IsEmail,
    /// compared in lower case, is true. Rows[0] is read without checking the row count, so an empty
    /// site info table throws, and the catch block writes the error to the error file.
    /// </summary>
    private void SendEmail(string title, string Email) {
        try {
            global::System.Data.DataTable WebInfo = draleviaFactory.WebInfoFactory.GetWebInfo();
            BLL.SendMail Send = new BLL.SendMail();
            if ((WebInfo.Rows[0]["WI_IsEmail"].ToString().ToLower() == "true")) {
                int SID = draleviaFactory.Server.GetCurrentServerID();
                draleviaFactory.Server server = new draleviaFactory.Server();
                draleviaFactory.EServer Eserver = new draleviaFactory.EServer();
                // The current server's S_URL is the base of the login link in the email body.
                Eserver = server.GetDataReader(SID);
                string Subject = ("商业信息审核报告" + "");
                System.Text.StringBuilder str = new System.Text.StringBuilder();
                // The body names the site, quotes the title as rejected and links to login.
                // followed by WI_Suffix under S_URL; for example, a suffix of aspx produces a link
                // ending in login.aspx, with the site name as the link text.
                string[] _EmailContent = new string[1] {
                        ("您在" 
                            +(WebInfo.Rows[0]["WI_Name"].ToString() 
                            +("“" 
                            +(title 
                            +("”审核未通过" 
                            +("<br/>快到以下地址修改：<a href=" 
                            +(Eserver.S_URL.ToString() 
                            +("login." 
                            +(WebInfo.Rows[0]["WI_Suffix"].ToString() 
                            +(">" 
                            +(WebInfo.Rows[0]["WI_Name"].ToString() + "</a>")))))))))))};
                // The content and placeholder arrays are parallel, with one entry each, and both
                // go to TemplateEmail.GetContent together with the SentEmail.htm template.
                string[] ParameterName = new string[] {
                        "{$samil$}"};
                // The call sends the filled template to the owner's address with the fixed subject
                // built above.
                Send.SendEnail(Email, Subject, BLL.TemplateEmail.GetContent(_EmailContent, ParameterName, "/templateEmail/SentEmail.htm"));
            }
        }
        catch (global::System.Exception err) {
            BLL.ErrMessage.WriteErrFile(err, "dralevia");
        }
    }
}
