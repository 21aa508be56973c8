/*
 * A member-area page that lists the logged-in user's business-invitation records from the
 * Uv_BusinessListInfo view and handles the list's batch actions. The constructor does all the
 * work. With no U_ID cookie it builds a login redirect message. On a GET it loads user info and
 * calls GetList. On a POST it reads the comma-separated sd_id scope and the pressed button, checks
 * ownership through IsOwnScope, then pauses, enables, deletes or refreshes records. It sets
 * page_err, msgbox_text, meta and msgbox_url for the page to render, and calls GetList again so
 * the counts and rows match the new state.
 */
namespace talveTro.user
{
    using draleviaFactory;
    using System;
    using System.Data;
    using System.IO;
    using draleviaCommon;

    public class businesslist : BasePage
    {
        /// <summary>
        /// Current page of rows from Uv_BusinessListInfo, filled by GetList. It stays null if
        /// GetList has not run or failed before its last assignment.
        /// </summary>
        public DataTable eiblist;
        /// <summary>
        /// Count of live (IBI_EndTime later than now) records with A_IsAudited=1, kept as a string
        /// for display.
        /// </summary>
        public string AuditedCount = "";
        /// <summary>
        /// Counts live records whose A_IsAudited is null, as set in GetList.
        /// </summary>
        public string IsNotAuditedCount = "";
        /// <summary>
        /// Counts live records with A_IsAudited=0, as set in GetList.
        /// </summary>
        public string IsAuditedCount = "";
        public string PauseCount = "";
        public int summessage = 0;
        /// <summary>
        /// Set to "1" on a GET when the user's UI_Name is empty, otherwise left as "".
        /// </summary>
        public string ui_name = "";
        /// <summary>
        /// Number of the user's records whose IBI_EndTime is already past, regardless of audit
        /// state.
        /// </summary>
        public int buinessdatedcount = 0;
        /// <summary>
        /// Items of the "investment" module configuration, read once per request in the
        /// constructor.
        /// </summary>
        public string sItems = "";

