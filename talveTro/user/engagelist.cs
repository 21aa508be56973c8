/*
 * Serves the paged list of recruitment entries (i_engageinfo rows) that belong to the user in the
 * U_ID cookie, and handles bulk actions posted from that list. A GET loads the user's info and
 * calls Getengageinfo to fill dt with one page of rows. A POST reads the "engage" form value to
 * choose delete, enable or pause, or reads "refurbish" to choose refresh, applies the action to
 * each comma-separated id in SD_ID, and sets the message fields. Most branches then call
 * Getengageinfo to rebuild the list. Before any change, ownership and audit state are checked by
 * EI_ID and U_ID. Refresh limits come from the user's group settings (UGP_*) and per-entry records
 * kept through UserRefurbishSet.
 */
using System;
using System.Data;

using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BLL;

namespace talveTro.user
{
    public class engagelist : draleviaFactory.BasePage
    {
        /// <summary>
        /// Holds the current page of rows from uv_engage_city_post, newest EI_AddDate first. It
        /// stays null when Getengageinfo is never reached: after a failed delete, a pause with
        /// nothing selected, or when the user may not refresh.
        /// </summary>
        public DataTable dt;
        /// <summary>
        /// The SD_ID form value split on commas. The enable, pause and refresh branches share and
        /// overwrite this field.
        /// </summary>
        private string[] sds;
        public string estate = "";
        public int count = 0;
        /// <summary>
        /// Set to "1" only on a GET when the user's UI_Name is empty.
        /// </summary>
        public string ui_name = "";

