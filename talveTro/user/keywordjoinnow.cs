/*
 * Lists the keyword bids the logged-in user is still taking part in. The constructor fills DT from
 * the uv_abortedkeywordinfo view, limited to KT_EndSign = 0 and grouped per KT_ID, with the user's
 * highest UT_Counts and UT_Money and the newest KT_ID first. NoData holds a message when nothing
 * matches. GetMoney and GetTime format values for the template, and each also keeps its last
 * result in retmoney or rettime.
 */
using System;
using System.Data;
using draleviaCommon;
using draleviaFactory;

namespace talveTro.user
{
    public class keywordjoinnow : BasePage
    {
        public DataTable DT;
        public string NoData;
        public string ui_name;
        public string retmoney;
        public string rettime;
        public string moneytype;

        public keywordjoinnow()
        {
            DT = new DataTable();
            NoData = "";
            ui_name = "";
            retmoney = "";
            rettime = "";
            moneytype = "";
            Onloadevents = "orderforminfo();"; //当前导航菜单
            try
            {
                pagetitle = "我正参与的竞价记录";
                if (Utils.GetCookie("U_ID") != "")
                {
                    base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // Fills moneytype by reference; the returned bool is not used further.
                    bool bll = WebInfoFactory.GetMoney(ref moneytype);
                    UserInfo ui = new UserInfo();
                    EUserInfo eui = new EUserInfo();
                    eui = ui.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (eui.UI_Name.ToString() == "") ui_name = "1";
                    Int64 U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                    string keyword_sql = "select KI_Name,KT_Title,KT_BasePrice, KT_EndTime,Max(UT_Counts) as UT_Counts,Max(UT_Money) as UT_Money,KT_ID from uv_abortedkeywordinfo where KT_EndSign = 0 and U_ID = " + U_ID + " group by KT_ID,KT_Title,KI_Name,KT_BasePrice,KT_EndTime order by KT_ID desc ";
                    BLL.UsercontestTimes bll_kt = new BLL.UsercontestTimes();
                    DT = bll_kt.GetJoinNowDataTable(keyword_sql);
                    if (!(DT.Rows.Count > 0))
                        NoData = " 您尚没有目前正在竞价的记录. ";
                }
                else
                {
                    page_err = 1;
                    msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\">";
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a non-numeric cookie, is only logged; DT then stays the
                // empty table created above and NoData stays empty.
                BLL.ErrMessage.WriteErrFile(ex, "user");
            }
        }


        public string GetMoney(string money)
        {
            if (String.IsNullOrEmpty(money))
                return "";
            String n = "n";
            // "n" formats with group separators and the culture's default decimals, e.g. "1234.5"
            // becomes "1,234.50" under a two-decimal culture.
            retmoney = Convert.ToDecimal(money).ToString(n);
            return retmoney;
        }
        public string GetTime(string time)
        {
            if (String.IsNullOrEmpty(time))
                return "";
            String y = "yyyy年MM月d日";
            // The month is padded to two digits but the day is not, so day 5 shows as 5日; text
            // that does not parse as a date throws.
            rettime = Convert.ToDateTime(time).ToString(y);
            return rettime;
        }

    }
}
