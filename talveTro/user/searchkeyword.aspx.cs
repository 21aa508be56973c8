/*
 * Serves the keyword-bidding selection page and the helpers its markup calls for each keyword row.
 * The constructor sets defaults, loads the user's details and fills moneytype through
 * WebInfoFactory.GetMoney. On a post with a non-empty keyword, it fills DT with keyword time slots
 * whose name contains the keyword and whose begin-to-end window covers the current time, newest
 * first. It also records the searched term through Keyword.Insert with KI_Sign false. GetParcent
 * turns a search count into a 5 to 100 value held in parcent, and GetAlt maps that value to a
 * search-volume label.
 */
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
using Model;
using BLL;

namespace talveTro.user
{
    public class searchkeyword : BasePage
    {

        public searchkeyword()
        {
            // The fields are initialised here rather than where they are declared below. DT starts
            // as an empty table, so the markup has a table even when no search runs.
            ui_name = "";
            DT = new DataTable();
            parcent = "";
            alt = "";
            moneytype = "";
            Onloadevents = "orderforminfo();";
            try
            {

                this.pagetitle = "关键字竞价 选词";
                if (Utils.GetCookie("U_ID") != "")
                {
                    this.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    UserInfo ui = new UserInfo();
                    EUserInfo eUserInfo = new EUserInfo();
                    eUserInfo = ui.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (eUserInfo.UI_Name.ToString() == "")
                        this.ui_name = "1";

                    bool flag = WebInfoFactory.GetMoney(ref moneytype);

                    if (ispost)
                    {
                        if (XYRequest.GetFormString("keyword") != "")
                        {
                            KeywordTimes bL = new KeywordTimes();
                            KeywordInfo model = new KeywordInfo();
                            // Single quotes in the keyword are doubled before it goes inside the
                            // like pattern. The current time, formatted by DateTime.ToString, is
                            // compared as a string literal against KT_BeginTime and KT_EndTime.
                            string where = " where KI_Name like '%" + XYRequest.GetFormString("keyword").Replace("'", "''") + "%' and  '" + System.DateTime.Now.ToString() + "' between KT_BeginTime  and KT_EndTime ";
                            string order = " order by KT_BeginTime desc ";
                            DT = bL.GetDataTable(where, order);


                            //保存该关键字到数据库

                            model.KI_Name = XYRequest.GetFormString("keyword");
                            // Every non-empty search is stored, including repeated keywords.
                            model.KI_Sign = false;

                            Keyword bll_k = new Keyword();
                            int i = bll_k.Insert(model);

                        }

                    }
                }
                else
                {
                    this.page_err = 1;
                    msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\">";
                }
            }
            catch (Exception ex) { BLL.ErrMessage.WriteErrFile(ex); }
        }
        public string ui_name;
        public DataTable DT;
        public string parcent;
        public string alt;
        public string moneytype;

        /// <summary>
        /// Divides the row's search count by the site-wide WI_SearchNum field. Both operands are
        /// Int64, so the quotient is truncated before it becomes a double. For example, with
        /// WI_SearchNum 100: 730 gives "7", 250 gives 2 which is raised to "5", and 15000 gives 150
        /// which is capped at "100". When the field is null, parcent keeps its previous value.
        /// </summary>
        public string GetParcent(string KI_SearchNum)
        {
            string FieldAndValue = "WI_SearchNum";
            object o = WebInfoFactory.GetField(FieldAndValue);
            if (!System.Object.Equals(null, o))
            {
                long l = Convert.ToInt64(o);
                double d = Convert.ToInt64(KI_SearchNum) / l;
                if (d < 5) parcent = "5";
                else if (d > 100) parcent = "100";
                else parcent = d.ToString();
            }
            return parcent;
        }

        /// <summary>
        /// The percentage is computed only when parcent is empty, so once set it is reused by later
        /// calls until GetParcent runs again. The ranges overlap at 10, 40, 55 and 75, and the
        /// first matching test wins: 10 gives the very-low label, 40 the low label, and 55 the
        /// medium label. Values below 10 also match the first test. Only a value above 100 reaches
        /// the final else, which gives the medium label.
        /// </summary>
        public string GetAlt(string KI_SearchNum)
        {
            if (parcent.ToString() == "") GetParcent(KI_SearchNum);
            if (Convert.ToInt32(parcent) <= 10)
            { alt = "搜索量非常低"; }
            else if (10 <= Convert.ToInt32(parcent) && Convert.ToInt32(parcent) <= 40)
            { alt = "搜索量低"; }
            else if (40 <= Convert.ToInt32(parcent) && Convert.ToInt32(parcent) <= 55)
            { alt = "搜索量中等"; }
            else if (55 <= Convert.ToInt32(parcent) && Convert.ToInt32(parcent) <= 75)
            { alt = "搜索量高"; }
            else if (75 <= Convert.ToInt32(parcent) && Convert.ToInt32(parcent) <= 100)
            { alt = "搜索量非常高"; }
            else alt = "搜索量中等";

            return alt;
        }
    }
}
