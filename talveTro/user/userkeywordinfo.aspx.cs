/*
 * Lists the keyword bids the logged-in user has won within a chosen time range. A GET sets only a
 * prompt. A POST with a begin or end date builds a WHERE clause on U_ID, KT_EndSign = 1 and the
 * dates, then fetches the matching rows with GetSuccessTable and collects their KT_ID values into
 * an IN list. It then pages uv_KeywordTimesInfo by that list, ten rows at a time, into UT.
 * KeywordInfo holds the summary text, and NoData is set when nothing matched.
 */
using System;
using System.Web;
using System.Data;
namespace talveTro.user
{
    public class userkeywordinfo : draleviaFactory.BasePage
    {
        public string KeywordInfo = "";
        public DataTable UT = new DataTable();
        public string NoData = "";
        public string ui_name = "";
        public string moneytype = "";
        /// <summary>
        /// tempDT and ids are per-request working state. ids builds up the comma-joined KT_ID list
        /// and starts empty for each new page instance.
        /// </summary>
        DataTable tempDT = new DataTable();
        string ids = "";
        public userkeywordinfo()
        {
            try
            {
                Onloadevents = "orderforminfo();";
                pagetitle = "查看成功的竞价记录";
                if (draleviaCommon.Utils.GetCookie("U_ID") != "")
                {
                    base.setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    ///////检测全站货币类型
                    bool PriceFlag = draleviaFactory.WebInfoFactory.GetMoney(ref moneytype);
                    draleviaFactory.UserInfo ufu = new draleviaFactory.UserInfo();
                    draleviaFactory.EUserInfo euu = new draleviaFactory.EUserInfo();

                    euu = ufu.GetEUserInfo(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    if (euu.UI_Name.ToString() == "")
                    {
                        ui_name = "1";
                    }
                    string mtwhere = " order by UT_Time desc ";
                    // ispost comes from the base page. A POST with both date fields empty skips
                    // all the filtering, leaving KeywordInfo empty and UT as an empty table.
                    if (!ispost)
                    {
                        KeywordInfo = "请选择你要查看记录的时间段";
                    }
                    else
                    {
                        if (draleviaCommon.XYRequest.GetFormString("begintime") != "" || draleviaCommon.XYRequest.GetFormString("endtime") != "")
                        {
                            string begintime = "";
                            string endtime = "";
                            string where = " where U_ID = " + Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")).ToString();
                            string nowtime = System.DateTime.Now.ToString();
                            string timeinfo = "";
                            // "y" is the standard year-month format, so the summary text names
                            // months rather than single days.
                            string timestyle = "y";
                            BLL.UsercontestTimes usb = new BLL.UsercontestTimes();
                            // Which dates are filled decides the filter. With both dates,
                            // KT_BeginTime must fall in that closed range. With only a begin date,
                            // the range runs to the current time. In those two cases the dates are
                            // written as yyyy-MM-dd HH:mm:ss, so the database reads them the same
                            // way whatever the server culture.
                            if (draleviaCommon.XYRequest.GetFormString("begintime") != "" && draleviaCommon.XYRequest.GetFormString("endtime") != "")
                            {
                                begintime = draleviaCommon.XYRequest.GetFormString("begintime");
                                endtime = draleviaCommon.XYRequest.GetFormString("endtime");
                                if (begintime == endtime)
                                {
                                    timeinfo = Convert.ToDateTime(begintime).ToString(timestyle) + " ～ " + Convert.ToDateTime(endtime).ToString(timestyle);
                                }
                                else
                                {
                                    timeinfo = Convert.ToDateTime(begintime).ToString(timestyle);
                                }
                                where = where + " and KT_EndSign = 1 and KT_BeginTime between '" + Convert.ToDateTime(begintime).ToString("yyyy-MM-dd HH:mm:ss") + "'" + "and '" + Convert.ToDateTime(endtime).ToString("yyyy-MM-dd HH:mm:ss") + "'";
                            }
                            else if (draleviaCommon.XYRequest.GetFormString("begintime") != "" && draleviaCommon.XYRequest.GetFormString("endtime") == "")
                            {
                                begintime = draleviaCommon.XYRequest.GetFormString("begintime");
                                endtime = System.DateTime.Now.ToString();
                                timeinfo = "自" + Convert.ToDateTime(begintime).ToString(timestyle) + "至今";
                                where = where + " and KT_EndSign = 1 and KT_BeginTime between '" + Convert.ToDateTime(begintime).ToString("yyyy-MM-dd HH:mm:ss") + "'" + "and '" + Convert.ToDateTime(endtime).ToString("yyyy-MM-dd HH:mm:ss") + "'";
                            }
                            else if (draleviaCommon.XYRequest.GetFormString("begintime") == "" && draleviaCommon.XYRequest.GetFormString("endtime") != "")
                            {
                                // With only an end date, that date is converted to the server's
                                // default DateTime string. The filter then keeps rows whose
                                // KT_EndTime, cast to datetime, comes before it.
                                string tempdatetime = Convert.ToDateTime(draleviaCommon.XYRequest.GetFormString("endtime")).ToString();
                                timeinfo = "到" + Convert.ToDateTime(tempdatetime).ToString(timestyle) + "为止";
                                where = where + " and KT_EndSign = 1 and ((cast(KT_EndTime as datetime) - '" + tempdatetime + "')<0)";
                            }
                            else
                            {
                                begintime = System.DateTime.Now.AddMonths(-1).ToString();
                                endtime = System.DateTime.Now.ToString();
                                timeinfo = Convert.ToDateTime(begintime).ToString(timestyle) + " ～ " + Convert.ToDateTime(endtime).ToString(timestyle);
                                where = where + " and KT_EndSign = 1 and KT_BeginTime between '" + begintime + "'" + "and '" + endtime + "'";
                            }
                            ///////添加分页代码
                            if (draleviaCommon.XYRequest.GetQueryString("pageindex").ToString() != "")
                            {
                                BPageIndex = Convert.ToInt32(draleviaCommon.XYRequest.GetQueryString("pageindex").ToString());
                            }
                            else
                            {
                                BPageIndex = 1;
                            }
                            // GetSuccessTable returns every matching row, sorted by UT_Time
                            // descending. Its total row count feeds the summary text.
                            tempDT = usb.GetSuccessTable(where, mtwhere);
                            if (tempDT.Rows.Count > 0)
                            {
                                KeywordInfo = "您" + timeinfo + "已成功竞价" + tempDT.Rows.Count.ToString() + "个关键字,请查看";
                                // Builds ids as ",a,b,c" and then removes the leading comma, so
                                // KT_IDs 7 and 12 give "7,12". The table is known to be non-empty
                                // here, so the IN list always has at least one id.
                                for (int n = 0; n < tempDT.Rows.Count; n++)
                                {
                                    ids = ids + "," + tempDT.Rows[n]["KT_ID"].ToString();
                                }
                                if (ids.IndexOf(",") == 0) ids = ids.Substring(1);
                                string tempWhere = " where KT_ID in (" + ids + ")";
                                BPageSize = 10;
                                // BPageCount receives the row count of the IN-list query, and
                                // FPage takes it as the total when building pager links.
                                BPageCount = draleviaCommon.Function.GetRows(" uv_KeywordTimesInfo ", "KT_ID", tempWhere);
                                // The page index is read again with GetInt, defaulting to 1, and
                                // this value replaces the one parsed above for both FPage and
                                // GetPages.
                                BPageIndex = draleviaCommon.XYRequest.GetInt("pageindex", 1);
                                FPage(BPageIndex, WebURL + "user/userkeywordinfo." + Suffix + "", BPageCount, BPageSize);
                                // Each page holds ten rows ordered by KT_ID descending, so the
                                // newest ids come first on page 1.
                                UT = draleviaCommon.Function.GetPages(BPageSize, BPageIndex, tempWhere, " order by KT_ID desc ", " uv_KeywordTimesInfo ", " KI_Name,KT_Title,KT_EndTime,BidNumber,KT_EndPrice,KT_ID ", " KT_ID ");
                            }
                            else
                            {
                                KeywordInfo = "您" + timeinfo + "没有成功竞价关键字";
                                NoData = "该时间段内你没有成功的竞价关键字";
                            }
                        }
                    }
                }
                else
                {
                    page_err = 1;
                    msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\">";
                }
            }
            catch (Exception e)
            {
                // Any failure, such as an unparsable date, is logged. The page then renders with
                // whatever fields were set before the failure.
                BLL.ErrMessage.WriteErrFile(e, "user");
            }
        }
    }
}
