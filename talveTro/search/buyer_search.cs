/*
 * Runs every search step in the constructor of a page class. It reads the query values, picks one
 * of four listing modules, and builds three things from the same inputs: a SQL filter, a URL
 * fragment for paging links, and SEO text. Results land in public fields and in base-page members:
 * BPageIndex, BPageSize, Count, strSearchWhere, strPageSeachWhere, BPageURL and the SEO_ fields.
 * The order of steps matters. SEO text is built from the full search term before searchkey is
 * shortened, and the paging URL is trimmed last. Any exception stops setup midway, and only the
 * catch runs after it.
 */
using System;
using System.Data;
using System.Web;

namespace talveTro.search
{    
    /// <summary>
    /// Has no methods besides the constructor, so the fields below only receive values when an
    /// instance is created on a GET.
    /// </summary>
    public class buyer_search : draleviaFactory.BasePage
    {
        /// <summary>
        /// Holds the search term for display. It is the keyword when one is sent and the category
        /// name when only a category is chosen. At the end of setup it is passed through
        /// IsLength(12, …).
        /// </summary>
        public string searchkey = "";
        /// <summary>
        /// Copied from the query string as received, with no check on its value.
        /// </summary>
        public string showstyle = "";
        /// <summary>
        /// Holds category rows for the chosen module. These are the children of the selected
        /// category, or the top-level categories when none is selected. It stays an empty table on
        /// a postback or an unknown flag.
        /// </summary>
        public DataTable dt = new DataTable();
        public int KCount = 0;