        public engagelist()
        {

            pagetitle = "招聘信息列表";
            Onloadevents = "inviteinfo();";
            // Any non-empty U_ID cookie counts as logged in. The value is later converted to a
            // number on each use, and a non-numeric value throws.
            if (draleviaCommon.Utils.GetCookie("U_ID").ToString() != "")
            {
                if (draleviaCommon.XYRequest.IsPost())
                {
                    setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    try
                    {
                        // The action is picked by comparing the button caption text, so the
                        // captions in the form must match these literals exactly.
                        if (draleviaCommon.XYRequest.GetFormString("engage") == "删除")
                        {
                            string sd_id = draleviaCommon.XYRequest.GetFormString("SD_ID");
                            if (sd_id != "")
                            {
                                draleviaFactory.Engageinfo si = new draleviaFactory.Engageinfo();
                                int dnum = 0;
                                // Every id must match an i_engageinfo row with the same U_ID
                                // before anything is deleted. A single miss sets dnum to -1 and
                                // blocks the whole batch. Example: if SD_ID is "5,9" and 9 belongs
                                // to another user, neither row is deleted. An empty item such as
                                // in "5,,9" makes Convert.ToInt64 throw, which is caught below.
                                foreach (string one in sd_id.Split(','))
                                {
                                    if (draleviaCommon.Function.GetRows(" i_engageinfo ", "EI_ID", " where EI_ID=" + Convert.ToInt64(one) + " and U_ID=" + Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID"))) <= 0)
                                    {
                                        dnum = -1;
                                    }
                                }
                                if (dnum == 0)
                                {
                                    // Deletes receives the raw comma-separated string, and only
                                    // after every id has passed the ownership check.
                                    dnum = si.Deletes(sd_id);
                                }
                                // dnum stays -1 when any id failed the check, so that case and a
                                // negative Deletes result both show the failure message. The
                                // failure path does not reload the list.
                                if (dnum >= 0)
                                {
                                    page_err = 1;
                                    msgbox_text = "<a href=\"" + WebURL + "user/engagelist." + Suffix + "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/engagelist." + Suffix + "\"> ";
                                    msgbox_url = "" + WebURL + "user/engagelist." + Suffix + "";
                                    Getengageinfo(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                                }
                                else
                                {
                                    page_err = 1;
                                    msgbox_text = "<a href=\"" + WebURL + "user/engagelist." + Suffix + "\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/engagelist." + Suffix + "\"> ";
                                    msgbox_url = "" + WebURL + "user/engagelist." + Suffix + "";
                                }
                            }
                            else
                            {

                                // With nothing selected, the message carries no redirect and the
                                // list is reloaded at once.
                                page_err = 1;
                                msgbox_text = "没有选择记录，无法进行操作。";
                                Getengageinfo(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));

                            }

                        }
                        else
                        {
                            if (draleviaCommon.XYRequest.GetFormString("engage") == "启用")
                            {
                                string sd_id = draleviaCommon.XYRequest.GetFormString("SD_ID");

                                if (sd_id != "")
                                {
                                    sds = sd_id.ToString().Split(',');

                                    // Each id is handled on its own. Audited rows owned by the
                                    // user get EI_Puach=1, and the rest get the not-audited
                                    // message. msgbox_text is overwritten on every pass, so only
                                    // the last id's outcome is shown, while meta gains one refresh
                                    // tag per id that succeeded.
                                    for (int i = 0; i < sds.Length; i++)
                                    {
                                        // Only rows in uv_engage_city_post with A_IsAudited=1 and
                                        // this U_ID qualify. An empty result stops this id.
                                        DataTable sdcheck = draleviaCommon.Function.GetDataTable(" where A_IsAudited=1 and EI_ID=" + Convert.ToInt64(sds[i].ToString()) + " and U_ID=" + Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")), "", "uv_engage_city_post");
                                        if (sdcheck.Rows.Count > 0)
                                        {
                                            int num = 0;
                                            // The update filters by EI_ID alone, so ownership
                                            // rests on the check just above.
                                            num = draleviaCommon.Function.UpdateSD_Pause("i_engageinfo", " where EI_ID=" + Convert.ToInt64(sds[i].ToString()), " EI_Puach=1 ");
                                            if (num >= 0)
                                            {
                                                page_err = 1;
                                                msgbox_text = "<a href=\"" + WebURL + "user/engagelist." + Suffix + "\">您选择的信息已被启用！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/engagelist." + Suffix + "\"> ";
                                                msgbox_url = "" + WebURL + "user/engagelist.aspx";
                                            }
                                            else
                                            {
                                                page_err = 1;
                                                msgbox_text = "<a href=\"" + WebURL + "user/supplylist.aspx\">您选择的信息启用失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/engagelist." + Suffix + "\"> ";
                                                msgbox_url = "" + WebURL + "user/engagelist." + Suffix + "";
                                            }
                                        }
                                        else
                                        {

                                            page_err = 1;
                                            msgbox_text = "<a href=\"" + WebURL + "user/engagelist." + Suffix + "\">没有通过审核的信息是不能取消暂停的！</a>";
                                        }
                                    }

                                    Getengageinfo(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                                }
                                else
                                {
                                    // This branch parses the cookie with int.Parse, so it accepts
                                    // only values in the Int32 range. A larger value throws and is
                                    // caught below.
                                    Getengageinfo(int.Parse(draleviaCommon.Utils.GetCookie("U_ID")));
                                }

                            }
                            else if (draleviaCommon.XYRequest.GetFormString("engage") == "暂停")
                            {
                                string sd_id = draleviaCommon.XYRequest.GetFormString("SD_ID");

                                if (sd_id != "")
                                {
                                    sds = sd_id.ToString().Split(',');

                                    for (int i = 0; i < sds.Length; i++)
                                    {
                                        // Same audit-and-ownership gate as enable: a row that is
                                        // not audited cannot be paused, and the loop moves on to
                                        // the next id.
                                        DataTable sdcheck = draleviaCommon.Function.GetDataTable(" where A_IsAudited=1 and EI_ID=" + Convert.ToInt64(sds[i].ToString()) + " and U_ID=" + Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")), "", " uv_engage_city_post ");
                                        if (sdcheck.Rows.Count > 0)
                                        {
                                            int num = 0;
                                            num = draleviaCommon.Function.UpdateSD_Pause("i_engageinfo", " where EI_ID=" + Convert.ToInt64(sds[i].ToString()), " EI_Puach=0 ");
                                            if (num >= 0)
                                            {
                                                page_err = 1;
                                                msgbox_text = "<a href=\"" + WebURL + "user/engagelist." + Suffix + "\">您选择的信息已被暂停！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/engagelist." + Suffix + "\"> ";
                                                msgbox_url = "" + WebURL + "user/engagelist." + Suffix + "";
                                            }
                                            else
                                            {
                                                page_err = 1;
                                                msgbox_text = "<a href=\"" + WebURL + "user/supplylist." + Suffix + "\">您选择中的信息暂停失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/engagelist." + Suffix + "\"> ";
                                                msgbox_url = "" + WebURL + "user/engagelist." + Suffix + "";
                                            }
                                        }
                                        else
                                        {

                                            page_err = 1;
                                            msgbox_text = "<a href=\"" + WebURL + "user/engagelist." + Suffix + "\">没有通过审核的信息是不能暂停的！</a>";
                                        }
                                    }

                                    Getengageinfo(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                                }
                            }
                            else if (draleviaCommon.XYRequest.GetFormString("refurbish") == "刷新")
                            {
                                draleviaFactory.EUser euser = new draleviaFactory.EUser();
                                draleviaFactory.UserReg ruser = new draleviaFactory.UserReg();
                                euser = ruser.Getuser(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                                // A group refresh count of "0" disables refresh entirely, and the
                                // list is not reloaded.
                                if (euser.UGP_RefubishNum.ToString() == "0")
                                {
                                    page_err = 1;
                                    this.msgbox_text = "<a href=\"" + WebURL + "user/engagelist." + Suffix + "\">当前用户不能刷新信息</a>";
                                }
                                else
                                {
                                    string sd_id = draleviaCommon.XYRequest.GetFormString("SD_ID");
                                    int rslength = 0;
                                    int dnum = 0;
                                    if (sd_id.ToString() != "")
                                    {
                                        sds = sd_id.Split(',');
                                        // rslength is the number of selected ids. It is compared
                                        // with UGP_RefubishNum as the limit on how many entries
                                        // one request may refresh.
                                        rslength = sds.Length;
                                        for (int i = 0; i < sds.Length; i++)
                                        {
                                            long ei_id = Convert.ToInt64(sds[i].ToString());
                                            string sdid = " where EI_ID=" + ei_id;
                                            draleviaFactory.Eengageinfo engage = new draleviaFactory.Eengageinfo();
                                            draleviaFactory.Engageinfo ei = new draleviaFactory.Engageinfo();
                                            // engage supplies the entry's current EI_AddDate,
                                            // which the code treats as the time of the last
                                            // refresh.
                                            engage = ei.GetDataReaderInfo(Convert.ToInt64(sds[i].ToString()), "uv_engage_city_post");
                                            draleviaFactory.EUserRefurbishSet eusi = new draleviaFactory.EUserRefurbishSet();
                                            // ss holds any existing refresh record for this user,
                                            // this entry and the i_engageinfo type. Whether it has
                                            // rows decides between the update path and the
                                            // first-refresh add path.
                                            DataTable ss = draleviaFactory.UserRefurbishSet.getdatatable(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")), Convert.ToInt64(sds[i].ToString()), "i_engageinfo");
                                            if (ss.Rows.Count > 0)
                                            {
                                                // The update path rewrites the existing record with
                                                // S_Cnum=1 and S_Tnum=rslength, then reads it back
                                                // by R_ID. The limits below are checked against what
                                                // getbishSet returns, not against the values just
                                                // assigned.
                                                eusi.R_ID = Convert.ToInt32(ss.Rows[0]["R_ID"].ToString());
                                                eusi.U_ID = Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID"));
                                                eusi.S_ID = Convert.ToInt64(sds[i].ToString());
                                                eusi.S_Type = "i_engageinfo";
                                                eusi.S_Bdate = engage.EI_AddDate;
                                                eusi.S_Edate = DateTime.Now;
                                                eusi.S_Cnum = 1;
                                                eusi.S_Tnum = rslength;
                                                draleviaFactory.UserRefurbishSet.update(eusi);
                                                draleviaFactory.UserRefurbishSet urs = new draleviaFactory.UserRefurbishSet();
                                                eusi = urs.getbishSet(Convert.ToInt64(ss.Rows[0]["R_ID"].ToString()));
                                                // If getbishSet returns null, nothing more happens
                                                // for this id and no message is set.
                                                if (eusi != null)
                                                {

                                                    // Cooldown: a refresh is allowed only once
                                                    // UGP_RefurbishTime minutes have passed since
                                                    // EI_AddDate. Example: an entry added at 10:00 with
                                                    // a 30-minute setting can be refreshed from 10:30
                                                    // onward; earlier attempts get the cannot-refresh
                                                    // message.
                                                    if (DateTime.Now >= engage.EI_AddDate.AddMinutes(euser.UGP_RefurbishTime))
                                                    {
                                                        // The stored S_Tnum must not exceed UGP_RefubishNum,
                                                        // the batch limit. Example: 3 selected ids against a
                                                        // limit of 2 gives the one-batch-limit message.
                                                        if (eusi.S_Tnum <= euser.UGP_RefubishNum)
                                                        {
                                                            // When the stored S_Cnum is above UGP_RefubishTimes,
                                                            // the refresh is refused and the refresh record is
                                                            // deleted by R_ID. The next attempt on this entry
                                                            // then takes the first-refresh path.
                                                            if (eusi.S_Cnum > euser.UGP_RefubishTimes)
                                                            {
                                                                page_err = 1;
                                                                msgbox_text = "<a href=\"" + WebURL + "user/engagelist." + Suffix + "\">该用户在一段时间内对一条信息只能刷新" + euser.UGP_RefubishTimes + "次！</a>";
                                                                dnum = 0;
                                                                if (ss.Rows.Count > 0)
                                                                {
                                                                    dnum = draleviaFactory.UserRefurbishSet.Delete(ss.Rows[0]["R_ID"].ToString());
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Even after the limits pass, the entry must be
                                                                // audited and owned by the user before EI_AddDate is
                                                                // changed.
                                                                DataTable xxcheck = draleviaCommon.Function.GetDataTable(" where A_IsAudited=1 and EI_ID=" + ei_id + " and U_ID=" + Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")), "", " uv_engage_city_post ");
                                                                if (xxcheck.Rows.Count > 0)
                                                                {

                                                                    // Refreshing sets EI_AddDate to the current time
                                                                    // from Utils.GetDateTime. That moves the entry to
                                                                    // the top of the newest-first list and restarts its
                                                                    // cooldown.
                                                                    dnum = draleviaCommon.Function.UpdateSD_refurbish("i_engageinfo", sdid, "EI_AddDate='" + draleviaCommon.Utils.GetDateTime() + "'");

                                                                    if (dnum >= 0)
                                                                    {
                                                                        // After a successful refresh, a non-empty
                                                                        // WI_RefurbishInfo from the site settings is
                                                                        // converted to decimal and passed to
                                                                        // updateUserFictitiouCount for this user. A
                                                                        // non-numeric value throws and is caught by the
                                                                        // outer handler, after EI_AddDate has already been
                                                                        // updated.
                                                                        DataTable dt = draleviaFactory.WebInfoFactory.GetWebInfo();
                                                                        if (dt.Rows.Count > 0)
                                                                        {
                                                                            if (dt.Rows[0]["WI_RefurbishInfo"].ToString() != "")
                                                                            {
                                                                                draleviaFactory.UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")), Convert.ToDecimal(dt.Rows[0]["WI_RefurbishInfo"].ToString()));
                                                                            }
                                                                        }
                                                                        page_err = 1;
                                                                        msgbox_text = "<a href=\"" + WebURL + "user/engagelist." + Suffix + "\">您选择中的信息已被刷新！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                                        meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/engagelist." + Suffix + "\"> ";
                                                                        msgbox_url = "" + WebURL + "user/engagelist." + Suffix + "";
                                                                    }
                                                                    else
                                                                    {
                                                                        page_err = 1;
                                                                        msgbox_text = "<a href=\"" + WebURL + "user/engagelist." + Suffix + "\">您选择中的信息刷新失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                                        meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/engagelist." + Suffix + "\"> ";
                                                                        msgbox_url = "" + WebURL + "user/engagelist." + Suffix + "";
                                                                    }
                                                                }
                                                                else
                                                                {

                                                                    page_err = 1;
                                                                    msgbox_text = "<a href=\"" + WebURL + "user/engagelist." + Suffix + "\">没有通过审核的信息是不能刷新的！</a>";
                                                                }



                                                            }

                                                        }
                                                        else
                                                        {
                                                            page_err = 1;
                                                            msgbox_text = "<a href=\"" + WebURL + "user/engagelist." + Suffix + "\">该用户一次只能刷新" + euser.UGP_RefubishNum + "条记录！</a>";

                                                        }
                                                    }
                                                    else
                                                    {

                                                        page_err = 1;
                                                        msgbox_text = "<a href=\"" + WebURL + "user/engagelist." + Suffix + "\">该用户在一段时间对一条信息不能刷新的！</a>";
                                                    }
                                                }

                                            }
                                            else
                                            {
                                                // First refresh of this entry: only the batch size
                                                // is checked, and no cooldown or per-entry count
                                                // applies.
                                                if (rslength <= euser.UGP_RefubishNum)
                                                {
                                                    DataTable xxcheck = draleviaCommon.Function.GetDataTable(" where A_IsAudited=1 and EI_ID=" + ei_id + " and U_ID=" + Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")), "", " uv_engage_city_post ");
                                                    if (xxcheck.Rows.Count > 0)
                                                    {

                                                        eusi.U_ID = Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID"));
                                                        eusi.S_ID = Convert.ToInt64(sds[i].ToString());
                                                        eusi.S_Type = "i_engageinfo";
                                                        eusi.S_Bdate = engage.EI_AddDate;
                                                        eusi.S_Edate = DateTime.Now;
                                                        eusi.S_Cnum = 1;
                                                        eusi.S_Tnum = rslength;

                                                        // The record is added before EI_AddDate is updated,
                                                        // so S_Bdate keeps the entry's previous EI_AddDate.
                                                        draleviaFactory.UserRefurbishSet.add(eusi);
                                                        dnum = draleviaCommon.Function.UpdateSD_refurbish("i_engageinfo", sdid, "EI_AddDate='" + draleviaCommon.Utils.GetDateTime() + "'");
                                                        if (dnum >= 0)
                                                        {
                                                            // This applies the same WI_RefurbishInfo adjustment
                                                            // as the update path, once for each entry refreshed
                                                            // successfully.
                                                            DataTable dt = draleviaFactory.WebInfoFactory.GetWebInfo();
                                                            if (dt.Rows.Count > 0)
                                                            {
                                                                if (dt.Rows[0]["WI_RefurbishInfo"].ToString() != "")
                                                                {
                                                                    draleviaFactory.UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")), Convert.ToDecimal(dt.Rows[0]["WI_RefurbishInfo"].ToString()));
                                                                }
                                                            }
                                                            page_err = 1;
                                                            msgbox_text = "<a href=\"" + WebURL + "user/engagelist." + Suffix + "\">您选择中的信息已被刷新！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                            meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/engagelist." + Suffix + "\"> ";
                                                            msgbox_url = "" + WebURL + "user/engagelist." + Suffix + "";
                                                        }
                                                        else
                                                        {

                                                            page_err = 1;
                                                            msgbox_text = "<a href=\"" + WebURL + "user/engagelist.aspx\">您选择中的信息刷新失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                            meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/engagelist." + Suffix + "\"> ";
                                                            msgbox_url = "" + WebURL + "user/engagelist." + Suffix + "";
                                                        }
                                                    }
                                                    else
                                                    {

                                                        page_err = 1;
                                                        msgbox_text = "<a href=\"" + WebURL + "user/engagelist." + Suffix + "\">没有通过审核的信息是不能刷新的！</a>";
                                                    }
                                                }
                                                else
                                                {

                                                    page_err = 1;
                                                    msgbox_text = "<a href=\"" + WebURL + "user/engagelist." + Suffix + "\">该用户一次只能刷新" + euser.UGP_RefubishNum + "条记录！</a>";
                                                }
                                            }
                                        }
                                        // The list is reloaded once after every id has been
                                        // processed. The message shown is the one set for the last
                                        // id.
                                        Getengageinfo(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                                    }
                                    else
                                    {
                                        Getengageinfo(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                                    }
                                }


                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception in POST handling is logged under "user". Changes already
                        // made for earlier ids remain, and the list may not be reloaded, so dt can
                        // stay null.
                        ErrMessage.WriteErrFile(ex, "user");
                    }
                }
                else
                {
                    // A GET (no post) only loads the user's info and the first or requested page
                    // of entries. No action is applied.
                    draleviaFactory.UserInfo uiinfo = new draleviaFactory.UserInfo();
                    draleviaFactory.EUserInfo euinfo = new draleviaFactory.EUserInfo();
                    euinfo = uiinfo.GetEUserInfo(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    if (euinfo.UI_Name.ToString() == "")
                    {
                        ui_name = "1";
                    }

                    setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    Getengageinfo(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                }
            }
            else
            {

                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";

            }

        }
        /// <summary>
        /// Fills dt with one page of the user's rows from uv_engage_city_post, 20 per page, and
        /// builds the pager with FPage. The row count and the page query use the same sqlwhere, so
        /// the pager and the data agree.
        /// </summary>
        private void Getengageinfo(long U_ID)
        {
            try
            {
                string sqlwhere = " where U_ID=" + U_ID;
                if (draleviaCommon.XYRequest.GetQueryString("PageIndex").ToString() != "")
                {
                    // The value set here is overwritten by XYRequest.GetInt below, but
                    // Convert.ToInt32 still throws on a non-numeric PageIndex, which lands in the
                    // catch.
                    BPageIndex = Convert.ToInt32(draleviaCommon.XYRequest.GetQueryString("PageIndex").ToString());
                }
                else
                {
                    BPageIndex = 1;
                }

                // The optional puach filter is added only when it parses as an integer. A
                // non-numeric value is ignored, and all of the user's rows are listed.
                if (draleviaCommon.XYRequest.GetQueryString("puach") != "")
                {
                    int puach;
                    if (int.TryParse(draleviaCommon.XYRequest.GetQueryString("puach"), out puach))
                    {
                        sqlwhere = sqlwhere + " and EI_Puach=" + puach;
                    }
                }
                BPageSize = 20;
                this.BPageCount = draleviaCommon.Function.GetRows(" uv_engage_city_post ", "EI_ID", sqlwhere);
                // GetInt supplies the page index actually used, defaulting to 1 when PageIndex is
                // absent.
                BPageIndex = draleviaCommon.XYRequest.GetInt("PageIndex", 1);
                FPage(BPageIndex, "" + WebURL + "user/engagelist." + Suffix + "?U_ID=" + this.U_ID + "", this.BPageCount, BPageSize);
                // Arguments are page size, page index, filter, ordering, source view, columns and
                // key column. Rows come newest EI_AddDate first.
                this.dt = draleviaCommon.Function.GetPages(BPageSize, BPageIndex, sqlwhere, " order by EI_AddDate desc ", " uv_engage_city_post ", " * ", " EI_ID ");
            }
            catch (Exception ex)
            {
                // On failure dt keeps its earlier value (null if never set), and setinfovalue runs
                // again before the exception is logged.
                setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                ErrMessage.WriteErrFile(ex, "user");
            }
        }
    }
}
