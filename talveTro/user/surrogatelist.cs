/*
 * Serves a logged-in user's list of their own service records from the uv_Surrogateinfo view, and
 * handles the bulk actions posted from it: delete, pause, enable, refresh and search. All the work
 * happens in the constructor. It reads the user id from the U_ID cookie, branches on GET versus
 * POST, and on POST picks one action from the value of the surrogate or submit_search form field.
 * Each branch that completes ends by calling getdatasurrogatelist, which fills the count strings,
 * the pager state and DT. Results reach the user through page_err, msgbox_text, meta and
 * msgbox_url, and exceptions in the POST handling or the list load are logged, not rethrown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.IO;
using draleviaFactory;
using draleviaCommon;
namespace talveTro.user
{
	/// <summary>
	/// Page class whose constructor runs the whole request and leaves its results in the public
	/// fields below.
	/// </summary>
	public class surrogatelist:draleviaFactory.BasePage
	{
        /// <summary>
        /// Number of the user's unexpired rows with A_IsAudited=1, kept as a string and set by
        /// getdatasurrogatelist.
        /// </summary>
        public string AuditedCount = "";
        /// <summary>
        /// Number of the user's unexpired rows with A_IsAudited=0.
        /// </summary>
        public string IsNotAuditedCount = "";
        /// <summary>
        /// Despite its name, this counts the user's unexpired rows whose A_IsAudited is null.
        /// </summary>
        public string IsAuditedCount = "";
        /// <summary>
        /// Set to "1" only on a GET when the user's UI_Name is empty; otherwise it stays empty.
        /// </summary>
        public string ui_name = "";
        /// <summary>
        /// Count of the user's rows whose S_EndTime is already past, whatever their audit state.
        /// </summary>
        public int servicelistdatedcount = 0;
        /// <summary>
        /// Current page of up to 20 rows from getdatasurrogatelist; it stays null when that method
        /// is never reached or throws before GetPages returns.
        /// </summary>
        public  DataTable DT;
        /// <summary>
        /// Scratch array reused by the pause, enable and refresh branches to hold the split SD_ID
        /// list.
        /// </summary>
        private string[] ids;
        /// <summary>
        /// Items value of the "service" module config, read once at construction.
        /// </summary>
        public string sItems = "";
        public surrogatelist()
		 {
            // Onloadevents and pagetitle are set before the login check, so they are also present
            // on the not-logged-in message page.
            Onloadevents = "businessinfo();";
            BLL.ModuleConfig bmcon = new BLL.ModuleConfig();
            sItems = bmcon.GetInfo("service").Items;
            BLL.Module bmodule = new BLL.Module();
            // The title is the display name of the module whose ID the "service" config holds,
            // followed by a fixed suffix.
            pagetitle = bmodule.GetInfo(bmcon.GetInfo("service").ID).M_CName + "列表";
          
            // An empty U_ID cookie means no login. Every data call below parses this cookie as a
            // 64-bit id, and Convert.ToInt64 throws on a non-numeric value.
            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                // A GET only loads the user's profile and list; no action branch runs.
                if (!XYRequest.IsPost())
                {
                    draleviaFactory.UserInfo userinfo = new draleviaFactory.UserInfo();
                    draleviaFactory.EUserInfo euserinfo = new EUserInfo();
                    euserinfo = userinfo.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (euserinfo.UI_Name.ToString()=="") { ui_name = "1"; }
                    base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    getdatasurrogatelist(Convert.ToInt64(Utils.GetCookie("U_ID")));
                }
                else
                {
                    // On POST the base user info is set outside the try block, so it is in place
                    // even when an action below throws.
                    base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    try
                    {
                        // Only one action runs per post. The delete value of the surrogate field
                        // is tested first, then the search button, then pause, enable and refresh.
                        // A post matching none of them loads no list and leaves DT null.
                        if (XYRequest.GetFormString("surrogate") == "删除")
                        {
                            // OwnIds drops every posted id this user does not own, so this branch
                            // never touches other users' rows or attachments. If no id remains,
                            // nothing is deleted and no list is loaded.
                            string sd_id = OwnIds(XYRequest.GetFormString("SD_ID"));
                            if (sd_id != "")
                            {
                                draleviaFactory.Attachment attachment = new Attachment();
                                draleviaFactory.Server server = new Server();
                                draleviaFactory.EServer eserver = new EServer();
                                // The current server's S_Path is the directory prefix joined with
                                // each attachment path to find the file on disk.
                                eserver = server.GetDataReader(draleviaFactory.Server.GetCurrentServerID());
                                DataTable dt = attachment.getlist(sd_id, "i_ServiceInfo");
                                if (dt.Rows.Count > 0)
                                {
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        // The first 13 characters of At_Path are cut off before
                                        // the join. A missing file is skipped, and the rows are
                                        // deleted whether or not each file existed.
                                        string aa1 = dt.Rows[i]["At_Path"].ToString().Substring(13);
                                        if (System.IO.File.Exists(eserver.S_Path.ToString() + dt.Rows[i]["At_Path"].ToString().Substring(13)))
                                        {
                                            System.IO.File.Delete(eserver.S_Path.ToString() + dt.Rows[i]["At_Path"].ToString().Substring(13));
                                        }
                                    }
                                }
                                // Deletes receives the filtered list, e.g. "12,34". Any
                                // non-negative count counts as success, so deleting zero rows
                                // still reports success.
                                int count = draleviaFactory.ServiceInfo.Deletes(sd_id);
                                if (count >= 0)
                                {
                                    getdatasurrogatelist(Convert.ToInt64(Utils.GetCookie("U_ID")));
                                    page_err = 1;
                                    // The message links back to this list, and the meta tag
                                    // reloads it after 5 seconds; the same three assignments recur
                                    // in every result branch below.
                                    msgbox_text = "<a href=\"" + WebURL + "user/surrogatelist." + Suffix + "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/surrogatelist." + Suffix + "\"> ";
                                    msgbox_url = "" + WebURL + "user/surrogatelist." + Suffix + "";
                                }
                                else
                                {
                                    page_err = 1;
                                    msgbox_text = "<a href=\"" + WebURL + "user/surrogatelist." + Suffix + "\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/surrogatelist." + Suffix + "\"> ";
                                    msgbox_url = "" + WebURL + "user/surrogatelist." + Suffix + "";
                                }
                                // This load runs after both outcomes, so on success the list is
                                // loaded twice in a row.
                                getdatasurrogatelist(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            }
                           
                        }
                        else if (XYRequest.GetFormString("submit_search") == "查询")
                        {
                            getdatasurrogatelist(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        }
                        else if (XYRequest.GetFormString("surrogate") == "暂停")
                        {
                            // Unlike delete, pause takes the raw id list and checks each id on its
                            // own inside the loop.
                            string sd_id = XYRequest.GetFormString("SD_ID");
                            if (sd_id != "")
                            {
                                ids = sd_id.ToString().Split(',');
                                for (int i = 0; i < ids.Length; i++)
                                {
                                    // An id qualifies only if the view has a row for it with
                                    // A_IsAudited=1 and this user's U_ID. A non-numeric id becomes
                                    // 0 through ToId.
                                    DataTable dt = Function.GetDataTable(" where A_IsAudited=1 and U_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID")) + " and S_ID=" + ToId(ids[i]), "", "uv_Surrogateinfo");
                                    if (dt.Rows.Count > 0)
                                    {
                                      int cout=0;
                                        // Pausing writes S_Pause=0; the enable branch writes 1.
                                        cout =Function.UpdateSD_Pause("i_ServiceInfo", " where  S_ID=" + ToId(ids[i]), " S_Pause=0 ");
                                        if (cout >= 0)
                                        {
                                            // msgbox_text is overwritten for every id, so with a
                                            // mixed list the message reflects the last id.
                                            // Meanwhile meta gains one refresh tag for each id
                                            // that reached the update.
                                            page_err = 1;
                                            msgbox_text = "<a href=\"" + WebURL + "user/surrogatelist." + Suffix + "\">您选择的信息已被暂停！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                            meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/surrogatelist." + Suffix + "\"> ";
                                            msgbox_url = "" + WebURL + "user/surrogatelist." + Suffix + "";
                                        }
                                        else
                                        {
                                            page_err = 1;
                                            msgbox_text = "<a href=\"" + WebURL + "user/surrogatelist." + Suffix + "\">您选择的信息暂停失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                            meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/surrogatelist." + Suffix + "\"> ";
                                            msgbox_url = "" + WebURL + "user/surrogatelist." + Suffix + "";
                                        }
                                    }
                                    else
                                    {
                                        page_err = 1;
                                        msgbox_text = "<a href=\"" + WebURL + "user/surrogatelist." + Suffix + "\">没有通过审核的信息是不能暂停的！</a>";
                                    }
                                }
                                // The list reload runs once after the loop, and only when SD_ID
                                // was non-empty.
                                getdatasurrogatelist(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            }
                        }
                        else if(XYRequest.GetFormString("surrogate")=="启用")
                        {
                            // Mirrors the pause branch except for the value written to S_Pause.
                            string sd_id = XYRequest.GetFormString("SD_ID");
                            if (sd_id != "")
                            {
                                ids = sd_id.ToString().Split(',');
                                for (int i = 0; i < ids.Length; i++)
                                {
                                    DataTable dt = Function.GetDataTable(" where A_IsAudited=1 and U_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID")) + " and S_ID=" + ToId(ids[i]), "", "uv_Surrogateinfo");
                                    if (dt.Rows.Count > 0)
                                    {
                                      int count=0;
                                      count = Function.UpdateSD_Pause("i_ServiceInfo", " where  S_ID=" + ToId(ids[i]), " S_Pause=1 ");
                                        if (count >= 0)
                                        {
                                            page_err = 1;
                                            msgbox_text = "<a href=\"" + WebURL + "user/surrogatelist." + Suffix + "\">您选择的信息已被启用！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                            meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/surrogatelist." + Suffix + "\"> ";
                                            msgbox_url = "" + WebURL + "user/surrogatelist." + Suffix + "";
                                        }
                                        else
                                        {
                                            page_err = 1;
                                            msgbox_text = "<a href=\"" + WebURL + "user/surrogatelist." + Suffix + "\">您选择的信息启用失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                            meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/surrogatelist." + Suffix + "\"> ";
                                            msgbox_url = "" + WebURL + "user/surrogatelist." + Suffix + "";
                                        }
                                    }
                                    else
                                    {
                                       page_err = 1;
                                       msgbox_text = "<a href=\"" + WebURL + "user/surrogatelist." + Suffix + "\">没有通过审核的信息是不能启用的！</a>";
                                    }
                                }
                                getdatasurrogatelist(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            }
                        }
                       else if (XYRequest.GetFormString("surrogate")=="刷新")
                        {
                            // Refresh limits come from the user's EUser record. UGP_RefubishNum is
                            // compared with the batch size, UGP_RefubishTimes with the stored
                            // per-record count, and UGP_RefurbishTime is added in minutes to the
                            // record's S_EndTime.
                            draleviaFactory.EUser euser = new EUser();
                            draleviaFactory.UserReg userreg = new UserReg();
                            euser = userreg.Getuser(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            // A limit of 0 refuses refresh outright. Its message links to
                            // businesslist rather than this page, and no meta redirect is added.
                            if (euser.UGP_RefubishNum.ToString() == "0")
                            {
                                page_err = 1;
                                msgbox_text = "<a href=\"" + WebURL + "user/businesslist." + Suffix + "\">当前用户不能刷新信息</a>";
                            }
                            else
                            {
                                string sd_id = XYRequest.GetFormString("SD_ID");
                                int s_total_num = 0;
                                if (sd_id != "")
                                {
                                    string[] id = sd_id.Split(',');
                                    // s_total_num is the number of posted ids, e.g. "5,7,9" gives
                                    // 3, and it is compared with UGP_RefubishNum for every id.
                                    s_total_num = id.Length;
                                    for (int i = 0; i < id.Length; i++)
                                    {
                                        string s1 = " where S_ID=" + ToId(id[i]);
                                        draleviaFactory.EsrviecInfo eservice = new EsrviecInfo();
                                        // Unlike ToId, Convert.ToInt64 throws on a non-numeric id,
                                        // which sends control to the outer catch and stops the
                                        // loop.
                                        eservice = draleviaFactory.ServiceInfo.getdatareader(Convert.ToInt64(id[i].ToString()));
                                        draleviaFactory.EUserRefurbishSet ref_user = new EUserRefurbishSet();
                                        // Looks up an existing refresh-tracking row for this user,
                                        // record and table. Whether one exists decides between the
                                        // update path and the first-time add path.
                                        DataTable dt = draleviaFactory.UserRefurbishSet.getdatatable(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToInt64(id[i].ToString()), "i_ServiceInfo");
                                       
                                        if (dt.Rows.Count > 0)
                                        {
                                            ref_user.R_ID = Convert.ToInt32(dt.Rows[0]["R_ID"].ToString());
                                            ref_user.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                                            ref_user.S_ID = Convert.ToInt64(id[i].ToString());
                                            ref_user.S_Type = "i_ServiceInfo";
                                            ref_user.S_Bdate = eservice.S_Addtime;
                                            ref_user.S_Edate = System.DateTime.Now;
                                            ref_user.S_Cnum = 1;
                                            ref_user.S_Tnum = s_total_num;
                                            // The row is rewritten with S_Cnum=1 and S_Tnum set to
                                            // the current batch size. It is then read back by
                                            // R_ID, so the checks below use what was stored.
                                            draleviaFactory.UserRefurbishSet.update(ref_user);
                                            draleviaFactory.UserRefurbishSet user_ref_set = new UserRefurbishSet();
                                            ref_user = user_ref_set.getbishSet(Convert.ToInt64(dt.Rows[0]["R_ID"].ToString()));
                                            if (ref_user != null)
                                            {
                                                // Refresh is allowed only before S_EndTime plus
                                                // UGP_RefurbishTime minutes; e.g. an end time of
                                                // 10:00 with a window of 30 allows it until 10:30.
                                                if (System.DateTime.Now < eservice.S_EndTime.AddMinutes(euser.UGP_RefurbishTime))
                                                {
                                                    // With a limit of 5, posting three ids passes, while
                                                    // posting six fails for every id.
                                                    if (ref_user.S_Tnum <= euser.UGP_RefubishNum)
                                                    {
                                                        // The per-record count check applies only on this
                                                        // path; the first-time path below skips both it and
                                                        // the time window.
                                                        if (ref_user.S_Cnum > euser.UGP_RefubishTimes)
                                                        {
                                                            page_err = 1;
                                                            msgbox_text = "<a href=\"" + WebURL + "user/surrogatelist." + Suffix + "\">该用户在一段时间内对一条信息只能能刷新" + euser.UGP_RefubishTimes.ToString() + "次！</a>";
                                                        }
                                                        else
                                                        {
                                                            int count = 0;
                                                            // ids is re-split from the same string, so ids[k]
                                                            // holds the same value as id[i]; the bare block only
                                                            // scopes dts.
                                                            ids = sd_id.ToString().Split(',');
                                                            int k = i;
                                                            {
                                                                DataTable dts = Function.GetDataTable(" where A_IsAudited=1 and U_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID")) + " and S_ID=" + ToId(ids[k]), "", "uv_Surrogateinfo");
                                                                if (dts.Rows.Count > 0)
                                                                {
                                                                    // S_AddTime is always set to now. When S_EndDate is
                                                                    // non-zero, S_EndTime also moves to now plus that
                                                                    // many days; e.g. S_EndDate=30 sets it 30 days
                                                                    // ahead.
                                                                    if (eservice.S_EndDate == 0)
                                                                        count = Function.UpdateSD_refurbish("i_ServiceInfo", s1, "S_AddTime='" + Utils.GetDateTime() + "'");
                                                                    else
                                                                        count = Function.UpdateSD_refurbish("i_ServiceInfo", s1, "S_AddTime='" + Utils.GetDateTime() + "'" + " , S_EndTime='" + System.DateTime.Now.AddDays(eservice.S_EndDate) + "'");
                                                                    if (count >= 0)
                                                                    {
                                                                        DataTable WI_dt = draleviaFactory.WebInfoFactory.GetWebInfo();
                                                                        if (WI_dt.Rows.Count > 0)
                                                                        {
                                                                            // After a successful update, a non-empty
                                                                            // WI_RefurbishInfo from the site settings is passed
                                                                            // as a decimal to updateUserFictitiouCount for this
                                                                            // user, once per refreshed id.
                                                                            if (WI_dt.Rows[0]["WI_RefurbishInfo"].ToString() != "") { draleviaFactory.UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(WI_dt.Rows[0]["WI_RefurbishInfo"].ToString())); }
                                                                        }
                                                                        page_err = 1;
                                                                        msgbox_text = "<a href=\"" + WebURL + "user/surrogatelist." + Suffix + "\">您选择中的信息已被刷新！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                                        meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/surrogatelist." + Suffix + "\"> ";
                                                                        msgbox_url = "" + WebURL + "user/surrogatelist." + Suffix + "";
                                                                    }
                                                                    else
                                                                    {
                                                                        page_err = 1;
                                                                        msgbox_text = "<a href=\"" + WebURL + "user/surrogatelist." + Suffix + "\">您选择中的信息刷新失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                                        meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/surrogatelist." + Suffix + "\"> ";
                                                                        msgbox_url = "" + WebURL + "user/surrogatelist." + Suffix + "";
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    page_err = 1;
                                                                    msgbox_text = "<a href=\"" + WebURL + "user/surrogatelist." + Suffix + "\">没有通过审核的信息是不能刷新的！</a>";
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        page_err = 1;
                                                        msgbox_text = "<a href=\"" + WebURL + "user/surrogatelist." + Suffix + "\">该用户一次只能刷新" + euser.UGP_RefubishNum.ToString() + "条记录！</a>";
                                                    }
                                                }
                                                else
                                                {
                                                    page_err = 1;
                                                    msgbox_text = "<a href=\"" + WebURL + "user/surrogatelist." + Suffix + "\">该用户已超出设置的时间,所以不能刷新信息</a>";
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With no tracking row yet, only the batch size is
                                            // checked before a new row is added.
                                            if (s_total_num <= euser.UGP_RefubishNum)
                                            {
                                                ref_user.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                                                ref_user.S_ID = Convert.ToInt64(id[i].ToString());
                                                ref_user.S_Type = "i_ServiceInfo";
                                                ref_user.S_Bdate = eservice.S_Addtime;
                                                ref_user.S_Edate = System.DateTime.Now;
                                                ref_user.S_Cnum = 1;
                                                ref_user.S_Tnum = s_total_num;
                                                // The tracking row is added before the audit check,
                                                // so an unaudited or unowned id still gets a
                                                // tracking row.
                                                draleviaFactory.UserRefurbishSet.add(ref_user);
                                                int count = 0;
                                                ids = sd_id.ToString().Split(',');
                                                int k = i;
                                                {
                                                    DataTable dts = Function.GetDataTable(" where A_IsAudited=1 and U_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID")) + " and S_ID=" + ToId(ids[k]), "", "uv_Surrogateinfo");
                                                    if (dts.Rows.Count > 0)
                                                    {
                                                        // Same update and site-setting steps as the
                                                        // existing-row path above.
                                                        if (eservice.S_EndDate  == 0)
                                                            count = Function.UpdateSD_refurbish("i_ServiceInfo", s1, "S_AddTime='" + Utils.GetDateTime() + "'");
                                                        else
                                                            count = Function.UpdateSD_refurbish("i_ServiceInfo", s1, "S_AddTime='" + Utils.GetDateTime() + "'" + " , S_EndTime='" + System.DateTime.Now.AddDays(eservice.S_EndDate) + "'");
                                                        if (count >= 0)
                                                        {
                                                            DataTable WI_dt = draleviaFactory.WebInfoFactory.GetWebInfo();
                                                            if (WI_dt.Rows.Count > 0)
                                                            {
                                                                if (WI_dt.Rows[0]["WI_RefurbishInfo"].ToString() != "") { draleviaFactory.UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(WI_dt.Rows[0]["WI_RefurbishInfo"].ToString())); }
                                                            }
                                                            page_err = 1;
                                                            msgbox_text = "<a href=\"" + WebURL + "user/surrogatelist." + Suffix + "\">您选择中的信息已被刷新！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                            meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/surrogatelist." + Suffix + "\"> ";
                                                            msgbox_url = "" + WebURL + "user/surrogatelist." + Suffix + "";
                                                        }
                                                        else
                                                        {
                                                            page_err = 1;
                                                            msgbox_text = "<a href=\"" + WebURL + "user/surrogatelist." + Suffix + "\">您选择中的信息刷新失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                            meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/surrogatelist." + Suffix + "\"> ";
                                                            msgbox_url = "" + WebURL + "user/surrogatelist." + Suffix + "";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        page_err = 1;
                                                        msgbox_text = "<a href=\"" + WebURL + "user/surrogatelist." + Suffix + "\">没有通过审核的信息是不能刷新的！</a>";
                                                    }
                                                }

                                            }
                                            else
                                            {
                                                page_err = 1;
                                                msgbox_text = "<a href=\"" + WebURL + "user/surrogatelist." + Suffix + "\">该用户一次只能刷新" + euser.UGP_RefubishNum.ToString() + "条记录！</a>";
                                            }
                                        }
                                    }
                                }


                            }
                            // setinfovalue runs again after the refresh loop. The list reload
                            // follows even when refresh was refused by the group limit.
                            base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            getdatasurrogatelist(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        }
                    }
                    catch (Exception ex)
                    {
                        // The error is written to the error file under "user" and swallowed;
                        // message fields set before the exception keep their values.
                        BLL.ErrMessage.WriteErrFile(ex, "user");
                    }
                }

               
            }
            else
            {
                // Without a login cookie only the redirect message is set; DT and the count fields
                // keep their defaults.
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }
		 }
        /// <summary>
        /// Loads the counts, pager and current page. The three status counts read U_ID from the
        /// cookie, while the paged query uses the U_ID argument, which every caller here fills from
        /// that same cookie.
        /// </summary>
        public void getdatasurrogatelist(Int64 U_ID)
        {
            try
            {
                // Each count covers only rows whose S_EndTime is later than now; the time is
                // written into the SQL text in the server's current culture format.
                AuditedCount = Function.GetRows(" uv_Surrogateinfo ", "S_ID", " where S_EndTime>'" + System.DateTime.Now + "' and A_IsAudited=1 and U_ID=" + Utils.GetCookie("U_ID")).ToString();
                IsAuditedCount = Function.GetRows(" uv_Surrogateinfo ", "S_ID", " where S_EndTime>'" + System.DateTime.Now + "' and A_IsAudited is null and U_ID=" + Utils.GetCookie("U_ID")).ToString();
                IsNotAuditedCount = Function.GetRows(" uv_Surrogateinfo ", "S_ID", " where S_EndTime>'" + System.DateTime.Now + "' and A_IsAudited=0 and U_ID=" + Utils.GetCookie("U_ID")).ToString();
                // BPageCount is computed from the base filter before the form filters are added.
                // The pager therefore counts all unexpired audited rows even when a search narrows
                // DT.
                BPageSize = 20;
                string s = " where S_EndTime>'" + System.DateTime.Now + "' and A_IsAudited=1 and U_ID=" + U_ID.ToString();
                BPageCount = Function.GetRows(" uv_Surrogateinfo ", "S_ID", s);
                // PageIndex defaults to 1 when the request does not carry it.
                BPageIndex = XYRequest.GetInt("PageIndex", 1);
                FPage(BPageIndex, "" + WebURL + "user/surrogatelist." + Suffix + "", BPageCount, BPageSize);

                // A selectinfoname of "all" resets to the base filter. Any other value adds an
                // S_Flag match, and a non-numeric value becomes S_Flag=0.
                if (XYRequest.GetFormString("selectinfoname") != "")
                {
                    if (XYRequest.GetFormString("selectinfoname") == "all")
                    {
                        s = " where S_EndTime>'" + System.DateTime.Now + "' and A_IsAudited=1 and U_ID=" + U_ID.ToString();
                    }
                    else { s = s + " and  S_Flag=" + ToId(XYRequest.GetFormString("selectinfoname")); }
                }
                // The product name must match S_Title exactly, with single quotes doubled, so a'b
                // becomes a''b inside the literal.
                if (XYRequest.GetFormString("productname") != "")
                {   s = s +"  and S_Title='" +XYRequest.GetFormString("productname").Replace("'", "''")+ "'"; }
                // Rows are paged on S_ID with the newest S_AddTime first, using the page size and
                // index set above.
                DT = Function.GetPages(BPageSize, BPageIndex, s, " order by S_AddTime desc ", " uv_Surrogateinfo ", "*", " S_ID ");
                
                 // Expired rows use a strict less-than, so a row whose S_EndTime equals now falls
                 // in neither this count nor the unexpired ones.
                 servicelistdatedcount = Function.GetRows("uv_Surrogateinfo", "S_ID", " where S_EndTime<'" + System.DateTime.Now+"' and U_ID="+Utils.GetCookie("U_ID"));
            }
            catch (Exception ex)
            {
                // On failure the error is logged, and fields assigned before the throw keep their
                // values.
                BLL.ErrMessage.WriteErrFile(ex, "user");
            }
        }

        /// <summary>
        /// Returns the posted ids that belong to the current user as a comma list of parsed
        /// numbers; e.g. "12,99" becomes "12" when 99 belongs to another user. An empty result
        /// means the delete branch does nothing.
        /// </summary>
        private string OwnIds(string sd_id)
        {
            string owned = "";
            foreach (string one in sd_id.Split(','))
            {
                // One query runs per id. The ToId value, not the raw text, goes into both the
                // query and the result, so the returned list holds only digits, minus signs and
                // commas.
                if (Function.GetDataTable(" where U_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID")) + " and S_ID=" + ToId(one), "", "uv_Surrogateinfo").Rows.Count > 0)
                    owned = owned + (owned == "" ? "" : ",") + ToId(one);
            }
            return owned;
        }

        /// <summary>
        /// Parses an id for use in SQL text and returns 0 when the text is not a valid long; e.g.
        /// "12" gives 12, " 12 " gives 12 and "12a" gives 0.
        /// </summary>
        private static long ToId(string value)
        {
            long id;
            // TryParse sets id to 0 on failure, so the return value needs no separate check.
            long.TryParse(value, out id);
            return id;
        }
	}
}
