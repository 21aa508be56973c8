/*
 * Builds a signed-in user's list of buy (demand) posts and carries out the bulk actions posted
 * from that list. The constructor does all the work. It first checks the U_ID cookie. On a plain
 * request it loads the user and builds the list. On a post it reads the Supply, submit_search or
 * refurbish form value and deletes, pauses, re-enables, searches or refreshes the checked SD_ID
 * records. Every branch then calls userdemand, which fills the counters, the pager and DT for
 * rendering. Results go back to the page through the inherited page_err, msgbox_text, msgbox_url
 * and meta fields.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using draleviaFactory;
using draleviaCommon;
using System.IO;
namespace talveTro.user
{
    /// <summary>
    /// Page class whose public fields are read while the page renders; nothing runs outside the
    /// constructor.
    /// </summary>
    public class buylist : BasePage
    {
        /// <summary>
        /// Rows of the current page of the list, filled by userdemand from
        /// uv_Demand_UserInfo_City_Province.
        /// </summary>
        public DataTable DT;
        /// <summary>
        /// Counts are stored as strings because userdemand assigns them with ToString() on the
        /// row-count result.
        /// </summary>
        public string AuditedCount = "";
        public string IsNotAuditedCount = "";
        public string IsAuditedCount = "";
        public string PauseCount = "";
        public int SumCount = 0;
        public int summessage = 0;
        /// <summary>
        /// Set to "1" only on a plain request when the user record has an empty UI_Name; otherwise
        /// stays empty.
        /// </summary>
        public string ui_name = "";
        /// <summary>
        /// Number of the user's posts whose SD_EndDate is already past, whatever their audit state.
        /// </summary>
        public int buycountdated = 0;
        public string sItems = "";
        /// <summary>
        /// Split list of submitted SD_ID values, shared by the pause and enable branches; the
        /// refresh branch declares its own local array of the same name.
        /// </summary>
        private string[] ids;
        public buylist()
        {
            // Script hook the base page emits for the body's load event.
            Onloadevents = "businessinfo();";

            BLL.ModuleConfig mc = new BLL.ModuleConfig();
            // Item settings and the page title both come from the "machining" module configuration
            // entry.
            sItems = mc.GetInfo("machining").Items;
            //机床的导航
            BLL.Module module = new BLL.Module();

            // The title is the module's display name with the Chinese suffix for "list".
            pagetitle = module.GetInfo(mc.GetInfo("machining").ID).M_CName + "列表";
            // An empty U_ID cookie means no signed-in user, and the page only shows the login
            // redirect at the end.
            if (Utils.GetCookie("U_ID") != "")
            {
                // A plain request only loads the user and builds the list; every action runs on a
                // post.
                if (!XYRequest.IsPost())
                {
                    UserInfo userinfo = new UserInfo();
                    EUserInfo eu = new EUserInfo();
                    eu = userinfo.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // The user record is loaded here only to flag a missing display name through
                    // ui_name.
                    if (eu.UI_Name.ToString() == "")
                        ui_name = "1";
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    userdemand(Convert.ToInt64(Utils.GetCookie("U_ID")));
                }
                else
                {
                    // setinfovalue runs before the action dispatch, so user details are set even
                    // when an action fails and is caught below.
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    try
                    {
                        string sType = XYRequest.GetFormString("Supply");
                        if (XYRequest.GetFormString("Supply") == "删除")//如果点删除时执行
                        {
                            // SD_ID holds the comma-separated ids of the checked rows.
                            string SD_ID = XYRequest.GetFormString("SD_ID");
                            string ownedIds = "";
                            foreach (string sid in SD_ID.Split(','))
                            {
                                long delId;
                                // Keeps an id only if it parses as a number and the view has a row
                                // with that id owned by the cookie's user. Example: "5,x,9" where
                                // only 9 belongs to the user becomes "9".
                                if (long.TryParse(sid, out delId) && draleviaCommon.Function.GetDataTable(" where SD_ID=" + delId.ToString() + " and U_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID")).ToString(), "", "uv_Demand_UserInfo_City_Province").Rows.Count > 0)
                                    ownedIds += (ownedIds == "" ? "" : ",") + delId.ToString();
                            }
                            // From here the delete works only on the filtered ids, so an empty
                            // result skips the whole delete.
                            SD_ID = ownedIds;
                            if (SD_ID != "")
                            {
                                Demand demand = new Demand();
                                Attachment attachment = new Attachment();
                                Server server = new Server();
                                EServer eserver = new EServer();
                                // The current server record supplies S_Path, the base folder under
                                // which attachment files are looked up.
                                eserver = server.GetDataReader(draleviaFactory.Server.GetCurrentServerID());
                                DataTable dtatt = attachment.getlist(SD_ID, "i_Demand");
                                if (dtatt.Rows.Count > 0)
                                {
                                    for (int j = 0; j < dtatt.Rows.Count; j++)
                                    {
                                        // Each attachment's At_Path loses its first 13 characters,
                                        // and the rest is appended to S_Path to form the disk
                                        // path. The file is deleted only if it exists.
                                        string path = dtatt.Rows[j]["At_Path"].ToString().Substring(13);
                                        if (File.Exists(eserver.S_Path.ToString() + (dtatt.Rows[j]["At_Path"].ToString()).Substring(13)))
                                            File.Delete(eserver.S_Path.ToString() + (dtatt.Rows[j]["At_Path"].ToString()).Substring(13));
                                    }
                                }
                                int iReturn = 0;
                                // Files are removed before the database rows. A negative return
                                // from Deletes is treated as failure.
                                iReturn = demand.Deletes(SD_ID);
                                if (iReturn >= 0)
                                {
                                    page_err = 1;
                                    msgbox_text = "<a href=\"" + WebURL + "user/buylist." + Suffix + "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylist." + Suffix + "\"> ";
                                    msgbox_url = WebURL + "user/buylist." + Suffix + "";
                                    userdemand(Convert.ToInt64(Utils.GetCookie("U_ID")));
                                }
                                else
                                {
                                    page_err = 1;
                                    msgbox_text = "<a href=\"" + WebURL + "user/buylist." + Suffix + "\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylist." + Suffix + "\"> ";
                                    msgbox_url = WebURL + "user/buylist." + Suffix + "";
                                }
                            }
                            // The list is rebuilt after every delete post, even when no id
                            // survived the ownership filter.
                            userdemand(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        }
                        else if (XYRequest.GetFormString("Supply") == "暂停")//如果点暂停时候
                        {
                            // Pause handling: each id is checked and updated on its own, and the
                            // message left at the end is that of the last id processed.
                            string SD_ID = XYRequest.GetFormString("SD_ID");
                            if (SD_ID != "")
                            {
                                ids = SD_ID.ToString().Split(',');
                                for (int i = 0; i < ids.Length; i++)
                                {
                                    long sdId;
                                    if (!long.TryParse(ids[i], out sdId))
                                        continue;
                                    // Only posts owned by this user with A_IsAudited=1 may be
                                    // paused; anything else gets the refusal message.
                                    DataTable dt1 = draleviaCommon.Function.GetDataTable(" where A_IsAudited=1 and SD_ID=" + sdId.ToString() + " and U_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID")).ToString(), "", "uv_Demand_UserInfo_City_Province");
                                    if (dt1.Rows.Count > 0)
                                    {
                                        int iReturn1 = 0;
                                        // Pausing sets SD_IsSupply to 0 on the i_Demand row;
                                        // enabling below sets it back to 1.
                                        iReturn1 = draleviaCommon.Function.UpdateSD_Pause("i_Demand", " where SD_ID=" + sdId.ToString(), " SD_IsSupply=0");
                                        if (iReturn1 >= 0)
                                        {
                                            page_err = 1;
                                            msgbox_text = "<a href=\"" + WebURL + "user/buylist." + Suffix + "\">您选择的信息已被暂停！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                            meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylist." + Suffix + "\"> ";
                                            msgbox_url = WebURL + "user/buylist." + Suffix + "";
                                        }
                                        else
                                        {
                                            page_err = 1;
                                            msgbox_text = "<a href=\"" + WebURL + "user/buylist." + Suffix + "\">您选择的信息暂停失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                            meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylist." + Suffix + "\"> ";
                                            msgbox_url = WebURL + "user/buylist." + Suffix + "";
                                        }
                                    }
                                    else
                                    {
                                        page_err = 1;
                                        msgbox_text = "<a href=\"" + WebURL + "user/buylist." + Suffix + "\">没有通过审核的信息是不能暂停的！</a>";
                                    }
                                    // The list is rebuilt once per id inside the loop, so the
                                    // final state is what renders.
                                    userdemand(Convert.ToInt64(Utils.GetCookie("U_ID")));
                                }
                            }
                        }
                        else if (XYRequest.GetFormString("submit_search") == "查询")//如果点查询时候
                        {
                            // A search post only rebuilds the list; userdemand itself reads the
                            // buyselect and buyname filters from the form.
                            userdemand(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        }
                        else if (XYRequest.GetFormString("Supply") == "启用")//如果点启用时候
                        {
                            string SD_ID = XYRequest.GetFormString("SD_ID");
                            if (SD_ID != "")
                            {
                                ids = SD_ID.ToString().Split(',');
                                for (int i = 0; i < ids.Length; i++)
                                {
                                    long sdId;
                                    if (!long.TryParse(ids[i], out sdId))
                                        continue;
                                    // Same rule as pausing: only audited posts owned by this user
                                    // can be re-enabled.
                                    DataTable dt1 = draleviaCommon.Function.GetDataTable(" where A_IsAudited=1 and SD_ID=" + sdId.ToString() + " and U_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID")).ToString(), "", "uv_Demand_UserInfo_City_Province");
                                    if (dt1.Rows.Count > 0)
                                    {
                                        int iReturn1 = 0;
                                        iReturn1 = draleviaCommon.Function.UpdateSD_Pause("i_Demand", " where SD_ID=" + sdId.ToString(), " SD_IsSupply=1 ");
                                        if (iReturn1 >= 0)
                                        {
                                            page_err = 1;
                                            msgbox_text = "<a href=\"" + WebURL + "user/buylist." + Suffix + "\">您选择的信息已启用！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                            meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylist." + Suffix + "\"> ";
                                            msgbox_url = WebURL + "user/buylist." + Suffix + "";
                                        }
                                        else
                                        {
                                            page_err = 1;
                                            msgbox_text = "<a href=\"" + WebURL + "user/buylist." + Suffix + "\">您选择的信息启用失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                            meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylist." + Suffix + "\"> ";
                                            msgbox_url = WebURL + "user/buylist." + Suffix + "";
                                        }
                                    }
                                    else
                                    {
                                        page_err = 1;
                                        msgbox_text = "<a href=\"" + WebURL + "user/buylist." + Suffix + "\">没有通过审核的是信息不能取消暂停的！</a>";
                                    }
                                    // As in the pause branch, the list is rebuilt after each id.
                                    userdemand(Convert.ToInt64(Utils.GetCookie("U_ID")));
                                }
                            }
                        }
                        else if (XYRequest.GetFormString("refurbish") == "刷新")//如果点刷新时候
                        {
                            EUser eu = new EUser();
                            UserReg ur = new UserReg();
                            eu = ur.Getuser(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            // A user whose group refresh count UGP_RefubishNum is 0 may not
                            // refresh at all.
                            if (eu.UGP_RefubishNum.ToString() == "0")
                            {
                                page_err = 1;
                                msgbox_text = "<a href=\"" + WebURL + "user/buylist." + Suffix + "\">当前用户不能刷新信息</a>";
                            }
                            else
                            {
                                string SD_ID = XYRequest.GetFormString("SD_ID");
                                // i counts every submitted id, including ones skipped later for
                                // ownership, and is used as the batch size checked against
                                // UGP_RefubishNum.
                                int i = 0;
                                if (SD_ID != "")
                                {
                                    string[] ids = SD_ID.ToString().Split(',');
                                    i = ids.Length;
                                    for (int j = 0; j < ids.Length; j++)
                                    {
                                        // Unlike the pause and enable branches, ids here are
                                        // converted with Convert.ToInt64. A non-numeric entry
                                        // throws, and the catch below logs it.
                                        long sdId = Convert.ToInt64(ids[j].ToString());
                                        // Ids not owned by the cookie's user are skipped without a
                                        // message.
                                        if (draleviaCommon.Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", " where SD_ID=" + sdId.ToString() + " and U_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID")).ToString()) <= 0)
                                            continue;
                                        string pandUp = " where SD_ID=" + sdId.ToString();
                                        EDemand ed = new EDemand();
                                        Demand demand = new Demand();
                                        ed = demand.GetDataReader(Convert.ToInt64(ids[j].ToString()));
                                        EUserRefurbishSet eurefurbish = new EUserRefurbishSet();
                                        // Looks up an existing "buy" refresh record for this user
                                        // and post. Its presence decides between the update path
                                        // and the add path below.
                                        DataTable dtc = UserRefurbishSet.getdatatable(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToInt64(ids[j].ToString()), "buy");
                                        // Existing-record path: the record is updated first with
                                        // start date, end date, count and batch size, then read
                                        // back, and the limits are checked against the values read
                                        // back.
                                        if (dtc.Rows.Count > 0)
                                        {
                                            eurefurbish.R_ID = Convert.ToInt32(dtc.Rows[0]["R_ID"].ToString());
                                            eurefurbish.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                                            eurefurbish.S_ID = Convert.ToInt64(ids[j].ToString());
                                            eurefurbish.S_Type = "buy";
                                            eurefurbish.S_Bdate = ed.SD_PublishDate;
                                            eurefurbish.S_Edate = DateTime.Now;
                                            eurefurbish.S_Cnum = 1;
                                            // S_Tnum stores this post's batch size i, and the next
                                            // checks compare it with UGP_RefubishNum.
                                            eurefurbish.S_Tnum = i;
                                            UserRefurbishSet.update(eurefurbish);
                                            UserRefurbishSet userrefurbishset = new UserRefurbishSet();
                                            eurefurbish = userrefurbishset.getbishSet(Convert.ToInt64(dtc.Rows[0]["R_ID"].ToString()));
                                            if (eurefurbish != null)
                                            {
                                                // Refresh is allowed only within UGP_RefurbishTime
                                                // minutes of the post's publish date as loaded
                                                // before the update. Example: published 10:00 with a
                                                // 60-minute window allows refreshing until 11:00.
                                                if (DateTime.Now < ed.SD_PublishDate.AddMinutes(Convert.ToDouble(eu.UGP_RefurbishTime)))
                                                {
                                                    // Refuses when the stored batch size exceeds the
                                                    // group's per-refresh limit. Example: limit 2, five
                                                    // ids checked gives S_Tnum 5, which is refused.
                                                    if (eurefurbish.S_Tnum <= eu.UGP_RefubishNum)
                                                    {
                                                        // Refuses when the stored refresh count is greater
                                                        // than UGP_RefubishTimes, the group's allowed
                                                        // refreshes per post.
                                                        if (eurefurbish.S_Cnum > eu.UGP_RefubishTimes)
                                                        {
                                                            page_err = 1;
                                                            msgbox_text = "<a href=\"" + WebURL + "user/buylist." + Suffix + "\">该用户在一段时间内对一条信息只能能刷新" + eu.UGP_RefubishTimes + "次！</a>";
                                                        }
                                                        else
                                                        {
                                                            int iReturn = 0;
                                                            // SD_Date 0 moves only the publish date. Otherwise
                                                            // SD_EndDate is also pushed to now plus SD_Date
                                                            // days. Example: SD_Date 30 ends the post 30 days
                                                            // from now.
                                                            if (ed.SD_Date == 0)
                                                            {
                                                                iReturn = draleviaCommon.Function.UpdateSD_refurbish("i_Demand", pandUp, "SD_PublishDate='" + Utils.GetDateTime() + "'");
                                                            }
                                                            else

                                                                iReturn = draleviaCommon.Function.UpdateSD_refurbish("i_Demand", pandUp, "SD_PublishDate='" + Utils.GetDateTime() + "',SD_EndDate='" + System.DateTime.Now.AddDays(Convert.ToDouble(ed.SD_Date)) + "'");

                                                            if (iReturn >= 0)
                                                            {
                                                                // After a successful refresh, a non-empty
                                                                // WI_RefurbishInfo site setting is converted to
                                                                // decimal and passed with the user id to
                                                                // updateUserFictitiouCount.
                                                                DataTable dtbi = WebInfoFactory.GetWebInfo();
                                                                if (dtbi.Rows.Count > 0)
                                                                {
                                                                    if (dtbi.Rows[0]["WI_RefurbishInfo"].ToString() != "")
                                                                        UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(dtbi.Rows[0]["WI_RefurbishInfo"].ToString()) * 1);
                                                                }
                                                                page_err = 1;
                                                                msgbox_text = "<a href=\"" + WebURL + "user/buylist." + Suffix + "\">您选择中的信息已被刷新！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylist." + Suffix + "\"> ";
                                                                msgbox_url = WebURL + "user/buylist." + Suffix + "";
                                                            }
                                                            else
                                                            {
                                                                page_err = 1;
                                                                msgbox_text = "<a href=\"" + WebURL + "user/buylist." + Suffix + "\">您选择中的信息刷新失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylist." + Suffix + "\"> ";
                                                                msgbox_url = WebURL + "user/buylist." + Suffix + "";
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        page_err = 1;
                                                        msgbox_text = "<a href=\"" + WebURL + "user/buylist." + Suffix + "\">该用户一次只能刷新" + eu.UGP_RefubishNum + "条记录！</a>";
                                                    }
                                                }
                                                else
                                                {
                                                    page_err = 1;
                                                    msgbox_text = "<a href=\"" + WebURL + "user/buylist." + Suffix + "\">该用户已超出设置的时间,所以不能刷新信息！</a>";
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // New-record path: only the batch-size limit applies
                                            // here, with no time-window or per-post count check.
                                            if (i <= eu.UGP_RefubishNum)
                                            {
                                                eurefurbish.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                                                eurefurbish.S_ID = Convert.ToInt64(ids[j].ToString());
                                                eurefurbish.S_Type = "buy";
                                                eurefurbish.S_Bdate = ed.SD_PublishDate;
                                                eurefurbish.S_Edate = DateTime.Now;
                                                eurefurbish.S_Cnum = 1;
                                                eurefurbish.S_Tnum = i;
                                                // The refresh record is added before the i_Demand
                                                // update, so it exists even if that update then
                                                // reports failure.
                                                UserRefurbishSet.add(eurefurbish);
                                                int iReturn = 0;
                                                if (ed.SD_Date == 0)
                                                {
                                                    iReturn = draleviaCommon.Function.UpdateSD_refurbish("i_Demand", pandUp, "SD_PublishDate='" + Utils.GetDateTime() + "'");
                                                }
                                                else

                                                    iReturn = draleviaCommon.Function.UpdateSD_refurbish("i_Demand", pandUp, "SD_PublishDate='" + Utils.GetDateTime() + "',SD_EndDate='" + System.DateTime.Now.AddDays(Convert.ToDouble(ed.SD_Date)) + "'");

                                                if (iReturn >= 0)
                                                {
                                                    DataTable dtbi = WebInfoFactory.GetWebInfo();
                                                    if (dtbi.Rows.Count > 0)
                                                    {
                                                        if (dtbi.Rows[0]["WI_RefurbishInfo"].ToString() != "")
                                                            UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(dtbi.Rows[0]["WI_RefurbishInfo"].ToString()) * 1);
                                                    }
                                                    page_err = 1;
                                                    msgbox_text = "<a href=\"" + WebURL + "user/buylist." + Suffix + "\">您选择中的信息已被刷新！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylist." + Suffix + "\"> ";
                                                    msgbox_url = WebURL + "user/buylist." + Suffix + "";
                                                }
                                                else
                                                {
                                                    page_err = 1;
                                                    msgbox_text = "<a href=\"" + WebURL + "user/buylist." + Suffix + "\">您选择中的信息刷新失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylist." + Suffix + "\"> ";
                                                    msgbox_url = WebURL + "user/buylist." + Suffix + "";
                                                }
                                            }
                                            else
                                            {
                                                page_err = 1;
                                                msgbox_text = "<a href=\"" + WebURL + "user/buylist." + Suffix + "\">该用户一次只能刷新" + eu.UGP_RefubishNum + "条记录！</a>";
                                            }

                                        }
                                    }
                                }
                                // The list is rebuilt once after all refresh ids, unless the group
                                // check above refused the whole post.
                                userdemand(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from an action is logged under "user". The page then
                        // renders with whatever messages and list were set before it.
                        BLL.ErrMessage.WriteErrFile(ex, "user");
                    }
                }
            }
            else
            {
                // Not signed in: shows a login link and adds a meta refresh to the login page
                // after 5 seconds.
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }
        }

        /// <summary>
        /// Fills the status counters, sets up paging and loads one page of the user's current
        /// audited posts into DT, applying the form's buyselect and buyname filters. Exceptions are
        /// logged and leave the earlier values of the fields in place.
        /// </summary>
        public void userdemand(long U_ID)
        {
            try
            {

                // PageIndex comes from the query string and defaults to 1. A non-numeric value
                // throws and is caught below.
                if (XYRequest.GetQueryString("PageIndex").ToString() != "")
                {
                    BPageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex").ToString());
                }
                else
                {
                    BPageIndex = 1;
                }
                // Audited count: posts with A_IsAudited=1 that have not yet ended.
                AuditedCount = draleviaCommon.Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", " where SD_EndDate>'" + System.DateTime.Now + "' and A_IsAudited=1 and U_ID=" + U_ID.ToString()).ToString();
                // Rejected count: posts with A_IsAudited=0, with no end-date limit.
                IsNotAuditedCount = draleviaCommon.Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", " where A_IsAudited=0 and U_ID=" + U_ID.ToString()).ToString();
                // Count of unexpired posts whose A_IsAudited is null.
                IsAuditedCount = draleviaCommon.Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", " where SD_EndDate>'" + System.DateTime.Now + "' and A_IsAudited is null and U_ID=" + U_ID.ToString()).ToString();
                // Page size is fixed at 20 rows.
                BPageSize = 20;

                // Base filter for the list: unexpired, audited posts of this user, the same set as
                // AuditedCount.
                string sWhere = " where SD_EndDate>'" + System.DateTime.Now + "'  and A_IsAudited=1 and U_ID=" + U_ID.ToString();
                // The pager total is counted on the base filter before buyselect and buyname are
                // added, so it does not reflect those filters.
                BPageCount = draleviaCommon.Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", sWhere);

                // FPage builds the page links for buylist with the total and page size computed
                // above.
                this.FPage(BPageIndex, "buylist." + Suffix + "", BPageCount, BPageSize);
                if (XYRequest.GetFormString("buyselect") != "")
                {
                    // "all" resets the filter to the base condition; any other value is tried as
                    // an SD_Flag number.
                    if (XYRequest.GetFormString("buyselect") == "all")
                    {
                        sWhere = " where SD_EndDate>'" + System.DateTime.Now + "'  and A_IsAudited=1 and U_ID=" + U_ID.ToString();
                    }
                    else
                    {
                        int flag;
                        // A buyselect value that is not an integer adds no condition.
                        if (int.TryParse(XYRequest.GetFormString("buyselect"), out flag))
                            sWhere += " and  SD_Flag=" + flag.ToString() + "";
                    }
                }
                if (XYRequest.GetFormString("buyname") != "")
                {
                    // Title search is an exact match. Single quotes are doubled before the value
                    // is placed inside the quoted literal.
                    sWhere += "  and SD_Title='" + XYRequest.GetFormString("buyname").Replace("'", "''") + "'";
                }
                // Fetches page BPageIndex of BPageSize rows, newest SD_PublishDate first, with
                // SD_ID passed as the key column.
                DT = draleviaCommon.Function.GetPages(BPageSize, BPageIndex, sWhere, " order by SD_PublishDate desc ", " uv_Demand_UserInfo_City_Province ", " * ", " SD_ID ");
                // Expired count: posts whose SD_EndDate is before now, in any audit state.
                buycountdated = draleviaCommon.Function.GetRows("uv_Demand_UserInfo_City_Province", "SD_ID", " where SD_EndDate<'" + System.DateTime.Now + "' and U_ID=" + U_ID.ToString());
            }
            catch (Exception ex)
            {
                // Errors are written to the "user" log, and fields not yet assigned keep their
                // previous values.
                BLL.ErrMessage.WriteErrFile(ex, "user");
            }

        }
    }
}
