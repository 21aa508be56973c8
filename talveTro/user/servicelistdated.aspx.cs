/*
 * Shows the logged-in user's expired supply and demand service entries and handles the actions
 * posted back from that list: delete, resend, search and refresh. The constructor does all the
 * work. It reads the user id from the "U_ID" cookie, sends a first load straight to the list, and
 * on a postback picks one action by the submit value posted. getdatasupplylistdated then rebuilds
 * the status counts, the pager and DT for the page. Every outcome is reported through the
 * inherited page_err, msgbox_text, meta and msgbox_url fields, and each action ends by reloading
 * the list so that the counts reflect the change.
 */
namespace talveTro.user
{
    using System;
    using System.Data;
    using draleviaFactory;
    using draleviaCommon;
    using BLL;
	/// <summary>
	/// 供应求购管理页(信息已到期)
	/// </summary>
	public class servicelistdated : BasePage
	{
        /// <summary>
        /// Holds the current page of expired rows from uv_Surrogateinfo, filled only by
        /// getdatasupplylistdated through Function.GetPages; it stays null when the user is not
        /// logged in or when no reload runs in the request.
        /// </summary>
        public DataTable DT;
        /// <summary>
        /// Filled only in the refresh branch by splitting the posted id list again; it is read only
        /// at index j, which always equals the loop index i, so ids[j] is the same id as tt[i].
        /// </summary>
        private string[] ids;
        #region 变量
        /// <summary>
        /// 已发布的信息总数
        /// </summary>
        public string AuditedCount = "";
        /// <summary>
        /// 在审核的信息总数
        /// </summary>
        public string IsNotAuditedCount = "";
        /// <summary>
        /// 审核未通过信息总数
        /// </summary>
        public string IsAuditedCount = "";

