/*
 * Builds a logged-in user's paged list of virtual-account consumption records, or sets up a
 * delayed redirect to the login page when the U_ID cookie is empty. On a GET request the
 * constructor loads the user's profile, flags an empty display name and fills shared page info
 * through setinfovalue. It then calls Fictitioucountlist, which counts the user's rows, builds the
 * pager and fetches one page into dt.
 */
using System;
using System.Data;
using draleviaFactory;
using BLL;
using Model;
using draleviaCommon;
namespace talveTro
{
    namespace user
    {
        public class FictitiouConsumptionInfo : BasePage
        {
            /// <summary>
            /// Holds one page of consumption rows ordered by FC_Time newest first; it stays null on
            /// a post-back, when the user is not logged in, or when loading fails.
            /// </summary>
            public DataTable dt;

            /// <summary>
            /// Set to "1" when the user's profile has an empty UI_Name, otherwise left as an empty
            /// string; it is public so the page can read it.
            /// </summary>
            public string ui_name = "";
            public FictitiouConsumptionInfo()
            {
                pagetitle = "虚拟账户消费明细列表";
                Onloadevents = "financeinfo();";

                if (Utils.GetCookie("U_ID") != "")
                {
                    if (!XYRequest.IsPost())
                    {
                        if (Utils.GetCookie("U_ID") != "")
                        {
                            UserInfo uinf = new UserInfo();
                            EUserInfo eu = new EUserInfo();
                            eu = uinf.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            if (eu.UI_Name.ToString() == "")
                            {
                                ui_name = "1";
                            }
                            setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));

                            Fictitioucountlist(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        }
                    }
                }   
                else
                {
                    page_err = 1;
                    // The link and the five-second meta refresh both point at the login page built
                    // from WebURL and Suffix.
                    msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒种后自动跳转如果没有跳转请点击这里</a>";
                    meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login."+Suffix+"\">";
                }
            }

            public void Fictitioucountlist(Int64 U_ID)
            {
                try
                {
                    BPageSize = 10;
                    if (draleviaCommon.XYRequest.GetQueryString("PageIndex").ToString() != "")
                    {
                        BPageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex").ToString());
                    }
                    else
                    {
                        BPageIndex = 1;
                    }
                    // The total uses the same view and U_ID filter as the GetPages call below, so
                    // the pager's count matches the rows that are listed.
                    Count = Function.GetRows("uv_FictitiouConsumptionlist", "FC_ID", " where U_ID=" + U_ID);
                    // Replaces the index parsed above with XYRequest.GetInt, which yields 1 when
                    // PageIndex is absent.
                    BPageIndex = XYRequest.GetInt("PageIndex", 1);
                    // Pager links are built against the user/cashacount page address.
                    FPage(BPageIndex, "" + WebURL + "user/cashacount."+Suffix+"", Count, BPageSize);
                    dt = Function.GetPages(BPageSize, BPageIndex, " where U_ID=" + U_ID, " order by FC_Time desc", "uv_FictitiouConsumptionlist", "*", "FC_ID");
                }
                catch (Exception ex)
                {
                    // A failure here, such as a non-numeric PageIndex, is logged under "user" and
                    // leaves dt unset.
                    ErrMessage.WriteErrFile(ex, "user");
                }
            }
        }
    }
}
