/*
 * Shows one applicant's resume to a logged-in member and handles a POST that changes the
 * application's type. The constructor rejects visitors without a U_ID cookie. On GET it loads the
 * member's user info and then calls GetList. On POST it calls UpdataType. Both methods go ahead
 * only when the RE_ID query value is non-empty and IsToOwnJob confirms that the application
 * targets one of the member's own job posts. GetList fills the public string fields that the page
 * template reads. Failures set page_err and msgbox_text instead of throwing.
 */
using System;
using System.Data;
using draleviaFactory;
using draleviaCommon;
using lanriLia;


namespace talveTro.user
{
    /// <summary>
    /// 简历详情
    /// </summary>
    public partial class resumeinfo : BasePage
    {
        /// <summary>
        /// Replaced in GetList by the applicant's record, which may be null.
        /// </summary>
        protected Model.Individual Ind = new Model.Individual();
        public string name = "";
        public string sex = "";
        public string phone = "";
        public string mobil = "";
        public string address = "";
        public string code = "";
        public string postcode = "";
        public string ui_name = "";
        public string yeas = "";
        /// <summary>
        /// Default shown when GetList does not reach the education switch.
        /// </summary>
        public string age = "本科 ";
        public string Birhday = "";
        public string Gradyte = "";
        public string Caname="";
        /// <summary>
        /// Resume loaded by the applicant's user ID in GetList.
        /// </summary>
        public Model.Resume re = new Model.Resume();
        /// <summary>
        /// URL prefix of the current server record, put before attachment paths.
        /// </summary>
        public string kurl = "";
        public  string imgurl = "";
        #region --构造函数--
        public resumeinfo()
        {
            this.pagetitle = "简历详细";
            Onloadevents = " inviteinfo();";
            // An empty cookie means not logged in. A non-numeric cookie makes Convert.ToInt64
            // throw, and the catch below handles it.
            if (draleviaCommon.Utils.GetCookie("U_ID") == "")
            {
                page_err = 1;
                msgbox_text = "您没有登录！不能查看交易信息列表！";
                msgbox_showbacklink = "" + WebURL + "login." + Suffix + "";
                msgbox_url = "" + WebURL + "login." + Suffix + "";
            }
            else
            {

                try
                {
                    if (!ispost)
                    {
                        draleviaFactory.UserInfo uf = new UserInfo();
                        draleviaFactory.EUserInfo e_ui = new EUserInfo();
                        e_ui = uf.GetEUserInfo(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                        // ui_name becomes "1" only when the member's own name is empty.
                        if (e_ui.UI_Name.ToString() == "")
                        {
                            ui_name = "1";
                        }
                        this.setinfovalue(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                        
                            GetList();

                    }
                    else
                    {
                        // A POST skips loading the resume and only updates the type.
                        UpdataType();
                    }
                }
                catch (Exception e)
                {
                    this.page_err = 1;
                    // Newlines become <br/> so the message shows on several lines in the HTML
                    // message box.
                    this.msgbox_text = e.Message.Replace("\n", "<br/>");
                    this.msgbox_url = "user." + Suffix + "";
                    BLL.ErrMessage.WriteErrFile(e, "user");
                }
            }
        }
        #endregion
        /// <summary>
        /// 申请（RE_ID）是投给本会员发布的职位的。
        /// </summary>
        private static bool IsToOwnJob()
        {
            // Counts u_JobResume rows whose ER_ID is RE_ID and whose EI_ID belongs to an
            // i_engageinfo row of the current user. Any count above zero passes. A missing or
            // non-numeric RE_ID or U_ID throws to the caller's catch.
            return Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from u_JobResume where ER_ID=@id and EI_ID in (select EI_ID from i_engageinfo where U_ID=@u)",
                "@id", Convert.ToInt64(XYRequest.GetQueryString("RE_ID")), "@u", Convert.ToInt64(Utils.GetCookie("U_ID")))) > 0;
        }

