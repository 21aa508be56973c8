/*
 * Builds the data for a page listing the signed-in user's finished keyword bids in which the user
 * is not among U_ID1 to U_ID3, all inside the constructor. The user id comes from the U_ID cookie.
 * On a post, a date range from the form is added to a where clause. GetAbortedKeyWordTimesID turns
 * that clause into distinct KT_ID values, which then drive a paged query on uv_KeywordTimesInfo
 * through GetRows, FPage and GetPages. The page reads its output from KeywordInfo, DT and NoData.
 */
using System;
using System.Data;
using draleviaCommon;
using draleviaFactory;
using Model;
using BLL;

namespace talveTro.user
{
public class keywordabortedinfo : BasePage
{
    /// <summary>
    /// Status text shown above the results; every branch below sets it.
    /// </summary>
    public string KeywordInfo = "";
    public string moneytype = "";
    /// <summary>
    /// Rows for the current page; stays an empty table before a post or when nothing matches.
    /// </summary>
    public DataTable DT = new DataTable();
    public string NoData = "";
    /// <summary>
    /// Set to "1" only when the stored user name is empty.
    /// </summary>
    public string ui_name ="" ;
    public keywordabortedinfo()
    {
        Onloadevents = "orderforminfo();";
        try
        {
            pagetitle = "查看失败的竞价记录";
            // An empty U_ID cookie means the visitor is not signed in, which leads to the login
            // redirect at the end.
            if (Utils.GetCookie("U_ID") != "")
            {
                setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                bool Istrue_2_0 = WebInfoFactory.GetMoney(ref moneytype);
                UserInfo userinfo = new UserInfo();
                EUserInfo euserinfo = new EUserInfo();
                euserinfo = userinfo.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                if (euserinfo.UI_Name.ToString() == "")
                    ui_name = "1";
                string orderby = " order by KT_ID desc ";
                // On a first visit nothing is queried; the page only asks for a time range.
                if (!ispost)
                {
                    KeywordInfo = "请选择你要查看记录的时间段";
                    return;
                }
                // If both begintime and endtime are empty, only the range error message is set.
                if ((XYRequest.GetFormString("begintime") != "") || (XYRequest.GetFormString("endtime") != ""))
                {
                    string begintime = "";
                    string endtime = "";
                    long u_id = Convert.ToInt64(Utils.GetCookie("U_ID"));
                    // Base filter: finished bids (KT_EndSign = 1) owned by the user, where the
                    // user is none of U_ID1, U_ID2 or U_ID3.
                    string strwhere = " where KT_EndSign = 1 and U_ID = " + u_id + " and ( U_ID1 != " + u_id + " and U_ID2 != " + u_id + " and U_ID3 != " + u_id + " )";
                    string Nowtime = DateTime.Now.ToString();
                    string selecttime = "";
                    string style = "y";
                    BLL.UsercontestTimes order = new BLL.UsercontestTimes();
                    if ((XYRequest.GetFormString("begintime") != "") && (XYRequest.GetFormString("endtime") != ""))
                    {
                        begintime = XYRequest.GetFormString("begintime");
                        endtime = XYRequest.GetFormString("endtime");
                        // Format "y" is the culture's year-month pattern, so the label shows
                        // months only; equal inputs give a single label instead of a range.
                        if (begintime != endtime)
                        {
                            selecttime = Convert.ToDateTime(begintime).ToString(style) + " ～ " + Convert.ToDateTime(endtime).ToString(style);
                        }
                        else
                        {
                            selecttime = Convert.ToDateTime(begintime).ToString(style);
                        }
                        // Date-only inputs become midnight here, so the end day matches only at
                        // 00:00:00.
                        strwhere = strwhere + " and KT_BeginTime between '" + Convert.ToDateTime(begintime).ToString("yyyy-MM-dd HH:mm:ss") + "'and '" + Convert.ToDateTime(endtime).ToString("yyyy-MM-dd HH:mm:ss") + "'";

                    }
                    else if ((XYRequest.GetFormString("begintime") != "") && (XYRequest.GetFormString("endtime") == ""))
                    {
                        begintime = XYRequest.GetFormString("begintime");
                        // With only a start, the range runs to the current time, written in the
                        // server's default DateTime format.
                        endtime = DateTime.Now.ToString();
                        selecttime = "自" + Convert.ToDateTime(begintime).ToString(style) + "至今";
                        strwhere = strwhere + " and KT_BeginTime between '" + Convert.ToDateTime(begintime).ToString("yyyy-MM-dd HH:mm:ss") + "'and '" + endtime + "'";
                    }
                    else if ((XYRequest.GetFormString("begintime") == "") && (XYRequest.GetFormString("endtime") != ""))
                    {
                        DateTime dttime;
                        dttime = Convert.ToDateTime(XYRequest.GetFormString("endtime"));
                        selecttime = "到" + Convert.ToDateTime(dttime).ToString(style) + "为止";
                        // With only an end date, the filter tests KT_EndTime instead of
                        // KT_BeginTime.
                        strwhere = strwhere + " and ((cast(KT_EndTime as datetime) - '" + dttime + "')<0)";

                    }
                    else
                    {
                        begintime = DateTime.Now.AddMonths(-1).ToString();
                        endtime = DateTime.Now.ToString();
                        selecttime = Convert.ToDateTime(begintime).ToString(style) + " ～ " + Convert.ToDateTime(endtime).ToString(style);
                        strwhere = strwhere + " and KT_BeginTime between '" + begintime + "'and '" + endtime + "'";
                    }

                    if (XYRequest.GetQueryString("pageindex").ToString() != "")
                    {
                        BPageIndex = Convert.ToInt32(XYRequest.GetQueryString("pageindex").ToString());
                    }
                    else
                    {
                        BPageIndex = 1;
                    }

                    // Grouping by KT_ID returns each keyword id once, even when the view holds
                    // several rows for it.
                    strwhere = " select KT_ID from uv_abortedkeywordinfo " + strwhere + "group by KT_ID  order by KT_ID desc ";
                    DataTable Dord = order.GetAbortedKeyWordTimesID(strwhere);//从数据库读出数据到表中
                    string keywordid = "";
                    if (Dord.Rows.Count > 0)
                    {
                        // The count shown is the number of distinct ids, not the number of rows on
                        // the page.
                        KeywordInfo = "您" + selecttime + "中有" + Dord.Rows.Count.ToString() + "个关键字没有竞价成功,请查看";
                        for (int i = 0; i < Dord.Rows.Count; i++)
                        {
                            // Ids are joined with a leading comma, so rows 7 and 5 give ",7,5",
                            // which the next step trims to "7,5" for the IN list.
                            keywordid = keywordid + "," + Dord.Rows[i]["KT_ID"].ToString();
                        }
                        if (keywordid.IndexOf(",") == 0)
                            keywordid = keywordid.Substring(1);
                        strwhere = " where KT_ID in(" + keywordid + ")";
                        // Page size is fixed at 20. BPageCount gets the row count, and pageindex
                        // is read again with 1 as the default.
                        BPageSize = 20;
                        BPageCount = Function.GetRows("uv_KeywordTimesInfo", "KT_ID", strwhere);//获取有多少行
                        BPageIndex = XYRequest.GetInt("pageindex", 1);
                        FPage(BPageIndex, "" + WebURL + "user/keywordabortedinfo." + Suffix + "", BPageCount, BPageSize);//绑定分页控件属性
                        // Fetches only the listed columns for the current page, ordered by KT_ID
                        // descending.
                        DT = Function.GetPages(BPageSize, BPageIndex, strwhere, orderby, "uv_KeywordTimesInfo", " KI_Name,KT_Title,KT_EndTime,BidNumber,KT_EndPrice,KT_ID ", " KT_ID ");
                    }
                    else
                    {
                        KeywordInfo = "您" + selecttime + "没有失败竞价关键字";
                        NoData = "该时间段你没有失败的竞价关键字记录";
                    }
                }
                else
                {
                    KeywordInfo = "您选择的时间段有误,请重新选择";
                }

            }
            else
            {
                // Sets an error flag, a login link and a five-second refresh to the login page.
                this.page_err = 1;
                this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\">";
            }
        }
        catch (Exception e)
        {
            // Exceptions are logged under "user" and not rethrown, so the page renders with
            // whatever fields were set before the failure.
            ErrMessage.WriteErrFile(e, "user");
        }
    }
}
}
