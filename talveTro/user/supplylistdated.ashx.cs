/*
 * Lists a logged-in user's expired supply listings and runs the delete, search, resend and refresh
 * actions posted from that list, all from the constructor. On a GET it loads the user record and
 * the list. On a POST it picks one action by which submit field carries the expected caption, then
 * reloads the list through usersupply. Every action on selected rows first passes the posted SD_ID
 * list through OwnedIds, so only listings owned by the cookie's U_ID are touched. Results go into
 * page_err and the message fields, and the view rows go into DT and the count fields.
 */
namespace talveTro.user
{
    #region 引用命名空间
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using draleviaFactory;
    using draleviaCommon;
    using BLL;
    using System.IO;
    using Model;
    using lanriLia;
    #endregion
    /// <summary>
    /// Fields are public so the page template can read them after the constructor has filled them.
    /// </summary>
    public class supplylistdated : BasePage
    {
        #region 定义变量
        /// <summary>
        /// One page of expired listings for the current user, filled by usersupply; it stays null
        /// when the user is not logged in.
        /// </summary>
        public DataTable DT;
        /// <summary>
        /// Count of the user's unexpired listings with A_IsAudited = 1, stored as text.
        /// </summary>
        public string AuditedCount = "";
        /// <summary>
        /// Count of unexpired listings with A_IsAudited = 0.
        /// </summary>
        public string IsNotAuditedCount = "";
        /// <summary>
        /// Count of unexpired listings whose A_IsAudited is null, despite the name.
        /// </summary>
        public string IsAuditedCount = "";
        /// <summary>
        /// Set to "1" only on a GET when the user's UI_Name is empty; otherwise it stays "".
        /// </summary>
        public string ui_name = "";
        public string number = "";
        public string audt = "";
        /// <summary>
        /// Total number of the user's listings whose SD_EndDate is already past, ignoring the form
        /// filters.
        /// </summary>
        public int supplycountdated = 0;
        /// <summary>
        /// Items text of the "offer" module configuration.
        /// </summary>
        public string sItems = "";
        #endregion
        #region Page_Load 加载项
        /// <summary>
        /// All page work runs here in the constructor, so the base members it uses (WebURL, Suffix,
        /// XYRequest data) must already be usable at construction time.
        /// </summary>
        public supplylistdated()
        {
            Onloadevents = "businessinfo();";
            BLL.ModuleConfig moduleCon = new ModuleConfig();
            this.sItems = moduleCon.GetInfo("offer").Items;
            BLL.Module mba = new Module();
            // The title is the offer module's M_CName with a fixed suffix appended;
            // GetInfo("offer") is looked up twice.
            pagetitle = mba.GetInfo(moduleCon.GetInfo("offer").ID ).M_CName + "列表";
            
            // Login is judged only by a non-empty U_ID cookie; the cookie is read again and
            // converted with Convert.ToInt64 at each use, which throws on a non-numeric value.
            if (Utils.GetCookie("U_ID").ToString() != "") //判断用户是否登录
            {
                if (!XYRequest.IsPost())//页面加载
                {
                    UserInfo u = new UserInfo();
                    EUserInfo EU = new EUserInfo();
                    // Loads the user record so that an empty UI_Name can be flagged through
                    // ui_name.
                    EU = u.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (EU.UI_Name.ToString() == "")
                    {
                        ui_name = "1";
                    }
                    // setinfovalue runs before usersupply on both the GET and the POST path.
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    
                }
                else//发送服务器
                {
                    #region post提交方式
                    // Only the first branch whose form field matches its caption runs; a POST that
                    // matches none just reloads nothing beyond setinfovalue.
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // Any exception inside the actions is written by ErrMessage.WriteErrFile under
                    // "user", and the page then renders with whatever fields were already set.
                    try
                    {
                        // Delete branch: removes attachment files from disk first, then deletes
                        // the supply rows.
                        if (XYRequest.GetFormString("Supply") == "删除")
                        {
                            // Example: posted "12, 15,abc" where only 12 belongs to the user gives
                            // "12"; an empty result skips the whole branch without any message.
                            string id = OwnedIds(XYRequest.GetFormString("SD_ID"), Convert.ToInt64(Utils.GetCookie("U_ID")));
                            if (id != "")
                            {
                                int num = 0;
                                Attachment attachment = new Attachment();
                                Server Ser = new Server();
                                EServer EServer = new EServer();
                                // The current server record supplies S_Path, the disk root that
                                // attachment paths are joined to.
                                EServer = Ser.GetDataReader(draleviaFactory.Server.GetCurrentServerID());
                                // Attachments for every id in the comma list are read while the
                                // supply rows still exist.
                                DataTable _dt = attachment.getlist(id, "i_Supply");
                                if (_dt.Rows.Count > 0)
                                {
                                    for (int i = 0; i < _dt.Rows.Count; i++)
                                    {

                                        // The physical path is S_Path plus At_Path with its first
                                        // 13 characters removed; an At_Path shorter than 13
                                        // characters throws and lands in the catch below.
                                        string fileimg_path = _dt.Rows[i]["At_Path"].ToString().Substring(13);
                                        // Missing files are skipped, so a file already gone from
                                        // disk does not stop the delete.
                                        if (File.Exists(EServer.S_Path.ToString() + _dt.Rows[i]["At_Path"].ToString().Substring(13)))
                                        {
                                            File.Delete(EServer.S_Path.ToString() + _dt.Rows[i]["At_Path"].ToString().Substring(13));

                                        }



                                    }
                                }
                                Supply ESupply = new Supply();
                                num = ESupply.Deletes(id);
                                // Any non-negative result counts as success, so zero affected rows
                                // still reports a successful delete.
                                if (num >= 0)
                                {
                                    // Reloads DT so the deleted rows no longer appear; usersupply
                                    // runs again after the if/else as well.
                                    usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                                    page_err = 1;
                                    // The message links back to this list page, and the meta tag
                                    // appended below makes the browser reload it after 5 seconds.
                                    this.msgbox_text = "<a href=\"" + WebURL + "user/" + "supplylistdated." + Suffix + "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/" + "supplylistdated." + Suffix + "\"> ";
                                    this.msgbox_url = "" + WebURL + "user/" + "supplylistdated." + Suffix + "";


                                }
                                else
                                {
                                    page_err = 1;
                                    this.msgbox_text = "<a href=\"" + WebURL + "user/" + "supplylistdated." + Suffix + "\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/" + "supplylistdated." + Suffix + "\"> ";
                                    this.msgbox_url = "" + WebURL + "user/" + "supplylistdated." + Suffix + "";
                                }
                                usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            }
                        }
                        else if (XYRequest.GetFormString("submit_search") == "查询")
                        {

                            usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));


                        }
                        else if (XYRequest.GetFormString("setadd") == "重发")
                        {
                            string id = OwnedIds(XYRequest.GetFormString("SD_ID"), Convert.ToInt64(Utils.GetCookie("U_ID")));
                            if (id != "")
                            {
                                string[] strs = id.Split(',');
                                for (int i = 0; i < strs.Length; i++)
                                {
                                    // The id is parsed to long before being joined into the where
                                    // clause, so only a number reaches the SQL text.
                                    string strWhere = " where SD_ID=" + Convert.ToInt64(strs[i]);
                                    ESupply ESup = new ESupply();
                                    Supply Sup = new Supply();
                                    ESup = Sup.GetDataReader(Convert.ToInt64(strs[i].ToString()));
                                    int num = -1;
                                    // SD_Date 0 changes only SD_PublishDate; otherwise the end
                                    // date is moved too, e.g. SD_Date 30 gives an SD_EndDate 30
                                    // days from now.
                                    if (ESup.SD_Date == 0)
                                    {
                                        num = Function.UpdateSD_refurbish("i_Supply", strWhere, "SD_PublishDate='" + Utils.GetDateTime() + "'");
                                    }
                                    else
                                    {

                                        num = Function.UpdateSD_refurbish("i_Supply", strWhere, "SD_PublishDate='" + Utils.GetDateTime() + "' , SD_EndDate='" + DateTime.Now.AddDays(ESup.SD_Date) + "'");
                                    }
                                    // The message fields are overwritten on every id, so the
                                    // result of the last id is the one shown.
                                    if (num >= 0)
                                    {
                                        page_err = 1;
                                        this.msgbox_text = "<a href=\"" + WebURL + "user/" + "supplylistdated." + Suffix + "\">您选择的信息已被重发！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                        this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/" + "supplylistdated." + Suffix + "\"> ";
                                        this.msgbox_url = "" + WebURL + "user/" + "supplylistdated." + Suffix + "";
                                    }
                                    else
                                    {
                                        page_err = 1;
                                        this.msgbox_text = "<a href=\"" + WebURL + "user/" + "supplylistdated." + Suffix + "\">您选择的信息重发失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                        this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/" + "supplylistdated." + Suffix + "\"> ";
                                        this.msgbox_url = "" + WebURL + "user/" + "supplylistdated." + Suffix + "";
                                    }

                                }
                                usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            }

                        }
                        else if (XYRequest.GetFormString("refurbish") == "刷新")
                        {
                            EUser EU = new EUser();
                            UserReg UR = new UserReg();
                            // EU supplies the limits used below: UGP_RefubishNum (rows per
                            // action), UGP_RefurbishTime (minutes between refreshes) and
                            // UGP_RefubishTimes (times per record).
                            EU = UR.Getuser(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            // A row limit of 0 blocks refreshing; only msgbox_text is set, with no
                            // meta redirect.
                            if (EU.UGP_RefubishNum.ToString() == "0")
                            {
                                page_err = 1;
                                this.msgbox_text = "<a href=\"" + WebURL + "user/" + "supplylistdated." + Suffix + "\">当前用户不能刷新信息</a>";
                            }

                            else
                            {
                                string id = OwnedIds(XYRequest.GetFormString("SD_ID"), Convert.ToInt64(Utils.GetCookie("U_ID")));
                                int ids = 0;

                                if (id != "")
                                {
                                    string[] strs = id.Split(',');
                                    // ids is the number of owned rows selected; it is stored as
                                    // S_Tnum and compared with UGP_RefubishNum.
                                    ids = strs.Length;
                                    for (int i = 0; i < strs.Length; i++)
                                    {
                                        string strWhere = " where SD_ID=" + Convert.ToInt64(strs[i]);
                                        ESupply ESup = new ESupply();
                                        Supply Sup = new Supply();
                                        ESup = Sup.GetDataReader(Convert.ToInt64(strs[i].ToString()));
                                        EUserRefurbishSet eURset = new EUserRefurbishSet();
                                        // Looks up the existing refresh record for this user,
                                        // listing and type "supply"; this local DT hides the DT
                                        // field inside the loop.
                                        DataTable DT = UserRefurbishSet.getdatatable(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToInt64(strs[i].ToString()), "supply");
                                        // With an existing record, it is updated first and then
                                        // read back by R_ID before any limit is checked.
                                        if (DT.Rows.Count > 0)
                                        {
                                            eURset.R_ID = Convert.ToInt32(DT.Rows[0]["R_ID"].ToString());
                                            eURset.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                                            eURset.S_ID = Convert.ToInt64(strs[i].ToString());
                                            eURset.S_Type = "supply";
                                            eURset.S_Bdate = ESup.SD_PublishDate;
                                            eURset.S_Edate = DateTime.Now;
                                            // S_Cnum is written as 1, so the later S_Cnum check
                                            // passes whenever UGP_RefubishTimes is at least 1.
                                            eURset.S_Cnum = 1;
                                            eURset.S_Tnum = ids;
                                            // The record update happens before the checks, so its
                                            // dates and S_Tnum change even when the refresh is
                                            // then refused.
                                            UserRefurbishSet.update(eURset);
                                            UserRefurbishSet urs = new UserRefurbishSet();
                                            eURset = urs.getbishSet(Convert.ToInt64(DT.Rows[0]["R_ID"].ToString()));
                                            if (eURset != null)
                                            {
                                                // The listing must have been published at least
                                                // UGP_RefurbishTime minutes ago; e.g. published at
                                                // 10:00 with 60 minutes, refresh is allowed from
                                                // 11:00.
                                                if (DateTime.Now >= ESup.SD_PublishDate.AddMinutes(EU.UGP_RefurbishTime))
                                                {
                                                    // S_Tnum equals ids, so e.g. 3 selected rows pass a
                                                    // limit of 5 and 6 rows fail it.
                                                    if (eURset.S_Tnum <= EU.UGP_RefubishNum)
                                                    {
                                                        if (eURset.S_Cnum <= EU.UGP_RefubishTimes)
                                                        {

                                                            int num = 0;
                                                            if (ESup.SD_Date == 0)
                                                            {
                                                                num = Function.UpdateSD_refurbish("i_Supply", strWhere, "SD_PublishDate='" + Utils.GetDateTime() + "'");
                                                            }
                                                            else
                                                            {

                                                                num = Function.UpdateSD_refurbish("i_Supply", strWhere, "SD_PublishDate='" + Utils.GetDateTime() + "' , SD_EndDate='" + DateTime.Now.AddDays(ESup.SD_Date) + "'");
                                                            }
                                                            if (num >= 0)
                                                            {
                                                                // After a successful refresh, the WI_RefurbishInfo
                                                                // setting, if not empty, is converted to decimal and
                                                                // passed to updateUserFictitiouCount for this user;
                                                                // a non-numeric value throws into the catch.
                                                                DataTable WI_DT = WebInfoFactory.GetWebInfo();
                                                                if (WI_DT.Rows.Count > 0)
                                                                {
                                                                    if (WI_DT.Rows[0]["WI_RefurbishInfo"].ToString() != "")
                                                                    {
                                                                        UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(WI_DT.Rows[0]["WI_RefurbishInfo"].ToString()));
                                                                    }
                                                                }
                                                                page_err = 1;
                                                                this.msgbox_text = "<a href=\"" + WebURL + "user/" + "supplylistdated." + Suffix + "\">您选择的信息已被刷新！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/" + "supplylistdated." + Suffix + "\"> ";
                                                                this.msgbox_url = "" + WebURL + "user/" + "supplylistdated." + Suffix + "";
                                                            }
                                                            else
                                                            {
                                                                page_err = 1;
                                                                this.msgbox_text = "<a href=\"" + WebURL + "user/" + "supplylistdated." + Suffix + "\">您选择的信息刷新失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/" + "supplylistdated." + Suffix + "\"> ";
                                                                this.msgbox_url = "" + WebURL + "user/" + "supplylistdated." + Suffix + "";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            page_err = 1;
                                                            this.msgbox_text = "<a href=\"" + WebURL + "user/" + "supplylistdated." + Suffix + "\">该用户在一段时间内对一条信息只能能刷新" + EU.UGP_RefubishTimes.ToString() + "次！</a>";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        page_err = 1;
                                                        this.msgbox_text = "<a href=\"" + WebURL + "user/" + "supplylistdated." + Suffix + "\">该用户一次只能刷新" + EU.UGP_RefubishNum.ToString() + "条记录！</a>";
                                                    }
                                                }
                                                else
                                                {
                                                    page_err = 1;
                                                    this.msgbox_text = "<a href=\"" + WebURL + "user/" + "supplylistdated." + Suffix + "\">该用户在一段时间对一条信息不能能刷新！</a>";
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Without an existing record, only the row-count limit
                                            // is checked; the publish-interval and per-record
                                            // checks do not apply on this first refresh.
                                            if (ids <= EU.UGP_RefubishNum)
                                            {
                                                eURset.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                                                eURset.S_ID = Convert.ToInt64(strs[i].ToString());
                                                eURset.S_Type = "supply";
                                                eURset.S_Bdate = ESup.SD_PublishDate;
                                                eURset.S_Edate = DateTime.Now;
                                                eURset.S_Cnum = 1;
                                                eURset.S_Tnum = ids;
                                                // The new record is added before the listing dates
                                                // are updated, so it exists even if the update then
                                                // fails.
                                                UserRefurbishSet.add(eURset);
                                                int num = 0;
                                                if (ESup.SD_Date == 0)
                                                {
                                                    num = Function.UpdateSD_refurbish("i_Supply", strWhere, "SD_PublishDate='" + Utils.GetDateTime() + "'");
                                                }
                                                else
                                                {

                                                    num = Function.UpdateSD_refurbish("i_Supply", strWhere, "SD_PublishDate='" + Utils.GetDateTime() + "' , SD_EndDate='" + DateTime.Now.AddDays(ESup.SD_Date) + "'");
                                                }
                                                if (num >= 0)
                                                {
                                                    DataTable WI_DT = WebInfoFactory.GetWebInfo();
                                                    if (WI_DT.Rows.Count > 0)
                                                    {
                                                        if (WI_DT.Rows[0]["WI_RefurbishInfo"].ToString() != "")
                                                        {
                                                            UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(WI_DT.Rows[0]["WI_RefurbishInfo"].ToString()));
                                                        }
                                                    }
                                                    page_err = 1;
                                                    this.msgbox_text = "<a href=\"" + WebURL + "user/" + "supplylistdated." + Suffix + "\">您选择的信息已被刷新！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/" + "supplylistdated." + Suffix + "\"> ";
                                                    this.msgbox_url = "" + WebURL + "user/" + "supplylistdated." + Suffix + "";
                                                }
                                                else
                                                {
                                                    page_err = 1;
                                                    this.msgbox_text = "<a href=\"" + WebURL + "user/" + "supplylistdated." + Suffix + "\">您选择的信息刷新失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/" + "supplylistdated." + Suffix + "\"> ";
                                                    this.msgbox_url = "" + WebURL + "user/" + "supplylistdated." + Suffix + "";
                                                }

                                            }
                                            else
                                            {
                                                page_err = 1;
                                                this.msgbox_text = "<a href=\"" + WebURL + "user/" + "supplylistdated." + Suffix + "\">该用户一次只能刷新" + EU.UGP_RefubishNum.ToString() + "条记录！</a>";
                                            }
                                        }
                                    }

                                    // Reloads the list once after all selected ids have been
                                    // processed.
                                    usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                                }
                            }

                            // setinfovalue runs again on this branch only, after any update made
                            // through updateUserFictitiouCount.
                            setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        }

                    }
                    catch (Exception ex)
                    {
                        ErrMessage.WriteErrFile(ex, "user");//异常处理
                    }
                    #endregion
                }
            }
            else
            {
                // Without a login, only the message, pointing to the login page, is set, with a
                // 5-second redirect; no list data is loaded.
                page_err = 1;
                this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }

        }
        #endregion
        #region usersupply()用户的供应信息
        /// <summary>
        /// Fills the three audit counts for unexpired listings, the pager, and DT with one page of
        /// expired listings for U_ID; errors are logged and leave the remaining fields unchanged.
        /// </summary>
        public void usersupply(long U_ID)
        {
            try
            {
                // The three counts split unexpired rows by A_IsAudited being 1, null or 0,
                // compared against the current time embedded as text.
                AuditedCount = Function.GetRows(" uv_Supply_UserInfo_City_Province ", "SD_ID", " where  SD_EndDate>'" + DateTime.Now + "'  and  A_IsAudited=1 and U_ID=" + U_ID).ToString();
                IsAuditedCount = Function.GetRows(" uv_Supply_UserInfo_City_Province ", "SD_ID", " where  SD_EndDate>'" + DateTime.Now + "'  and  A_IsAudited is null and U_ID=" + U_ID).ToString();
                IsNotAuditedCount = Function.GetRows(" uv_Supply_UserInfo_City_Province ", "SD_ID", " where  SD_EndDate>'" + DateTime.Now + "'  and  A_IsAudited=0 and U_ID=" + U_ID).ToString();
                BPageSize = 20;//每页显示条数
                // The pager total counts every expired row for the user, without the
                // selectinfoname and productname filters applied below.
                this.BPageCount = Function.GetRows(" uv_Supply_UserInfo_City_Province ", "SD_ID", "where  SD_EndDate<'"+DateTime.Now+"' and  U_ID=" + U_ID);//得到记录总数
                // PageIndex comes from the request and defaults to 1.
                this.BPageIndex = XYRequest.GetInt("PageIndex", 1);

                this.FPage(this.BPageIndex, "" + WebURL + "user/" + "supplylistdated." + Suffix + "", this.BPageCount, BPageSize);//得到分页

                // Base filter: listings already past SD_EndDate for this user.
                string strWhere = " where  SD_EndDate<'" + DateTime.Now + "' and  U_ID=" + U_ID;
                if (XYRequest.GetFormString("selectinfoname") != "")
                {
                    // "all" keeps the base filter; a numeric value adds an SD_Flag match; any
                    // other text is ignored.
                    if (XYRequest.GetFormString("selectinfoname") == "all")
                    {
                        strWhere = " where  SD_EndDate<'" + DateTime.Now + "' and  U_ID=" + U_ID;
                    }
                    else
                    {
                        int flag;
                        if (int.TryParse(XYRequest.GetFormString("selectinfoname"), out flag))
                        {
                            strWhere = strWhere + " and  SD_Flag=" + flag;
                        }
                    }

                }
                if (XYRequest.GetFormString("productname") != "")
                {
                    // Exact title match; single quotes are doubled before the value is placed
                    // inside the quoted literal.
                    strWhere = strWhere + "  and SD_Title='" + XYRequest.GetFormString("productname").Replace("'", "''") + "'";

                }
                // Fetches page BPageIndex of BPageSize rows, newest SD_PublishDate first, with
                // SD_ID as the key column.
                this.DT = Function.GetPages(this.BPageSize, this.BPageIndex, strWhere, " order by SD_PublishDate desc ", " uv_Supply_UserInfo_City_Province ", "*", " SD_ID ");
                // Same count as BPageCount, computed again with its own query.
                supplycountdated = Function.GetRows("uv_Supply_UserInfo_City_Province", "SD_ID", " where SD_EndDate<'" + DateTime.Now + "' and U_ID=" + U_ID);
            }
            catch (Exception ex)
            {
                ErrMessage.WriteErrFile(ex, "user");//异常处理
            }
        }
        #endregion
        /// <summary>
        /// Keeps only the entries of a comma list that parse as long and match a row in the view
        /// for both that SD_ID and U_ID, and returns them comma-joined; e.g. "7, 9,x" with only 7
        /// owned gives "7". Duplicates are kept, one query runs per entry, and input with no match
        /// gives "".
        /// </summary>
        private string OwnedIds(string id, long U_ID)
        {
            string ids = "";
            foreach (string s in id.Split(','))
            {
                long sd;
                if (long.TryParse(s.Trim(), out sd) && Function.GetRows(" uv_Supply_UserInfo_City_Province ", "SD_ID", " where SD_ID=" + sd + " and U_ID=" + U_ID) > 0)
                {
                    ids += (ids == "" ? "" : ",") + sd;
                }
            }
            return ids;
        }
    }
}
