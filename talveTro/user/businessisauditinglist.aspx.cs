/*
 * Builds, for the user whose id is in the U_ID cookie, a paged list of their unexpired
 * investment-invitation records whose A_IsAudited is null, plus counts by audit state and a count
 * of expired records. All request handling runs in the constructor. Without the cookie it only
 * prepares a login redirect message. A first request loads the user and calls setinfovalue and
 * GetList. A postback picks permanent delete, search or refresh by which button caption was
 * posted, and each path ends in GetList so the list shows the change. Delete and refresh check
 * ownership with IsOwnedByUser first, and deletion also removes attachment files under the current
 * server's S_Path.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using BLL;
using draleviaFactory;

using draleviaCommon;
namespace talveTro.user
{
    /// <summary>
    /// businessisauditinglist 的摘要说明。
    /// </summary>
    public class businessisauditinglist :BasePage
    {

        /// <summary>
        /// Current page of rows filled by GetList; it stays null when GetList is not reached or
        /// throws before the query.
        /// </summary>
        public DataTable eiblists;

        /// <summary>
        /// These counts are strings set by GetList; they keep their empty defaults when the cookie
        /// is missing or GetList fails before reaching them.
        /// </summary>
        public string AuditedCount = "";   // 已审核
        public string IsNotAuditedCount = "";
        public string IsAuditedCount = "";
        public string PauseCount = "";          //暂停

        public int summessage = 0;

        /// <summary>
        /// Set to "1" only on a first request whose user has an empty UI_Name; postbacks leave it
        /// empty.
        /// </summary>
        public string ui_name = "";
        /// <summary>
        /// Number of the user's records whose IBI_EndTime has already passed, in any audit state;
        /// it is set last in GetList.
        /// </summary>
        public int buinessdatedcount = 0;

        /// <summary>
        /// Items of the "investment" module configuration, read on every request before the login
        /// check.
        /// </summary>
        public string sItems = "";//推荐项

        /// <summary>
        /// Request handling runs here instead of in a load event, so every public field above is
        /// filled before the page renders; the U_ID cookie is re-read and converted at every use
        /// rather than cached.
        /// </summary>
        public businessisauditinglist()
        {
            //页面加载时执行

            
            Onloadevents = "businessinfo();";
            ModuleConfig mc = new ModuleConfig(); //com.电子商务、供求 等分类
            sItems = mc.GetInfo("investment").Items;

            Module md = new Module();
            // The title is the module's M_CName followed by "列表", so a module named X gives "X列表";
            // the "investment" configuration is looked up twice.
            pagetitle = md.GetInfo(mc.GetInfo("investment").ID).M_CName + "列表";

            //在此处放置用户代码以初始化页面
            if (Utils.GetCookie("U_ID") == "")
            {
                // Missing cookie: the message links to the login page and the meta tag redirects
                // there after 5 seconds, and no list data is loaded.
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }
            else
            {
                // The first request only displays data; every action below requires a postback.
                if (!ispost)
                {
                    //-----------判断有没有发布过信息，如果没有发布那么首次发布不用审核！ 
                    UserInfo ui = new UserInfo();
                    EUserInfo eur = new EUserInfo();
                    eur = ui.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));

                    if (eur.UI_Name.ToString() == "")
                    {
                        ui_name = "1";
                    }

                    // setinfovalue runs before GetList here and is called again after each action
                    // so its values reflect the changes.
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                   
                    GetList();
                }
                else
                {
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    try
                    {
                        // Comma-separated record ids, as the splits below expect; it may be empty
                        // when nothing was selected.
                        string ids = XYRequest.GetFormString("sd_id");
                       
                        #region 删除信息
                        // The action is chosen by comparing the posted button value with its
                        // literal caption, so the caption in the markup must match exactly.
                        if (XYRequest.GetFormString("business") == "永久删除")
                        {
                            setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            // Every id passes through Convert.ToInt64 before it is placed in SQL,
                            // so a non-numeric id throws here and the catch at the end only logs
                            // it.
                            ids = NormalizeIdList(ids);
                            int isok = 0;
                            Attachment at = new Attachment();
                            // Deletion runs only when every id belongs to the user; otherwise isok
                            // is -1 and the failure message is shown. An empty id list counts as
                            // owned, so DeleteEntities receives "".
                            isok = IsOwnedByUser(ids, Convert.ToInt64(Utils.GetCookie("U_ID"))) ? DeleteEntities(ids) : -1;
                            if (isok >= 0)
                            {

                                #region  清空图片
                                draleviaFactory.Server xyServer = new draleviaFactory.Server();
                                EServer es = new EServer();
                                // S_Path of the current server is the base directory that the
                                // attachment paths below are joined to.
                                es = xyServer.GetDataReader(draleviaFactory.Server.GetCurrentServerID());

                                DataTable dt = at.getlist(ids, "i_InviteBusinessInfo");
                                if (dt.Rows.Count > 0)
                                {
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        // The first 13 characters of At_Path are dropped and the
                                        // rest is appended to S_Path with no separator, so S_Path
                                        // must end with one for the file to be found.
                                        string img = dt.Rows[i]["At_Path"].ToString().Substring(13);
                                        if (System.IO.File.Exists(es.S_Path.ToString() + dt.Rows[i]["At_Path"].ToString().Substring(13)))
                                        {
                                            System.IO.File.Delete(es.S_Path.ToString() + dt.Rows[i]["At_Path"].ToString().Substring(13));
                                        }
                                    }
                                }

                                #endregion

                            // The list is rebuilt here and again after the if/else, in both the
                            // success and failure cases.
                            GetList();
                            page_err = 1;
                            msgbox_text = "<a href=\"" + WebURL + "user/businessisauditinglist." + Suffix + "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                            meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/businessisauditinglist." + Suffix + "\"> ";
                            msgbox_url =  WebURL + "user/businessisauditinglist." + Suffix + "";

                            }
                            else
                            {
                                page_err = 1;
                                msgbox_text = "<a href=\"" + WebURL + "user/businessisauditinglist." + Suffix + "\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/businessisauditinglist." + Suffix + "\"> ";
                                msgbox_url =  WebURL + "user/businessisauditinglist." + Suffix + "";

                            }

                            GetList();
                        }
                        #endregion 
                        else if (XYRequest.GetFormString("submit_search") == "查询")
                        {
                            // Search needs no extra handling because GetList reads the surroinfo
                            // and prodname form fields itself.
                            GetList();
                        }
                        #region 刷新信息
                        else if (XYRequest.GetFormString("refurbish") == "刷新")
                        {
                            
                            setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            EUser eu = new EUser();
                            UserReg ur = new UserReg();

                            eu = ur.Getuser(Convert.ToInt64(Utils.GetCookie("U_ID")));

                            // A group limit of 0 records per refresh disables refreshing for this
                            // user.
                            if (eu.UGP_RefubishNum.ToString() == "0")
                            {
                                page_err = 1;
                                msgbox_text = "<a href=\"" + WebURL + "user/businessisauditinglist." + Suffix + "\">当前用户不能刷新信息</a>";
                            }
                            else
                            {
                                int re = 0;
                                if (ids!="")
                                {
                                    // These ids are not normalized; each element is converted with
                                    // Convert.ToInt64 where it is used.
                                    string[] ss = ids.Split(',');

                                    #region 刷新记录统计
                                    // re counts all selected ids before the ownership filter. It
                                    // is both the per-refresh quota compared with UGP_RefubishNum
                                    // and the value stored as S_Tnum. For example, 3 ids with a
                                    // limit of 2 gives re = 3, which fails both quota checks.
                                    re = ss.Length;
                                    #endregion 
                                    for (int v = 0; v < ss.Length; v++)
                                    {
                                        // Ids the user does not own are skipped silently but still
                                        // counted in re.
                                        if (!IsOwnedByUser(Convert.ToInt64(ss[v]).ToString(), Convert.ToInt64(Utils.GetCookie("U_ID"))))
                                        {
                                            continue;
                                        }
                                        string conn = " where IBI_ID=" + Convert.ToInt64(ss[v]).ToString();
                                        EInviteBusinessmanInfo eivb = new EInviteBusinessmanInfo();
                                        eivb = InviteBusinessmanInfo.GetEntity(Convert.ToInt64(ss[v].ToString()));

                                        EUserRefurbishSet erbs = new EUserRefurbishSet();
                                        DataTable sdata = new DataTable();

                                        // An existing refurbish row for this user, record and the
                                        // "business" type decides whether the record is updated or
                                        // a new row is added.
                                        sdata = UserRefurbishSet.getdatatable(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToInt64(ss[v].ToString()), "business");
                                        if (sdata.Rows.Count > 0)
                                        {
                                            erbs.R_ID = Convert.ToInt32(sdata.Rows[0]["R_ID"].ToString());
                                            erbs.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                                            erbs.S_ID = Convert.ToInt64(ss[v].ToString());
                                            erbs.S_Type = "business";
                                            erbs.S_Bdate = eivb.IBI_PublishDate;
                                            erbs.S_Edate = System.DateTime.Now;
                                            // An update always writes S_Cnum as 1 and S_Tnum as
                                            // re, and overwrites S_Bdate with the record's current
                                            // publish date.
                                            erbs.S_Cnum = 1;
                                            erbs.S_Tnum = re;

                                            UserRefurbishSet.update(erbs);

                                            UserRefurbishSet urbs = new UserRefurbishSet();

                                            // The row is re-read after the update, so the checks
                                            // below see the values just written: S_Cnum = 1 and
                                            // S_Tnum = re.
                                            erbs = urbs.getbishSet(Convert.ToInt64(sdata.Rows[0]["R_ID"].ToString()));

                                            if (erbs != null)
                                            {
                                                // Refresh is allowed only before publish date +
                                                // UGP_RefurbishTime minutes. For example, published
                                                // at 10:00 with 30 minutes allows refreshing until
                                                // 10:30. A successful refresh resets IBI_PublishDate
                                                // to now, which restarts the window.
                                                if (DateTime.Now < eivb.IBI_PublishDate.AddMinutes(Convert.ToDouble(eu.UGP_RefurbishTime)))
                                                {
                                                    if (erbs.S_Tnum <= eu.UGP_RefubishNum)
                                                    {

                                                        // Because S_Cnum was just written as 1, this
                                                        // rejection happens only when UGP_RefubishTimes is 0
                                                        // or less.
                                                        if (erbs.S_Cnum > eu.UGP_RefubishTimes)
                                                        {
                                                            page_err = 1;
                                                            msgbox_text = "<a href=\"" + WebURL + "user/businessisauditinglist." + Suffix + "\">该用户在一段时间内对一条信息只能能刷新" + eu.UGP_RefubishTimes.ToString() + "次！</a>";
                                                        }
                                                        else
                                                        {
                                                            int a = 0;
                                                            // Both the publish time and the end time are set to
                                                            // the current time; any result of 0 or more is
                                                            // treated as success.
                                                            a = Function.UpdateSD_refurbish("i_InviteBusinessmanInfo", conn, "IBI_PublishDate='" + Utils.GetDateTime() + "' , IBI_EndTime='" + Utils.GetDateTime() + "'");
                                                            if (a >= 0)
                                                            {
                                                                //判断网站基本设置是否设置虚拟刷新信息花费
                                                                DataTable dtW = WebInfoFactory.GetWebInfo();
                                                                if (dtW.Rows.Count > 0)
                                                                {
                                                                    // A non-empty WI_RefurbishInfo is converted to a
                                                                    // decimal and applied to the user through
                                                                    // updateUserFictitiouCount. An empty value means no
                                                                    // charge, and a non-numeric value throws to the
                                                                    // outer catch after the record was already
                                                                    // refreshed.
                                                                    if (dtW.Rows[0]["WI_RefurbishInfo"].ToString() != "")
                                                                    {
                                                                        UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(dtW.Rows[0]["WI_RefurbishInfo"].ToString()));
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        page_err = 1;
                                                        msgbox_text = "<a href=\"" + WebURL + "user/businessisauditinglist." + Suffix + "\">该用户一次只能刷新" + eu.UGP_RefubishNum.ToString() + "条记录！</a>";
                                                    }

                                                }
                                                else
                                                {
                                                    page_err = 1;
                                                    msgbox_text = "<a href=\"" + WebURL + "user/businessisauditinglist." + Suffix + "\">该用户已超出设置的时间,所以不能刷新信息！</a>";
                                                }


                                            }




                                        }
                                        else
                                        {

                                            // A record refreshed for the first time is checked
                                            // only against the quota, with no time-window or
                                            // per-record count check.
                                            if (re <= eu.UGP_RefubishNum)
                                            {
                                                erbs.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                                                erbs.S_ID = Convert.ToInt64(ss[v].ToString());
                                                erbs.S_Type = "business";
                                                erbs.S_Bdate = eivb.IBI_PublishDate;
                                                erbs.S_Edate = System.DateTime.Now;
                                                erbs.S_Cnum = 1;
                                                erbs.S_Tnum = re;

                                                // The new row records S_Cnum = 1 and S_Tnum = re,
                                                // and later refreshes of the same record take the
                                                // update branch above.
                                                UserRefurbishSet.add(erbs);

                                                int a = 0;
                                                a = Function.UpdateSD_refurbish("i_InviteBusinessmanInfo", conn, "IBI_PublishDate='" + Utils.GetDateTime() + "'  , IBI_EndTime='" + Utils.GetDateTime() + "'");
                                                if (a >= 0)
                                                {
                                                    //判断网站基本设置是否设置虚拟刷新信息花费
                                                    DataTable dtW = WebInfoFactory.GetWebInfo();
                                                    if (dtW.Rows.Count > 0)
                                                    {
                                                        if (dtW.Rows[0]["WI_RefurbishInfo"].ToString() != "")
                                                        {
                                                            UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(dtW.Rows[0]["WI_RefurbishInfo"].ToString()));
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                page_err = 1;
                                                msgbox_text = "<a href=\"" + WebURL + "user/businessisauditinglist." + Suffix + "\">该用户一次只能刷新" + eu.UGP_RefubishNum.ToString() + "条记录！</a>";

                                            }



                                        }

                                    }
                                }
                                // This runs after the loop whatever the outcome. Each failure
                                // overwrites msgbox_text, so only the last rejected id's message
                                // is shown, and earlier ids may already have been refreshed.
                                setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));

                                GetList();
                             }
                        }
                        #endregion

                    }
                    catch (Exception ex)
                    {
                        // Any exception in a postback action is only logged; this catch sets no
                        // error message.
                        ErrMessage.WriteErrFile(ex, "user");
                    }
                }

            }
        }

        /// <summary>
        /// 用户列表
        /// </summary>
        public void GetList()
        {
            // Fills the counts, the pager and eiblists for the cookie user. The list always covers
            // unexpired records whose A_IsAudited is null, narrowed by the posted surroinfo and
            // prodname fields.
            try
            {
                long uid = Convert.ToInt64(Utils.GetCookie("U_ID"));
                // The three counts cover unexpired records with A_IsAudited equal to 1, null and
                // 0. Note that IsAuditedCount holds the null count. DateTime.Now is written into
                // the SQL text in the server's default date format.
                AuditedCount = Function.GetRows(" Uv_BusinessListInfo ", "IBI_ID", " where IBI_EndTime>'" + System.DateTime.Now + "' and  A_IsAudited=1 and U_ID=" + uid).ToString();
                IsAuditedCount = Function.GetRows(" Uv_BusinessListInfo ", "IBI_ID", " where IBI_EndTime>'" + System.DateTime.Now + "' and A_IsAudited is null and U_ID=" + uid).ToString();
                IsNotAuditedCount = Function.GetRows(" Uv_BusinessListInfo ", "IBI_ID", " where IBI_EndTime>'" + System.DateTime.Now + "' and A_IsAudited=0 and U_ID=" + uid).ToString();

                // Both branches do the same thing; a missing or non-numeric PageIndex falls back
                // to page 1.
                if (XYRequest.GetQueryString("PageIndex") == "")
                {
                    BPageIndex = XYRequest.GetInt("PageIndex", 1);
                   
                }
                else
                {
                    BPageIndex = XYRequest.GetInt("PageIndex", 1);
                }
           
                BPageSize =  20;
                string conn = " where  IBI_EndTime>'" + System.DateTime.Now + "' and A_IsAudited is null and  U_ID=" + uid;
                int topNumber;
                // The pager total is counted on the base filter before the surroinfo and prodname
                // conditions are added, so during a search it shows all pending records rather
                // than the matches.
                topNumber = Function.GetRows(" Uv_BusinessListInfo ", "IBI_ID", conn);
               
                // FPage receives the page index, the target page URL, the total row count and the
                // page size.
                base.FPage(BPageIndex, "businessisauditinglist." + Suffix + "", topNumber, BPageSize);    

                if (XYRequest.GetFormString("surroinfo") != "")
                {

                    // "all" resets the filter to the base condition. A numeric value adds an
                    // IBI_Sign condition, and any other value adds nothing.
                    if (XYRequest.GetFormString("surroinfo") == "all")
                    {
                        conn = " where  IBI_EndTime>'" + System.DateTime.Now + "' and A_IsAudited is null and  U_ID=" + uid;
                    }
                    else
                    {
                        int sign;
                        if (int.TryParse(XYRequest.GetFormString("surroinfo"), out sign))
                        {
                            conn = conn + " and  IBI_Sign=" + sign;
                        }
                    }
                }
                if (XYRequest.GetFormString("prodname") != "")
                {
                    // The title must match exactly, not as a substring; single quotes are doubled
                    // so the value stays inside its SQL string literal.
                    conn = conn + "  and IBI_Title='" + XYRequest.GetFormString("prodname").Replace("'", "''") + "'";
                }
                
                // Fetches page BPageIndex of 20 rows from the view, newest publish date first,
                // with IBI_ID passed as the key column.
                eiblists = Function.GetPages(BPageSize, BPageIndex, conn, " order by IBI_PublishDate desc ", " Uv_BusinessListInfo ", "*", " IBI_ID ");
                // Expired means an end time before now, counted in every audit state; this count
                // ignores the search filters.
                buinessdatedcount = Function.GetRows("Uv_BusinessListInfo", "IBI_ID", " where IBI_EndTime<'" + System.DateTime.Now + "' and U_ID=" + uid);

            }
            catch (Exception er)
            {
                // Fields assigned before the exception keep their values; page_err flags the
                // failure and the exception is logged.
                page_err = 1;
                ErrMessage.WriteErrFile(er, "user");
            }
        }



        #region 暂停邀请信息
        /// <summary>
        /// 暂停邀请信息
        /// </summary>
        /// <param name="IBI_ID_Scope"></param>
        /// <returns></returns>
        public int SetPause(string IBI_ID_Scope)
        {
            // Passes false to UpdateEntityState for the given id scope and returns its result
            // unchanged; SetIsPause below passes true.
            int result = 0;
            result = InviteBusinessmanInfo.UpdateEntityState(false, IBI_ID_Scope);
            return result;

        }


        private int SetIsPause(string IBI_ID_Scope)
        {
            int result = 0;
            result = InviteBusinessmanInfo.UpdateEntityState(true, IBI_ID_Scope);
            return result;
           
        }
        #endregion

        #region 删除邀请信息
        /// <summary>
        /// 删除邀请信息
        /// </summary>
        /// <param name="IBI_ID_Scope"></param>
        /// <returns></returns>

        public int DeleteEntities(string IBI_ID_Scope)
        {
            // Forwards the comma-separated id list to InviteBusinessmanInfo.Delete; the caller
            // treats any result of 0 or more as success.
            int result = 0;
            result = InviteBusinessmanInfo.Delete(IBI_ID_Scope);
            return result;
        }

        /// <summary>
        /// Rewrites each id through Convert.ToInt64, so " 07,5" becomes "7,5". An empty string
        /// returns "" without splitting, but an empty element, as in "5,", throws FormatException.
        /// </summary>
        private static string NormalizeIdList(string ids)
        {
            if (ids == "")
            {
                return "";
            }
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = Convert.ToInt64(parts[i]).ToString();
            }
            return string.Join(",", parts);
        }

        /// <summary>
        /// Ownership holds when the number of matching rows for this user equals the number of ids.
        /// For example, "3,8" needs 2 rows. Duplicates fail: "5,5" gives 1 row against 2 ids. An
        /// empty list returns true without querying. The ids must already be numeric because they
        /// are placed directly into the IN clause.
        /// </summary>
        private static bool IsOwnedByUser(string ids, long uid)
        {
            if (ids == "")
            {
                return true;
            }
            return Function.GetRows(" Uv_BusinessListInfo ", "IBI_ID", " where IBI_ID in (" + ids + ") and U_ID=" + uid) == ids.Split(',').Length;
        }
        #endregion

    }
}
