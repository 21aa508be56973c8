/*
 * Reads a search request from the query string and, depending on the "flag" value, prepares one of
 * eight listing searches (offer, machining, investment, service, exhibition, brand, company, news)
 * for a page to render. For the chosen module it builds a SQL where clause, a matching
 * query-string fragment, a category table, a result count and SEO title, description and keywords.
 * Most of the output goes into fields inherited from draleviaFactory.BasePage, such as BPageIndex,
 * BPageSize, strSearchWhere, strPageSeachWhere and BPageURL, which the base page and the page
 * markup read after construction. All work happens in the constructor and only when the request is
 * not a postback. Any exception is logged, and fields set before the failure keep their values.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;

using draleviaCommon;
using Model;
using BLL;


namespace talveTro.search
{
    /// <summary>
    /// Search results page whose constructor fills public fields and base-page state; there is no
    /// later event handler here, so everything the page needs must already be set once construction
    /// ends.
    /// </summary>
    public class seller_search : draleviaFactory.BasePage
    {
        /// <summary>
        /// Display form of the search term: HTML-encoded from the "keyword" parameter, replaced by
        /// the category name when the keyword is empty and a numeric category id is given, and
        /// finally passed through Utils.IsLength with 12.
        /// </summary>
        public string searchkey = "";
        /// <summary>
        /// Raw "showstyle" query value, stored unencoded for the page to use.
        /// </summary>
        public string showstyle = "";
        /// <summary>
        /// Category rows shown beside the results: the children of the selected category, or the
        /// top-level categories when no valid numeric id is given.
        /// </summary>
        public DataTable dt = new DataTable();
        /// <summary>
        /// Value returned by Function.GetRows for the chosen module's view, key column and final
        /// where clause; stays 0 if the flag is unknown or an exception occurs before the count.
        /// </summary>
        public int Count = 0;
        /// <summary>
        /// Name of the chosen module, equal to the matched "flag" value; stays empty when the flag
        /// matches no case.
        /// </summary>
        public string moduleflag = "";
        public string linkmodule = "";
        /// <summary>
        /// Builds the whole search state in one pass: read parameters, set paging, pick the module
        /// by flag, append filters in a fixed order, count rows, then compute the paging base URL.
        /// </summary>
        public seller_search()
        {
            try
            {
                // On a postback nothing is recomputed, so the fields keep their initial defaults.
                if (ispost)
                { }
                else
                {
                    // The encoded term is used for display and SEO text; the raw value below is
                    // used for SQL and the query-string fragment.
                    searchkey = HttpUtility.HtmlEncode(XYRequest.GetQueryString("keyword"));
                    // Unencoded keyword; it reaches SQL only through SqlEscape, which doubles
                    // single quotes.
                    string keyword = XYRequest.GetQueryString("keyword");
                    // Encoded copy appended to the SEO fields when a module's matching flags are
                    // on.
                    string seoKeyword = HttpUtility.HtmlEncode(keyword);
                    showstyle = XYRequest.GetQueryString("showstyle");
                    // Category id shared by every module; each case reads it against its own type
                    // table and id column.
                    string ptid = XYRequest.GetQueryString("pt_id");
                    string provinceid = XYRequest.GetQueryString("provinceid");
                    string cid = XYRequest.GetQueryString("cid");
                    // Recency filter in days; only "1", "3", "7", "15" and "30" set a date range
                    // in the switches below.
                    string date = XYRequest.GetQueryString("date");

                    // Every module except news starts from this audited condition; the news case
                    // replaces the whole string.
                    string strWhere = " where  A_IsAudited = 1 ";
                    // An empty pageindex means page 1; a non-numeric value makes Convert.ToInt32
                    // throw, which jumps to the catch and skips the rest of the setup.
                    if (XYRequest.GetQueryString("pageindex").ToString() != "")
                    {
                        BPageIndex = Convert.ToInt32(XYRequest.GetQueryString("pageindex").ToString());
                    }
                    else
                    {
                        BPageIndex = 1;
                    }
                    // An empty pagesize sets BPageSize to 0; any other value must be numeric or
                    // Convert.ToInt32 throws into the catch.
                    if (XYRequest.GetQueryString("pagesize") != "") BPageSize = Convert.ToInt32(XYRequest.GetQueryString("pagesize"));
                    else BPageSize = 0;

                    Model.SEOInfoInfo SEOInfoModel = null;
                    SEOInfo SEOInfoBll = new SEOInfo();
                    ModuleConfig ModuleConfigBll = new ModuleConfig();

                    // Scratch variables shared by the flag-list loops of the offer, machining,
                    // investment and service cases.
                    string[] FlagList = null;
                    int i = 0;
                    string strFlag = "";
                    // The flag picks the module; an unknown or empty flag runs no case, so
                    // strWhere is never counted, Count stays 0 and strPageSeachWhere is not set
                    // here.
                    switch (XYRequest.GetQueryString("flag"))
                    {
                        // Supply listings: filters on the supply flag and end date, product
                        // categories (m_id=1) and SEO record 1.
                        case "offer"://产品供应

                            moduleflag = "offer";
                            // DateTime.Now is turned into text with the current culture format and
                            // compared with SD_EndDate, so only listings ending after this moment
                            // match.
                            strWhere = strWhere + " and SD_IsSupply = 1 " + " and SD_EndDate > '" + DateTime.Now + "' ";
                            // Each module reads its own SEO record by id; a null result skips
                            // every SEO change in this case.
                            SEOInfoModel = SEOInfoBll.GetSEOInfoInfo(1);//获取SEO实体
                            // Zero and empty both mean "no category"; a non-numeric id falls back
                            // to the top-level list and adds no filter.
                            if (ptid != "0" && ptid != "")
                            {
                                if (Utils.IsNumber(ptid))
                                {
                                    // Loads the subcategories of the selected product type so the
                                    // page can narrow the search further.
                                    dt = Function.GetDataTable(" where PT_ParentID=" + ptid + " and m_id=1 ", " order by PT_ID ", "b_ProductType");
                                    strWhere = strWhere + " and PT_ID=" + ptid;
                                    strSearchWhere = strSearchWhere + "&pt_id=" + ptid;
                                    // With no typed keyword, the category name becomes the display
                                    // term so the title and SEO text still name something.
                                    if (searchkey == "")
                                    {
                                        draleviaFactory.ProductType productTypeFactory = new draleviaFactory.ProductType();
                                        draleviaFactory.EProductType eproductType = productTypeFactory.GetDataReader(Convert.ToInt64(ptid));
                                        searchkey = eproductType.PT_Name;
                                        eproductType = null;
                                        productTypeFactory = null;
                                    }
                                }
                                else
                                {
                                    dt = Function.GetDataTable(" where PT_ParentID=0 and m_id=1 ", " order by PT_ID ", "b_ProductType");
                                }
                            }
                            else
                            {

                                // No category chosen: the list shows the top-level product types
                                // (PT_ParentID=0).
                                dt = Function.GetDataTable(" where PT_ParentID=0 and m_id=1 ", " order by PT_ID ", "b_ProductType");

                            }


                            // The SEO title becomes the term, the description template is appended
                            // to the existing description, and the keyword template replaces the
                            // keywords; "{keyword}" in each template is replaced by the term.
                            if (searchkey != "")//关键词不为空时
                            {
                                if (SEOInfoModel != null)//当SEO实体不为空时
                                {
                                    SEO_title = searchkey;
                                    // Appends rather than replaces, so any description set earlier
                                    // by the base page stays in front.
                                    SEO_description = SEO_description + SEOInfoModel.SO_ListDSP.Replace("{keyword}", searchkey);
                                    SEO_keywords = SEOInfoModel.SO_ListKW.Replace("{keyword}", searchkey);
                                }
                            }
                            // Keyword filtering uses the raw value; the category fallback term set
                            // above does not add a title filter.
                            if (keyword != "")
                            {
                                // A keyword such as O'Neil becomes like '%O''Neil%', so the quote
                                // stays inside the SQL string literal.
                                strWhere = strWhere + " and SD_Title like '%" + SqlEscape(keyword) + "%'";
                                // The unencoded keyword is added to the fragment so paging links
                                // repeat the same search.
                                strSearchWhere = strSearchWhere + "&keyword=" + keyword;
                                if (SEOInfoModel != null)//当SEO实体不为空时
                                {
                                    // Each matching flag on the SEO record adds the encoded
                                    // keyword, joined with "_" for title and description and with
                                    // "+" for keywords.
                                    if (SEOInfoModel.SO_ListTitleIsMaching) SEO_title = SEO_title + "_" + seoKeyword;
                                    if (SEOInfoModel.SO_ListDSPIsMaching) SEO_description = SEO_description + "_" + seoKeyword;
                                    if (SEOInfoModel.SO_ListKWIsMaching) SEO_keywords = SEO_keywords + "+" + seoKeyword;
                                }
                            }
                            // Province and city filters need a non-zero numeric id; otherwise
                            // neither the where clause nor the fragment changes.
                            if (provinceid != "" && provinceid != "0" && Utils.IsNumber(provinceid))
                            {
                                strWhere = strWhere + " and Province_ID=" + provinceid;
                                strSearchWhere = strSearchWhere + "&provinceid=" + provinceid;
                            }
                            // City filter, same rule as the province: "0", empty or non-numeric
                            // ids are ignored.
                            if (cid != "0" && cid != "" && Utils.IsNumber(cid))
                            {
                                strWhere = strWhere + " and C_ID=" + cid;
                                strSearchWhere = strSearchWhere + "&cid=" + cid;
                            }
                            // The numeric check runs before the switch, but a number outside the
                            // listed cases (for example "2") leaves both bounds empty and still
                            // appends the between clause.
                            if (date != "0" && date != "" && Utils.IsNumber(date))
                            {
                                string sdate = "";
                                string edate = "";
                                // Builds the range as short date strings in the current culture;
                                // the lower bound is inclusive at midnight of its day.
                                switch (date)
                                {
                                    // "1" spans today up to tomorrow's date; the other cases span
                                    // N days back up to today's date, so date=7 covers from seven
                                    // days ago to today.
                                    case "1":
                                        sdate = DateTime.Now.ToShortDateString();
                                        edate = DateTime.Now.AddDays(1).ToShortDateString();
                                        break;
                                    case "3":
                                        sdate = DateTime.Now.AddDays(-3).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "7":
                                        sdate = DateTime.Now.AddDays(-7).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "15":
                                        sdate = DateTime.Now.AddDays(-15).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "30":
                                        sdate = DateTime.Now.AddDays(-30).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                }
                                // Publication date must fall in the range; the date value is also
                                // added to the fragment for paging.
                                strWhere = strWhere + " and SD_PublishDate between '" + sdate + "' and '" + edate + "' ";
                                strSearchWhere = strSearchWhere + "&date=" + date;
                            }
                            // Module config Items holds entries separated by '&', each with fields
                            // separated by '$'.
                            FlagList = ModuleConfigBll.GetInfo("offer").Items.Split('&');
                            strFlag = "";
                            for (i = 0; i < FlagList.Length; i++)
                            {
                                // An entry is used when its fourth '$' field is "sell"; an entry
                                // with fewer than four fields throws and lands in the catch.
                                if (FlagList[i].Split('$')[3].ToString() == "sell")
                                {
                                    if (strFlag != "")
                                    {
                                        // Later matching entries are joined with "or", so two
                                        // entries "a$…$…$sell" and "b$…$…$sell" yield " SD_Flag=a
                                        // or SD_Flag=b".
                                        strFlag = strFlag + " or SD_Flag=" + FlagList[i].Split('$')[0].ToString();
                                    }
                                    else
                                    {
                                        // The first matching entry starts the list without a
                                        // leading "or"; the first '$' field is inserted unquoted
                                        // as the flag value.
                                        strFlag = strFlag + " SD_Flag=" + FlagList[i].Split('$')[0].ToString();
                                    }
                                }
                            }
                            // The flag alternatives are wrapped in parentheses so the "or" terms
                            // do not bind with the earlier "and" conditions; with no matching
                            // entry the clause is " and ()".
                            strWhere = strWhere + " and (" + strFlag + ")";

                            // Counts rows in the supply view keyed by SD_ID using the full where
                            // clause built above.
                            Count = Function.GetRows("uv_Supply_UserInfo_City_Province", "SD_ID", strWhere);
                            // Hands the finished where clause to the base page for fetching the
                            // current page of rows; it must match the clause used for Count.
                            strPageSeachWhere = strWhere;

                            break;
                        // Custom-order listings: same flow as offer but with machining types
                        // (m_id=2), SEO record 2 and the demand view.
                        case "machining"://定做
                            moduleflag = "machining";
                            // Uses the same SD_IsSupply and SD_EndDate conditions as the offer
                            // case.
                            strWhere = strWhere + " and SD_IsSupply = 1 " + " and SD_EndDate > '" + DateTime.Now + "' ";
                            // SEO record 2; null skips all SEO updates in this case.
                            SEOInfoModel = SEOInfoBll.GetSEOInfoInfo(2);//获取SEO实体
                            if (ptid != "0" && ptid != "")
                            {
                                if (Utils.IsNumber(ptid))
                                {
                                    // Child machining types of the selected id; the id also
                                    // filters on MT_ID.
                                    dt = Function.GetDataTable(" where MT_ParentID=" + ptid + " and m_id=2 ", " order by MT_ID ", "i_MachiningType");
                                    strWhere = strWhere + " and MT_ID=" + ptid;
                                    strSearchWhere = strSearchWhere + "&pt_id=" + ptid;

                                    if (searchkey == "")
                                    {
                                        // Looks up the machining type name to use as the display
                                        // term when no keyword was typed.
                                        BLL.MachiningType machiningTypeFactory = new BLL.MachiningType();
                                        searchkey = machiningTypeFactory.GetMachiningTypeName(Convert.ToInt64(ptid));
                                        machiningTypeFactory = null;
                                    }
                                }
                                else
                                {
                                    dt = Function.GetDataTable(" where MT_ParentID=0 and m_id=2 ", " order by MT_ID ", "i_MachiningType");
                                }
                            }
                            else
                            {

                                dt = Function.GetDataTable(" where MT_ParentID=0 and m_id=2 ", " order by MT_ID ", "i_MachiningType");

                            }


                            if (searchkey != "")//关键词不为空时
                            {
                                if (SEOInfoModel != null)//当SEO实体不为空时
                                {
                                    SEO_title = searchkey;
                                    SEO_description = SEO_description + SEOInfoModel.SO_ListDSP.Replace("{keyword}", searchkey);
                                    SEO_keywords = SEOInfoModel.SO_ListKW.Replace("{keyword}", searchkey);
                                }
                            }
                            if (keyword != "")
                            {
                                strWhere = strWhere + " and SD_Title like '%" + SqlEscape(keyword) + "%'";
                                strSearchWhere = strSearchWhere + "&keyword=" + keyword;
                                if (SEOInfoModel != null)//当SEO实体不为空时
                                {
                                    if (SEOInfoModel.SO_ListTitleIsMaching) SEO_title = SEO_title + "_" + seoKeyword;
                                    if (SEOInfoModel.SO_ListDSPIsMaching) SEO_description = SEO_description + "_" + seoKeyword;
                                    if (SEOInfoModel.SO_ListKWIsMaching) SEO_keywords = SEO_keywords + "+" + seoKeyword;
                                }
                            }
                            if (provinceid != "0" && provinceid != "" && Utils.IsNumber(provinceid))
                            {
                                strWhere = strWhere + " and Province_ID=" + provinceid;
                                strSearchWhere = strSearchWhere + "&provinceid=" + provinceid;
                            }
                            if (cid != "0" && cid != "" && Utils.IsNumber(cid))
                            {
                                strWhere = strWhere + " and C_ID=" + cid;
                                strSearchWhere = strSearchWhere + "&cid=" + cid;
                            }
                            if (date != "0" && date != "" && Utils.IsNumber(date))
                            {
                                string sdate = "";
                                string edate = "";
                                switch (date)
                                {
                                    case "1":
                                        sdate = DateTime.Now.ToShortDateString();
                                        edate = DateTime.Now.AddDays(1).ToShortDateString();
                                        break;
                                    case "3":
                                        sdate = DateTime.Now.AddDays(-3).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "7":
                                        sdate = DateTime.Now.AddDays(-7).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "15":
                                        sdate = DateTime.Now.AddDays(-15).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "30":
                                        sdate = DateTime.Now.AddDays(-30).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                }
                                strWhere = strWhere + " and SD_PublishDate between '" + sdate + "' and '" + edate + "' ";
                                strSearchWhere = strSearchWhere + "&date=" + date;
                            }

                            FlagList = ModuleConfigBll.GetInfo("machining").Items.Split('&');
                            strFlag = "";
                            for (i = 0; i < FlagList.Length; i++)
                            {
                                if (FlagList[i].Split('$')[3].ToString() == "sell")
                                {
                                    if (strFlag != "")
                                    {
                                        strFlag = strFlag + " or SD_Flag=" + FlagList[i].Split('$')[0].ToString();
                                    }
                                    else
                                    {
                                        strFlag = strFlag + " SD_Flag=" + FlagList[i].Split('$')[0].ToString();
                                    }
                                }
                            }
                            strWhere = strWhere + " and (" + strFlag + ")";

                            // Counts rows in the demand view keyed by SD_ID; the flag values come
                            // from the "machining" module config.
                            Count = Function.GetRows("uv_Demand_UserInfo_City_Province", "SD_ID", strWhere);
                            strPageSeachWhere = strWhere;

                            break;
                        // Investment listings: filters on IBI_Pause and IBI_EndTime, uses
                        // invite-business types (m_id=3) and SEO record 3.
                        case "investment"://招商
                            moduleflag = "investment";
                            // Requires IBI_Pause = 1 and an end time after now, formatted with the
                            // current culture.
                            strWhere = strWhere + " and IBI_Pause = 1 " + " and IBI_EndTime > '" + DateTime.Now + "' ";
                            SEOInfoModel = SEOInfoBll.GetSEOInfoInfo(3);//获取SEO实体
                            if (ptid != "0" && ptid != "")
                            {
                                if (Utils.IsNumber(ptid))
                                {
                                    // Child invite-business types of the selected id; the id also
                                    // filters on IT_ID.
                                    dt = Function.GetDataTable(" where IT_ParentID=" + ptid + " and m_id=3 ", " order by IT_ID ", "i_InviteBusinessType");
                                    strWhere = strWhere + " and IT_ID=" + ptid;
                                    strSearchWhere = strSearchWhere + "&pt_id=" + ptid;

                                    if (searchkey == "")
                                    {
                                        // Uses the invite-business type name as the display term
                                        // when no keyword was given.
                                        BLL.InviteBusinessType ibytBll = new BLL.InviteBusinessType();
                                        searchkey = ibytBll.GetInviteBusinessTypeName(Convert.ToInt64(ptid));
                                        ibytBll = null;
                                    }
                                }
                                else
                                {
                                    dt = Function.GetDataTable(" where IT_ParentID=0 and m_id=3 ", " order by IT_ID ", "i_InviteBusinessType");
                                }
                            }
                            else
                            {

                                dt = Function.GetDataTable(" where IT_ParentID=0 and m_id=3 ", " order by IT_ID ", "i_InviteBusinessType");

                            }


                            if (searchkey != "")//关键词不为空时
                            {
                                if (SEOInfoModel != null)//当SEO实体不为空时
                                {
                                    SEO_title = searchkey;
                                    SEO_description = SEO_description + SEOInfoModel.SO_ListDSP.Replace("{keyword}", searchkey);
                                    SEO_keywords = SEOInfoModel.SO_ListKW.Replace("{keyword}", searchkey);
                                }
                            }
                            // In this module the keyword block adds the title filter and fragment
                            // but changes no SEO field.
                            if (keyword != "")
                            {
                                strWhere = strWhere + "  and IBI_Title like '%" + SqlEscape(keyword) + "%'";
                                strSearchWhere = strSearchWhere + "&keyword=" + keyword;
                            }
                            if (provinceid != "0" && provinceid != "" && Utils.IsNumber(provinceid))
                            {
                                strWhere = strWhere + " and Province_ID=" + provinceid;
                                strSearchWhere = strSearchWhere + "&provinceid=" + provinceid;
                                // Here the encoded keyword is added to the SEO fields when a valid
                                // province is given, using the same matching flags as other
                                // modules; with an empty keyword only the "_" or "+" separator is
                                // added.
                                if (SEOInfoModel != null)//当SEO实体不为空时
                                {
                                    if (SEOInfoModel.SO_ListTitleIsMaching) SEO_title = SEO_title + "_" + seoKeyword;
                                    if (SEOInfoModel.SO_ListDSPIsMaching) SEO_description = SEO_description + "_" + seoKeyword;
                                    if (SEOInfoModel.SO_ListKWIsMaching) SEO_keywords = SEO_keywords + "+" + seoKeyword;
                                }
                            }
                            if (cid != "0" && cid != "" && Utils.IsNumber(cid))
                            {
                                strWhere = strWhere + " and C_ID=" + cid;
                                strSearchWhere = strSearchWhere + "&cid=" + cid;
                            }
                            if (date != "" && date != "0" && Utils.IsNumber(date))
                            {
                                string sdate = "";
                                string edate = "";
                                switch (date)
                                {
                                    case "1":
                                        sdate = DateTime.Now.ToShortDateString();
                                        edate = DateTime.Now.AddDays(1).ToShortDateString();
                                        break;
                                    case "3":
                                        sdate = DateTime.Now.AddDays(-3).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "7":
                                        sdate = DateTime.Now.AddDays(-7).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "15":
                                        sdate = DateTime.Now.AddDays(-15).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "30":
                                        sdate = DateTime.Now.AddDays(-30).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                }
                                strWhere = strWhere + " and IBI_PublishDate between '" + sdate + "' and '" + edate + "' ";
                                strSearchWhere = strSearchWhere + "&date=" + date;
                            }


                            // Flag entries come from the "investment" module config and are
                            // matched on IBI_Sign instead of SD_Flag.
                            FlagList = ModuleConfigBll.GetInfo("investment").Items.Split('&');
                            strFlag = "";
                            for (i = 0; i < FlagList.Length; i++)
                            {
                                if (FlagList[i].Split('$')[3].ToString() == "sell")
                                {
                                    if (strFlag != "")
                                    {
                                        // Same joining rule as the offer loop, written against
                                        // IBI_Sign.
                                        strFlag = strFlag + " or IBI_Sign=" + FlagList[i].Split('$')[0].ToString();
                                    }
                                    else
                                    {
                                        strFlag = strFlag + " IBI_Sign=" + FlagList[i].Split('$')[0].ToString();
                                    }
                                }
                            }
                            strWhere = strWhere + " and (" + strFlag + ")";

                            // Counts rows in the business list view keyed by IBI_ID.
                            Count = Function.GetRows("Uv_BusinessListInfo", "IBI_ID", strWhere);
                            strPageSeachWhere = strWhere;

                            break;

                        // Service listings: filters on S_Pause and S_EndTime, uses service types
                        // (m_id=4) and SEO record 4.
                        case "service"://服务

                            moduleflag = "service";
                            // Requires S_Pause = 1 and an end time after now.
                            strWhere = strWhere + " and S_Pause = 1 " + " and S_EndTime > '" + DateTime.Now + "' ";
                            SEOInfoModel = SEOInfoBll.GetSEOInfoInfo(4);//获取SEO实体
                            if (ptid != "0" && ptid != "")
                            {
                                if (Utils.IsNumber(ptid))
                                {
                                    // Child service types of the selected id; the id also filters
                                    // on ST_ID.
                                    dt = Function.GetDataTable(" where ST_ParentID=" + ptid + " and m_id=4 ", " order by ST_ID ", "i_ServiceType");
                                    strWhere = strWhere + " and ST_ID=" + ptid;
                                    strSearchWhere = strSearchWhere + "&pt_id=" + ptid;

                                    if (searchkey == "")
                                    {
                                        BLL.ServiceType machiningTypeFactory = new BLL.ServiceType();
                                        searchkey = machiningTypeFactory.GetServiceTypeName(Convert.ToInt64(ptid));
                                        machiningTypeFactory = null;
                                    }
                                }
                                else
                                {
                                    dt = Function.GetDataTable(" where ST_ParentID=0 and m_id=4 ", " order by ST_ID ", "i_ServiceType");
                                }
                            }
                            else
                            {

                                dt = Function.GetDataTable(" where ST_ParentID=0 and m_id=4 ", " order by ST_ID ", "i_ServiceType");

                            }


                            if (searchkey != "")//关键词不为空时
                            {
                                if (SEOInfoModel != null)//当SEO实体不为空时
                                {
                                    SEO_title = searchkey;
                                    SEO_description = SEO_description + SEOInfoModel.SO_ListDSP.Replace("{keyword}", searchkey);
                                    SEO_keywords = SEOInfoModel.SO_ListKW.Replace("{keyword}", searchkey);
                                }
                            }
                            if (keyword != "")
                            {
                                // Keyword filter on S_Title, escaped the same way as in the other
                                // modules.
                                strWhere = strWhere + "  and S_Title like '%" + SqlEscape(keyword) + "%'";
                                strSearchWhere = strSearchWhere + "&keyword=" + keyword;
                                if (SEOInfoModel != null)//当SEO实体不为空时
                                {
                                    if (SEOInfoModel.SO_ListTitleIsMaching) SEO_title = SEO_title + "_" + seoKeyword;
                                    if (SEOInfoModel.SO_ListDSPIsMaching) SEO_description = SEO_description + "_" + seoKeyword;
                                    if (SEOInfoModel.SO_ListKWIsMaching) SEO_keywords = SEO_keywords + "+" + seoKeyword;
                                }
                            }
                            if (provinceid != "0" && provinceid != "" && Utils.IsNumber(provinceid))
                            {
                                strWhere = strWhere + " and Province_ID=" + provinceid;
                                strSearchWhere = strSearchWhere + "&provinceid=" + provinceid;
                            }
                            if (cid != "0" && cid != "" && Utils.IsNumber(cid))
                            {
                                strWhere = strWhere + " and C_ID=" + cid;
                                strSearchWhere = strSearchWhere + "&cid=" + cid;
                            }
                            if (date != "0" && date != "" && Utils.IsNumber(date))
                            {
                                string sdate = "";
                                string edate = "";
                                switch (date)
                                {
                                    case "1":
                                        sdate = DateTime.Now.ToShortDateString();
                                        edate = DateTime.Now.AddDays(1).ToShortDateString();
                                        break;
                                    case "3":
                                        sdate = DateTime.Now.AddDays(-3).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "7":
                                        sdate = DateTime.Now.AddDays(-7).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "15":
                                        sdate = DateTime.Now.AddDays(-15).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "30":
                                        sdate = DateTime.Now.AddDays(-30).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                }
                                // The recency window is applied to S_AddTime in this module.
                                strWhere = strWhere + " and S_AddTime between '" + sdate + "' and '" + edate + "' ";
                                strSearchWhere = strSearchWhere + "&date=" + date;
                            }


                            // Flag entries from the "service" module config, matched on S_Flag.
                            FlagList = ModuleConfigBll.GetInfo("service").Items.Split('&');
                            strFlag = "";
                            for (i = 0; i < FlagList.Length; i++)
                            {
                                if (FlagList[i].Split('$')[3].ToString() == "sell")
                                {
                                    if (strFlag != "")
                                    {
                                        strFlag = strFlag + " or S_Flag=" + FlagList[i].Split('$')[0].ToString();
                                    }
                                    else
                                    {
                                        strFlag = strFlag + " S_Flag=" + FlagList[i].Split('$')[0].ToString();
                                    }
                                }
                            }
                            strWhere = strWhere + " and (" + strFlag + ")";

                            // Counts rows in the service view keyed by S_ID.
                            Count = Function.GetRows("uv_Surrogateinfo", "S_ID", strWhere);
                            strPageSeachWhere = strWhere;

                            break;
                        // Exhibition listings: show types (m_id=5), SEO record 5, and no flag-list
                        // condition, so every flag value passes.
                        case "exhibition"://展会
                            moduleflag = "exhibition";
                            // Requires SHI_Pause = 1 and an info end time after now.
                            strWhere = strWhere + " and SHI_Pause = 1 " + " and SHI_InfoEndTime > '" + DateTime.Now + "' ";
                            SEOInfoModel = SEOInfoBll.GetSEOInfoInfo(5);//获取SEO实体
                            if (ptid != "" && ptid != "0")
                            {
                                if (Utils.IsNumber(ptid))
                                {
                                    // Child show types of the selected id; the id also filters on
                                    // SHT_ID.
                                    dt = Function.GetDataTable(" where SHT_ParentID=" + ptid + " and m_id=5 ", " order by SHT_ID ", "i_ShowType");
                                    strWhere = strWhere + " and SHT_ID=" + ptid;
                                    strSearchWhere = strSearchWhere + "&pt_id=" + ptid;

                                    if (searchkey == "")
                                    {
                                        BLL.ShowType machiningTypeFactory = new BLL.ShowType();
                                        searchkey = machiningTypeFactory.GetShowTypeName(Convert.ToInt64(ptid));
                                        machiningTypeFactory = null;
                                    }
                                }
                                else
                                {
                                    dt = Function.GetDataTable(" where SHT_ParentID=0 and m_id=5 ", " order by SHT_ID ", "i_ShowType");
                                }
                            }
                            else
                            {

                                dt = Function.GetDataTable(" where SHT_ParentID=0 and m_id=5 ", " order by SHT_ID ", "i_ShowType");

                            }


                            if (searchkey != "")//关键词不为空时
                            {
                                if (SEOInfoModel != null)//当SEO实体不为空时
                                {
                                    SEO_title = searchkey;
                                    SEO_description = SEO_description + SEOInfoModel.SO_ListDSP.Replace("{keyword}", searchkey);
                                    SEO_keywords = SEOInfoModel.SO_ListKW.Replace("{keyword}", searchkey);
                                }
                            }
                            if (keyword != "")
                            {
                                strWhere = strWhere + "  and SHI_Title like '%" + SqlEscape(keyword) + "%'";
                                strSearchWhere = strSearchWhere + "&keyword=" + keyword;
                                if (SEOInfoModel != null)//当SEO实体不为空时
                                {
                                    if (SEOInfoModel.SO_ListTitleIsMaching) SEO_title = SEO_title + "_" + seoKeyword;
                                    if (SEOInfoModel.SO_ListDSPIsMaching) SEO_description = SEO_description + "_" + seoKeyword;
                                    if (SEOInfoModel.SO_ListKWIsMaching) SEO_keywords = SEO_keywords + "+" + seoKeyword;
                                }
                            }
                            if (provinceid != "0" && provinceid != "" && Utils.IsNumber(provinceid))
                            {
                                strWhere = strWhere + " and Province_ID=" + provinceid;
                                strSearchWhere = strSearchWhere + "&provinceid=" + provinceid;
                            }
                            if (cid != "0" && cid != "" && Utils.IsNumber(cid))
                            {
                                strWhere = strWhere + " and C_ID=" + cid;
                                strSearchWhere = strSearchWhere + "&cid=" + cid;
                            }
                            if (date != "0" && date != "" && Utils.IsNumber(date))
                            {
                                string sdate = "";
                                string edate = "";
                                switch (date)
                                {
                                    case "1":
                                        sdate = DateTime.Now.ToShortDateString();
                                        edate = DateTime.Now.AddDays(1).ToShortDateString();
                                        break;
                                    case "3":
                                        sdate = DateTime.Now.AddDays(-3).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "7":
                                        sdate = DateTime.Now.AddDays(-7).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "15":
                                        sdate = DateTime.Now.AddDays(-15).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "30":
                                        sdate = DateTime.Now.AddDays(-30).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                }
                                // The recency window applies to SHI_AddTime.
                                strWhere = strWhere + " and SHI_AddTime between '" + sdate + "' and '" + edate + "' ";
                                strSearchWhere = strSearchWhere + "&date=" + date;
                            }
                            // Counts rows in the show view keyed by SHI_ID; the where clause has
                            // only the audit, pause, end time and optional filters.
                            Count = Function.GetRows("uv_i_Show_UserInfo", "SHI_ID", strWhere);
                            strPageSeachWhere = strWhere;
                            break;
                        // Brand listings: reuse the product type tree (m_id=1) and SEO record -4,
                        // with no pause, end-date or flag conditions.
                        case "brand"://品牌

                            moduleflag = "brand";
                            // Adds only a space, so the base audited condition is the only fixed
                            // filter for brands.
                            strWhere = strWhere + " ";
                            // Negative SEO ids are used by the brand (-4) and company (-3)
                            // modules.
                            SEOInfoModel = SEOInfoBll.GetSEOInfoInfo(-4);//获取SEO实体
                            if (ptid != "0" && ptid != "")
                            {
                                if (Utils.IsNumber(ptid))
                                {
                                    // Brands are categorised by product type, so the same
                                    // b_ProductType query as the offer case is used.
                                    dt = Function.GetDataTable(" where PT_ParentID=" + ptid + " and m_id=1 ", " order by PT_ID ", "b_ProductType");
                                    strWhere = strWhere + " and PT_ID=" + ptid;
                                    strSearchWhere = strSearchWhere + "&pt_id=" + ptid;

                                    if (searchkey == "")
                                    {
                                        draleviaFactory.ProductType machiningTypeFactory = new draleviaFactory.ProductType();
                                        // Reads the product type name in one expression; the offer
                                        // case does the same through a local variable.
                                        searchkey = machiningTypeFactory.GetDataReader(Convert.ToInt64(ptid)).PT_Name;
                                        machiningTypeFactory = null;
                                    }
                                }
                                else
                                {
                                    dt = Function.GetDataTable(" where PT_ParentID=0 and m_id=1 ", " order by PT_ID ", "b_ProductType");
                                }
                            }
                            else
                            {

                                dt = Function.GetDataTable(" where PT_ParentID=0 and m_id=1 ", " order by PT_ID ", "b_ProductType");

                            }


                            if (searchkey != "")//关键词不为空时
                            {
                                if (SEOInfoModel != null)//当SEO实体不为空时
                                {
                                    SEO_title = searchkey;
                                    SEO_description = SEO_description + SEOInfoModel.SO_ListDSP.Replace("{keyword}", searchkey);
                                    SEO_keywords = SEOInfoModel.SO_ListKW.Replace("{keyword}", searchkey);
                                }
                            }
                            if (keyword != "")
                            {
                                // The keyword matches B_Type, not a title column.
                                strWhere = strWhere + "  and B_Type like '%" + SqlEscape(keyword) + "%'";
                                strSearchWhere = strSearchWhere + "&keyword=" + keyword;
                                if (SEOInfoModel != null)//当SEO实体不为空时
                                {
                                    if (SEOInfoModel.SO_ListTitleIsMaching) SEO_title = SEO_title + "_" + seoKeyword;
                                    if (SEOInfoModel.SO_ListDSPIsMaching) SEO_description = SEO_description + "_" + seoKeyword;
                                    if (SEOInfoModel.SO_ListKWIsMaching) SEO_keywords = SEO_keywords + "+" + seoKeyword;
                                }
                            }
                            if (provinceid != "0" && provinceid != "" && Utils.IsNumber(provinceid))
                            {
                                strWhere = strWhere + " and Province_ID=" + provinceid;
                                strSearchWhere = strSearchWhere + "&provinceid=" + provinceid;
                            }
                            if (cid != "0" && cid != "" && Utils.IsNumber(cid))
                            {
                                strWhere = strWhere + " and C_ID=" + cid;
                                strSearchWhere = strSearchWhere + "&cid=" + cid;
                            }
                            if (date != "0" && date != "" && Utils.IsNumber(date))
                            {
                                string sdate = "";
                                string edate = "";
                                switch (date)
                                {
                                    case "1":
                                        sdate = DateTime.Now.ToShortDateString();
                                        edate = DateTime.Now.AddDays(1).ToShortDateString();
                                        break;
                                    case "3":
                                        sdate = DateTime.Now.AddDays(-3).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "7":
                                        sdate = DateTime.Now.AddDays(-7).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "15":
                                        sdate = DateTime.Now.AddDays(-15).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "30":
                                        sdate = DateTime.Now.AddDays(-30).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                }
                                // The recency window applies to the addtime column of the brand
                                // view.
                                strWhere = strWhere + " and addtime between '" + sdate + "' and '" + edate + "' ";
                                strSearchWhere = strSearchWhere + "&date=" + date;
                            }

                            // Counts rows in the brand view keyed by B_ID.
                            Count = Function.GetRows("uv_barnd", "B_ID", strWhere);
                            strPageSeachWhere = strWhere;
                            break;
                        // Company listings: categories come from draleviaFactory.UserType instead
                        // of Function.GetDataTable, with SEO record -3.
                        case "company"://企业
                            moduleflag = "company";
                            // SEO record -3; null skips all SEO updates in this case.
                            SEOInfoModel = SEOInfoBll.GetSEOInfoInfo(-3);//获取SEO实体
                            if (ptid != "0" && ptid != "")
                            {
                                if (Utils.IsNumber(ptid))
                                {
                                    // The category id filters companies by UT_ID.
                                    strWhere = strWhere + " and UT_ID=" + ptid;
                                    strSearchWhere = strSearchWhere + "&pt_id=" + ptid;
                                    draleviaFactory.UserType UserTypeFactory = new draleviaFactory.UserType();
                                    // UserType.GetDataTable receives the selected id here and 0 in
                                    // the fallbacks, supplying the category list for the page.
                                    dt = UserTypeFactory.GetDataTable(Convert.ToInt64(ptid));
                                    if (searchkey == "")
                                    {
                                        // Uses the user type's UT_Type text as the display term
                                        // when no keyword was given.
                                        searchkey = UserTypeFactory.GetDataReader(Convert.ToInt64(ptid)).UT_Type;
                                    }
                                    UserTypeFactory = null;
                                }
                                else
                                {
                                    draleviaFactory.UserType UserTypeFactory = new draleviaFactory.UserType();
                                    // Non-numeric id: loads the list for id 0 and adds no category
                                    // filter.
                                    dt = UserTypeFactory.GetDataTable(0);
                                    UserTypeFactory = null;
                                }
                            }
                            else
                            {

                                draleviaFactory.UserType UserTypeFactory = new draleviaFactory.UserType();
                                dt = UserTypeFactory.GetDataTable(0);
                                UserTypeFactory = null;

                            }


                            if (searchkey != "")//关键词不为空时
                            {
                                if (SEOInfoModel != null)//当SEO实体不为空时
                                {
                                    SEO_title = searchkey;
                                    SEO_description = SEO_description + SEOInfoModel.SO_ListDSP.Replace("{keyword}", searchkey);
                                    SEO_keywords = SEOInfoModel.SO_ListKW.Replace("{keyword}", searchkey);
                                }
                            }
                            if (keyword != "")
                            {
                                // The keyword matches the company name column UI_Name.
                                strWhere = strWhere + " and UI_Name like '%" + SqlEscape(keyword) + "%'";
                                strSearchWhere = strSearchWhere + "&keyword=" + keyword;
                                if (SEOInfoModel != null)//当SEO实体不为空时
                                {
                                    if (SEOInfoModel.SO_ListTitleIsMaching) SEO_title = SEO_title + "_" + seoKeyword;
                                    if (SEOInfoModel.SO_ListDSPIsMaching) SEO_description = SEO_description + "_" + seoKeyword;
                                    if (SEOInfoModel.SO_ListKWIsMaching) SEO_keywords = SEO_keywords + "+" + seoKeyword;
                                }
                            }
                            if (provinceid != "0" && provinceid != "" && Utils.IsNumber(provinceid))
                            {
                                // Same province rule as the other modules, written against the
                                // lowercase province_id column.
                                strWhere = strWhere + " and province_id=" + provinceid;
                                strSearchWhere = strSearchWhere + "&provinceid=" + provinceid;
                            }
                            if (cid != "0" && cid != "" && Utils.IsNumber(cid))
                            {
                                strWhere = strWhere + " and C_ID=" + cid;
                                strSearchWhere = strSearchWhere + "&cid=" + cid;
                            }
                            if (date != "0" && date != "" && Utils.IsNumber(date))
                            {
                                string sdate = "";
                                string edate = "";
                                switch (date)
                                {
                                    case "1":
                                        sdate = DateTime.Now.ToShortDateString();
                                        edate = DateTime.Now.AddDays(1).ToShortDateString();
                                        break;
                                    case "3":
                                        sdate = DateTime.Now.AddDays(-3).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "7":
                                        sdate = DateTime.Now.AddDays(-7).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "15":
                                        sdate = DateTime.Now.AddDays(-15).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "30":
                                        sdate = DateTime.Now.AddDays(-30).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                }
                                // The recency window applies to the registration date U_RegDate.
                                strWhere = strWhere + " and U_RegDate between '" + sdate + "' and '" + edate + "' ";
                                strSearchWhere = strSearchWhere + "&date=" + date;
                            }
                            // Counts rows in the user info view keyed by U_ID.
                            Count = Function.GetRows("uv_userinfo", "U_ID", strWhere);
                            strPageSeachWhere = strWhere;
                            break;
                        // News search: replaces the base condition, loads news title categories,
                        // and has no SEO, province, city or flag filters.
                        case "news":
                            moduleflag = "news";
                            // Starts a new where string, so the A_IsAudited condition set at the
                            // top does not apply to news.
                            strWhere = " where  NS_IsAuditing = 1";
                            if (ptid != "0" && ptid != "")
                            {
                                if (Utils.IsNumber(ptid))
                                {
                                    // Child news categories of the selected id come from
                                    // NewsTitlesFactory, with no ordering clause.
                                    dt = draleviaFactory.NewsTitlesFactory.GetDataTable(" where NT_PID=" + ptid, "");
                                    strWhere = strWhere + " and NT_ID=" + ptid;
                                    // News writes the category as "nt_id" in the fragment, while
                                    // other modules use "pt_id".
                                    strSearchWhere = strSearchWhere + "&nt_id=" + ptid;
                                    if (searchkey == "")
                                    {
                                        // Uses the news category title as the display term when no
                                        // keyword was given; the id is converted with
                                        // Convert.ToInt32 here.
                                        searchkey = draleviaFactory.NewsTitlesFactory.GetNewsTtiles(Convert.ToInt32(ptid));
                                    }
                                }
                                else
                                    dt = draleviaFactory.NewsTitlesFactory.GetDataTable(" where NT_PID=0 ", "");
                            }
                            else
                                dt = draleviaFactory.NewsTitlesFactory.GetDataTable(" where NT_PID=0 ", "");
                            // Keyword filter on NS_NewsName; no SEO text is changed for news.
                            if (keyword != "")
                            {
                                strWhere = strWhere + " and NS_NewsName like '%" + SqlEscape(keyword) + "%'";
                                strSearchWhere = strSearchWhere + "&keyword=" + keyword;
                            }
                            if (date != "0" && date != "" && Utils.IsNumber(date))
                            {
                                string sdate = "";
                                string edate = "";
                                switch (date)
                                {
                                    case "1":
                                        sdate = DateTime.Now.ToShortDateString();
                                        edate = DateTime.Now.AddDays(1).ToShortDateString();
                                        break;
                                    case "3":
                                        sdate = DateTime.Now.AddDays(-3).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "7":
                                        sdate = DateTime.Now.AddDays(-7).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "15":
                                        sdate = DateTime.Now.AddDays(-15).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                    case "30":
                                        sdate = DateTime.Now.AddDays(-30).ToShortDateString();
                                        edate = DateTime.Now.ToShortDateString();
                                        break;
                                }
                                // The recency window applies to NS_AddTime.
                                strWhere = strWhere + " and NS_AddTime between '" + sdate + "' and '" + edate + "' ";
                                strSearchWhere = strSearchWhere + "&date=" + date;
                            }


                            // Counts rows in the news view keyed by ns_id.
                            Count = Function.GetRows("uv_n_NewsInfo", "ns_id", strWhere);
                            strPageSeachWhere = strWhere;
                            break;
                    }

                    // Runs after every module, so both typed keywords and category-name fallbacks
                    // pass through Utils.IsLength with 12 before display.
                    searchkey = Utils.IsLength(12, searchkey);

                    // The raw URL, with path and query string, is the base for paging links.
                    BPageURL = HttpContext.Current.Request.RawUrl;
                    // Cuts from the character before "pageindex" to the end, so
                    // "/s.aspx?flag=offer&pageindex=3" becomes "/s.aspx?flag=offer"; any
                    // parameters after pageindex are dropped too.
                    if (BPageURL.IndexOf("pageindex") > 0) BPageURL = BPageURL.Remove(BPageURL.IndexOf("pageindex") - 1, BPageURL.Substring(BPageURL.IndexOf("pageindex")).Length + 1);
                }
            }
            catch (Exception ex)
            {
                // Logs the exception under the "index" label; the page still renders with whatever
                // fields were set before the failure.
                BLL.ErrMessage.WriteErrFile(ex, "index");
            }
        }

        /// <summary>
        /// Doubles single quotes so a keyword placed inside a quoted SQL literal cannot end the
        /// literal early.
        /// </summary>
        private static string SqlEscape(string value)
        {
            // Null is returned unchanged; the callers here pass query-string values that are
            // compared with "" before this call.
            if (value == null) return value;
            // Each single quote becomes two, for example ab'c becomes ab''c, which SQL reads as
            // one quote inside the literal.
            return value.Replace("'", "''");
        }
    }
}