        /// <summary>
        /// Set to the flag text of the case that matched, one of "offer", "machining", "investment"
        /// or "service". Otherwise it stays "".
        /// </summary>
        public string moduleflag = "";
        public string linkmodule = "";
        /// <summary>
        /// Search page across four listing modules, chosen by the flag query value. On a GET it
        /// builds a SQL where clause from the query, a matching query string in strSearchWhere for
        /// paging links, the row Count and the SEO text. Postbacks do nothing. A missing or unknown
        /// flag matches no case, so moduleflag, dt, Count and the SEO fields keep their defaults.
        /// </summary>
        public buyer_search()
        {
            // The try covers everything from the first query read to the URL trim. A failure at
            // any point leaves the later fields at their defaults.
            try
            {
                // Created once and used only inside a case, to load that module's SEO template by
                // id.
                BLL.SEOInfo seob = new BLL.SEOInfo();
                // Set before the postback test, so it holds on postbacks as well as GETs.
                SEO_robots = true;
                if (ispost)
                {
                }
                else
                {

                    // searchkey and keyword start from the same query value. searchkey may be
                    // replaced by the category name and is passed through IsLength later. keyword
                    // stays as sent and drives the title filter.
                    searchkey = draleviaCommon.XYRequest.GetQueryString("keyword");
                    // Read a second time rather than copied from searchkey, so later changes to
                    // searchkey never reach the title filter.
                    string keyword = draleviaCommon.XYRequest.GetQueryString("keyword");
                    showstyle = draleviaCommon.XYRequest.GetQueryString("showstyle");
                    // Read as raw strings. pt_id, provinceid, cid and date reach the SQL text only
                    // after IsNumber passes and the value is neither "" nor "0".
                    string ptid = draleviaCommon.XYRequest.GetQueryString("pt_id");
                    // Used by every module as a Province_ID filter.
                    string provinceid = draleviaCommon.XYRequest.GetQueryString("provinceid");
                    // Used by every module as a C_ID filter.
                    string cid = draleviaCommon.XYRequest.GetQueryString("cid");
                    // Takes a day count that selects a publish-date window.
                    string issuedate = draleviaCommon.XYRequest.GetQueryString("date");

                    // Every later clause starts with "and", so each one narrows this base of
                    // audited rows.
                    string whereString = " where  A_IsAudited = 1 ";

                    // A non-numeric pageindex makes Convert.ToInt32 throw. The catch below then
                    // skips all remaining setup, so no filter or count is built.
                    if (draleviaCommon.XYRequest.GetQueryString("pageindex").ToString() != "")
                    {
                        // Zero or negative values are not rejected here. They go into BPageIndex
                        // as parsed.
                        BPageIndex = Convert.ToInt32(draleviaCommon.XYRequest.GetQueryString("pageindex").ToString());
                    }
                    else
                    {
                        // With no pageindex value, paging starts at the first page.
                        BPageIndex = 1;
                    }

                    // An absent pagesize is stored as 0.
                    if (draleviaCommon.XYRequest.GetQueryString("pagesize") != "") BPageSize = Convert.ToInt32(draleviaCommon.XYRequest.GetQueryString("pagesize")); else BPageSize = 0;

                    // Receives the module's SEO template once a case runs; otherwise stays null.
                    Model.SEOInfoInfo seom = null;
         
                    // Reads module settings by module name. Each case uses it to fetch the list of
                    // flag values marked "buy".
                    BLL.ModuleConfig bll=new BLL.ModuleConfig();
                    // flag and flagstring are shared by all cases, and each case resets flagstring
                    // before its loop.
                    string[] flag=null;
                    string flagstring="";

                    // Each module has its own SEO template id and category table: offer uses 1,
                    // machining 2, investment 3 and service 4, with m_id matching.
                    switch (draleviaCommon.XYRequest.GetQueryString("flag"))
                    {
                        // Offer listings are counted from the uv_Supply_UserInfo_City_Province
                        // view and filtered on SD_ columns.
                        case "offer":
                            // Set first, so it is kept even when a later step in this case throws.
                            moduleflag = "offer";

                            // The expiry cutoff is DateTime.Now formatted in the server culture
                            // inside quotes, so the database must parse that format. The clause
                            // can start with 'and' directly because whereString ends in a space.
                            whereString = whereString + "and SD_IsSupply = 1 and SD_EndDate > '" + DateTime.Now + "' ";
                            seom = seob.GetSEOInfoInfo(1);

                            // A category id reaches the SQL text only after IsNumber passes; '0'
                            // or empty means no category. With a category, dt holds its child
                            // categories. Without one, dt holds the top-level categories (parent
                            // 0).
                            if (ptid != "0" && ptid != "" && draleviaCommon.Utils.IsNumber(ptid))
                            {
                                // The selected id goes into the parent filter, so dt lists the
                                // next level down, ordered by PT_ID.
                                dt = draleviaCommon.Function.GetDataTable(" where PT_ParentID=" + ptid + " and m_id=1 ", " order by PT_ID ", "b_ProductType");
                                // The listing filter matches the selected category id exactly, not
                                // its child categories.
                                whereString = whereString + " and PT_ID=" + ptid;
                                // Each accepted parameter adds "&name=value" to strSearchWhere in
                                // the same order as its SQL clause. Example: category 12 and
                                // province 3 add "&pt_id=12&provinceid=3".
                                strSearchWhere += "&pt_id=" + ptid;
                                // With no keyword, the category name becomes searchkey, so a
                                // category-only search still gets SEO text.
                                if (searchkey == "")
                                {
                                    // The id already passed IsNumber, so Convert.ToInt64 receives
                                    // digits only.
                                    draleviaFactory.ProductType ebpt = new draleviaFactory.ProductType();
                                    draleviaFactory.EProductType bpt = ebpt.GetDataReader(Convert.ToInt64(ptid));
                                    // Replaces searchkey only when no keyword was sent, so an
                                    // explicit keyword always takes priority over the category
                                    // name.
                                    searchkey = bpt.PT_Name;
                                    bpt = null; ebpt = null;
                                }
                            }
                            else
                            {
                                dt = draleviaCommon.Function.GetDataTable(" where PT_ParentID=0 and m_id=1 ", " order by PT_ID ", "b_ProductType");
                            }
                            // With neither keyword nor category, searchkey is empty and the SEO
                            // fields keep the base page's values.
                            if (searchkey != "")
                            {
                                if (seom != null)
                                {
                                    // The title is the bare term; the module template is used only
                                    // for the description and keywords.
                                    SEO_title = searchkey;
                                    // The description is appended to whatever the base page
                                    // already holds, while the title and keywords are overwritten.
                                    SEO_description += seom.SO_ListDSP.Replace("{keyword}", searchkey);
                                    SEO_keywords = seom.SO_ListKW.Replace("{keyword}", searchkey);
                                }
                            }
                            // Tested against keyword rather than searchkey, so a category name
                            // alone never becomes a title filter.
                            if (keyword != "")
                            {
                                // Single quotes are doubled so the keyword stays inside the string
                                // literal. Any % and _ in it still act as LIKE wildcards.
                                whereString = whereString + " and SD_Title like '%" + keyword.Replace("'", "''") + "%'";
                                // The keyword is appended to the link fragment exactly as
                                // received.
                                strSearchWhere += "&keyword=" + keyword;
                                // Only the "IsMaching" flags that are set add the keyword again,
                                // and each flag controls one field.
                                if (seom != null)
                                {
                                    // The title and description join the keyword with '_', the
                                    // keywords field with '+'. Example: keyword 'pipe' with the
                                    // title flag set gives the title 'pipe_pipe', because
                                    // searchkey holds the same value.
                                    if (seom.SO_ListTitleIsMaching) SEO_title = SEO_title + "_" + keyword;
                                    if (seom.SO_ListDSPIsMaching) SEO_description = SEO_description + "_" + keyword;
                                    if (seom.SO_ListKWIsMaching) SEO_keywords = SEO_keywords + "+" + keyword;
                                }
                            }
                            // Province and city filters follow the same rule as the category:
                            // numeric and not '0', otherwise ignored.
                            if (provinceid != "" && provinceid != "0" && (draleviaCommon.Utils.IsNumber(provinceid)))
                            {
                                // Province and city filters can be combined; both are ANDed onto
                                // the clause.
                                whereString = whereString + " and Province_ID=" + provinceid;
                                strSearchWhere += "&provinceid=" + provinceid;
                            }
                            if (cid != "0" && cid != "" && (draleviaCommon.Utils.IsNumber(cid)))
                            {
                                // Filters on C_ID independently of the province value.
                                whereString = whereString + " and C_ID=" + cid;
                                strSearchWhere += "&cid=" + cid;
                            }
                            // Date window built from culture-formatted short dates, each standing
                            // for midnight of its day. On day D, the value 1 gives D to D+1, and
                            // 3, 7, 15 or 30 give D-n to D. Any other number leaves both bounds
                            // empty, so the clause compares against two empty strings.
                            if (issuedate != "0" && issuedate != "" && (draleviaCommon.Utils.IsNumber(issuedate)))
                            {

                                // Both bounds start empty, and only the five listed day counts
                                // fill them.
                                string begintime = "";
                                string endtime = "";
                                // Compared as text, so "07" passes IsNumber but matches no case,
                                // and both bounds stay empty.
                                switch (issuedate)
                                {
                                    case "1":
                                        // For "1" the window runs from today's date to tomorrow's,
                                        // so it covers all of today.
                                        begintime = DateTime.Now.ToShortDateString();
                                        endtime = DateTime.Now.AddDays(1).ToShortDateString();
                                        break;
                                    case "3":
                                        // For "3" to "30" the upper bound is today's date, not
                                        // tomorrow's, so rows published later today fall outside
                                        // the window.
                                        begintime = DateTime.Now.AddDays(-3).ToShortDateString();
                                        endtime = DateTime.Now.ToShortDateString();
                                        break;
                                    case "7":
                                        begintime = DateTime.Now.AddDays(-7).ToShortDateString();
                                        endtime = DateTime.Now.ToShortDateString();
                                        break;
                                    case "15":
                                        begintime = DateTime.Now.AddDays(-15).ToShortDateString();
                                        endtime = DateTime.Now.ToShortDateString();
                                        break;
                                    case "30":
                                        begintime = DateTime.Now.AddDays(-30).ToShortDateString();
                                        endtime = DateTime.Now.ToShortDateString();
                                        break;
                                    default:
                                        break;
                                }
                                // Example: date=7 gives a window from the short date seven days
                                // back up to today's short date, and the parameter is kept in the
                                // link fragment as "&date=7".
                                whereString = whereString + " and SD_PublishDate between '" + begintime + "' and '" + endtime + "' ";
                                strSearchWhere += "&date=" + issuedate;
                            }

                        // The module config Items holds entries split by '&' and fields split by
                        // '$'. Field 0 is the flag value and field 3 the buy or sell mark.
                        // Example: '2$a$b$buy&5$c$d$sell' gives ' SD_Flag=2'. An entry with fewer
                        // than four fields throws, and the catch ends the page setup.
                        flag = bll.GetInfo("offer").Items.Split('&');
                        // Reset before the loop so the first "buy" entry starts without "or".
                        flagstring = "";
                        // Entries are visited in stored order, and each matching one adds one
                        // equality test.
                        for (int i = 0; i < flag.Length; i++)
                        {
                            // Comparison is exact and case-sensitive, so only the text "buy" in
                            // field 3 counts.
                            if (flag[i].Split('$')[3].ToString() == "buy")
                            {
                                if (flagstring != "")
                                    flagstring = flagstring + " or SD_Flag=" + flag[i].Split('$')[0].ToString();
                                else
                                    flagstring = flagstring + " SD_Flag=" + flag[i].Split('$')[0].ToString();
                            }
                        }

                        // The OR list is wrapped in parentheses so it does not mix with the
                        // earlier ANDs. With no entry marked buy, flagstring stays empty and the
                        // clause is " and ()".
                        whereString = whereString + " and ("+flagstring + ")";
                            // Count is the total of matching rows for the pager. strPageSeachWhere
                            // keeps the same clause for paging.
                            Count = draleviaCommon.Function.GetRows("uv_Supply_UserInfo_City_Province", "SD_ID", whereString);
                            // Receives the full finished clause, including the flag group, so the
                            // paged query matches the same rows as Count.
                            strPageSeachWhere = whereString;
                            break;
                        // Machining listings are counted from uv_Demand_UserInfo_City_Province and
                        // use the MT_ category columns.
                        case "machining":
                            moduleflag = "machining";

                            // Same steps as offer, but against the machining category table and
                            // the demand view.
                            whereString = whereString + " and SD_IsSupply = 1 and SD_EndDate > '" + DateTime.Now + "' ";
                            // Template 2 belongs to machining and supplies its SEO text.
                            seom = seob.GetSEOInfoInfo(2);

                            if (ptid != "0" && ptid != "" && draleviaCommon.Utils.IsNumber(ptid))
                            {
                                // The category rows come from i_MachiningType filtered by m_id 2,
                                // ordered by MT_ID.
                                dt = draleviaCommon.Function.GetDataTable(" where MT_ParentID=" + ptid + " and m_id=2 ", " order by MT_ID ", "i_MachiningType");
                                // The listing filter matches MT_ID exactly.
                                whereString = whereString + " and MT_ID=" + ptid;
                                strSearchWhere += "&pt_id=" + ptid;
                                if (searchkey == "")
                                {
                                    BLL.MachiningType bmt = new BLL.MachiningType();
                                    // The category name comes from BLL.MachiningType instead of
                                    // the ProductType reader used by offer.
                                    searchkey = bmt.GetMachiningTypeName(Convert.ToInt64(ptid));
                                    bmt = null;
                                }
                            }
                            else
                            {
                                dt = draleviaCommon.Function.GetDataTable(" where MT_ParentID=0 and m_id=2 ", " order by MT_ID ", "i_MachiningType");
                            }
                            // As in offer, SEO text is set only when there is a term to fill the
                            // template.
                            if (searchkey != "")
                            {
                                if (seom != null)
                                {
                                    SEO_title = searchkey;
                                    SEO_description += seom.SO_ListDSP.Replace("{keyword}", searchkey);
                                    SEO_keywords = seom.SO_ListKW.Replace("{keyword}", searchkey);
                                }
                            }
                            if (keyword != "")
                            {
                                // The keyword is matched against SD_Title, with quotes doubled.
                                whereString = whereString + " and SD_Title like '%" + keyword.Replace("'", "''") + "%'";
                                // Appends the keyword to the paging fragment exactly as received.
                                strSearchWhere += "&keyword=" + keyword;
                                if (seom.SO_ListTitleIsMaching) SEO_title = SEO_title + "_" + keyword;
                                if (seom.SO_ListDSPIsMaching) SEO_description = SEO_description + "_" + keyword;
                                if (seom.SO_ListKWIsMaching) SEO_keywords = SEO_keywords + "+" + keyword;
                            }
                            // Province filter, applied on the same terms as in offer.
                            if (provinceid != "0" && provinceid != "" && (draleviaCommon.Utils.IsNumber(provinceid)))
                            {
                                whereString = whereString + " and Province_ID=" + provinceid;
                                strSearchWhere += "&provinceid=" + provinceid;
                            }
                            // City filter, applied on the same terms as in offer.
                            if (cid != "0" && cid != "" && (draleviaCommon.Utils.IsNumber(cid)))
                            {
                                whereString = whereString + " and C_ID=" + cid;
                                strSearchWhere += "&cid=" + cid;
                            }
                            // The date window is built the same way as in offer and applied to
                            // SD_PublishDate.
                            if (issuedate != "0" && issuedate != "" && (draleviaCommon.Utils.IsNumber(issuedate)))
                            {
                                string begintime = "";
                                string endtime = "";
                                switch (issuedate)
                                {
                                    case "1":
                                        begintime = DateTime.Now.ToShortDateString();
                                        endtime = DateTime.Now.AddDays(1).ToShortDateString();
                                        break;
                                    case "3":
                                        begintime = DateTime.Now.AddDays(-3).ToShortDateString();
                                        endtime = DateTime.Now.ToShortDateString();
                                        break;
                                    case "7":
                                        begintime = DateTime.Now.AddDays(-7).ToShortDateString();
                                        endtime = DateTime.Now.ToShortDateString();
                                        break;
                                    case "15":
                                        begintime = DateTime.Now.AddDays(-15).ToShortDateString();
                                        endtime = DateTime.Now.ToShortDateString();
                                        break;
                                    case "30":
                                        begintime = DateTime.Now.AddDays(-30).ToShortDateString();
                                        endtime = DateTime.Now.ToShortDateString();
                                        break;
                                    default:
                                        break;
                                }
                                whereString = whereString + " and SD_PublishDate between '" + begintime + "' and '" + endtime + "' ";
                                strSearchWhere += "&date=" + issuedate;
                            }

                            // The flag list comes from the "machining" module config and goes into
                            // the SD_Flag group.
                            flag = bll.GetInfo("machining").Items.Split('&');
                            flagstring = "";
                            for (int i = 0; i < flag.Length; i++)
                            {
                                if (flag[i].Split('$')[3].ToString() == "buy")
                                {
                                    if (flagstring != "")
                                        flagstring = flagstring + " or SD_Flag=" + flag[i].Split('$')[0].ToString();
                                    else
                                        flagstring = flagstring + " SD_Flag=" + flag[i].Split('$')[0].ToString();
                                }
                            }

                            // The SD_Flag group is wrapped in parentheses before it is appended to
                            // the clause.
                            whereString = whereString + " and (" +flagstring + ")";
                            // Rows are counted by SD_ID in the demand view.
                            Count = draleviaCommon.Function.GetRows("uv_Demand_UserInfo_City_Province", "SD_ID", whereString);
                            // The same clause is kept for the paged query.
                            strPageSeachWhere = whereString;
                            break;
                        // Investment listings use IBI_ columns and the Uv_BusinessListInfo view.
                        case "investment":
                            moduleflag = "investment";

                            // An investment listing counts when IBI_Pause is 1 and IBI_EndTime is
                            // later than now.
                            whereString = whereString + " and IBI_Pause = 1 and IBI_EndTime > '" + DateTime.Now + "' ";
                            // Template 3 belongs to investment.
                            seom = seob.GetSEOInfoInfo(3);

                            if (ptid != "0" && ptid != "" && draleviaCommon.Utils.IsNumber(ptid))
                            {
                                // Category rows come from i_InviteBusinessType filtered by m_id 3,
                                // ordered by IT_ID.
                                dt = draleviaCommon.Function.GetDataTable(" where IT_ParentID=" + ptid + " and m_id=3 ", " order by IT_ID ", "i_InviteBusinessType");
                                // Filters the listings on IT_ID exactly.
                                whereString = whereString + " and IT_ID=" + ptid;
                                strSearchWhere += "&pt_id=" + ptid;
                                if (searchkey == "")
                                {
                                    BLL.InviteBusinessType bit = new BLL.InviteBusinessType();
                                    // The name lookup uses BLL.InviteBusinessType.
                                    searchkey = bit.GetInviteBusinessTypeName(Convert.ToInt64(ptid));
                                    bit = null;
                                }
                            }
                            else
                            {
                                dt = draleviaCommon.Function.GetDataTable(" where IT_ParentID=0 and m_id=3 ", " order by IT_ID ", "i_InviteBusinessType");
                            }
                            // SEO text is set only when a term exists.
                            if (searchkey != "")
                            {
                                if (seom != null)
                                {
                                    SEO_title = searchkey;
                                    SEO_description += seom.SO_ListDSP.Replace("{keyword}", searchkey);
                                    SEO_keywords = seom.SO_ListKW.Replace("{keyword}", searchkey);
                                }
                            }
                            if (keyword != "")
                            {
                                // The title filter runs on IBI_Title instead of SD_Title.
                                whereString = whereString + "  and IBI_Title like '%" + keyword.Replace("'", "''") + "%'";
                                strSearchWhere += "&keyword=" + keyword;
                                // Skipped when no template was loaded.
                                if (seom != null)
                                {
                                    if (seom.SO_ListTitleIsMaching) SEO_title = SEO_title + "_" + keyword;
                                    if (seom.SO_ListDSPIsMaching) SEO_description = SEO_description + "_" + keyword;
                                    if (seom.SO_ListKWIsMaching) SEO_keywords = SEO_keywords + "+" + keyword;
                                }
                            }
                            // The province filter follows the same numeric rule as the category.
                            if (provinceid != "0" && provinceid != "" && (draleviaCommon.Utils.IsNumber(provinceid)))
                            {
                                whereString = whereString + " and Province_ID=" + provinceid;
                                strSearchWhere += "&provinceid=" + provinceid;
                            }
                            // The city filter follows the same numeric rule.
                            if (cid != "0" && cid != "" && (draleviaCommon.Utils.IsNumber(cid)))
                            {
                                whereString = whereString + " and C_ID=" + cid;
                                strSearchWhere += "&cid=" + cid;
                            }
                            // The same day-count switch as the other modules.
                            if (issuedate != "" && issuedate != "0" && (draleviaCommon.Utils.IsNumber(issuedate)))
                            {
                                string begintime = "";
                                string endtime = "";
                                switch (issuedate)
                                {
                                    case "1":
                                        begintime = DateTime.Now.ToShortDateString();
                                        endtime = DateTime.Now.AddDays(1).ToShortDateString();
                                        break;
                                    case "3":
                                        begintime = DateTime.Now.AddDays(-3).ToShortDateString();
                                        endtime = DateTime.Now.ToShortDateString();
                                        break;
                                    case "7":
                                        begintime = DateTime.Now.AddDays(-7).ToShortDateString();
                                        endtime = DateTime.Now.ToShortDateString();
                                        break;
                                    case "15":
                                        begintime = DateTime.Now.AddDays(-15).ToShortDateString();
                                        endtime = DateTime.Now.ToShortDateString();
                                        break;
                                    case "30":
                                        begintime = DateTime.Now.AddDays(-30).ToShortDateString();
                                        endtime = DateTime.Now.ToShortDateString();
                                        break;
                                    default:
                                        break;
                                }
                                // Investment filters on IBI_PublishDate and service on S_AddTime,
                                // while offer and machining use SD_PublishDate.
                                whereString = whereString + " and IBI_PublishDate between '" + begintime + "' and '" + endtime + "' ";
                                // Appends the day count as "&date=" so paging links keep the
                                // window.
                                strSearchWhere += "&date=" + issuedate;
                            }

                            // Reads the entries of the "investment" module config.
                            flag = bll.GetInfo("investment").Items.Split('&');
                            flagstring = "";
                            for (int i = 0; i < flag.Length; i++)
                            {
                                // Investment matches on IBI_Sign instead of SD_Flag.
                                if (flag[i].Split('$')[3].ToString() == "buy")
                                {
                                    // Entries join with " or " after the first one, as in offer.
                                    if (flagstring != "")
                                        flagstring = flagstring + " or IBI_Sign=" + flag[i].Split('$')[0].ToString();
                                    else
                                        flagstring = flagstring + " IBI_Sign=" + flag[i].Split('$')[0].ToString();
                                }
                            }

                            // The IBI_Sign group is wrapped in parentheses before being appended.
                            whereString = whereString + " and (" + flagstring + ")";
                            // Counted by IBI_ID in Uv_BusinessListInfo.
                            Count = draleviaCommon.Function.GetRows("Uv_BusinessListInfo", "IBI_ID", whereString);
                            // The same clause is reused for paging.
                            strPageSeachWhere = whereString;
                            break;
                        // Service listings use S_ columns and the uv_Surrogateinfo view.
                        case "service":
                            moduleflag = "service";

                            // A service listing counts when S_Pause is 1 and S_EndTime is later
                            // than now. Its categories come from i_ServiceType under m_id 4.
                            whereString = whereString + " and S_Pause = 1 and S_EndTime > '" + DateTime.Now + "' ";
                            // Template 4 belongs to service.
                            seom = seob.GetSEOInfoInfo(4);

                            if (ptid != "0" && ptid != "" && draleviaCommon.Utils.IsNumber(ptid))
                            {
                                // Category rows come from i_ServiceType, ordered by ST_ID.
                                dt = draleviaCommon.Function.GetDataTable(" where ST_ParentID=" + ptid + " and m_id=4 ", " order by ST_ID ", "i_ServiceType");
                                // Filters the listings on ST_ID exactly.
                                whereString = whereString + " and ST_ID=" + ptid;
                                strSearchWhere += "&pt_id=" + ptid;
                                if (searchkey == "")
                                {
                                    BLL.ServiceType st = new BLL.ServiceType();
                                    // The name lookup uses BLL.ServiceType.
                                    searchkey = st.GetServiceTypeName(Convert.ToInt64(ptid));
                                    st = null;
                                }
                            }
                            else
                            {
                                dt = draleviaCommon.Function.GetDataTable(" where ST_ParentID=0 and m_id=4 ", " order by ST_ID ", "i_ServiceType");
                            }
                            // SEO text is set only when a term exists.
                            if (searchkey != "")
                            {
                                if (seom != null)
                                {
                                    SEO_title = searchkey;
                                    SEO_description += seom.SO_ListDSP.Replace("{keyword}", searchkey);
                                    SEO_keywords = seom.SO_ListKW.Replace("{keyword}", searchkey);
                                }
                            }
                            if (keyword != "")
                            {
                                // The title filter runs on S_Title.
                                whereString = whereString + "  and S_Title like '%" + keyword.Replace("'", "''") + "%'";
                                strSearchWhere += "&keyword=" + keyword;
                                // Skipped when no template was loaded.
                                if (seom != null)
                                {
                                    if (seom.SO_ListTitleIsMaching) SEO_title = SEO_title + "_" + keyword;
                                    if (seom.SO_ListDSPIsMaching) SEO_description = SEO_description + "_" + keyword;
                                    if (seom.SO_ListKWIsMaching) SEO_keywords = SEO_keywords + "+" + keyword;
                                }
                            }
                            // Province filter.
                            if (provinceid != "0" && provinceid != "" && (draleviaCommon.Utils.IsNumber(provinceid)))
                            {
                                whereString = whereString + " and Province_ID=" + provinceid;
                                strSearchWhere += "&provinceid=" + provinceid;
                            }
                            // City filter.
                            if (cid != "0" && cid != "" && (draleviaCommon.Utils.IsNumber(cid)))
                            {
                                whereString = whereString + " and C_ID=" + cid;
                                strSearchWhere += "&cid=" + cid;
                            }
                            // The same day-count switch as the other modules.
                            if (issuedate != "0" && issuedate != "" && (draleviaCommon.Utils.IsNumber(issuedate)))
                            {
                                string begintime = "";
                                string endtime = "";
                                switch (issuedate)
                                {
                                    case "1":
                                        begintime = DateTime.Now.ToShortDateString();
                                        endtime = DateTime.Now.AddDays(1).ToShortDateString();
                                        break;
                                    case "3":
                                        begintime = DateTime.Now.AddDays(-3).ToShortDateString();
                                        endtime = DateTime.Now.ToShortDateString();
                                        break;
                                    case "7":
                                        begintime = DateTime.Now.AddDays(-7).ToShortDateString();
                                        endtime = DateTime.Now.ToShortDateString();
                                        break;
                                    case "15":
                                        begintime = DateTime.Now.AddDays(-15).ToShortDateString();
                                        endtime = DateTime.Now.ToShortDateString();
                                        break;
                                    case "30":
                                        begintime = DateTime.Now.AddDays(-30).ToShortDateString();
                                        endtime = DateTime.Now.ToShortDateString();
                                        break;
                                    default:
                                        break;
                                }
                                whereString = whereString + " and S_AddTime between '" + begintime + "' and '" + endtime + "' ";
                                // Appends the day count as "&date=" for paging links.
                                strSearchWhere += "&date=" + issuedate;
                            }

                            // Reads the entries of the "service" module config.
                            flag = bll.GetInfo("service").Items.Split('&');
                            flagstring = "";
                            for (int i = 0; i < flag.Length; i++)
                            {
                                // Only entries marked "buy" add an S_Flag test.
                                if (flag[i].Split('$')[3].ToString() == "buy")
                                {
                                    if (flagstring != "")
                                        flagstring = flagstring + " or S_Flag=" + flag[i].Split('$')[0].ToString();
                                    else
                                        flagstring = flagstring + " S_Flag=" + flag[i].Split('$')[0].ToString();
                                }
                            }

                            // The S_Flag group is wrapped in parentheses before being appended.
                            whereString = whereString + " and (" + flagstring + ")";
                            // Counted by S_ID in uv_Surrogateinfo.
                            Count = draleviaCommon.Function.GetRows("uv_Surrogateinfo", "S_ID", whereString);
                            // The same clause is reused for paging.
                            strPageSeachWhere = whereString;
                            break;
                    }
                    // searchkey goes through IsLength(12, …) only after the SEO text has used its
                    // full value, so the limit touches only the later copy.
                    searchkey = draleviaCommon.Utils.IsLength(12, searchkey);

                    // In static-URL mode BPageURL is left as the base page set it.
                    if (bogusstatic)
                    {

                    }
                    else
                    {
                        // RawUrl holds the path and query as requested, before any trim.
                        BPageURL = HttpContext.Current.Request.RawUrl;
                        // Cuts from the character before 'pageindex' to the end of the URL, so any
                        // parameters after it are dropped too. Example:
                        // '/s.aspx?flag=offer&pageindex=3&pagesize=20' becomes
                        // '/s.aspx?flag=offer'.
                        if (BPageURL.IndexOf("pageindex") > 0) BPageURL = BPageURL.Remove(BPageURL.IndexOf("pageindex") - 1, BPageURL.Substring(BPageURL.IndexOf("pageindex")).Length + 1);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged under the 'index' tag, and the fields keep whatever was set
                // before the failure.
                BLL.ErrMessage.WriteErrFile(ex, "index");
            }
		}       
	}
}
