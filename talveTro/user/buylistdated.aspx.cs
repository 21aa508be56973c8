/*
 * The page's constructor does all the request handling. It first checks for a non-empty U_ID
 * cookie. On a GET it flags a missing user name and loads the list. On a POST it looks at the
 * submitted button values in a fixed order and either deletes, republishes, searches or refreshes
 * demands, then reloads the list. IsOwnDemand must pass before any delete, republish or refresh,
 * and it checks every comma-separated SD_ID against the user. Outcomes reach the markup through
 * BasePage's page_err, msgbox_text, meta and msgbox_url, and the list through DT and the count
 * fields. userdemand fills those fields and sets the shared BPageIndex, BPageSize and BPageCount
 * paging state.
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
using System.IO;
using draleviaFactory;
namespace talveTro.user
{
    /// <summary>
    /// Page for the logged-in user's expired demands. Every value it shows is computed while the
    /// object is being built, so the markup reads these public fields after construction.
    /// </summary>
    public class buylistdated : BasePage
    {
        /// <summary>
        /// The current page of expired demands, filled by userdemand. It stays null when userdemand
        /// is not called or throws before GetPages.
        /// </summary>
        public DataTable DT;
        private string[] ids;
        /// <summary>
        /// Holds the same count as SumCount, as a string: demands not yet expired with
        /// A_IsAudited=1.
        /// </summary>
        public string AuditedCount = "";
        public string IsNotAuditedCount = "";
        /// <summary>
        /// Despite its name, this counts demands not yet expired whose A_IsAudited is null.
        /// </summary>
        public string IsAuditedCount = "";
        public string PauseCount = "";
        public int SumCount = 0;
        public int summessage = 0;
        /// <summary>
        /// Set to "1" only on a GET where the user's UI_Name is empty; otherwise it stays "".
        /// </summary>
        public string ui_name = "";
        /// <summary>
        /// Number of the user's expired demands, using the same filter as the base list query.
        /// </summary>
        public int buycountdated = 0;
        public string sItems = "";
        /// <summary>
        /// All work runs here rather than in a page event. The title and module items are set on
        /// every request, logged in or not.
        /// </summary>
        public buylistdated()
        {
            Onloadevents = "businessinfo();";
            BLL.ModuleConfig md = new BLL.ModuleConfig();
            sItems = md.GetInfo("machining").Items;
            BLL.Module md2 = new BLL.Module();
            // The module ID comes from the "machining" ModuleConfig entry, so the title is that
            // module's M_CName plus a fixed suffix.
            pagetitle = md2.GetInfo(md.GetInfo("machining").ID).M_CName + "列表";
            // Every branch depends on a non-empty U_ID cookie. Convert.ToInt64 on it throws for
            // non-numeric text; the GET branch below is not inside any try.
            if (draleviaCommon.Utils.GetCookie("U_ID") != "")
            {
                if (!draleviaCommon.XYRequest.IsPost())
                {
                    UserInfo userinfo = new UserInfo();
                    EUserInfo euserinfo = new EUserInfo();
                    // Only UI_Name from the loaded record is used on this path.
                    euserinfo = userinfo.GetEUserInfo(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    if (euserinfo.UI_Name.ToString() == "")
                    {
                        ui_name = "1";
                    }

                    // setinfovalue runs before userdemand on both GET and POST, so the user info
                    // is in place before the list is built.
                    setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    userdemand(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));

                }
                else
                {
                    // On a POST the button fields are checked in this order: Supply, setadd,
                    // submit_search, refurbish. Only the first one that matches runs. If none
                    // match, userdemand is never called and DT stays null.
                    setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    try
                    {
                        string Supply = draleviaCommon.XYRequest.GetFormString("Supply");
                        if (draleviaCommon.XYRequest.GetFormString("Supply") == "删除")
                        {
                            // SD_ID may hold several comma-separated IDs. IsOwnDemand rejects the
                            // whole set if any one is not numeric or belongs to another user, and
                            // then nothing is done and no list is loaded.
                            string ID = draleviaCommon.XYRequest.GetFormString("SD_ID");
                            if (ID != "" && IsOwnDemand(ID, Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID"))))
                            {
                                Demand Demand = new Demand();
                                Attachment Attachment = new Attachment();
                                Server Server = new Server();
                                EServer EServer = new EServer();
                                // The current server record supplies S_Path, the folder that the
                                // attachment paths are resolved against.
                                EServer = Server.GetDataReader(Server.GetCurrentServerID());
                                DataTable dt = Attachment.getlist(ID, "i_Demand");
                                if (dt.Rows.Count > 0)
                                {
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        // The first 13 characters of At_Path are dropped before it
                                        // is joined to S_Path. An At_Path shorter than 13
                                        // characters throws here; the outer catch logs it and
                                        // Deletes is never reached.
                                        string suurl = dt.Rows[i]["At_Path"].ToString().Substring(13);

                                        // The existence check lets rows whose file is already gone
                                        // go through without an exception.
                                        if (File.Exists(EServer.S_Path.ToString() + dt.Rows[i]["At_Path"].ToString().Substring(13)))
                                        {
                                            File.Delete(EServer.S_Path.ToString() + dt.Rows[i]["At_Path"].ToString().Substring(13));
                                        }

                                    }
                                }

                                int Result = 0;
                                // The attachment files are removed before the demand rows. A
                                // result of 0 or more counts as success.
                                Result = Demand.Deletes(ID);
                                if (Result >= 0)
                                {
                                    page_err = 1;
                                    msgbox_text = "<a href=\"" + WebURL + "user/buylistdated." + Suffix + "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    // meta is appended to, not replaced, so each outcome message
                                    // adds its own refresh tag pointing back at this page.
                                    meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylistdated." + Suffix + "\"> ";
                                    msgbox_url = "" + WebURL + "user/buylistdated." + Suffix + "";
                                    userdemand(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                                }
                                else
                                {
                                    page_err = 1;
                                    msgbox_text = "<a href=\"" + WebURL + "user/buylistdated." + Suffix + "\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylistdated." + Suffix + "\"> ";
                                    msgbox_url = "" + WebURL + "user/buylistdated." + Suffix + "";
                                }
                                // The list is reloaded after either outcome. On success this
                                // follows the reload above and simply recomputes the same fields.
                                userdemand(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                            }
                        }
                        else if (draleviaCommon.XYRequest.GetFormString("setadd") == "重发")
                        {
                            string ID = draleviaCommon.XYRequest.GetFormString("SD_ID");
                            if (ID != "" && IsOwnDemand(ID, Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID"))))
                            {

                                // Each ID was already checked as a valid Int64 by IsOwnDemand, so
                                // Convert.ToInt64 below does not throw for these parts.
                                string[] idall = ID.Split(',');
                                for (int i = 0; i < idall.Length; i++)
                                {
                                    string sWhere = " where SD_ID=" + idall[i];

                                    EDemand ed = new EDemand();
                                    Demand dd = new Demand();
                                    ed = dd.GetDataReader(Convert.ToInt64(idall[i].ToString()));

                                    int rs = -1;
                                    // SD_Date is a validity length in days. When it is 0, only
                                    // SD_PublishDate is reset and the end date is kept, so the
                                    // item stays expired and still appears on this page. Otherwise
                                    // SD_EndDate becomes now plus SD_Date: for example, 7 moves
                                    // the end date a week ahead, and the item leaves this expired
                                    // list.
                                    if (ed.SD_Date == 0)
                                    {
                                        rs = draleviaCommon.Function.UpdateSD_refurbish("i_Demand", sWhere, "SD_PublishDate='" + draleviaCommon.Utils.GetDateTime() + "'");
                                    }
                                    else
                                    {
                                        rs = draleviaCommon.Function.UpdateSD_refurbish("i_Demand", sWhere, "SD_PublishDate='" + draleviaCommon.Utils.GetDateTime() + "' , SD_EndDate='" + System.DateTime.Now.AddDays(ed.SD_Date) + "'");

                                    }
                                    // The message is rewritten for each ID, so only the last ID's
                                    // result shows, while meta gains one refresh tag per ID. Three
                                    // IDs give three tags.
                                    if (rs >= 0)
                                    {
                                        page_err = 1;
                                        msgbox_text = "<a href=\"" + WebURL + "user/buylistdated." + Suffix + "\">您选择的信息已被重发！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                        meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylistdated." + Suffix + "\"> ";
                                        msgbox_url = "" + WebURL + "user/buylistdated." + Suffix + "";
                                    }
                                    else
                                    {
                                        page_err = 1;
                                        msgbox_text = "<a href=\"" + WebURL + "user/buylistdated." + Suffix + "\">您选择的信息重发失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                        meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylistdated." + Suffix + "\"> ";
                                        msgbox_url = "" + WebURL + "user/buylistdated." + Suffix + "";
                                    }
                                }
                                userdemand(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                            }
                        }
                        else if (draleviaCommon.XYRequest.GetFormString("submit_search") == "查询")
                        {
                            // A search only reloads the list; userdemand reads the buyselect and
                            // buyname form fields itself.
                            userdemand(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));

                        }
                        else if (draleviaCommon.XYRequest.GetFormString("refurbish") == "刷新")
                        {
                            EUser euser = new EUser();
                            UserReg ur = new UserReg();
                            // The user record carries the group limits that the refresh checks
                            // use: UGP_RefubishNum for how many items at once, UGP_RefubishTimes
                            // for how many refreshes per item, and UGP_RefurbishTime for a window
                            // in minutes.
                            euser = ur.Getuser(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                            // A limit of 0 blocks refreshing altogether. The list is still
                            // reloaded after this branch.
                            if (euser.UGP_RefubishNum.ToString() == "0")
                            {
                                page_err = 1;
                                msgbox_text = "<a href=\"" + WebURL + "user/buylistdated." + Suffix + "\">当前用户不能刷新信息</a>";

                            }
                            else
                            {
                                string ID = draleviaCommon.XYRequest.GetFormString("SD_ID");
                                int cou = 0;
                                if (ID != "" && IsOwnDemand(ID, Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID"))))
                                {

                                    string[] idall = ID.Split(',');
                                    // cou is the number of selected IDs. It is stored as S_Tnum
                                    // and compared against UGP_RefubishNum.
                                    cou = idall.Length;
                                    for (int i = 0; i < idall.Length; i++)
                                    {
                                        string sWhere = " where SD_ID=" + idall[i];
                                        EDemand ed = new EDemand();
                                        Demand dd = new Demand();
                                        ed = dd.GetDataReader(Convert.ToInt64(idall[i].ToString()));

                                        EUserRefurbishSet ursm = new EUserRefurbishSet();
                                        // Looks up the user's existing refresh record for this
                                        // demand, with type "buy".
                                        DataTable dt = UserRefurbishSet.getdatatable(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")), Convert.ToInt64(idall[i].ToString()), "buy");

                                        // When a record exists it is first updated with S_Cnum=1
                                        // and S_Tnum=cou and then read back by R_ID. The checks
                                        // below therefore see the values as stored by update, not
                                        // the values from before this request.
                                        if (dt.Rows.Count > 0)
                                        {
                                            ursm.R_ID = Convert.ToInt32(dt.Rows[0]["R_ID"].ToString());
                                            ursm.U_ID = Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID"));
                                            ursm.S_ID = Convert.ToInt64(idall[i].ToString());
                                            ursm.S_Type = "buy";
                                            ursm.S_Bdate = ed.SD_PublishDate;
                                            ursm.S_Edate = System.DateTime.Now;
                                            ursm.S_Cnum = 1;
                                            ursm.S_Tnum = cou;
                                            UserRefurbishSet.update(ursm);
                                            UserRefurbishSet urs = new UserRefurbishSet();
                                            ursm = urs.getbishSet(Convert.ToInt64(dt.Rows[0]["R_ID"].ToString()));
                                            if (ursm != null)
                                            {
                                                // A refresh is allowed only inside the window after
                                                // the last publish date. Published at 10:00 with
                                                // UGP_RefurbishTime 30, it is accepted until 10:30.
                                                // ed was read before any update in this loop.
                                                if (System.DateTime.Now < ed.SD_PublishDate.AddMinutes(euser.UGP_RefurbishTime))
                                                {
                                                    // The number selected in this request must not
                                                    // exceed the group limit. Selecting 3 items with a
                                                    // limit of 2 is rejected here.
                                                    if (ursm.S_Tnum <= euser.UGP_RefubishNum)
                                                    {
                                                        // The stored per-item refresh count must not exceed
                                                        // UGP_RefubishTimes.
                                                        if (ursm.S_Cnum <= euser.UGP_RefubishTimes)
                                                        {
                                                            int rs = 0;
                                                            // The publish date and end date are updated the same
                                                            // way as in the republish branch.
                                                            if (ed.SD_Date == 0)
                                                            {
                                                                rs = draleviaCommon.Function.UpdateSD_refurbish("i_Demand", sWhere, "SD_PublishDate='" + draleviaCommon.Utils.GetDateTime() + "'");
                                                            }
                                                            else
                                                            {
                                                                rs = draleviaCommon.Function.UpdateSD_refurbish("i_Demand", sWhere, "SD_PublishDate='" + draleviaCommon.Utils.GetDateTime() + "', SD_EndDate='" + System.DateTime.Now.AddDays(ed.SD_Date) + "'");

                                                            }
                                                            if (rs >= 0)
                                                            {
                                                                // When the site setting WI_RefurbishInfo is
                                                                // non-empty, it is parsed as a decimal and passed to
                                                                // updateUserFictitiouCount for this user. A
                                                                // non-numeric value throws after the demand row has
                                                                // already been updated, and the outer catch logs it.
                                                                DataTable ssr = WebInfoFactory.GetWebInfo();
                                                                if (ssr.Rows.Count > 0)
                                                                {
                                                                    if (ssr.Rows[0]["WI_RefurbishInfo"].ToString() != "")
                                                                    {
                                                                        UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")), Convert.ToDecimal(ssr.Rows[0]["WI_RefurbishInfo"].ToString()));
                                                                    }
                                                                }
                                                                page_err = 1;
                                                                msgbox_text = "<a href=\"" + WebURL + "user/buylistdated." + Suffix + "\">您选择中的信息已被刷新！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                                meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylistdated." + Suffix + "\"> ";
                                                                msgbox_url = "" + WebURL + "user/buylistdated." + Suffix + "";
                                                            }
                                                            else
                                                            {
                                                                page_err = 1;
                                                                msgbox_text = "<a href=\"" + WebURL + "user/buylistdated." + Suffix + "\">您选择中的信息刷新失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                                meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylistdated." + Suffix + "\"> ";
                                                                msgbox_url = "" + WebURL + "user/buylistdated." + Suffix + "";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            page_err = 1;
                                                            // The limit-exceeded messages set no meta or
                                                            // msgbox_url, so no automatic redirect is added.
                                                            msgbox_text = "<a href=\"" + WebURL + "user/buylistdated." + Suffix + "\">该用户在一段时间内对一条信息只能能刷新" + euser.UGP_RefubishTimes + "次！</a>";

                                                        }
                                                    }
                                                    else
                                                    {
                                                        page_err = 1;
                                                        msgbox_text = "<a href=\"" + WebURL + "user/buylistdated." + Suffix + "\">该用户一次只能刷新" + euser.UGP_RefubishNum + "条记录！</a>";

                                                    }
                                                }
                                                else
                                                {
                                                    page_err = 1;
                                                    msgbox_text = "<a href=\"" + WebURL + "user/buylistdated." + Suffix + "\">该用户已超出设置的时间,所以不能刷新信息！</a>";

                                                }
                                            }

                                        }
                                        else
                                        {
                                            // A demand with no refresh record is checked only
                                            // against the selection size. The time-window and
                                            // per-item count checks above apply only to demands
                                            // that already have a record.
                                            if (cou <= euser.UGP_RefubishNum)
                                            {
                                                ursm.U_ID = Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID"));
                                                ursm.S_ID = Convert.ToInt64(idall[i].ToString());
                                                ursm.S_Type = "buy";
                                                ursm.S_Bdate = ed.SD_PublishDate;
                                                ursm.S_Edate = System.DateTime.Now;
                                                ursm.S_Cnum = 1;
                                                ursm.S_Tnum = cou;
                                                // The new record starts with S_Cnum=1, so the next
                                                // refresh of this demand takes the existing-record
                                                // path above.
                                                UserRefurbishSet.add(ursm);

                                                int rs = 0;
                                                if (ed.SD_Date == 0)
                                                {
                                                    rs = draleviaCommon.Function.UpdateSD_refurbish("i_Demand", sWhere, "SD_PublishDate='" + draleviaCommon.Utils.GetDateTime() + "'");
                                                }
                                                else
                                                {
                                                    rs = draleviaCommon.Function.UpdateSD_refurbish("i_Demand", sWhere, "SD_PublishDate='" + draleviaCommon.Utils.GetDateTime() + "', SD_EndDate='" + System.DateTime.Now.AddDays(ed.SD_Date) + "'");

                                                }
                                                if (rs >= 0)
                                                {
                                                    DataTable ssr = WebInfoFactory.GetWebInfo();
                                                    if (ssr.Rows.Count > 0)
                                                    {
                                                        if (ssr.Rows[0]["WI_RefurbishInfo"].ToString() != "")
                                                        {
                                                            UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")), Convert.ToDecimal(ssr.Rows[0]["WI_RefurbishInfo"].ToString()));
                                                        }
                                                    }
                                                    page_err = 1;
                                                    msgbox_text = "<a href=\"" + WebURL + "user/buylistdated." + Suffix + "\">您选择中的信息已被刷新！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                    meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylistdated." + Suffix + "\"> ";
                                                    msgbox_url = "" + WebURL + "user/buylistdated." + Suffix + "";
                                                }
                                                else
                                                {
                                                    page_err = 1;
                                                    msgbox_text = "<a href=\"" + WebURL + "user/buylistdated." + Suffix + "\">您选择中的信息刷新失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                                    meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylistdated." + Suffix + "\"> ";
                                                    msgbox_url = "" + WebURL + "user/buylistdated." + Suffix + "";
                                                }
                                            }
                                            else
                                            {
                                                page_err = 1;
                                                msgbox_text = "<a href=\"" + WebURL + "user/buylistdated." + Suffix + "\">该用户一次只能刷新" + euser.UGP_RefubishNum + "条记录！</a>";

                                            }

                                        }
                                    }
                                }
                            }
                            // Runs for every refurbish post, including the blocked and over-limit
                            // cases, so the list always appears with the message.
                            userdemand(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are logged under "user" and not rethrown. The page renders with
                        // whatever fields were set before the failure.
                        BLL.ErrMessage.WriteErrFile(ex, "user");
                    }
                }
            }
            else
            {
                // Without the cookie, only a login message and a 5-second redirect to the login
                // page are prepared; no list data is loaded.
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }
        }

        //会员信息列表
        public void userdemand(Int64 U_ID)
        {
            try
            {
                // PageIndex comes from the query string and defaults to 1. Non-numeric text makes
                // Convert.ToInt32 throw, which the catch below logs, leaving DT unset.
                if (draleviaCommon.XYRequest.GetQueryString("PageIndex").ToString() != "")
                {
                    BPageIndex = Convert.ToInt32(draleviaCommon.XYRequest.GetQueryString("PageIndex").ToString());
                }
                else
                {
                    BPageIndex = 1;
                }
                // SumCount and AuditedCount run the same query: demands not yet expired with
                // A_IsAudited=1.
                SumCount = draleviaCommon.Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", " where SD_EndDate>'" + DateTime.Now + "' and  A_IsAudited=1 and U_ID=" + U_ID.ToString());
                AuditedCount = draleviaCommon.Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", " where SD_EndDate>'" + DateTime.Now + "' and  A_IsAudited=1 and U_ID=" + U_ID.ToString()).ToString();
                IsAuditedCount = draleviaCommon.Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", " where  SD_EndDate>'" + DateTime.Now + "' and A_IsAudited is null and U_ID=" + U_ID.ToString()).ToString();
                // This count has no end-date filter, so it includes both expired and current items
                // with A_IsAudited=0.
                IsNotAuditedCount = draleviaCommon.Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", " where A_IsAudited=0 and U_ID=" + U_ID.ToString()).ToString();

                // The list itself shows expired demands, those with SD_EndDate before now.
                // DateTime.Now is written into the SQL text in the server's current culture
                // format.
                string sWhere = " where SD_EndDate<'" + DateTime.Now + "'  and U_ID=" + U_ID.ToString();
                BPageSize = 20;
                // The pager total is taken before the buyselect and buyname filters are added.
                // With 45 expired items and a filter that matches 5, FPage still builds 3 pages of
                // 20.
                BPageCount = draleviaCommon.Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", sWhere);
                FPage(BPageIndex, "buylistdated." + Suffix + "", BPageCount, BPageSize);
                if (draleviaCommon.XYRequest.GetFormString("buyselect") != "")
                {
                    // "all" keeps the base filter. A numeric value adds an SD_Flag match, and any
                    // other text is ignored.
                    if (draleviaCommon.XYRequest.GetFormString("buyselect") == "all")
                    {
                        sWhere = " where SD_EndDate<'" + DateTime.Now + "'  and U_ID=" + U_ID.ToString();
                    }
                    else
                    {
                        int flag;
                        if (int.TryParse(draleviaCommon.XYRequest.GetFormString("buyselect"), out flag))
                        {
                            sWhere = sWhere + " and  SD_Flag=" + flag;
                        }
                    }
                }
                if (draleviaCommon.XYRequest.GetFormString("buyname") != "")
                {
                    // The title must match exactly. Single quotes are doubled so the value stays
                    // inside the SQL string literal.
                    sWhere = sWhere + "  and SD_Title='" + draleviaCommon.XYRequest.GetFormString("buyname").Replace("'", "''") + "'";
                }

                // Fetches page BPageIndex of BPageSize rows from the view, newest publish date
                // first, keyed on SD_ID.
                DT = draleviaCommon.Function.GetPages(BPageSize, BPageIndex, sWhere, " order by SD_PublishDate desc ", " uv_Demand_UserInfo_City_Province ", " * ", " SD_ID ");
                // This uses the same filter as BPageCount, so the two hold the same number.
                buycountdated = draleviaCommon.Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", " where SD_EndDate<'" + DateTime.Now + "' and U_ID=" + U_ID.ToString());

            }
            catch (Exception ex)
            {
                BLL.ErrMessage.WriteErrFile(ex, "user");
            }
        }

        /// <summary>
        /// Returns true only if every comma-separated part parses as an Int64 and matches a row
        /// with that SD_ID and U_ID. It runs one count query per part and stops at the first
        /// failure. For "5,7", where 7 belongs to another user, it returns false. An empty string
        /// splits to one empty part, which fails to parse, so it also returns false. Duplicate IDs
        /// are each checked and pass.
        /// </summary>
        private bool IsOwnDemand(string ids, Int64 U_ID)
        {
            foreach (string s in ids.Split(','))
            {
                Int64 sid;
                if (!Int64.TryParse(s, out sid) || draleviaCommon.Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", " where SD_ID=" + sid.ToString() + " and U_ID=" + U_ID.ToString()) <= 0)
                {
                    return false;
                }
            }
            return true;
        }

    }
}
