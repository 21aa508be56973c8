/*
 * Lists the logged-in user's investment entries that have A_IsAudited=0 and have not expired,
 * together with counts for the other audit states and the expired total. A postback either
 * permanently deletes the selected entries and their attachment files, reruns the search, or
 * refreshes the selected entries. A refresh moves an entry's publish and end time to now under the
 * user group's refresh limits and credits virtual currency each time. Posted ids pass through
 * JoinIds and then OwnedIds before any delete or refresh, and every path except the
 * refresh-not-allowed case rebuilds the list with GetList.
 */
namespace talveTro.user
{
    using BLL;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using draleviaCommon;
    using draleviaFactory;

    public class businessnotaudtiinglist : BasePage
    {
        /// <summary>
        /// Current page of unaudited entries, filled by GetList.
        /// </summary>
        public DataTable eiblisty;
        /// <summary>
        /// Counts of the user's unexpired entries: AuditedCount is A_IsAudited=1, IsAuditedCount is
        /// A_IsAudited null, and IsNotAuditedCount is A_IsAudited=0.
        /// </summary>
        public string AuditedCount = "";
        public string IsNotAuditedCount = "";
        public string IsAuditedCount = "";
        public string PauseCount = "";
        public int summessage = 0;
        public string ui_name = "";
        /// <summary>
        /// Number of the user's entries whose IBI_EndTime has passed, for any audit state.
        /// </summary>
        public int buinessdatedcount = 0;
        public string sItems = "";

