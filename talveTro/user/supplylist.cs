/*
 * Builds a signed-in member's page of their own supply listings and handles the actions posted
 * from it. All work happens in the constructor. A GET only loads data. A POST is routed by the
 * posted button text to delete, pause, enable, search or refresh. Every action that changes data
 * first checks the posted comma-separated SD_ID list with IsIdList and then IsOwnIdList. Results
 * go back through the inherited page_err, msgbox_text, meta and msgbox_url, which show a message
 * and return to this page after 5 seconds. usersupply fills the counters, paging state and DT that
 * the page reads when it renders.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using draleviaCommon;
using BLL;
using draleviaFactory;

namespace talveTro.user
{
    public class supplylist : BasePage
    {
        /// <summary>
        /// Current page of approved, unexpired listings for the user, filled by usersupply; it
        /// stays null when the visitor is not logged in.
        /// </summary>
        public DataTable DT;
        public DataTable supplydated;
        /// <summary>
        /// Count, as a string, of unexpired listings with A_IsAudited=1, set by usersupply.
        /// </summary>
        public string AuditedCount = "";
        /// <summary>
        /// Count of unexpired listings whose A_IsAudited is 0.
        /// </summary>
        public string IsNotAuditedCount = "";
        /// <summary>
        /// Count of unexpired listings whose A_IsAudited is null.
        /// </summary>
        public string IsAuditedCount = "";
        public string PauseCount = "";
        public string SumCount = "";
        /// <summary>
        /// Set to "1" only on a GET, when the user's profile name is empty.
        /// </summary>
        public string ui_name = "";

        public string number = "";
        public string audt = "";
        /// <summary>
        /// Count of the user's listings whose SD_EndDate has passed, whatever their audit state.
        /// </summary>
        public int supplycountdated = 0;
        /// <summary>
        /// Items setting of the "offer" module configuration.
        /// </summary>
        public string sItems = "";

        public supplylist()
        {
            Onloadevents = "businessinfo();";
            ModuleConfig mcbll = new ModuleConfig();
            // The "offer" configuration is fetched again on the next line to get its ID for the
            // module lookup.
            sItems = mcbll.GetInfo("offer").Items;

            Module m = new Module();
            // The page title is the offer module's M_CName followed by "列表".
            this.pagetitle = m.GetInfo(mcbll.GetInfo("offer").ID).M_CName + "列表";


            // The user counts as logged in when the U_ID cookie is non-empty. Every branch below
            // parses that cookie to a long.
            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                // A GET just loads profile values and the list. All actions arrive as POSTs.
                if (XYRequest.IsPost() == false)
                {
                    UserInfo ef = new UserInfo();
                    EUserInfo eufo = new EUserInfo();
                    eufo = ef.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (eufo.UI_Name.ToString() == "")
                    {
                        ui_name = "1";
                    }
                    // setinfovalue runs before usersupply on both the GET and the POST path.
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                }
                else
                {
                    // Each POST branch is chosen by comparing a posted button value with its
                    // caption text.
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // Any exception raised while handling an action is logged to the "user" error
                    // file, and the page still renders with the state set so far.
                    try
                    {
                        // Delete branch. Attachment files are removed from disk first, then the
                        // supply rows.
                        if (XYRequest.GetFormString("Supply") == "删除")
                        {
                            string SD_ID = XYRequest.GetFormString("SD_ID");
                            // The checks run in order and stop at the first failure. IsOwnIdList
                            // only sees lists whose parts all parse as numbers, so its
                            // Convert.ToInt64 cannot throw on them.
                            if (SD_ID != "" && IsIdList(SD_ID) && IsOwnIdList(SD_ID, Convert.ToInt64(Utils.GetCookie("U_ID"))))
                            {
                                int tno = 0;
                                Attachment attbll = new Attachment();
                                Server sebll = new Server();
                                EServer ese = new EServer();
                                // The current server's record supplies S_Path, the root directory
                                // the attachment paths are joined to.
                                ese = sebll.GetDataReader(draleviaFactory.Server.GetCurrentServerID());
                                // Attachments belonging to the selected ids in the i_Supply table.
                                DataTable dt = attbll.getlist(SD_ID, "i_Supply");
                                if (dt.Rows.Count > 0)
                                {
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        // The first 13 characters of At_Path are dropped to get a
                                        // path relative to S_Path. A path shorter than 13
                                        // characters throws here, so the catch block logs it and
                                        // no rows are deleted.
                                        string s = dt.Rows[i]["At_Path"].ToString().Substring(13);
                                        // Files that no longer exist are skipped, so a missing
                                        // file does not stop the delete.
                                        if (System.IO.File.Exists(ese.S_Path.ToString() + dt.Rows[i]["At_Path"].ToString().Substring(13)))
                                        {
                                            System.IO.File.Delete(ese.S_Path.ToString() + dt.Rows[i]["At_Path"].ToString().Substring(13));
                                        }
                                    }
                                }
                                Supply SPbll = new Supply();
                                // Deletes returns a row count; any value of zero or more,
                                // including 0 rows, is treated as success.
                                tno = SPbll.Deletes(SD_ID);
                                if (tno >= 0)
                                {
                                    usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                                    // page_err=1 shows msgbox_text, and the appended meta refresh
                                    // returns to this page after 5 seconds.
                                    page_err = 1;
                                    msgbox_text = "<a href=\"" + WebURL + "user/supplylist." + Suffix + "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/supplylist." + Suffix + "\"> ";
                                    msgbox_url = "" + WebURL + "user/supplylist." + Suffix + "";
                                }
                                else
                                {
                                    page_err = 1;
                                    msgbox_text = "<a href=\"" + WebURL + "user/supplylist." + Suffix + "\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/supplylist." + Suffix + "\"> ";
                                    msgbox_url = "" + WebURL + "user/supplylist." + Suffix + "";

                                }
                                // The list is reloaded here for both outcomes, after any reload
                                // inside the success branch.
                                usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            }
                        }
                        else if (XYRequest.GetFormString("Supply") == "暂停")
                        {
                            string SD_ID = XYRequest.GetFormString("SD_ID");
                            if (SD_ID != "" && IsIdList(SD_ID) && IsOwnIdList(SD_ID, Convert.ToInt64(Utils.GetCookie("U_ID"))))
                            {
                                int tno = 0;
                                // Pausing sets SD_IsSupply=0 on every id in the checked list. The
                                // list goes into the IN clause exactly as posted.
                                tno = Function.UpdateSD_Pause("i_Supply", " where SD_ID in (" + SD_ID + ") ", " SD_IsSupply=0");
                                if (tno >= 0)
                                {
                                    usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                                    page_err = 1;
                                    msgbox_text = "<a href=\"" + WebURL + "user/supplylist." + Suffix + "\">你选择中的信息已被暂停！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/supplylist." + Suffix + "\"> ";
                                    msgbox_url = "" + WebURL + "user/supplylist." + Suffix + "";
                                }
                                else
                                {
                                    page_err = 1;
                                    msgbox_text = "<a href=\"" + WebURL + "user/supplylist." + Suffix + "\">你选择中的信息暂停失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/supplylist." + Suffix + "\"> ";
                                    msgbox_url = "" + WebURL + "user/supplylist." + Suffix + "";

                                }
                            }
                            // This reload also runs when the id checks fail, so an invalid or
                            // foreign list just shows the list again with no message.
                            usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));

                        }
                        else if (XYRequest.GetFormString("Supply") == "启用")
                        {
                            string SD_ID = XYRequest.GetFormString("SD_ID");
                            if (SD_ID != "" && IsIdList(SD_ID) && IsOwnIdList(SD_ID, Convert.ToInt64(Utils.GetCookie("U_ID"))))
                            {
                                int tno = 0;
                                // Enabling is the same update as pausing but sets SD_IsSupply=1.
                                tno = Function.UpdateSD_Pause("i_Supply", " where SD_ID in (" + SD_ID + ") ", " SD_IsSupply=1");
                                if (tno >= 0)
                                {
                                    usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                                    page_err = 1;
                                    msgbox_text = "<a href=\"" + WebURL + "user/supplylist." + Suffix + "\">你选择中的信息已被启用！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/supplylist." + Suffix + "\"> ";
                                    msgbox_url = "" + WebURL + "user/supplylist." + Suffix + "";
                                }
                                else
                                {
                                    page_err = 1;
                                    msgbox_text = "<a href=\"" + WebURL + "user/supplylist." + Suffix + "\">你选择的信息启用失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/supplylist." + Suffix + "\"> ";
                                    msgbox_url = "" + WebURL + "user/supplylist." + Suffix + "";

                                }
                            }
                            usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        }
                        else if (XYRequest.GetFormString("submit_search") == "查询")
                        {
                            // Search only reloads the list; usersupply reads the selectinfoname
                            // and productname filters from the form itself.
                            usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        }
                        else if (XYRequest.GetFormString("refurbish") == "刷新")
                        {
                            // Refresh branch. The user record carries the group limits:
                            // UGP_RefubishNum is the number of items allowed per request,
                            // UGP_RefubishTimes is the refreshes allowed per item, and
                            // UGP_RefurbishTime is the minutes that must pass after publishing.
                            EUser euser = new EUser();
                            UserReg urbll = new UserReg();
                            euser = urbll.Getuser(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            // A per-request limit of 0 means this user may not refresh at all.
                            if (euser.UGP_RefubishNum.ToString()=="0")
                            {
                                page_err = 1;
                                msgbox_text = "<a href=\"" + WebURL + "user/supplylist." + Suffix + "\">当前用户不能刷新信息</a>";
                            }
                            else
                            {
                            string SD_ID = XYRequest.GetFormString("SD_ID");
                            // sno is the number of ids selected in this request. It is stored as
                            // S_Tnum and compared against UGP_RefubishNum.
                            int sno=0;
                          

                            if (SD_ID != "" && IsIdList(SD_ID) && IsOwnIdList(SD_ID, Convert.ToInt64(Utils.GetCookie("U_ID"))))
                            {
                                // For example, "12, 15" splits into two items, so sno is 2 and
                                // each item is refreshed in turn.
                                string[] result= SD_ID.Split(new char[] { ',' });
                                sno = result.Length;
                                int tno = 0;
                                for (int i=0;i<result.Length;i++)
                                {
                                // The WHERE for the publish-date update is built from the parsed
                                // and re-formatted number, not the raw text.
                                string WHERE = " where SD_ID="+Convert.ToInt64(result[i].Trim()).ToString();
                                ESupply ee = new ESupply();
                                Supply sup = new Supply();
                                ee = sup.GetDataReader(Convert.ToInt64(result[i].ToString()));
                                EUserRefurbishSet sset = new EUserRefurbishSet();
                                // An existing refresh record for this user, this item and type
                                // "supply" selects the checked branch. Without one, the item is
                                // treated as refreshed for the first time.
                                DataTable ddt = UserRefurbishSet.getdatatable(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToInt64(result[i].ToString()), "supply");
                                if (ddt.Rows.Count > 0)
                                   {
                                    // The record is overwritten with S_Cnum=1 and S_Tnum=sno, then
                                    // read back by R_ID. The limit checks below use the values
                                    // read back.
                                    sset.R_ID = Convert.ToInt32(ddt.Rows[0]["R_ID"].ToString());
                                    sset.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                                    sset.S_ID = Convert.ToInt64(result[i].ToString());
                                    sset.S_Type = "supply";
                                    // S_Bdate keeps the item's previous publish date and S_Edate
                                    // records the refresh time.
                                    sset.S_Bdate =ee.SD_PublishDate;
                                    sset.S_Edate = System.DateTime.Now;
                                    sset.S_Cnum = 1;
                                    sset.S_Tnum = sno;
                                    UserRefurbishSet.update(sset);
                                    UserRefurbishSet usset = new UserRefurbishSet();
                                    sset=usset.getbishSet(Convert.ToInt64(ddt.Rows[0]["R_ID"].ToString()));
                                    if (sset!=null)
                                    {
                                        // The refresh is allowed once UGP_RefurbishTime minutes
                                        // have passed since publishing. For example, an item
                                        // published at 10:00 with a 60-minute setting can be
                                        // refreshed from 11:00.
                                        if (System.DateTime.Now >= ee.SD_PublishDate.AddMinutes(euser.UGP_RefurbishTime))
                                        {
                                            // The per-request item limit is checked against the
                                            // stored S_Tnum.
                                            if(sset.S_Tnum<=euser.UGP_RefubishNum)
                                            {
                                                // The per-item limit is checked against the stored
                                                // S_Cnum.
                                                if (sset.S_Cnum > euser.UGP_RefubishTimes)
                                                {
                                                    page_err = 1;
                                                    msgbox_text = "<a href=\"" + WebURL + "user/supplylist." + Suffix + "\">该用户在一段时间内对一条信息只能能刷新" + euser.UGP_RefubishTimes.ToString() + "次！</a>";
                                                }
                                                else
                                                {
                                                    int sn = 0;
                                                    // With SD_Date 0 only the publish date moves to now.
                                                    // Otherwise the end date is also reset to now plus
                                                    // SD_Date days, so a 30-day listing runs 30 days
                                                    // from this refresh.
                                                    if (ee.SD_Date == 0)
                                                    {
                                                        sn = Function.UpdateSD_refurbish("i_Supply", WHERE, "SD_PublishDate='" + Utils.GetDateTime() + "'");
                                                    }
                                                    else
                                                    {
                                                        sn = Function.UpdateSD_refurbish("i_Supply", WHERE, "SD_PublishDate='" + Utils.GetDateTime() + "' , SD_EndDate='" + System.DateTime.Now.AddDays(ee.SD_Date) + "'");
                                                    }
                                                      if (sn >= 0)
                                                      {
                                                            // After a successful update, a non-empty
                                                            // WI_RefurbishInfo site setting is parsed as a
                                                            // decimal and passed to updateUserFictitiouCount for
                                                            // this user. A non-numeric value throws into the
                                                            // catch block.
                                                            DataTable WI = WebInfoFactory.GetWebInfo();
                                                                if (WI.Rows.Count > 0)
                                                                {
                                                                    if (WI.Rows[0]["WI_RefurbishInfo"].ToString() != "")
                                                                    {
                                                                        UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(WI.Rows[0]["WI_RefurbishInfo"].ToString()));
                                                                    }
                                                                }
                                                                // Each item overwrites msgbox_text, so the last
                                                                // item's outcome is the one shown, and meta gains
                                                                // one more refresh tag for each item that reaches
                                                                // here.
                                                                page_err = 1;
                                                                msgbox_text = "<a href=\"" + WebURL + "user/supplylist." + Suffix + "\">您选择的信息已被刷新！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/supplylist." + Suffix + "\"> ";
                                                                msgbox_url = "" + WebURL + "user/supplylist." + Suffix + "";
                                                         
                                                      }
                                                      else
                                                      {
                                                                    page_err = 1;
                                                                    msgbox_text = "<a href=\"" + WebURL + "user/supplylist." + Suffix + "\">您选择的信息刷新失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/supplylist." + Suffix + "\"> ";
                                                                    msgbox_url = "" + WebURL + "user/supplylist." + Suffix + "";
                                                        
                                                        }
                                                }
                                            }
                                            else
                                            {
                                                page_err = 1;
                                                msgbox_text = "<a href=\"" + WebURL + "user/supplylist." + Suffix + "\">该用户一次只能刷新" + euser.UGP_RefubishNum.ToString() + "条记录！</a>";

                                            }

                                        }
                                        else
                                        {
                                            page_err = 1;
                                            msgbox_text = "<a href=\"" + WebURL + "user/supplylist." + Suffix + "\">该用户在一段时间对一条信息不能能刷新！</a>";
                                        }
                                    }

                                   }
                                   else
                                   {
                                       // First refresh of an item: only the per-request limit is
                                       // checked. There is no time or per-item check on this path.
                                       if (sno <= euser.UGP_RefubishNum)
                                       {
                                           sset.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                                           sset.S_ID = Convert.ToInt64(result[i].ToString());
                                           sset.S_Type = "supply";
                                           sset.S_Bdate = ee.SD_PublishDate;
                                           sset.S_Edate = System.DateTime.Now;
                                           sset.S_Cnum = 1;
                                           sset.S_Tnum = sno;
                                           // The new record is added before the publish-date
                                           // update, so it stays even if that update fails.
                                           UserRefurbishSet.add(sset);

                                           int sn = 0;
                                           if (ee.SD_Date == 0)
                                           {
                                               sn = Function.UpdateSD_refurbish("i_Supply", WHERE, "SD_PublishDate='" + Utils.GetDateTime() + "'");
                                           }
                                           else
                                           {
                                               sn = Function.UpdateSD_refurbish("i_Supply", WHERE, "SD_PublishDate='" + Utils.GetDateTime() + "' , SD_EndDate='" + System.DateTime.Now.AddDays(ee.SD_Date) + "'");
                                           }
                                           if (sn >= 0)
                                           {
                                               DataTable WI = WebInfoFactory.GetWebInfo();
                                               if (WI.Rows.Count > 0)
                                               {
                                                   if (WI.Rows[0]["WI_RefurbishInfo"].ToString() != "")
                                                   {
                                                       UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(WI.Rows[0]["WI_RefurbishInfo"].ToString()));
                                                   }
                                               }
                                               page_err = 1;
                                               msgbox_text = "<a href=\"" + WebURL + "user/supplylist." + Suffix + "\">您选择的信息已被刷新！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                               meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/supplylist." + Suffix + "\"> ";
                                               msgbox_url = "" + WebURL + "user/supplylist." + Suffix + "";

                                           }
                                           else
                                           {
                                               page_err = 1;
                                               msgbox_text = "<a href=\"" + WebURL + "user/supplylist." + Suffix + "\">您选择的信息刷新失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                               meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/supplylist." + Suffix + "\"> ";
                                               msgbox_url = "" + WebURL + "user/supplylist." + Suffix + "";

                                           }
                                       }
                                       else
                                       {
                                           page_err = 1;
                                           msgbox_text = "<a href=\"" + WebURL + "user/supplylist." + Suffix + "\">该用户一次只能刷新" + euser.UGP_RefubishNum.ToString() + "条记录！</a>";

                                       }
                                   }
                                }
                               
                                // The list is reloaded once after all selected items have been
                                // processed.
                                usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            }
                            
                            }
                            // setinfovalue runs again once the refresh branch ends, whatever its
                            // outcome.
                            setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        }


                    }
                    catch (Exception ex)
                    {
                        ErrMessage.WriteErrFile(ex, "user");
                    }
                }
            }
            else
            {
                // When not logged in, a message and a 5-second redirect to the login page are set,
                // and no data is loaded.
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }
        }

        /// <summary>
        /// True only when every comma-separated part, trimmed, parses as a long. "3, 7" passes.
        /// "3;7" and "1,,2" fail, and so do null and empty input.
        /// </summary>
        private static bool IsIdList(string ids)
        {
            if (string.IsNullOrEmpty(ids))
            {
                return false;
            }
            foreach (string id in ids.Split(','))
            {
                long value;
                if (!long.TryParse(id.Trim(), out value))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Each id must match a row in the supply view with that SD_ID and this U_ID. The first
        /// miss returns false. Duplicate ids are each checked again. The caller must run IsIdList
        /// first, because a non-numeric part makes Convert.ToInt64 throw.
        /// </summary>
        private static bool IsOwnIdList(string ids, long U_ID)
        {
            foreach (string id in ids.Split(','))
            {
                if (Function.GetRows("uv_Supply_UserInfo_City_Province", "SD_ID", " where SD_ID=" + Convert.ToInt64(id.Trim()).ToString() + " and U_ID=" + U_ID.ToString()) <= 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 查询供应信息
        /// </summary>
        /// <param name="U_ID">用户编号</param>
        public void usersupply(long U_ID)
        {
            // Errors are logged, and any fields not yet reached keep their earlier values.
            try
            {
                // The three counters split the unexpired listings by A_IsAudited: 1, null and 0.
                // They read the user id from the cookie rather than the U_ID parameter.
                string where = " where  SD_EndDate>'" + System.DateTime.Now + "' and  A_IsAudited=1 and U_ID=" + Utils.GetCookie("U_ID");
                AuditedCount = Function.GetRows("uv_Supply_UserInfo_City_Province", "SD_ID", where).ToString();

                string whereIsAudited = " where  SD_EndDate>'" + System.DateTime.Now + "' and  A_IsAudited is null and U_ID=" + Utils.GetCookie("U_ID");
                IsAuditedCount = Function.GetRows("uv_Supply_UserInfo_City_Province", "SD_ID", whereIsAudited).ToString();

                string whereIsAuditedCount = " where  SD_EndDate>'" + System.DateTime.Now + "' and A_IsAudited=0 and U_ID=" + Utils.GetCookie("U_ID");
                IsNotAuditedCount = Function.GetRows("uv_Supply_UserInfo_City_Province", "SD_ID", whereIsAuditedCount).ToString();
                // Twenty rows per page.
                this.BPageSize = 20;
                // The pager total counts approved listings for U_ID without the end-date filter
                // that DT applies below.
                BPageCount = Function.GetRows("uv_Supply_UserInfo_City_Province", "SD_ID", "where  A_IsAudited=1 and  U_ID=" + U_ID);
                // PageIndex comes from the request and defaults to 1.
                BPageIndex = XYRequest.GetInt("PageIndex", 1);
                // FPage builds the pager from the index, total and size, with links back to this
                // page.
                FPage(BPageIndex, "" + WebURL + "user/supplylist." + Suffix + "", BPageCount, BPageSize);


                string SupplyWhere = " where  SD_EndDate>'" + System.DateTime.Now + "' and A_IsAudited=1 and U_ID=" + U_ID.ToString() + "";
                // A selectinfoname of "all" keeps the base filter, an integer adds an SD_Flag
                // match, and any other value is ignored.
                if (XYRequest.GetFormString("selectinfoname") != "")
                {
                    int flag;
                    if (XYRequest.GetFormString("selectinfoname") == "all")
                    {
                        SupplyWhere = " where  SD_EndDate>'" + System.DateTime.Now + "' and A_IsAudited=1 and U_ID=" + U_ID.ToString() + "";
                    }
                    else if (int.TryParse(XYRequest.GetFormString("selectinfoname"), out flag))
                    {
                        SupplyWhere = SupplyWhere + " and  SD_Flag=" + flag.ToString();
                    }
                }
                if (XYRequest.GetFormString("productname") != "")
                {
                    // The product filter is an exact title match, with single quotes doubled
                    // inside the literal.
                    SupplyWhere = SupplyWhere + "  and SD_Title='" + (XYRequest.GetFormString("productname") ?? "").Replace("'", "''") + "'";
                }
                // Fetches the requested page of all columns from the view, newest publish date
                // first, paged on SD_ID.
                DT = Function.GetPages(BPageSize, BPageIndex, SupplyWhere, " order by SD_PublishDate desc ", "uv_Supply_UserInfo_City_Province", "*", "SD_ID");
                // Expired listings are counted with no audit condition, so this count can include
                // listings of any audit state.
                supplycountdated = Function.GetRows("uv_Supply_UserInfo_City_Province", "SD_ID", " where SD_EndDate<'" + System.DateTime.Now + "' and U_ID=" + Utils.GetCookie("U_ID") + "");
            }
            catch (Exception ex)
            {
                ErrMessage.WriteErrFile(ex, "user");
            }
        }

    }
}
