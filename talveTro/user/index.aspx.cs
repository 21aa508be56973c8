/*
 * Builds the logged-in user's home dashboard on a non-post request. The constructor loads the
 * user's profile table and entity, registration record and grade. It then fills public fields that
 * the page renders: account type, forum link, grade image, home page URL, per-category listing
 * counts and their sum, the unreplied message count, site-wide notices, cash and points balances,
 * and the membership start date and days left. Everything sits in one try block, so the first
 * failure is logged and the remaining fields keep their defaults.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace talveTro.user
{
    public class index : draleviaFactory.BasePage
    {
        public string starttime;
        public string days = "";
        public string name = "";
        public string sex = "";
        public string linkman = "";
        public string newtime = "";
        public string shouye = "";
        public int sumcount = 0;
        public int supplycount = 0;
        public int buycount = 0;
        public int buinesscount = 0;
        public int barndcount = 0;
        public int suminfo = 0;
        public int surrogatecount = 0;
        public int messagecount = 0;
        public string WI_WebMoney = "";
        public string WI_UserHortation = "";
        public string WI_LoginHortation = "";
        public string WI_RefurbishInfo = "";
        public string UserGrade = "";
        public string imgurl = "";
        public string dummymoney = "";
        public string cash = "";
        public string ui_name = "";
        public string u_type = "";
        public int showcount = 0;
        public string WI_AddInfo = "";
        public string bbs = "";
        public index()
        {
            try
            {
                if (draleviaCommon.Utils.GetCookie("U_ID") != "")
                {
                    if (!draleviaCommon.XYRequest.IsPost())
                    {
                        Onloadevents = "indexforminfo();";
                        base.setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        draleviaFactory.UserInfo ufu = new draleviaFactory.UserInfo();
                        DataTable da = ufu.GetDatalist(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        // Rows[0] assumes GetDatalist returned a row for this id. An empty table
                        // throws, which ends the whole dashboard build in the catch.
                        if (da.Rows[0]["UI_Name"].ToString() == "")
                        {
                            ui_name = "1";
                        }
                        // U_Type "1" maps to "1", "2" maps to "2", and any other non-empty value
                        // maps to "3", so "5" gives "3". An empty U_Type leaves u_type empty.
                        if (da.Rows[0]["U_Type"].ToString() != "")
                        {
                            if (da.Rows[0]["U_Type"].ToString() == "1")
                            {
                                u_type = "1";
                            }
                            else if (da.Rows[0]["U_Type"].ToString() == "2")
                            {
                                u_type = "2";
                            }
                            else
                            {
                                u_type = "3";
                            }
                        }

                        draleviaFactory.UserReg ur = new draleviaFactory.UserReg();
                        draleviaFactory.EUser eu = new draleviaFactory.EUser();
                        eu = ur.Getuser(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));

                        draleviaFactory.UserInfo ufuu = new draleviaFactory.UserInfo();
                        draleviaFactory.EUserInfo euu = new draleviaFactory.EUserInfo();
                        euu = ufuu.GetEUserInfo(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        UserGrade = euu.UG_Name;
                        #region 判断是否存在论坛账户
                        // The forum link is filled only when the forum config State is true. If a
                        // forum user already exists with the same U_Name, bbs links to the
                        // configured forum URL. Otherwise it links to activebbs(). When the forum
                        // is disabled, bbs stays empty.
                        lanriLia.BBS.bbsconfig confmodel = new lanriLia.BBS.bbsconfig();
                        lanriLia.BBS.Ebbsconfig confemodel = confmodel.GetInfo();
                        if (confemodel.State)
                        {
                            if (lanriLia.BBS.userinfo.GetUserIDbyUserName(eu.U_Name) > 0)
                            {
                                bbs = "<a href=\"" + confemodel.URL + "\" target=\"_blank\" >论坛</a>";
                            }
                            else
                            {
                                bbs = "<a href=\"javascript:activebbs();\">激活论坛</a>";
                            }
                        }
                        #endregion
                        // When a grade row exists and its At_Path is non-empty, imgurl is S_URL
                        // followed by At_Path. In every other case imgurl is the template's
                        // default welcome image.
                        DataTable dgd = draleviaFactory.UserGreadFactory.GetDataTable(" where UG_ID=" + eu.UG_ID, "");
                        if (dgd.Rows.Count > 0)
                        {
                            if (dgd.Rows[0]["At_Path"].ToString() != "")
                                imgurl = dgd.Rows[0]["S_URL"].ToString() + dgd.Rows[0]["At_Path"].ToString();
                            else
                                imgurl = WebURL + "templates/" + templatepath + "/images/WelcomeInfro_32.gif";
                        }
                        else
                        {
                            imgurl = WebURL + "templates/" + templatepath + "/images/WelcomeInfro_32.gif";
                        }

                        // The emptiness test reads the profile entity euu, while the non-empty
                        // branch takes U_HtmlPage from the registration record eu. When the
                        // profile value is empty, shouye is built from U_Name: a subdomain address
                        // with domainhost if isdomain is set, otherwise a shop path under WebURL.
                        if (euu.U_HtmlPage.ToString() == "")
                        {
                            if (isdomain)
                                shouye = "http://" + eu.U_Name + domainhost;
                            else
                                shouye = WebURL + "shop/" + eu.U_Name + "/index." + Suffix;

                        }
                        else
                        {
                            shouye = eu.U_HtmlPage.ToString();
                        }
                        // Each count is the number of rows in one view whose U_ID matches the
                        // cookie.
                        supplycount = draleviaCommon.Function.GetRows("uv_Supply_UserInfo_City_Province", "SD_ID", " where U_ID=" + Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        buinesscount = draleviaCommon.Function.GetRows("Uv_BusinessListInfo", "IBI_ID", " where U_ID=" + Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        buycount = draleviaCommon.Function.GetRows("uv_Demand_UserInfo_City_Province", "SD_ID", " where U_ID=" + Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        surrogatecount = draleviaCommon.Function.GetRows("uv_Surrogateinfo", "S_ID", " where U_ID=" + Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        showcount = draleviaCommon.Function.GetRows("uv_i_Show_UserInfo", "SHI_ID", " where U_ID=" + Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        barndcount = draleviaCommon.Function.GetRows("uv_barnd", "B_ID", " where U_ID=" + Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        // suminfo adds the six listing counts. For example, 3 supply, 2 buy and 1
                        // show with the rest at 0 give 6. messagecount is kept separate: it counts
                        // rows addressed to this user through R_ID that have M_HasReply=0.
                        suminfo = supplycount + buycount + buinesscount + barndcount + surrogatecount + showcount;
                        messagecount = draleviaCommon.Function.GetRows("uv_RecverManage", "M_ID", " where M_HasReply=0 and  R_ID=" + Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")).ToString() + "");
                        //找到webinfo内部信息
                        DataTable dt = draleviaFactory.WebInfoFactory.GetWebInfo();
                        // Site-wide settings come from the first WebInfo row. With no row, every
                        // WI_ field stays empty.
                        if (dt.Rows.Count > 0)
                        {
                            WI_WebMoney = dt.Rows[0]["WI_WebMoney"].ToString();
                            WI_UserHortation = dt.Rows[0]["WI_UserHortation"].ToString();
                            WI_LoginHortation = dt.Rows[0]["WI_LoginHortation"].ToString();
                            WI_RefurbishInfo = dt.Rows[0]["WI_RefurbishInfo"].ToString();
                            WI_AddInfo = dt.Rows[0]["WI_AddInfo"].ToString();
                        }
                        //取现金账户余额
                        DataTable dtall = draleviaFactory.userAccount.gettable(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        // Balances are shown only when a row exists, formatted through GetMoney.
                        // Otherwise cash, and dummymoney below, stay empty.
                        if (dtall.Rows.Count > 0)
                        {
                            cash = draleviaCommon.Utils.GetMoney(dtall.Rows[0]["UGR_LeftMoney"].ToString());
                        }

                        //取积分账户余额
                        DataTable dtjifen = draleviaFactory.UserFictitiouCount.gettable(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        if (dtjifen.Rows.Count > 0)
                        {
                            dummymoney = draleviaCommon.Utils.GetMoney(dtjifen.Rows[0]["C_LeftMoney"].ToString());
                        }
                        //开通日期与过期日期
                        draleviaFactory.EUserGradeRelationFactory L = new draleviaFactory.EUserGradeRelationFactory();
                        // The factory may return null when no grade relation exists, in which case
                        // starttime and days stay unset.
                        L = draleviaFactory.UserGradeRelationFactory.GetUserGradeRelationFactory(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        if (L != null)
                        {
                            starttime = L.U_BeginTime.ToShortDateString();
                            if (L.U_EndTime.ToString() != "")
                            {
                                // days is the whole number of days from now until U_EndTime, using
                                // TimeSpan.Days, which truncates toward zero. For example, 2.9
                                // days left gives "2", and an end time 1.5 days in the past gives
                                // "-1".
                                System.TimeSpan subtract = Convert.ToDateTime(L.U_EndTime.ToString()) - System.DateTime.Now;
                                days = subtract.Days.ToString();
                            }
                        }
                    }
                }
                else
                {
                    page_err = 1;
                    msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
                }
            }
            catch (Exception e)
            {
                // The error is logged under "user". Fields not yet assigned keep their defaults,
                // and the page still renders.
                BLL.ErrMessage.WriteErrFile(e, "user");
            }
        }
    }
}