        /// <summary>
        /// 当前登陆用户的公司名
        /// </summary>
        public string ui_name = "";
        /// <summary>
        /// 共相同类型的有多少
        /// </summary>
        public int servicelistdatedcount = 0;
        /// <summary>
        /// 子栏目
        /// </summary>
        public string sItems = "";
        #endregion
		/// <summary>
		/// 构造方法
		/// </summary>
		public servicelistdated()
		{
            // Set before the login check, so every response carries this onload call, including
            // the not-logged-in one.
            this.Onloadevents = "businessinfo();";
            ModuleConfig mc = new ModuleConfig();
            // The "service" module config supplies the sub-column items here and, through its ID,
            // the module whose name becomes the page title.
            sItems = mc.GetInfo("service").Items;
            Module m = new Module();
            pagetitle = m.GetInfo(mc.GetInfo("service").ID).M_CName + "列表";
            // An empty U_ID cookie means no login and leads to the redirect message at the end;
            // every later step parses this cookie again with Convert.ToInt64.
            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                // A first load only fills the user flag and the list. A postback runs exactly one
                // action, chosen by which button value was posted, inside the try below.
                if (!XYRequest.IsPost())
                {
                    UserInfo ui = new UserInfo();
                    EUserInfo eui = new EUserInfo();
                    eui = ui.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // ui_name becomes "1" only when the user's UI_Name is empty, and stays ""
                    // otherwise; the view reads it as a flag.
                    if (eui.UI_Name.ToString() == "")
                    {
                        this.ui_name = "1";
                    }
                    //获取该用户的单位类型信息
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    getdatasupplylistdated(Convert.ToInt64(Utils.GetCookie("U_ID")));
                }
                else
                {
                    //获取该用户的单位类型信息
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // Any exception from an action is written to the error file by the catch
                    // below, which then skips the rest of that action, including its list reload
                    // and message; for example, a non-numeric entry in SD_ID makes Convert.ToInt64
                    // throw partway through the ids.
                    try
                    {
                        //删除信息
                        #region 删除信息
                        if (XYRequest.GetFormString("surrogate") == "删除")
                        {
                            //当前审核通过的id组
                            string id = XYRequest.GetFormString("SD_ID");
                            // An empty SD_ID means nothing was ticked: nothing is deleted, no
                            // message is set and the list is not reloaded in this request.
                            if (id != "")
                            {
                                // Each posted id is normalised through Convert.ToInt64 and then
                                // checked for ownership. For example, "5,9", where 9 belongs to
                                // another user, becomes "5,0". Replacing the id with "0" keeps the
                                // list the same length, so an id the user does not own never
                                // reaches getlist or Deletes.
                                string[] idparts = id.Split(',');
                                for (int k = 0; k < idparts.Length; k++)
                                {
                                    idparts[k] = Convert.ToInt64(idparts[k]).ToString();
                                    if (Function.GetRows(" uv_Surrogateinfo ", "S_ID", " where S_ID=" + idparts[k] + " and U_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID"))) <= 0)
                                    {
                                        idparts[k] = "0";
                                    }
                                }
                                id = string.Join(",", idparts);
                                Attachment at = new Attachment();
                                Server s = new Server();
                                EServer es = new EServer();
                                // The current server's record supplies S_Path, the disk root that
                                // the stored attachment paths are joined to.
                                es = s.GetDataReader(draleviaFactory.Server.GetCurrentServerID());
                                //如果存在附件,调出附件信息
                                DataTable dt = at.getlist(id, "i_ServiceInfo");
                                if (dt.Rows.Count > 0)
                                {
                                    //对附件进行循环处理
                                    for (int j = 0; j < dt.Rows.Count; j++)
                                    {
                                        // The first 13 characters of At_Path are cut off and the
                                        // rest is appended to S_Path; a path shorter than 13
                                        // characters throws here, which stops the delete before
                                        // Deletes runs.
                                        string path = dt.Rows[j]["At_Path"].ToString().Substring(13);
                                        // Files are removed only if they exist, and they are
                                        // removed before the rows, so the files are already gone
                                        // even when Deletes later reports failure.
                                        if (System.IO.File.Exists(es.S_Path.ToString() + dt.Rows[j]["At_Path"].ToString().Substring(13)))
                                        {
                                            System.IO.File.Delete(es.S_Path.ToString() + dt.Rows[j]["At_Path"].ToString().Substring(13));
                                        }
                                    }

                                }
                                int b = 0;
                                // Deletes receives the whole comma list at once; a result of zero
                                // or more is treated as success and a negative one as failure.
                                b = ServiceInfo.Deletes(id);
                                if (b >= 0)
                                {
                                    // The list reloads here and again after the if/else, so on
                                    // success it is built twice; the second call covers the
                                    // failure case too.
                                    getdatasupplylistdated(Convert.ToInt64(Utils.GetCookie("U_ID")));
                                    this.page_err = 1;
                                    this.msgbox_text = "<a href=\"" + WebURL + "user/servicelistdated." + Suffix + "\">" + "删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    // Appends a meta refresh that returns to this page after 5
                                    // seconds, matching the link text and msgbox_url.
                                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/servicelistdated." + Suffix + "\"> ";
                                    this.msgbox_url = "" + WebURL + "user/servicelistdated." + Suffix + "";
                                }
                                else
                                {
                                    this.page_err = 1;
                                    this.msgbox_text = "<a href=\"" + WebURL + "user/servicelistdated." + Suffix + "\">" + "删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/servicelistdated." + Suffix + "\"> ";
                                    this.msgbox_url = "" + WebURL + "user/servicelistdated." + Suffix + "";
                                }
                                getdatasupplylistdated(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            }

                        }
                        #endregion
                        #region 重发信息
                        else if (XYRequest.GetFormString("setadd") == "重发")
                        {
                            //当前审核通过的id组
                            string id = XYRequest.GetFormString("SD_ID");
                            int idscount = 0;
                            if (id != "")
                            {
                                string[] tt = id.Split(',');
                                idscount = tt.Length;
                                for (int i = 0; i < tt.Length; i++)
                                {
                                    // This where clause serves both the ownership count and the
                                    // update, so both always target the same S_ID.
                                    string st = " where S_ID=" + Convert.ToInt64(tt[i]).ToString();
                                    // Ids the user does not own are skipped silently and get no
                                    // message; if every id is skipped, no message is set at all.
                                    if (Function.GetRows(" uv_Surrogateinfo ", "S_ID", st + " and U_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID"))) <= 0)
                                    {
                                        continue;
                                    }
                                    EsrviecInfo ay = new EsrviecInfo();
                                    ay = ServiceInfo.getdatareader(Convert.ToInt64(tt[i].ToString()));
                                    int a = -1;
                                    // S_EndDate is a day count. When it is 0, only S_AddTime is
                                    // reset. Otherwise S_EndTime becomes now plus that many days,
                                    // so an entry with S_EndDate 30 resent today expires 30 days
                                    // from now.
                                    if (ay.S_EndDate == 0)
                                    {
                                        a = Function.UpdateSD_refurbish("i_ServiceInfo", st, "S_AddTime='" + Utils.GetDateTime() + "'");
                                    }
                                    else
                                    {
                                        a = Function.UpdateSD_refurbish("i_ServiceInfo", st, "S_AddTime='" + Utils.GetDateTime() + "' ,S_EndTime='" + System.DateTime.Now.AddDays(ay.S_EndDate) + "'");
                                    }
                                    // The message is overwritten on each pass of the loop, so the
                                    // page shows the outcome of the last id processed.
                                    if (a >= 0)
                                    {
                                        this.page_err = 1;
                                        this.msgbox_text = "<a href=\"" + WebURL + "user/servicelistdated." + Suffix + "\">" + "您选择的信息已被重发！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                        this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/servicelistdated." + Suffix + "\"> ";
                                        this.msgbox_url = "" + WebURL + "user/servicelistdated." + Suffix + "";
                                    }
                                    else
                                    {
                                        this.page_err = 1;
                                        this.msgbox_text = "<a href=\"" + WebURL + "user/servicelistdated." + Suffix + "\">" + "您选择的信息重发失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                        this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/servicelistdated." + Suffix + "\"> ";
                                        this.msgbox_url = "" + WebURL + "user/servicelistdated." + Suffix + "";
                                    }
                                }

                            }
                            //重新为当前页面的列表赋值
                            getdatasupplylistdated(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        }
                        #endregion

                        #region 查询信息
                        else if (XYRequest.GetFormString("submit_search") == "查询")
                        {
                            // Search only reloads the list; the selectinfoname and productname
                            // filters are read from the form inside getdatasupplylistdated.
                            getdatasupplylistdated(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        }
                        #endregion

                        #region 刷新信息
                        else if (XYRequest.GetFormString("surrogate") == "刷新")
                        {
                            // The user record carries the group limits that refresh enforces:
                            // UGP_RefubishNum (ids per request), UGP_RefubishTimes (refreshes per
                            // entry) and UGP_RefurbishTime (a window in minutes).
                            EUser user = new EUser();
                            UserReg u = new UserReg();
                            user = u.Getuser(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            // A UGP_RefubishNum of "0" bars refreshing entirely, and the message
                            // links to businesslist instead of this page.
                            if (user.UGP_RefubishNum.ToString() != "0")
                            {
                                //当前刷新信息的id组
                                string id = XYRequest.GetFormString("SD_ID");
                                int idscount = 0;
                                if (id != "")
                                {

                                    // idscount is the total number of ticked ids, and every
                                    // refresh record written below stores it as S_Tnum. Ownership
                                    // and audit status are checked per id only by the
                                    // uv_Surrogateinfo query further down.
                                    string[] tt = id.Split(',');
                                    idscount = tt.Length;
                                    for (int i = 0; i < tt.Length; i++)
                                    {
                                        string st = " where S_ID=" + Convert.ToInt64(tt[i]).ToString();

                                        //验证当前信息的类型(是否免费，还是有有效期)
                                        EsrviecInfo ay = new EsrviecInfo();
                                        ay = ServiceInfo.getdatareader(Convert.ToInt64(tt[i].ToString()));
                                        //调取发布时间限制的设置(主要走这个模块)
                                        EUserRefurbishSet r = new EUserRefurbishSet();
                                        // An existing refresh record for this user, entry and
                                        // table sends the id down the update path; with no record,
                                        // it takes the first-refresh path at the else below.
                                        DataTable dt = UserRefurbishSet.getdatatable(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToInt64(tt[i].ToString()), "i_ServiceInfo");
                                        if (dt.Rows.Count > 0)
                                        {
                                            // The existing record is rewritten with the entry's
                                            // add time as S_Bdate, now as S_Edate, S_Cnum 1 and
                                            // this request's id count as S_Tnum, then read back by
                                            // R_ID so that the limit checks use the stored values.
                                            r.R_ID = Convert.ToInt32(dt.Rows[0]["R_ID"].ToString());
                                            r.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                                            r.S_ID = Convert.ToInt64(tt[i].ToString());
                                            r.S_Type = "i_ServiceInfo";
                                            r.S_Bdate = ay.S_Addtime;
                                            r.S_Edate = System.DateTime.Now;
                                            r.S_Cnum = 1;
                                            r.S_Tnum = idscount;
                                            UserRefurbishSet.update(r);
                                            //设置一次刷新的时间
                                            UserRefurbishSet w = new UserRefurbishSet();
                                            r = w.getbishSet(Convert.ToInt64(dt.Rows[0]["R_ID"].ToString()));
                                            if (r != null)
                                            {
                                                // Refresh is allowed only before S_EndTime plus
                                                // UGP_RefurbishTime minutes. For example, an entry
                                                // that ended at 10:00 under a 30-minute setting can
                                                // be refreshed until 10:30.
                                                if (System.DateTime.Now < ay.S_EndTime.AddMinutes(Convert.ToDouble(user.UGP_RefurbishTime)))
                                                {
                                                    // Compares the stored id count with the group limit,
                                                    // so ticking 3 entries under a limit of 2 gives the
                                                    // per-request message for each id.
                                                    if (r.S_Tnum <= user.UGP_RefubishNum)
                                                    {
                                                        // Compares the stored refresh count S_Cnum with the
                                                        // group's per-entry limit UGP_RefubishTimes.
                                                        if (r.S_Cnum <= user.UGP_RefubishTimes)
                                                        {
                                                            int a = 0;
                                                            ids = id.ToString().Split(',');
                                                            int j = i;
                                                            {
                                                                // Only an entry owned by this user and with
                                                                // A_IsAudited=1 is refreshed; any other gets the
                                                                // "not audited" message.
                                                                DataTable dts = Function.GetDataTable(" where A_IsAudited=1 and U_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID")) + " and S_ID=" + Convert.ToInt64(ids[j]).ToString(), "", "uv_Surrogateinfo");
                                                                if (dts.Rows.Count > 0)
                                                                {
                                                                    // Uses the same end-date rule as resend: S_EndDate 0
                                                                    // resets only S_AddTime, and any other value also
                                                                    // moves S_EndTime to now plus that many days.
                                                                    if (ay.S_EndDate == 0)
                                                                    {
                                                                        a = Function.UpdateSD_refurbish("i_ServiceInfo", st, "S_AddTime='" + Utils.GetDateTime() + "'");
                                                                    }
                                                                    else
                                                                    {
                                                                        a = Function.UpdateSD_refurbish("i_ServiceInfo", st, "S_AddTime='" + Utils.GetDateTime() + "' , S_EndTime='" + System.DateTime.Now.AddDays(ay.S_EndDate) + "'");
                                                                    }
                                                                    if (a >= 0)
                                                                    {
                                                                        // After each successful refresh, a non-empty
                                                                        // WI_RefurbishInfo from the site settings is parsed
                                                                        // as a decimal and passed to
                                                                        // updateUserFictitiouCount for this user, so
                                                                        // refreshing 3 entries makes 3 such calls.
                                                                        DataTable dts1 = WebInfoFactory.GetWebInfo();
                                                                        if (dts1.Rows.Count > 0)
                                                                        {
                                                                            if (dts1.Rows[0]["WI_RefurbishInfo"].ToString() != "")
                                                                            {
                                                                                UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(dts1.Rows[0]["WI_RefurbishInfo"].ToString()));
                                                                            }
                                                                        }
                                                                        // As in resend, each id overwrites the message, so
                                                                        // only the last id's result is shown.
                                                                        this.page_err = 1;
                                                                        this.msgbox_text = "<a href=\"" + WebURL + "user/servicelistdated." + Suffix + "\">" + "您选择中的信息已被刷新！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                                        this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/servicelistdated." + Suffix + "\"> ";
                                                                        this.msgbox_url = "" + WebURL + "user/servicelistdated." + Suffix + "";
                                                                    }
                                                                    else
                                                                    {
                                                                        this.page_err = 1;
                                                                        this.msgbox_text = "<a href=\"" + WebURL + "user/servicelistdated." + Suffix + "\">" + "您选择中的信息刷新失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                                        this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/servicelistdated." + Suffix + "\"> ";
                                                                        this.msgbox_url = "" + WebURL + "user/servicelistdated." + Suffix + "";
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    this.page_err = 1;
                                                                    this.msgbox_text = "<a href=\"" + WebURL + "user/servicelistdated." + Suffix + "\">没有通过审核的信息是不能刷新的！</a>";
                                                                }
                                                            }

                                                        }
                                                        else
                                                        {
                                                            this.page_err = 1;
                                                            this.msgbox_text = "<a href=\"" + WebURL + "user/servicelistdated." + Suffix + "\">该用户在一段时间内对一条信息只能能刷新" + user.UGP_RefubishTimes.ToString() + "次！</a>";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        this.page_err = 1;
                                                        this.msgbox_text = "<a href=\"" + WebURL + "user/servicelistdated." + Suffix + "\">" + "该用户一次只能刷新" + user.UGP_RefubishNum.ToString() + "条记录！</a>";
                                                    }
                                                }
                                                else
                                                {
                                                    this.page_err = 1;
                                                    this.msgbox_text = "<a href=\"" + WebURL + "user/servicelistdated." + Suffix + "\">该用户已超出设置的时间,所以不能刷新信息</a>";
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The first-refresh path checks only the id count
                                            // against UGP_RefubishNum; it applies neither the time
                                            // window nor the per-entry count used on the update
                                            // path.
                                            if (idscount <= user.UGP_RefubishNum)
                                            {
                                                r.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                                                r.S_ID = Convert.ToInt64(tt[i].ToString());
                                                r.S_Type = "i_ServiceInfo";
                                                r.S_Bdate = ay.S_Addtime;
                                                r.S_Edate = System.DateTime.Now;
                                                r.S_Cnum = 1;
                                                r.S_Tnum = idscount;
                                                // The new refresh record is added before the audit
                                                // check below, so it is stored even when the entry
                                                // is then refused as not audited.
                                                UserRefurbishSet.add(r);
                                                int a = 0;
                                                ids = id.ToString().Split(',');
                                                int j = i;
                                                {
                                                    // Same owner and A_IsAudited=1 filter as the update
                                                    // path, built from ids[j], which is the current
                                                    // tt[i].
                                                    DataTable dts = Function.GetDataTable(" where A_IsAudited=1 and U_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID")) + " and S_ID=" + Convert.ToInt64(ids[j]).ToString(), "", "uv_Surrogateinfo");
                                                    if (dts.Rows.Count > 0)
                                                    {
                                                        if (ay.S_EndDate == 0)
                                                        {
                                                            a = Function.UpdateSD_refurbish("i_ServiceInfo", st, "S_AddTime='" + Utils.GetDateTime() + "'");
                                                        }
                                                        else
                                                        {
                                                            a = Function.UpdateSD_refurbish("i_ServiceInfo", st, "S_AddTime='" + Utils.GetDateTime() + "' , S_EndTime='" + System.DateTime.Now.AddDays(ay.S_EndDate) + "'");
                                                        }
                                                        if (a >= 0)
                                                        {
                                                            // Same site-setting adjustment as the update path,
                                                            // made once for each entry refreshed successfully.
                                                            DataTable dts1 = WebInfoFactory.GetWebInfo();
                                                            if (dts1.Rows.Count > 0)
                                                            {
                                                                if (dts1.Rows[0]["WI_RefurbishInfo"].ToString() != "")
                                                                {
                                                                    UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(dts1.Rows[0]["WI_RefurbishInfo"].ToString()));
                                                                }
                                                            }
                                                            this.page_err = 1;
                                                            this.msgbox_text = "<a href=\"" + WebURL + "user/servicelistdated." + Suffix + "\">" + "您选择中的信息已被刷新！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                            this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/servicelistdated." + Suffix + "\"> ";
                                                            this.msgbox_url = "" + WebURL + "user/servicelistdated." + Suffix + "";
                                                        }
                                                        else
                                                        {
                                                            this.page_err = 1;
                                                            this.msgbox_text = "<a href=\"" + WebURL + "user/servicelistdated." + Suffix + "\">" + "您选择中的信息刷新失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                            this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/servicelistdated." + Suffix + "\"> ";
                                                            this.msgbox_url = "" + WebURL + "user/servicelistdated." + Suffix + "";
                                                        }

                                                    }
                                                    else
                                                    {
                                                        this.page_err = 1;
                                                        this.msgbox_text = "<a href=\"" + WebURL + "user/servicelistdated." + Suffix + "\">没有通过审核的信息是不能刷新的！</a>";
                                                    }

                                                }
                                            }
                                            else
                                            {
                                                this.page_err = 1;
                                                this.msgbox_text = "<a href=\"" + WebURL + "user/servicelistdated." + Suffix + "\">" + "该用户一次只能刷新" + user.UGP_RefubishNum.ToString() + "条记录！</a>";
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                this.page_err = 1;
                                this.msgbox_text = "<a href=\"" + WebURL + "user/businesslist." + Suffix + "\">" + "当前用户不能刷新信息</a>";
                            }
                            //获取该用户的单位类型信息
                            setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            getdatasupplylistdated(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        }
                        #endregion
                    }
                    catch (Exception err)
                    {
                        // Logs the exception under the "user" category; the page still renders
                        // with whatever fields were set before the failure.
                        ErrMessage.WriteErrFile(err, "user");
                    }
                }
            }
            else
            {
                // The not-logged-in case sets no msgbox_url, only the link text and a 5-second
                // meta refresh to the login page.
                this.page_err = 1;
                this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">" + "您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }
		}

        /// <summary>
        /// 查询出当前列表并填充到当前页面
        /// </summary>
        /// <param name="U_ID">用户ID</param>
        public void getdatasupplylistdated(long U_ID)
        {
            // Fills the three status counts for entries that have not yet expired, then pages the
            // expired entries into DT. Dates go into the SQL as DateTime.Now's default string
            // form, and any failure is logged at the catch, leaving the fields set before it.
            try
            {
                // Counts live entries with A_IsAudited=1; the next two lines count those where
                // A_IsAudited is null (into IsAuditedCount) and where it is 0 (into
                // IsNotAuditedCount).
                this.AuditedCount = Function.GetRows(" uv_Surrogateinfo ", "S_ID", " where S_EndTime>'" + DateTime.Now + "' and A_IsAudited=1 and U_ID=" + U_ID.ToString()).ToString();
                this.IsAuditedCount = Function.GetRows(" uv_Surrogateinfo ", "S_ID", " where S_EndTime>'" + DateTime.Now + "' and A_IsAudited is null and U_ID=" + U_ID.ToString()).ToString();
                this.IsNotAuditedCount = Function.GetRows(" uv_Surrogateinfo ", "S_ID", " where S_EndTime>'" + DateTime.Now + "' and A_IsAudited=0 and U_ID=" + U_ID.ToString()).ToString();
                // Page size is fixed at 20 rows.
                this.BPageSize = 20;
                string where = " where S_EndTime<'" + DateTime.Now + "' and U_ID=" + U_ID.ToString();
                // BPageCount receives the total number of expired rows, not a page count, and it
                // is taken before the form filters apply. So 45 expired rows with 5 matching a
                // title still build a pager over 45 rows, which is 3 pages of 20.
                this.BPageCount = Function.GetRows(" uv_Surrogateinfo ", "S_ID", where);
                // The page index comes from the request's PageIndex value, defaulting to 1; the
                // pager links back to this page.
                this.BPageIndex = XYRequest.GetInt("PageIndex", 1);
                FPage(this.BPageIndex, "" + WebURL + "user/servicelistdated." + Suffix + "", this.BPageCount, this.BPageSize);
                // "all" rebuilds the base clause, the same one already held. Any other value must
                // parse as a long and adds an S_Flag filter, so a non-numeric value throws and DT
                // is not refreshed.
                if (XYRequest.GetFormString("selectinfoname") != "")
                {
                    if (XYRequest.GetFormString("selectinfoname") == "all")
                    {
                        where = " where S_EndTime<'" + DateTime.Now + "' and U_ID=" + U_ID.ToString();
                    }
                    else
                    {
                        where = where + " and  S_Flag=" + Convert.ToInt64(XYRequest.GetFormString("selectinfoname")).ToString();
                    }
                }
                // The product filter is an exact match on S_Title, with single quotes doubled so
                // the value stays inside the SQL literal.
                if (XYRequest.GetFormString("productname") != "")
                {
                    where = where + "  and S_Title='" + XYRequest.GetFormString("productname").Replace("'", "''") + "'";
                }
                // Fetches one page of up to BPageSize rows from uv_Surrogateinfo in the filtered
                // set, newest S_AddTime first, with S_ID as the paging key.
                this.DT = Function.GetPages(BPageSize, BPageIndex, where, " order by S_AddTime desc "," uv_Surrogateinfo ","*"," S_ID ");
                // Counts the same unfiltered expired set as BPageCount, so servicelistdatedcount
                // ignores the search filters.
                this.servicelistdatedcount = Function.GetRows("uv_Surrogateinfo", "S_ID", " where S_EndTime<'" + DateTime.Now + "' and U_ID=" + U_ID.ToString());
            }
            catch (Exception err)
            {
                // A failure anywhere above is logged under "user", and fields assigned before the
                // failing step keep their new values.
                ErrMessage.WriteErrFile(err, "user");
            }
        }
	}
}