        /// <summary>
        /// All request handling runs here, so by the time the page renders, every public field has
        /// been filled for this request.
        /// </summary>
        public businesslist()
        {
            this.Onloadevents = "businessinfo();";
            BLL.ModuleConfig config = new BLL.ModuleConfig();
            this.sItems = config.GetInfo("investment").Items;
            // Title is the investment module's M_CName followed by "列表" (list).
            this.pagetitle = new BLL.Module().GetInfo(config.GetInfo("investment").ID).M_CName+"列表";
            // An empty U_ID cookie means no login; none of the list or action logic runs in that
            // case.
            if (Utils.GetCookie("U_ID") == "")
            {
                base.page_err = 1;
                this.msgbox_text = "<a href=\"" + this.WebURL + "login." + this.Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                // Appended rather than assigned, so any meta already present is kept and the
                // browser goes to the login page after 5 seconds.
                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + this.WebURL + "login." + this.Suffix + "\"> ";
            }
            else if (!base.ispost)
            {
              
                UserInfo info = new UserInfo();
                EUserInfo euserinfo = new EUserInfo();
                // This GET branch is outside the try block, so a non-numeric U_ID cookie makes
                // Convert.ToInt64 throw out of the constructor instead of being logged.
                euserinfo = info.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                if (euserinfo.UI_Name.ToString() == "")
                {
                    this.ui_name = "1";
                }
                // Loads the user's info into the base page before the list is built.
                base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                this.GetList();
            }
            else
            {
                base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                try
                {
                    // Comma-separated IBI_ID list from the checked rows, e.g. "12,15". It may be
                    // empty when nothing is checked.
                    string id_scope = XYRequest.GetFormString("sd_id");
                    // Actions are told apart by the submit button's value: enable (启用招商), pause
                    // (暂停招商), delete (永久删除), search (查询) and refresh (刷新).
                    if (XYRequest.GetFormString("business") == "启用招商")
                    {
                        base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        //启用
                        int num = 0;
                        // Ownership is checked before any change. If any ID is not the user's, num
                        // is -1 and the failure message is shown without touching data.
                        num = this.IsOwnScope(id_scope) ? this.SetIsPause(id_scope) : -1;
                        // Any non-negative result counts as success, including 0 rows changed.
                        if (num >= 0)
                        {
                            base.page_err = 1;
                            this.msgbox_text = "<a href=\"" + this.WebURL + "user/businesslist." + this.Suffix + "\">你选择中的信息已被启用！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                            this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + this.WebURL + "user/businesslist." + this.Suffix + "\"> ";
                            this.msgbox_url = "" + this.WebURL + "user/businesslist." + this.Suffix + "";
                        }
                        else
                        {
                            base.page_err = 1;
                            this.msgbox_text = "<a href=\"" + this.WebURL + "user/businesslist." + this.Suffix + "\">你选择的信息启用失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                            this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + this.WebURL + "user/businesslist." + this.Suffix + "\"> ";
                            this.msgbox_url = "" + this.WebURL + "user/businesslist." + this.Suffix + "";
                        }
                        // Reloads counts and rows so the enabled records show their new state.
                        this.GetList();
                    }
                    else if (XYRequest.GetFormString("business") == "暂停招商")
                    {
                        base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        //暂停
                        int num = 0;
                        // Same ownership gate as enabling, but SetPause passes false to
                        // UpdateEntityState.
                        num = this.IsOwnScope(id_scope) ? this.SetPause(id_scope) : -1;
                        if (num >= 0)
                        {
                            base.page_err = 1;
                            this.msgbox_text = "<a href=\"" + this.WebURL + "user/businesslist." + this.Suffix + "\">你选择中的信息已被暂停！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                            this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + this.WebURL + "user/businesslist." + this.Suffix + "\"> ";
                            this.msgbox_url = "" + this.WebURL + "user/businesslist." + this.Suffix + "";
                        }
                        else
                        {
                            base.page_err = 1;
                            this.msgbox_text = "<a href=\"" + this.WebURL + "user/businesslist." + this.Suffix + "\">你选择中的信息暂停失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                            this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + this.WebURL + "user/businesslist." + this.Suffix + "\"> ";
                            this.msgbox_url = "" + this.WebURL + "user/businesslist." + this.Suffix + "";
                        }
                        this.GetList();
                    }
                    else if (XYRequest.GetFormString("business") == "永久删除")
                    {

                        base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        int num = 0;
                        Attachment attachment = new Attachment();
                        // The records are deleted first, and attachment files are removed only
                        // when the delete returns a non-negative result.
                        num = this.IsOwnScope(id_scope) ? this.DeleteEntities(id_scope) : -1;
                        if (num >= 0)
                        {
                           
                            Server server = new Server();
                            EServer eServer = new EServer();
                            // The current server's S_Path is the base directory that attachment
                            // paths are joined to.
                            eServer = server.GetDataReader(draleviaFactory.Server.GetCurrentServerID());
                            // Attachment rows for the same ID scope under the table name
                            // "i_InviteBusinessInfo".
                            DataTable list = attachment.getlist(id_scope, "i_InviteBusinessInfo");
                            if (list.Rows.Count > 0)
                            {
                                for (int i = 0; i < list.Rows.Count; i++)
                                {
                                    // The file path is S_Path plus At_Path with its first 13
                                    // characters removed. Missing files are skipped, so
                                    // File.Delete only runs on existing files.
                                    if (File.Exists(eServer.S_Path.ToString() + list.Rows[i]["At_Path"].ToString().Substring(13)))
                                    {
                                        File.Delete(eServer.S_Path.ToString() + list.Rows[i]["At_Path"].ToString().Substring(13));
                                    }
                                }
                            }
                            this.GetList();
                            base.page_err = 1;
                            this.msgbox_text = "<a href=\"" + this.WebURL + "user/businesslist." + this.Suffix + "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                            this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + this.WebURL + "user/businesslist." + this.Suffix + "\"> ";
                            this.msgbox_url = "" + this.WebURL + "user/businesslist." + this.Suffix + "";
                        }
                        else
                        {
                            base.page_err = 1;
                            this.msgbox_text = "<a href=\"" + this.WebURL + "user/businesslist." + this.Suffix + "\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                            this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + this.WebURL + "user/businesslist." + this.Suffix + "\"> ";
                            this.msgbox_url = "" + this.WebURL + "user/businesslist." + this.Suffix + "";
                        }
                        this.GetList();
                    }
                    else if (XYRequest.GetFormString("submit_search") == "查询")
                    {
                        this.GetList();
                    }
                    else if (XYRequest.GetFormString("refurbish") == "刷新")
                    {

                        base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        EUser user = new EUser();
                        UserReg reg = new UserReg();
                        // The user record carries the group quotas used below: UGP_RefubishNum
                        // (records per refresh), UGP_RefubishTimes (times per record) and
                        // UGP_RefurbishTime (minutes after publishing).
                        user = reg.Getuser(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        // A quota of 0 records per refresh blocks refreshing entirely. Only the
                        // message is set and the list is not reloaded.
                        if (user.UGP_RefubishNum.ToString() == "0")
                        {
                            base.page_err = 1;
                            this.msgbox_text = "<a href=\"" + this.WebURL + "user/businesslist." + this.Suffix + "\">当前用户不能刷新信息</a>";
                        }
                        else
                        {
                            //刷新
                            int selected_branch = 0;
                            // With an empty scope nothing is refreshed, but user info and the list
                            // are still reloaded below.
                            if (id_scope != "")
                            {
                                string[] rfids = id_scope.Split(new char[] { ',' });
                                //刷新条数
                                selected_branch = rfids.Length;
                                for (int i = 0; i < rfids.Length; i++)
                                {
                                    // This filter is used only after IsOwnScope has confirmed that
                                    // the single part parses as a long owned by the user.
                                    string s_idwhere = " where IBI_ID=" + rfids[i];
                                    // An ID that is not the user's is skipped silently, and the
                                    // remaining IDs are still processed.
                                    if (!this.IsOwnScope(rfids[i]))
                                    {
                                        continue;
                                    }
                                    EInviteBusinessmanInfo _i_ibi = new EInviteBusinessmanInfo();
                                    _i_ibi = InviteBusinessmanInfo.GetEntity(Convert.ToInt64(rfids[i].ToString()));
                                    EUserRefurbishSet _urfbs = new EUserRefurbishSet();
                                    // Looks up an existing refresh record for this user, this
                                    // record and the type "business". Its presence decides between
                                    // the update path and the add path.
                                    DataTable dtRfbs = UserRefurbishSet.getdatatable(Convert.ToInt64(Utils.GetCookie("U_ID")),
                                        Convert.ToInt64(rfids[i].ToString()), "business");
                                    if (dtRfbs.Rows.Count > 0)
                                    {
                                        // The existing row is overwritten with S_Cnum=1, S_Tnum
                                        // set to the batch size and S_Edate set to now. It is then
                                        // reread by R_ID, and the checks below compare against
                                        // these written values.
                                        _urfbs.R_ID = Convert.ToInt32(dtRfbs.Rows[0]["R_ID"].ToString());
                                        _urfbs.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                                        _urfbs.S_ID = Convert.ToInt64(rfids[i].ToString());
                                        _urfbs.S_Type = "business";
                                        _urfbs.S_Bdate = _i_ibi.IBI_PublishDate;
                                        _urfbs.S_Edate = DateTime.Now;
                                        _urfbs.S_Cnum = 1;
                                        _urfbs.S_Tnum = selected_branch;
                                        UserRefurbishSet.update(_urfbs);
                                        UserRefurbishSet urfbs = new UserRefurbishSet();
                                        _urfbs = urfbs.getbishSet(Convert.ToInt64(dtRfbs.Rows[0]["R_ID"].ToString()));
                                        if (_urfbs != null)
                                        {
                                            // Refreshing is allowed only within UGP_RefurbishTime
                                            // minutes of the publish date. For example, published
                                            // at 10:00 with 60 minutes gives a window until 11:00;
                                            // after that the "time exceeded" message is set.
                                            DateTime time = _i_ibi.IBI_PublishDate.AddMinutes(user.UGP_RefurbishTime);
                                            if (DateTime.Now < time)
                                            {
                                                // The batch size is checked against the per-refresh
                                                // limit. With 5 IDs selected and a limit of 3, the
                                                // message is set and this record is not updated.
                                                if (_urfbs.S_Tnum > user.UGP_RefubishNum)
                                                {
                                                    base.page_err = 1;
                                                    this.msgbox_text = "<a href=\"" + this.WebURL + "user/businesslist." + this.Suffix + "\">该用户一次只能刷新" + user.UGP_RefubishNum.ToString() + "条记录！</a>";
                                                }
                                                else if (_urfbs.S_Cnum > user.UGP_RefubishTimes)
                                                {
                                                    base.page_err = 1;
                                                    this.msgbox_text = "<a href=\"" + this.WebURL + "user/businesslist." + this.Suffix + "\">该用户在一段时间内对一条信息只能能刷新" + user.UGP_RefubishTimes.ToString() + "次！</a>";
                                                }
                                                else
                                                {
                                                    int intNum = 0;
                                                    // IBI_EndDate is a number of days. When it is 0 only
                                                    // the publish date moves. Otherwise the end time is
                                                    // also reset, e.g. 30 gives now plus 30 days.
                                                    if (_i_ibi.IBI_EndDate == 0)
                                                    {
                                                        intNum = Function.UpdateSD_refurbish("i_InviteBusinessmanInfo", s_idwhere, "IBI_PublishDate='" +
                                                            Utils.GetDateTime() + "'");
                                                    }
                                                    else
                                                    {
                                                        intNum = Function.UpdateSD_refurbish("i_InviteBusinessmanInfo", s_idwhere, "IBI_PublishDate='" +
                                                            Utils.GetDateTime() + "' , IBI_EndTime='" + DateTime.Now.AddDays(_i_ibi.IBI_EndDate) + "'");
                                                    }
                                                    // As elsewhere, a non-negative result from
                                                    // UpdateSD_refurbish is treated as success.
                                                    if (intNum >= 0)
                                                    {
                                                        // A non-empty WI_RefurbishInfo in the first
                                                        // site-info row is passed as a decimal to
                                                        // updateUserFictitiouCount. If that text is not
                                                        // numeric, Convert.ToDecimal throws into the outer
                                                        // catch after the publish date has already changed.
                                                        DataTable dtWeb = WebInfoFactory.GetWebInfo();
                                                        if (dtWeb.Rows.Count > 0)
                                                        {
                                                            if (dtWeb.Rows[0]["WI_RefurbishInfo"].ToString() != "")
                                                            {
                                                                //更新虚拟币
                                                                UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")),
                                                                    Convert.ToDecimal(dtWeb.Rows[0]["WI_RefurbishInfo"].ToString()));
                                                            }
                                                        }

                                                        // Each iteration overwrites msgbox_text, so with
                                                        // several IDs the page shows the outcome of the last
                                                        // record processed. The loop never stops early on an
                                                        // error.
                                                        base.page_err = 1;
                                                        this.msgbox_text = "<a href=\"" + this.WebURL + "user/businesslist." + this.Suffix + "\">您选择中的信息已被刷新！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                        this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + this.WebURL + "user/businesslist." + this.Suffix + "\"> ";
                                                        this.msgbox_url = "" + this.WebURL + "user/businesslist." + this.Suffix + "";
                                                    }
                                                    else
                                                    {
                                                        base.page_err = 1;
                                                        this.msgbox_text = "<a href=\"" + this.WebURL + "user/businesslist." + this.Suffix + "\">您选择中的信息刷新失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                        this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + this.WebURL + "user/businesslist." + this.Suffix + "\"> ";
                                                        this.msgbox_url = "" + this.WebURL + "user/businesslist." + this.Suffix + "";
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Reached when the window from the publish date has
                                                // passed. The record keeps its old publish date.
                                                base.page_err = 1;
                                                this.msgbox_text = "<a href=\"" + this.WebURL + "user/businesslist." + this.Suffix + "\">该用户已超出设置的时间,所以不能刷新信息！</a>";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With no earlier refresh record, only the batch size is
                                        // checked. For example, 4 IDs against a limit of 3 gives
                                        // the error on every iteration, and nothing is added or
                                        // refreshed.
                                        if (selected_branch > user.UGP_RefubishNum)
                                        {
                                            base.page_err = 1;
                                            this.msgbox_text = "<a href=\"" + this.WebURL + "user/businesslist." + this.Suffix + "\">该用户一次只能刷新" + user.UGP_RefubishNum.ToString() + "条记录！</a>";
                                        }
                                        else
                                        {
                                            _urfbs.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                                            _urfbs.S_ID = Convert.ToInt64(rfids[i].ToString());
                                            _urfbs.S_Type = "business";
                                            _urfbs.S_Bdate = _i_ibi.IBI_PublishDate;
                                            _urfbs.S_Edate = DateTime.Now;
                                            _urfbs.S_Cnum = 1;
                                            _urfbs.S_Tnum = selected_branch;
                                            //添加刷新时间
                                            UserRefurbishSet.add(_urfbs);
                                            int intNum = 0;
                                            if (_i_ibi.IBI_EndDate == 0)
                                            {
                                                intNum = Function.UpdateSD_refurbish("i_InviteBusinessmanInfo", s_idwhere, "IBI_PublishDate='" +
                                                    Utils.GetDateTime() + "'");
                                            }
                                            else
                                            {
                                                intNum = Function.UpdateSD_refurbish("i_InviteBusinessmanInfo", s_idwhere, "IBI_PublishDate='" +
                                                    Utils.GetDateTime() + "' , IBI_EndTime='" + DateTime.Now.AddDays(_i_ibi.IBI_EndDate) + "'");
                                            }
                                            if (intNum >= 0)
                                            {
                                                DataTable dtWeb = WebInfoFactory.GetWebInfo();
                                                if (dtWeb.Rows.Count > 0)
                                                {
                                                    if (dtWeb.Rows[0]["WI_RefurbishInfo"].ToString() != "")
                                                    {
                                                        //更新虚拟币
                                                        UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")),
                                                            Convert.ToDecimal(dtWeb.Rows[0]["WI_RefurbishInfo"].ToString()));
                                                    }
                                                }

                                                base.page_err = 1;
                                                this.msgbox_text = "<a href=\"" + this.WebURL + "user/businesslist." + this.Suffix + "\">您选择中的信息已被刷新！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + this.WebURL + "user/businesslist." + this.Suffix + "\"> ";
                                                this.msgbox_url = "" + this.WebURL + "user/businesslist." + this.Suffix + "";
                                            }
                                            else
                                            {
                                                base.page_err = 1;
                                                this.msgbox_text = "<a href=\"" + this.WebURL + "user/businesslist." + this.Suffix + "\">您选择中的信息刷新失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + this.WebURL + "user/businesslist." + this.Suffix + "\"> ";
                                                this.msgbox_url = "" + this.WebURL + "user/businesslist." + this.Suffix + "";
                                            }
                                        }
                                    }
                                }
                            }
                            // Runs after the loop whatever each record's outcome was, so the
                            // counts and rows reflect the refreshed dates.
                            base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            this.GetList();
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Any exception in the POST branch is logged under "user". page_err is not set
                    // here, so the page renders whatever message state was built before the throw.
                    BLL.ErrMessage.WriteErrFile(exception, "user");
                }
            }
        }

        /// <summary>
        /// Fills the three status counts, the pager, the current page of rows and the expired
        /// count, all scoped to the U_ID cookie. It can be called more than once per request and
        /// simply overwrites the fields.
        /// </summary>
        public void GetList()
        {

            try
            {


                // All three counts share the "not yet expired" condition and differ only in
                // A_IsAudited: 1, null or 0.
                this.AuditedCount = Function.GetRows(" Uv_BusinessListInfo ", "IBI_ID", " where IBI_EndTime>'" + DateTime.Now + "' and A_IsAudited=1 and U_ID=" + Utils.GetCookie("U_ID")).ToString();
                this.IsAuditedCount = Function.GetRows(" Uv_BusinessListInfo ", "IBI_ID", " where IBI_EndTime>'" + DateTime.Now + "' and  A_IsAudited is null and U_ID=" + Utils.GetCookie("U_ID")).ToString();
                this.IsNotAuditedCount = Function.GetRows(" Uv_BusinessListInfo ", "IBI_ID", " where IBI_EndTime>'" + DateTime.Now + "' and  A_IsAudited=0 and U_ID=" + Utils.GetCookie("U_ID")).ToString();

                if (XYRequest.GetQueryString("PageIndex") == "")
                {
                    // The page number comes from PageIndex, defaulting to 1.
                    this.BPageIndex = XYRequest.GetInt("PageIndex", 1);
                }
                else
                {
                    this.BPageIndex = XYRequest.GetInt("PageIndex", 1);
                }
                // The page size is fixed at 20 rows, and the same value feeds both FPage and
                // GetPages.
                base.BPageSize = 20;


                // This base condition selects the user's live, audited records. intCount is taken
                // from it before the form filters are added, so the pager total covers all such
                // records.
                string strCondition = " where  IBI_EndTime>'" + DateTime.Now + "' and A_IsAudited=1 and  U_ID=" + Utils.GetCookie("U_ID");
                int intCount = Function.GetRows(" Uv_BusinessListInfo ", "IBI_ID", strCondition);

                this.FPage(base.BPageIndex, "businesslist." + this.Suffix +
                    "", intCount, base.BPageSize);

                // surroinfo "all" resets to the base condition. A value that parses as a long adds
                // an IBI_Sign filter, and anything else leaves the condition unchanged.
                if (XYRequest.GetFormString("surroinfo") != "")
                {
                    if (XYRequest.GetFormString("surroinfo") == "all")
                    {
                        strCondition = " where  IBI_EndTime>'" + DateTime.Now + "' and A_IsAudited=1 and  U_ID=" + Utils.GetCookie("U_ID");
                    }
                    else
                    {
                        long sign;
                        if (long.TryParse(XYRequest.GetFormString("surroinfo"), out sign))
                        {
                            strCondition = strCondition + " and  IBI_Sign=" + sign;
                        }
                    }
                }

                if (XYRequest.GetFormString("prodname") != "")
                {
                    // prodname filters by exact IBI_Title match, with single quotes doubled inside
                    // the SQL literal.
                    strCondition = strCondition + "  and IBI_Title='" + XYRequest.GetFormString("prodname").Replace("'", "''") + "'";
                }
                

                // Arguments are page size, page index, condition, newest-first ordering by
                // IBI_PublishDate, the view, all columns and IBI_ID as the key.
                this.eiblist = Function.GetPages(BPageSize, BPageIndex, strCondition, " order by IBI_PublishDate desc ", " Uv_BusinessListInfo ", "*", " IBI_ID ");
                // Expired records are counted over all audit states, unlike the three status
                // counts above.
                this.buinessdatedcount = Function.GetRows("Uv_BusinessListInfo", "IBI_ID", " where IBI_EndTime<'" + DateTime.Now + "' and U_ID=" + Utils.GetCookie("U_ID"));
            }
            catch (Exception exception)
            {
                // On failure page_err is set and the error is logged. Fields assigned before the
                // exception keep their new values, while the rest keep their old ones.
                base.page_err = 1;
                BLL.ErrMessage.WriteErrFile(exception, "user");
            }
        }

        //暂停IDs项
        public int SetPause(string IBI_ID_Scope)
        {
            // Passing false to UpdateEntityState for the whole comma-separated scope is what marks
            // the records as paused.
            return InviteBusinessmanInfo.UpdateEntityState(false, IBI_ID_Scope);
        }

        //启用IDs项
        int SetIsPause(string IBI_ID_Scope)
        {
            // The same update with true re-enables the records. The caller treats any non-negative
            // return as success.
            return InviteBusinessmanInfo.UpdateEntityState(true, IBI_ID_Scope);
        }

        //所选IDs是否均属于当前用户
        private bool IsOwnScope(string IBI_ID_Scope)
        {
            // An empty scope returns true, so callers go on and pass the empty string to the
            // update, delete or refresh code.
            if (IBI_ID_Scope == "")
            {
                return true;
            }
            long uid = Convert.ToInt64(Utils.GetCookie("U_ID"));
            // Every part must parse as a long after trimming and match a row with that IBI_ID and
            // the cookie's U_ID. The first failure returns false, so with "5,8", where 8 belongs
            // to someone else, the whole batch is rejected. Each ID costs one count query.
            foreach (string part in IBI_ID_Scope.Split(new char[] { ',' }))
            {
                long id;
                if (!long.TryParse(part.Trim(), out id) || Function.GetRows(" Uv_BusinessListInfo ", "IBI_ID", " where IBI_ID=" + id + " and U_ID=" + uid) <= 0)
                {
                    return false;
                }
            }
            return true;
        }

        //删除
        public int DeleteEntities(string IBI_ID_Scope)
        {
            // The scope string is passed as is to InviteBusinessmanInfo.Delete. Its int result is
            // what the caller tests with >= 0 before removing attachment files.
            return InviteBusinessmanInfo.Delete(IBI_ID_Scope);
        }
    }
}
