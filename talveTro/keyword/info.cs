/*
 * Builds the data for a page about one keyword bid period, chosen by the ktid query value. The
 * constructor does all the work. It loads that period, then uses the period's keyword name to find
 * four things: the next open period within a month, the top three bids, a paged bid history, and
 * an average over up to five periods that ended in the last six months. Results are left in public
 * string and table fields for the page to render. Missing or bad input, or any exception, sets
 * page_err to 1 instead. GetMonth is a per-row helper that shares the month field.
 */
using System;
using System.Data;
using System.Web;
using draleviaCommon;
using draleviaFactory;

namespace talveTro.keyword
{
	/// <summary>
	///info 查看关键词竞价
	/// </summary>
	public class info : BasePage
    {
        public string TimeDate = "";
        public string TimesTime = "";
        public string keyword = "";
        public string FormatBeginTime = "";
        public string FormatEndTime = "";
        public string FormatYearMonth = "";
        public string BasePrice = "";
        public string moneytype = "";
        public string NowPrice = "";
        public string AddMin = "";
        public string AddMax = "";
        public string captitle = "";
        /// <summary>
        /// Top three bids for this period by UT_Money; its first row gives NowPrice.
        /// </summary>
        public System.Data.DataTable TOPDT = new DataTable();
        /// <summary>
        /// One page of this period's bid history, highest bid first.
        /// </summary>
        public System.Data.DataTable DT = new DataTable();
        /// <summary>
        /// Up to five ended periods of the same keyword, averaged into AveragePrice.
        /// </summary>
        public System.Data.DataTable dt = new DataTable();
        public string CountDate = "";
        public string TopPrice = "";
        public string AveragePrice = "";

        /// <summary>
        /// True only when an unended period of this keyword starts between today and one month from
        /// today.
        /// </summary>
        public bool affichvalue = false;

        public string month = ""; //竞价期数
        public string BeginTime = "";
        public string EndTime = "";
        public string ktid = "";
        private string FormatYM = "y";
        private string FormatMD = "m";
        private string FormatYMD = "yyyy年MM月d日";
        private string moneyformat = "n";
        /// <summary>
        /// These three short-date strings are taken once, when the page object is built, in the
        /// current culture's format, and are placed inside quotes as SQL date bounds below.
        /// </summary>
        string nowtime = DateTime.Now.ToShortDateString();
        string lasttime = DateTime.Now.AddMonths(1).ToShortDateString();
        string beforedate = DateTime.Now.AddMonths(-1).ToShortDateString();