        public businessnotaudtiinglist()
        {
            this.Onloadevents = "businessinfo();";
            ModuleConfig config = new ModuleConfig();
            // The module config and title are loaded before the login check, so they are set for
            // logged-out visitors too.
            this.sItems = config.GetInfo("investment").Items;
            Module module = new Module();
            this.pagetitle = module.GetInfo(config.GetInfo("investment").ID).M_CName + "列表";
            if (Utils.GetCookie("U_ID") == "")
            {
                this.page_err = 1;
                this.msgbox_text = "<a href=\"" + this.WebURL + "login." + this.Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + this.WebURL + "login." + this.Suffix + "\"> ";
            }
            else
            {
                if (!this.ispost)
                {
                    UserInfo info = new UserInfo();
                    EUserInfo eUserInfoByUiid = new EUserInfo();
                    eUserInfoByUiid = info.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // ui_name becomes "1" when the user's UI_Name is empty.
                    if (eUserInfoByUiid.UI_Name.ToString() == "")
                    {
                        this.ui_name = "1";
                    }
                    base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    this.GetList();
                }
                else
                {
                    base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    try
                    {
                        // Non-numeric parts are dropped here; ownership is checked later inside
                        // each action.
                        string strarrary = JoinIds(XYRequest.GetFormString("sd_id"));
                        if (XYRequest.GetFormString("business") == "永久删除")
                        {
                            base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            int r = 0;
                            Attachment attachment = new Attachment();                            
                            // Only ids owned by the user are kept. If none remain, r becomes -1
                            // and the failure message is shown without calling DeleteEntities.
                            strarrary = OwnedIds(strarrary, Convert.ToInt64(Utils.GetCookie("U_ID")));
                            r = strarrary == "" ? -1 : this.DeleteEntities(strarrary);
                            if (r >= 0)
                            {
                                Server server = new Server();
                                EServer Serversset = new EServer();
                                Serversset = server.GetDataReader(draleviaFactory.Server.GetCurrentServerID());
                                // Attachments are looked up by the same id list after the entities
                                // are deleted. Each file path is the server's S_Path plus At_Path
                                // with its first 13 characters removed. An At_Path shorter than 13
                                // characters makes Substring throw; the exception is logged and
                                // the remaining files and the message are skipped.
                                DataTable dt = attachment.getlist(strarrary, "i_InviteBusinessInfo");
                                if (dt.Rows.Count > 0)
                                {
                                    for (int j = 0; j < dt.Rows.Count; j++)
                                    {
                                        if (File.Exists(Serversset.S_Path.ToString() + dt.Rows[j]["At_Path"].ToString().Substring(13)))
                                        {
                                            File.Delete(Serversset.S_Path.ToString() + dt.Rows[j]["At_Path"].ToString().Substring(13));
                                        }
                                    }
                                }
                                this.page_err = 1;
                                this.msgbox_text = string.Concat("<a href=\"", this.WebURL, "user/businessnotaudtiinglist.", this.Suffix, "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>");
                                string text2 = this.meta;
                                this.meta = string.Concat(text2, "<meta http-equiv=refresh content=\"5; url=", this.WebURL, "user/businessnotaudtiinglist.", this.Suffix, "\"> ");
                                this.msgbox_url = string.Concat("", this.WebURL, "user/businessnotaudtiinglist.", this.Suffix, "");
                            }
                            else
                            {
                                this.page_err = 1;
                                this.msgbox_text = string.Concat("<a href=\"", this.WebURL, "user/businessnotaudtiinglist.", this.Suffix, "\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>");
                                string text3 = this.meta;
                                this.meta = string.Concat(text3, "<meta http-equiv=refresh content=\"5; url=", this.WebURL, "user/businessnotaudtiinglist.", this.Suffix, "\"> ");
                                this.msgbox_url = string.Concat("", this.WebURL, "user/businessnotaudtiinglist.", this.Suffix, "");
                            }
                            // The list is rebuilt after either outcome.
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
                            user = reg.Getuser(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            // A group refresh count of 0 blocks refreshing. In that case the list
                            // is not reloaded.
                            if (user.UGP_RefubishNum.ToString() == "0")
                            {
                                this.page_err = 1;
                                this.msgbox_text = string.Concat("<a href=\"", this.WebURL, "user/businessnotaudtiinglist.", this.Suffix, "\">当前用户不能刷新信息</a>");
                            }
                            else
                            {
                                int length = 0;
                                strarrary = OwnedIds(strarrary, Convert.ToInt64(Utils.GetCookie("U_ID")));
                                if (strarrary != "")
                                {
                                    string[] ids = strarrary.Split(new char[] { ',' });
                                    // length is the size of the batch and is used both as S_Tnum
                                    // and in the per-batch limit. For example, 3 selected ids with
                                    // UGP_RefubishNum 2 fail that limit for every id.
                                    length = ids.Length;
                                    for (int m = 0; m < ids.Length; m++)
                                    {
                                        // strwhere is built from the parsed long, so only a number
                                        // reaches the update.
                                        string strwhere = " where IBI_ID=" + Convert.ToInt64(ids[m]);
                                        EInviteBusinessmanInfo info3 = new EInviteBusinessmanInfo();
                                        info3 = InviteBusinessmanInfo.GetEntity(Convert.ToInt64(ids[m].ToString()));
                                        EUserRefurbishSet eUserRefurbishSet = new EUserRefurbishSet();
                                        // Whether a refresh record already exists for this user,
                                        // this entry and type business decides which branch runs.
                                        DataTable dt = UserRefurbishSet.getdatatable(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToInt64(ids[m].ToString()), "business");
                                        if (dt.Rows.Count > 0)
                                        {
                                            eUserRefurbishSet.R_ID = Convert.ToInt32(dt.Rows[0]["R_ID"].ToString());
                                            eUserRefurbishSet.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                                            eUserRefurbishSet.S_ID = Convert.ToInt64(ids[m].ToString());
                                            eUserRefurbishSet.S_Type = "business";
                                            eUserRefurbishSet.S_Bdate = info3.IBI_PublishDate;
                                            eUserRefurbishSet.S_Edate = DateTime.Now;
                                            eUserRefurbishSet.S_Cnum = 1;
                                            eUserRefurbishSet.S_Tnum = length;
                                            // The record is first written with S_Cnum 1 and S_Tnum
                                            // equal to the batch size, then read back, so the
                                            // checks below compare those stored values with the
                                            // group limits.
                                            UserRefurbishSet.update(eUserRefurbishSet);
                                            UserRefurbishSet set3 = new UserRefurbishSet();
                                            eUserRefurbishSet = set3.getbishSet(Convert.ToInt64(dt.Rows[0]["R_ID"].ToString()));
                                            if (eUserRefurbishSet != null)
                                            {
                                                // A refresh is allowed only within UGP_RefurbishTime
                                                // minutes after the current publish date. For
                                                // example, an entry published at 10:00 with a
                                                // 30-minute setting can be refreshed until 10:30.
                                                // Because a refresh moves the publish date to now,
                                                // each success starts a new window.
                                                if (DateTime.Now < info3.IBI_PublishDate.AddMinutes((double)user.UGP_RefurbishTime))
                                                {
                                                    if (eUserRefurbishSet.S_Tnum <= user.UGP_RefubishNum)
                                                    {
                                                        if (eUserRefurbishSet.S_Cnum <= user.UGP_RefubishTimes)
                                                        {
                                                            int num4 = 0;
                                                            // Publish time and end time are both set to the
                                                            // current time. A non-negative result then credits
                                                            // the user with the WI_RefurbishInfo amount from the
                                                            // site settings, when that value is not empty.
                                                            num4 = Function.UpdateSD_refurbish("i_InviteBusinessmanInfo", strwhere, "IBI_PublishDate='" + Utils.GetDateTime() + "' , IBI_EndTime='" + Utils.GetDateTime() + "'");
                                                            if (num4 >= 0)
                                                            {
                                                                dt = WebInfoFactory.GetWebInfo();
                                                                if (dt.Rows.Count > 0)
                                                                {
                                                                    if (dt.Rows[0]["WI_RefurbishInfo"].ToString() != "")
                                                                    {
                                                                        UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(dt.Rows[0]["WI_RefurbishInfo"].ToString()));
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Each failing id overwrites msgbox_text, so only
                                                            // the last failure's message is shown, while other
                                                            // ids in the same batch may already have been
                                                            // refreshed.
                                                            this.page_err = 1;
                                                            this.msgbox_text = string.Concat("<a href=\"", this.WebURL, "user/businessnotaudtiinglist.", this.Suffix, "\">该用户在一段时间内对一条信息只能能刷新", user.UGP_RefubishTimes.ToString(), "次！</a>");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        this.page_err = 1;
                                                        this.msgbox_text = string.Concat("<a href=\"", this.WebURL, "user/businessnotaudtiinglist.", this.Suffix, "\">该用户一次只能刷新", user.UGP_RefubishNum.ToString(), "条记录！</a>");
                                                    }
                                                }
                                                else
                                                {
                                                    this.page_err = 1;
                                                    this.msgbox_text = string.Concat("<a href=\"", this.WebURL, "user/businessnotaudtiinglist.", this.Suffix, "\">该用户已超出设置的时间,所以不能刷新信息！</a>");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With no record yet, only the batch size is checked
                                            // before a new record is added with S_Cnum 1.
                                            if (length <= user.UGP_RefubishNum)
                                            {
                                                eUserRefurbishSet.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                                                eUserRefurbishSet.S_ID = Convert.ToInt64(ids[m].ToString());
                                                eUserRefurbishSet.S_Type = "business";
                                                eUserRefurbishSet.S_Bdate = info3.IBI_PublishDate;
                                                eUserRefurbishSet.S_Edate = DateTime.Now;
                                                eUserRefurbishSet.S_Cnum = 1;
                                                eUserRefurbishSet.S_Tnum = length;
                                                UserRefurbishSet.add(eUserRefurbishSet);
                                                int num5 = 0;
                                                num5 = Function.UpdateSD_refurbish("i_InviteBusinessmanInfo", strwhere, "IBI_PublishDate='" + Utils.GetDateTime() + "' , IBI_EndTime='" + Utils.GetDateTime() + "'");
                                                if (num5 >= 0)
                                                {
                                                    dt = WebInfoFactory.GetWebInfo();
                                                    if (dt.Rows.Count > 0)
                                                    {
                                                        if (dt.Rows[0]["WI_RefurbishInfo"].ToString() != "")
                                                        {
                                                            UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(dt.Rows[0]["WI_RefurbishInfo"].ToString()));
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                this.page_err = 1;
                                                this.msgbox_text = string.Concat("<a href=\"", this.WebURL, "user/businessnotaudtiinglist.", this.Suffix, "\">该用户一次只能刷新", user.UGP_RefubishNum.ToString(), "条记录！</a>");
                                            }
                                        }
                                    }
                                }
                                base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                                this.GetList();
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        ErrMessage.WriteErrFile(exception, "user");
                    }
                }
            }
        }

        public void GetList()
        {
            try
            {
                long userId = Convert.ToInt64(Utils.GetCookie("U_ID"));
                // These counts ignore the search filters and include only entries whose
                // IBI_EndTime is later than now.
                this.AuditedCount = Function.GetRows(" Uv_BusinessListInfo ", "IBI_ID", string.Concat(new object[] { " where  IBI_EndTime>'", DateTime.Now, "' and A_IsAudited=1 and U_ID=", userId })).ToString();
                this.IsAuditedCount = Function.GetRows(" Uv_BusinessListInfo ", "IBI_ID", string.Concat(new object[] { " where IBI_EndTime>'", DateTime.Now, "' and A_IsAudited is null and U_ID=", userId })).ToString();
                this.IsNotAuditedCount = Function.GetRows(" Uv_BusinessListInfo ", "IBI_ID", string.Concat(new object[] { " where IBI_EndTime>'", DateTime.Now, "' and A_IsAudited=0 and U_ID=", userId })).ToString();
                // Both branches give the same result: PageIndex through GetInt, with a default of
                // 1.
                if (XYRequest.GetQueryString("PageIndex") == "")
                {
                    this.BPageIndex = XYRequest.GetInt("PageIndex", 1);
                }
                else
                {
                    this.BPageIndex = XYRequest.GetInt("PageIndex", 1);
                }
                this.BPageSize = 20;
                string strWhere = " where  IBI_EndTime>'" + DateTime.Now + "' and A_IsAudited=0 and  U_ID=" + userId;
                // allRow is counted before the surroinfo and prodname filters are added, so the
                // pager total covers all unaudited entries even when a search narrows the rows.
                int allRow = Function.GetRows(" Uv_BusinessListInfo ", "IBI_ID", strWhere);
                base.FPage(this.BPageIndex, "businessnotaudtiinglist." + this.Suffix + "", allRow, this.BPageSize);
                if (XYRequest.GetFormString("surroinfo") != "")
                {
                    // The value all resets strWhere to the base filter. Any other value is parsed
                    // as an int, and text that is not a number adds IBI_Sign=0.
                    if (XYRequest.GetFormString("surroinfo") == "all")
                    {
                        strWhere = " where  IBI_EndTime>'" + DateTime.Now + "' and A_IsAudited=0 and  U_ID=" + userId;
                    }
                    else
                    {
                        int sign;
                        int.TryParse(XYRequest.GetFormString("surroinfo"), out sign);
                        strWhere = strWhere + " and  IBI_Sign=" + sign;
                    }
                }
                if (XYRequest.GetFormString("prodname") != "")
                {
                    // This is an exact title match with single quotes doubled, not a partial
                    // match.
                    strWhere = strWhere + "  and IBI_Title='" + XYRequest.GetFormString("prodname").Replace("'", "''") + "'";
                }
                this.eiblisty = Function.GetPages(this.BPageSize, this.BPageIndex, strWhere, " order by IBI_PublishDate desc ", " Uv_BusinessListInfo ", "*", " IBI_ID ");
                this.buinessdatedcount = Function.GetRows("Uv_BusinessListInfo", "IBI_ID", string.Concat(new object[] { " where IBI_EndTime<'", DateTime.Now, "' and U_ID=", userId }));
            }
            catch (Exception exception)
            {
                this.page_err = 1;
                ErrMessage.WriteErrFile(exception, "user");
            }
        }

        /// <summary>
        /// Calls UpdateEntityState with false for the given id list; SetIsPause below passes true.
        /// </summary>
        public int SetPause(string IBI_ID_Scope)
        {
            return InviteBusinessmanInfo.UpdateEntityState(false, IBI_ID_Scope);
        }

        private int SetIsPause(string IBI_ID_Scope)
        {
            return InviteBusinessmanInfo.UpdateEntityState(true, IBI_ID_Scope);
        }

        /// <summary>
        /// In this class it is called only with ids already filtered by OwnedIds.
        /// </summary>
        public int DeleteEntities(string IBI_ID_Scope)
        {
            return InviteBusinessmanInfo.Delete(IBI_ID_Scope);
        }

        /// <summary>
        /// Runs one count query per id and keeps the ids that match an entry of this user. For
        /// example, 4,9 where only 9 is theirs returns "9". The ids must already be numeric, which
        /// JoinIds ensures.
        /// </summary>
        private static string OwnedIds(string ids, long userId)
        {
            List<string> owned = new List<string>();
            foreach (string id in (ids ?? "").Split(new char[] { ',' }))
            {
                if (id != "" && Function.GetRows(" Uv_BusinessListInfo ", "IBI_ID", " where IBI_ID=" + id + " and U_ID=" + userId) > 0)
                {
                    owned.Add(id);
                }
            }
            return string.Join(",", owned.ToArray());
        }

        /// <summary>
        /// Parts that long.TryParse rejects are dropped instead of cancelling the list, and the
        /// rest are reprinted as numbers. For example, " 07,x,8" becomes "7,8", because TryParse
        /// accepts surrounding whitespace.
        /// </summary>
        private static string JoinIds(string value)
        {
            List<string> ids = new List<string>();
            foreach (string part in (value ?? "").Split(new char[] { ',' }))
            {
                long id;
                if (long.TryParse(part, out id))
                {
                    ids.Add(id.ToString());
                }
            }
            return string.Join(",", ids.ToArray());
        }
    }
}