        public void GetList()
        {
                try
                {
                    // The && short-circuits, so the database check runs only when RE_ID is
                    // non-empty.
                    if (XYRequest.GetQueryString("RE_ID").ToString() != "" && IsToOwnJob())
                    {
                        long id = Convert.ToInt64(XYRequest.GetQueryString("RE_ID"));
                        BLL.Resume edr = new BLL.Resume();
                        BLL.Individual Ei = new BLL.Individual();
                        // The look type is set to 2 before the data is read.
                        edr.UpdateLookTyep(id, 2);
                        System.Data.DataTable dt = edr.GetDatalist(id);
                        // Takes the first row's U_ID. An empty result throws and lands in the
                        // catch below.
                        long Uid = Convert.ToInt64(dt.Rows[0]["U_ID"].ToString());
                        Ind = Ei.GetIndividual(Uid);
                        if (Ind != null)
                        {
                            System.Data.DataTable dtim;
                            Attachment Ats = new Attachment();
                            // Attachment paths are relative, so they are prefixed with the current
                            // server's S_URL.
                            int cID = draleviaFactory.Server.GetCurrentServerID();
                            draleviaFactory.Server fs = new Server();
                            draleviaFactory.EServer es = new EServer();
                            es = fs.GetDataReader(cID);
                            kurl = es.S_URL.ToString();
                            dtim = Ats.GetDatalist(Uid, "u_Individual");
                            // Only an attachment with At_Index 1 is used as the photo. Without
                            // one, the template's default image is used.
                            dtim.DefaultView.RowFilter = "At_Index=1";
                            if (dtim.DefaultView.Count > 0)
                            {
                                imgurl = kurl + dtim.DefaultView[0]["At_Path"].ToString();
                            }
                            else
                            {
                                imgurl = WebURL + "templates/" + templatepath + "/images/WelcomeInfro_32.gif";
                            }
                            name = Ind.UI_Name;
                            // true gives "男", and false gives "女".
                            if (Ind.UI_Sex == true)
                            {
                                sex = "男";
                            }
                            else
                            {
                                sex = "女";
                            }                          
                            phone = Ind.UI_LinkTelephone; 
                            address = Ind.UI_Address;
                            code = Ind.UI_Code;
                            postcode = Ind.UI_Postcode;
                            mobil = Ind.UI_Mobil;
                             
                            // Joins the three name parts with " - ".
                            Caname = Ind.P_Name + " - " + Ind.C_Name + " - " + Ind.A_Name;
 
                            re = edr.GetDataReader(Uid);
                            // Codes 1 to 7 map to education labels. Any other value, including 0,
                            // gives "博士后".
                            switch (re.RE_Schoolage)
                            {
                                case 1: age = "初中";
                                    break;
                                case 2: age = "中专";
                                    break;
                                case 3: age = "高中";
                                    break;
                                case 4: age = "专科";
                                    break;
                                case 5: age = "本科";
                                    break;
                                case 6: age = "硕士";
                                    break;
                                case 7: age = "博士";
                                    break;
                                default: age = "博士后";
                                    break;
                            }
                            // Codes 0 to 5 map to work-year labels. Code 4 gives "五年", and 5 or
                            // any other value gives "五年以上".
                            switch (re.RE_JobYear)
                            {
                                case 0: yeas = "没有工作";
                                    break;
                                case 1: yeas = "一年";
                                    break;
                                case 2: yeas = "两年";
                                    break;
                                case 3: yeas = "三年";
                                    break;
                                case 4: yeas = "五年";
                                    break;
                                case 5: yeas = "五年以上";
                                    break;
                                default: yeas = "五年以上";
                                    break;
                            }
                            // Joins the parts with hyphens and no padding, so month 6 appears as
                            // "-6-".
                            Gradyte = re.RE_Gyear + "-" + re.RE_Gmonth + "-" + re.RE_gradate;
                        }
                    }
                    else
                    {
                        // Reached when RE_ID is empty or the application is not for the member's
                        // own job.
                        page_err = 1;
                        msgbox_text = "没有选择记录，无法进行操作。";
                    }
                }
                catch (Exception e)
                {
                    page_err = 1;
                    this.msgbox_text = e.Message.Replace("\n", "<br/>");
                    this.msgbox_url = "user/." + Suffix + "";
                    BLL.ErrMessage.WriteErrFile(e, "user");
                }
            }
        public void UpdataType()
        {
            try
            {
                if (XYRequest.GetQueryString("RE_ID").ToString() != "" && IsToOwnJob())
                {
                    long id = Convert.ToInt64(XYRequest.GetQueryString("RE_ID"));
                    BLL.Resume tr = new BLL.Resume();
                    // A missing or non-numeric Type throws. The catch below only logs it, so no
                    // message is set.
                    int t = Convert.ToInt32(XYRequest.GetFormString("Type"));
                    int result = tr.UpdateType(id, t);
                    // A positive count of affected rows counts as success. Both branches set
                    // page_err so the message box shows.
                    if (result > 0)
                    {
                        this.page_err = 1;
                        this.msgbox_text = "修改成功，<a href=\"" + WebURL + "user/engagelist." + Suffix + "\">5秒钟自动跳转如果没有跳转请点此处！</a>";
                        // Adds a refresh tag that sends the browser to engagelist after 5 seconds.
                        this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/engagelist." + Suffix + "\"> ";
                    }
                    else
                    {
                        page_err = 1;
                        this.msgbox_text = "修改失败，<a href=\"" + WebURL + "user/engagelist." + Suffix + "\">5秒钟自动跳转如果没有跳转请点此处！</a>";
                        this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/engagelist." + Suffix + "\"> ";
                    }
                }
                else
                {
                    page_err = 1;
                    this.msgbox_text = "没有信息，<a href=\"" + WebURL + "user/resume." + Suffix + "\">5秒钟自动跳转如果没有跳转请点此处！</a>";
                    // The check failed. The refresh still goes to engagelist.
                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/engagelist." + Suffix + "\"> ";

                }
            }
            catch (Exception e)
            {
                // The error is only logged. page_err and the message stay unchanged.
                BLL.ErrMessage.WriteErrFile(e, "user");
            }
        }
    }
}