		public info()
		{
            try
            {
                pagetitle = "查看关键字竞价情况";
                if (draleviaCommon.XYRequest.GetQueryString("ktid") != "")
                {
                    // Fills moneytype by reference for the view.
                    bool blgg = draleviaFactory.WebInfoFactory.GetMoney(ref moneytype);

                    BLL.KeywordTimes kt = new BLL.KeywordTimes();
                    BLL.UsercontestTimes utcs = new BLL.UsercontestTimes();

                    //接收参数
                    ktid = draleviaCommon.XYRequest.GetQueryString("ktid");
                    long ktidValue;
                    // A ktid that is not a whole number stops here with page_err set, before any
                    // query; only the parsed long is put into the SQL text.
                    if (!long.TryParse(ktid, out ktidValue))
                    {
                        page_err = 1;
                        return;
                    }
                    string Condition = " where KT_ID = " + ktidValue.ToString();   //获取筛选条件
                    string Sort = " order by KT_ID desc ";   //获取排序条件					
                    DataTable dtAffiche = kt.GetDataTable(Condition, Sort);

                    if (dtAffiche.Rows.Count > 0)
                    {
                        this.keyword = dtAffiche.Rows[0]["KI_Name"].ToString();   //关键词
                        // Doubles each single quote so the name can sit inside the quoted literals
                        // of the later conditions, e.g. it's becomes it''s.
                        string safeKeyword = this.keyword.Replace("'", "''");
                        FormatEndTime = Convert.ToDateTime(dtAffiche.Rows[0]["KT_EndTime"]).ToString(FormatYMD);  //竞价结束时间
                        // The "n" format gives group separators and the culture's decimal digits,
                        // e.g. 1234.5 shows as 1,234.50 under en-US.
                        BasePrice = Convert.ToDecimal(dtAffiche.Rows[0]["KT_BasePrice"]).ToString(moneyformat);  //关键词起步价格
                        AddMin = Convert.ToDecimal(dtAffiche.Rows[0]["KT_AddMin"]).ToString(moneyformat);  //最低加价
                        AddMax = Convert.ToDecimal(dtAffiche.Rows[0]["KT_AddMax"]).ToString(moneyformat);  //最高加价
                        TopPrice = Convert.ToDecimal(dtAffiche.Rows[0]["TipTopMoney"]).ToString(moneyformat);
                        FormatYearMonth = Convert.ToDateTime(dtAffiche.Rows[0]["KT_EndTime"]).ToString(FormatYMD);  //竞价期数
                        //竞价时间
                        string sqlConditionBeginTime = " where KI_Name ='" + safeKeyword + "' and KT_EndSign = 0 and KT_BeginTime between '" + nowtime + "' and '" + lasttime + "'";
                        string sqlSortBeginTime = " order by KT_BeginTime asc";
                        DataTable dtBeginTime = kt.GetDataTable(sqlConditionBeginTime, sqlSortBeginTime);
                        if (dtBeginTime.Rows.Count > 0)
                        {
                            affichvalue = true;
                            // "y" is the year-month pattern and "m" the month-day pattern, so
                            // TimesTime reads as two month-day values joined by a wide tilde.
                            TimeDate = Convert.ToDateTime(dtBeginTime.Rows[0]["KT_BeginTime"]).ToString(FormatYM);  //竞价日期                    
                            TimesTime = Convert.ToDateTime(dtBeginTime.Rows[0]["KT_BeginTime"]).ToString(FormatMD) + " ～ " + Convert.ToDateTime(dtBeginTime.Rows[0]["KT_EndTime"]).ToString(FormatMD);  //竞价日期
                            BeginTime = Convert.ToDateTime(dtBeginTime.Rows[0]["KT_BeginTime"]).ToString(FormatMD);
                            EndTime = Convert.ToDateTime(dtBeginTime.Rows[0]["KT_EndTime"]).ToString(FormatMD);

                        }
                        else
                        {
                            affichvalue = false;
                        }
                        //竞价情况
                        string sqlCondition = " where KT_ID = " + ktidValue.ToString();
                        string sqlSort = " order by UT_Money desc ";
                        // Asks for at most 3 rows of the named columns, highest UT_Money first, so
                        // row 0 is the leading bid; with no bids NowPrice stays empty.
                        TOPDT = utcs.GetTopDataTable(sqlCondition, sqlSort, " U_Name,UT_Money,U_HtmlPage ", 3);
                        if (TOPDT.Rows.Count > 0)
                        {
                            NowPrice = Convert.ToDecimal(TOPDT.Rows[0]["UT_Money"]).ToString(moneyformat);
                        }
                        //竞价历史记录
                        if (draleviaCommon.XYRequest.GetQueryString("pageindex").ToString() != "")
                        {
                            // A non-numeric pageindex makes Convert.ToInt32 throw, which the outer
                            // catch turns into page_err = 1.
                            this.BPageIndex = Convert.ToInt32(draleviaCommon.XYRequest.GetQueryString("pageindex").ToString());
                        }
                        else
                        {
                            this.BPageIndex = 1;
                        }
                        this.BPageSize = 10;
                        string Condition1 = " where KT_ID = " + ktidValue.ToString();
                        // The GetRows result over the same KT_ID condition is handed to the pager
                        // as BPageCount, with a page size of 10.
                        this.BPageCount = draleviaCommon.Function.GetRows(" uv_Userforkeywordtimes ", "UT_ID", Condition1);

                        // The index used for the pager and the query is the one GetInt returns,
                        // with 1 as its fallback.
                        this.BPageIndex = draleviaCommon.XYRequest.GetInt("pageindex", 1);						
                        listnonumpage(this.BPageIndex, "/keyword/info.aspx?ktid=" + draleviaCommon.XYRequest.GetQueryString("ktid"), BPageCount, BPageSize);

                        // Fetches page BPageIndex of size 10 from uv_Userforkeywordtimes, ordered
                        // by UT_Money descending and keyed on UT_ID.
                        this.DT = draleviaCommon.Function.GetPages(BPageSize, BPageIndex, Condition1, " order by UT_Money desc ", " uv_Userforkeywordtimes ", " U_Name,U_HtmlPage,UT_Money,UT_Time", " UT_ID");
                        if (this.DT.Rows.Count > 0)
                        {
                            // Compares only the day, since both sides go through the same
                            // day-level format; row 0 is the highest bid on this page, not the
                            // latest one.
                            if (DateTime.Now.ToString(FormatYMD) == Convert.ToDateTime(this.DT.Rows[0]["UT_Time"]).ToString(FormatYMD))
                            {
                                this.captitle = "以下内容更新时间为:" + Convert.ToDateTime(this.DT.Rows[0]["UT_Time"]).ToString(FormatYMD) + Convert.ToDateTime(this.DT.Rows[0]["UT_Time"]).Hour + " 时";
                            }
                            else
                            {
                                // When that bid is not from today the caption names the day after
                                // it, e.g. a bid time on the 3rd gives the 4th.
                                this.captitle = "以下内容更新时间为:" + Convert.ToDateTime(this.DT.Rows[0]["UT_Time"]).AddDays(1).ToString(FormatYMD);
                            }
                        }
                        //竞价情况END
                        //历史均价
                        DateTime now = DateTime.Now;
                        DateTime bftime = now.AddMonths(-6);
                        //显示期数
                        
                        this.CountDate = now.AddMonths(-6).ToString(FormatYM) + "-" + now.AddMonths(-1).ToString(FormatYM);
                        // Ended periods (KT_EndSign = 1) of the same keyword whose end time falls
                        // between six months ago and beforedate, newest first, capped at five by
                        // hisCount.
                        string hisConditon = " where  KT_EndSign = 1 and KI_Name = '" + safeKeyword + "' and KT_EndTime between '" + bftime.ToShortDateString() + "' and '" + beforedate + "' ";
                        string hisSort = " order by KT_EndTime desc ";
                        string hisAffiche = " * ";
                        int hisCount = 5;						
                        this.dt = kt.GetTopDataTable(hisConditon, hisSort, hisAffiche, hisCount);
                        decimal dcm = 0;
                        if (this.dt.Rows.Count > 0)
                        {
                           for(int i = 0; i < this.dt.Rows.Count;++i)
                            {
                                // Sums UT_Money1 over the fetched rows; an empty value there makes
                                // Convert.ToDecimal throw and the page ends in the catch.
                                dcm = dcm + Convert.ToDecimal(this.dt.Rows[i]["UT_Money1"].ToString());
                            }
                            // Plain mean of up to five values, e.g. 100, 200 and 300 sum to 600,
                            // which divided by 3 gives 200.00.
                            AveragePrice = Convert.ToDecimal(dcm / this.dt.Rows.Count).ToString("n");
                        }
                        else
                        {
                            // With no ended periods in the window the average shows 0 rather than
                            // an empty string.
                            AveragePrice = "0";
                        }
                        //历史均价END
                    }
					else
					{
						// An unknown ktid is handled the same as a missing one.
						page_err =1;
					}
                }
                else
                {
                    page_err = 1;
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading sets page_err, so the view shows its error state, and
                // the exception is logged under index.
                page_err = 1;
                BLL.ErrMessage.WriteErrFile(ex, "index");
            }
		}

		
		/// <summary>
		/// Returns the month number of uttime, e.g. "7" for a date in the seventh month, and stores
		/// it in month; for an empty string it returns whatever month already held, which starts
		/// empty.
		/// </summary>
		public string GetMonth(string uttime)
		{
            if (uttime != "")
            {
                month = Convert.ToDateTime(uttime).Month.ToString();
            }
			return month;
		}
	}

}
