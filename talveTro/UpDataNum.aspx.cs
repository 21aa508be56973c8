/*
 * Records a view of one listed item and writes back its click count, message count, pause state
 * and, where allowed, its owner's contact details as one comma-separated response. On a non-POST
 * request the constructor checks a fixed series of ID parameters: shop, investment, supply,
 * demand, agency, show, brand and job. For each one present, it confirms the row exists, calls
 * Function.Updateinfo on that row's click column, then reloads the record into the shared fields
 * ClickNum, id, messagenum and pause. The moduleflag parameter then sets linktype, which decides
 * whether a contact table and a '$'-separated user summary are built. Every section writes to the
 * same fields in order, so the last matched parameter wins.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using draleviaFactory;
using draleviaCommon;

/**
 * 统计num
 * */
namespace talveTro
{
    /// <summary>
    /// All work happens in the constructor, so the view is counted and the response written as soon
    /// as the page object is created.
    /// </summary>
    public class UpDataNum : draleviaFactory.BasePage
    {
        #region 变量

        /// <summary>
        /// Holds the result of the most recent Function.Updateinfo call; each section overwrites
        /// it, and only a value of zero or more lets that section reload its record.
        /// </summary>
        public int i = 0;

        public int j = 0;

        /// <summary>
        /// Click count of the last record found, sent as the first response field; it stays 0 when
        /// no ID parameter matches a record.
        /// </summary>
        public int ClickNum = 0;

        //商铺编号
        public long id = 0;

        /// <summary>
        /// Fourth response field: -1 when a supplied ID has no row, otherwise 1 or 0 from the
        /// record's own flag (a found brand always gives 1), and 0 when no parameter matched at
        /// all.
        /// </summary>
        public int pause = 0;

        //链接类型
        public string linktype = "";
        //咨询用户信息
        public string struserinfo = "";

        /// <summary>
        /// Fallback owner for the contact block, set only for a logged-in viewer while id is still
        /// 0, so the viewer's own details are shown when no record supplied an owner.
        /// </summary>
        private long uid = 0;
        #endregion

        #region 加载
        /// <summary>
        /// Everything sits inside the non-POST branch, so a POST request gets no response text from
        /// this page.
        /// </summary>
        public UpDataNum()
        {
            iscopyright = true;

            // Contact table markup; it stays empty unless linktype ends as "1" and the owner's
            // user info is found, so the second response field is otherwise blank.
            string html = "";

            // ID of the logged-in viewer, kept for the linktype "0" branch, which looks up the
            // viewer's own group name.
            long userid = 0;

            // Message count of the matched record; show, brand and job records have none, so their
            // sections reset it to 0.
            int messagenum = 0;

            //非post方式提交判断
            if (!XYRequest.IsPost())
            {
                // eu and ur are reused later: eu is overwritten with the owner or viewer record
                // before the contact block reads it.
                EUser eu = new EUser();
                UserReg ur = new UserReg();

                #region 公司
                // Shop section. The pattern repeated below is an existence check, then Updateinfo
                // on the click column, then a reload; a missing row sets pause to -1 and leaves
                // the other fields untouched.
                if (XYRequest.GetQueryString("Shop_ID").ToString() != "")
                {
                    // QueryId turns a missing or non-numeric value into 0, so the WHERE clause
                    // always ends in a number; Shop_ID="12x" is checked as U_ID=0.
                    if (Function.GetRows("u_User", "U_ID", " where U_ID=" + QueryId("Shop_ID")) > 0)
                    {
                        // The record is reloaded only after this call, so the ClickNum read below
                        // comes from the row as it stands after Updateinfo has run.
                        i = Function.Updateinfo(" where U_ID=" + QueryId("Shop_ID"), "u_User", "U_ClickNum");
                        if (i >= 0)
                        {
                            // Convert.ToInt64 parses the raw parameter here, and it is reached
                            // only after the existence check has passed.
                            eu = ur.Getuser(Convert.ToInt64(XYRequest.GetQueryString("Shop_ID")));
                            if (eu != null)
                            {
                                if (eu.U_ID.ToString() != "")
                                {
                                    id = eu.U_ID;
                                }
                                if (eu.U_MessageNum.ToString() != "")
                                {
                                    messagenum = eu.U_MessageNum;
                                }
                                if (eu.U_ClickNum.ToString() != "")
                                {
                                    ClickNum = eu.U_ClickNum;
                                }
                                #region 暂停
                                // The flag's text is compared case-insensitively with "true": a
                                // true U_Puach gives pause 1, any other text gives 0.
                                if (eu.U_Puach.ToString().ToLower() == "true")
                                {
                                    pause = 1;
                                }
                                else
                                {
                                    pause = 0;
                                }
                                #endregion

                            }
                        }
                    }
                    else
                    {
                        // -1 tells the caller the shop ID matched no row; a later section that
                        // does match overwrites it.
                        pause = -1;
                    }
                }
                #endregion

                #region 招商
                // Investment section, with the same pattern against i_InviteBusinessmanInfo; the
                // null test runs first so that ToString is only called on a present value.
                if ((XYRequest.GetQueryString("Buiness_ID") != null) && XYRequest.GetQueryString("Buiness_ID").ToString() != "")
                {
                    if (Function.GetRows("i_InviteBusinessmanInfo", "IBI_ID", " where IBI_ID=" + QueryId("Buiness_ID")) > 0)
                    {
                        i = Function.Updateinfo(" where IBI_ID=" + QueryId("Buiness_ID"), "i_InviteBusinessmanInfo", "IBI_ClickNum");
                        if (i >= 0)
                        {
                            EInviteBusinessmanInfo eibi = new EInviteBusinessmanInfo();

                            eibi = InviteBusinessmanInfo.GetEntity(Convert.ToInt64(XYRequest.GetQueryString("Buiness_ID")));
                            if (eibi != null)
                            {
                                ClickNum = eibi.IBI_ClickNum;

                                // id takes the record owner's U_ID, not the record's own ID, so
                                // the contact block later describes the publisher.
                                id = eibi.U_ID;

                                messagenum = eibi.IBI_MessageNum;
                                #region 暂停 
                                if (eibi.IBI_Pause.ToString().ToLower() == "true")
                                {
                                    pause = 1;
                                }
                                else
                                {
                                    pause = 0;
                                }
                                #endregion
                            }
                        }
                    }
                    else
                    {
                        pause = -1;
                    }
                }
                #endregion

                #region 货源
                // Supply section against i_Supply; here the pause state comes from SD_IsSupply
                // rather than from a pause column.
                if ((XYRequest.GetQueryString("Supply_ID") != null)  && XYRequest.GetQueryString("Supply_ID").ToString() != "")
                {
                    if (Function.GetRows("i_Supply", "SD_ID", " where SD_ID=" + QueryId("Supply_ID")) > 0)
                    {
                        i = Function.Updateinfo(" where SD_ID=" + QueryId("Supply_ID"), "i_Supply", "SD_ClickNum");
                        if (i >= 0)
                        {
                            ESupply es = new ESupply();
                            Supply s = new Supply();

                            es = s.GetDataReader(Convert.ToInt64(XYRequest.GetQueryString("Supply_ID")));
                            if (es != null)
                            {
                                ClickNum = es.SD_ClickNum;

                                id = es.U_ID;

                                messagenum = es.SD_MessageNum;
                                #region 暂停
                                if (es.SD_IsSupply.ToString().ToLower() == "true")
                                {
                                    pause = 1;
                                }
                                else
                                {
                                    pause = 0;
                                }
                                #endregion
                            }
                        }
                    }
                    else
                    {
                        pause = -1;
                    }
                }
                #endregion

                #region 供应
                // Demand section against i_Demand, which uses the same SD_ column names as
                // i_Supply, including SD_IsSupply for the pause state.
                if ((XYRequest.GetQueryString("Buy_ID") != null) && XYRequest.GetQueryString("Buy_ID").ToString() != "")
                {
                    if (Function.GetRows("i_Demand", "SD_ID", " where SD_ID=" + QueryId("buy_id")) > 0)
                    {
                        i = Function.Updateinfo(" where SD_ID=" + QueryId("buy_id"), "i_Demand", "SD_ClickNum");
                        if (i >= 0)
                        {
                            EDemand ed = new EDemand();
                            Demand d = new Demand();

                            ed = d.GetDataReader(Convert.ToInt64(XYRequest.GetQueryString("buy_id")));
                            if (ed != null)
                            {
                                ClickNum = ed.SD_ClickNum;

                                id = ed.U_ID;
                                messagenum = ed.SD_MessageNum;
                                #region 暂停
                                if (ed.SD_IsSupply.ToString().ToLower() == "true")
                                {
                                    pause = 1;
                                }
                                else
                                {
                                    pause = 0;
                                }
                                #endregion
                            }
                        }
                    }
                    else
                    {
                        pause = -1;
                    }
                }
                #endregion

                #region 贸易代理
                // Agency section against i_ServiceInfo; esi starts as null, so a failed load
                // leaves the shared fields as they were.
                if ((XYRequest.GetQueryString("Surrogate_ID") != null)  && XYRequest.GetQueryString("Surrogate_ID").ToString() != "")
                {
                    if (Function.GetRows("i_ServiceInfo", "S_ID", " where S_ID=" + QueryId("Surrogate_ID")) > 0)
                    {
                        i = Function.Updateinfo(" where S_ID=" + QueryId("Surrogate_ID"), "i_ServiceInfo", "S_ClickNum");
                        if (i >= 0)
                        {
                            EsrviecInfo esi = null;

                            esi = ServiceInfo.getdatareader(Convert.ToInt64(XYRequest.GetQueryString("Surrogate_ID")));
                            if (esi != null)
                            {
                                ClickNum = esi.S_ClickNum;

                                id = esi.U_ID;
                                messagenum = esi.S_MessageNum;
                                #region 暂停
                                if (esi.S_Pause.ToString().ToLower() == "true")
                                {
                                    pause = 1;
                                }
                                else
                                {
                                    pause = 0;
                                }
                                #endregion
                            }
                        }
                    }
                    else
                    {
                        pause = -1;
                    }
                }
                #endregion

                #region 展示
                // Show section against i_ShowInfo; show records carry no message count, so
                // messagenum is reset to 0 when one is found.
                if ((XYRequest.GetQueryString("Show_ID") != null)  && XYRequest.GetQueryString("Show_ID").ToString() != "")
                {
                    if (Function.GetRows("i_ShowInfo", "SHI_ID", " where SHI_ID=" + QueryId("Show_ID")) > 0)
                    {
                        i = Function.Updateinfo(" where SHI_ID=" + QueryId("Show_ID"), "i_ShowInfo", "SHI_ClickNum");
                        if (i >= 0)
                        {
                            BLL.Show show = new BLL.Show();
                            Model.ShowInfo si = show.GetCooperateInfo(Convert.ToInt64(XYRequest.GetQueryString("SHow_ID")));

                            if (si != null)
                            {
                                // SHI_ClickNum is converted with Convert.ToInt32 so that it fits
                                // the int field.
                                ClickNum = Convert.ToInt32(si.SHI_ClickNum);

                                id = si.U_ID;
                                messagenum = 0;
                                #region 暂停
                                if (si.SHI_Pause.ToString().ToLower() == "true")
                                {
                                    pause = 1;
                                }
                                else
                                {
                                    pause = 0;
                                }
                                #endregion
                            }
                        }
                    }
                    else
                    {
                        pause = -1;
                    }
                }
                #endregion

                #region 展品
                // Brand section against u_Barnd; brands have no pause flag here, so a found brand
                // always reports pause 1 and message count 0.
                if ((XYRequest.GetQueryString("Brand_ID") != null)  && XYRequest.GetQueryString("Brand_ID").ToString() != "")
                {
                    if (Function.GetRows("u_Barnd", "B_ID", " where B_ID=" + QueryId("Brand_ID")) > 0)
                    {
                        i = Function.Updateinfo(" where B_ID=" + QueryId("Brand_ID"), "u_Barnd", "B_ClickNum");
                        if (i >= 0)
                        {
                            Brand brand = new Brand();

                            EBrand eb = brand.getBrandInfo(Convert.ToInt64(XYRequest.GetQueryString("Brand_ID")));

                            if (eb != null)
                            {
                                ClickNum = eb.B_ClickNum;

                                id = eb.U_ID;
                                messagenum = 0;
                                #region 暂停
                                pause = 1;
                                #endregion
                            }
                        }
                    }
                    else
                    {
                        pause = -1;
                    }
                }
                #endregion

                #region 人才
                // Job section; the record is read through the uv_engage_city_post view rather than
                // the i_engageinfo table that was updated.
                if ((XYRequest.GetQueryString("Job_ID") != null) && XYRequest.GetQueryString("Job_ID").ToString() != "")
                {
                    if (Function.GetRows("i_engageinfo", "EI_ID", " where EI_ID=" + QueryId("Job_ID")) > 0)
                    {
                        i = Function.Updateinfo(" where EI_ID=" + QueryId("Job_ID"), "i_engageinfo", "EI_ClickNum");
                        if (i >= 0)
                        {
                            draleviaFactory.Engageinfo deg = new draleviaFactory.Engageinfo();
                            Eengageinfo e = new Eengageinfo();

                            e = deg.GetDataReaderInfo(Convert.ToInt64(XYRequest.GetQueryString("Job_ID")),"uv_engage_city_post");

                            if (e != null)
                            {
                                ClickNum = e.EI_ClickNum;

                                id = e.U_ID;
                                messagenum = 0;
                                #region 暂停
                                // This runs in the opposite sense to the other sections: EI_Puach
                                // equal to "false" gives pause 1, and any other text gives 0.
                                if (e.EI_Puach.ToString().ToLower() == "false")
                                {
                                    pause = 1;
                                }
                                else
                                {
                                    pause = 0;
                                }
                                #endregion
                            }
                        }
                    }
                    else
                    {
                        pause = -1;
                    }
                }
                #endregion

                #region 咨询
                // Sets linktype. "1" leads to the full contact table below, "0" to a short
                // summary, and "-1" or "" to neither.
                if (XYRequest.GetQueryString("moduleflag") != "")
                {
                    //如果未登录
                    if (Utils.GetCookie("U_ID") == "")
                    {
                        //系统设置
                        DataTable web_dt = WebInfoFactory.GetWebInfo();
                        // With no settings row, linktype stays "" and no contact output is built.
                        if (web_dt.Rows.Count > 0)
                        {
                            // For anonymous visitors the site-wide WI_YlinkInfo switch alone
                            // decides: "true" gives "1", and anything else gives "-1".
                            if (web_dt.Rows[0]["WI_YlinkInfo"].ToString().ToLower() == "true")
                            {
                                linktype = "1";
                            }
                            else
                            {
                                linktype = "-1";
                            }
                        }
                    }

                    //已登录
                    if (Utils.GetCookie("U_ID") != "")
                    {
                        EUser loginuser = new EUser();
                        UserReg loginreg = new UserReg();

                        // The logged-in viewer is loaded from the U_ID cookie, and that user's
                        // group permission flags decide linktype below.
                        loginuser = loginreg.Getuser(Convert.ToInt64(Utils.GetCookie("U_ID")));

                        // userid keeps the viewer for the linktype "0" summary; uid is set on the
                        // next line only when no record has supplied an owner id.
                        userid = loginuser.U_ID;
                        //如果未绑定商铺
                        if (id == 0) uid = loginuser.U_ID;

                        if (loginuser != null)
                        {
                            string moduleflag = XYRequest.GetQueryString("moduleflag");

                            if (moduleflag != null)
                            {
                                // Each moduleflag selects one group permission flag: "true" gives
                                // "1" and anything else "0", while an unlisted flag leaves
                                // linktype as "". For example, buyoffer with UGP_IsBuyLinkMathod
                                // true yields "1".
                                switch (moduleflag)
                                {
                                    case "selloffer"://供应
                                        if (loginuser.UGP_IsSupplyLinkMathod.ToString().ToLower() == "true")
                                        {
                                            linktype = "1";
                                        }
                                        else
                                        {
                                            linktype = "0";
                                        }
                                        break;
                                    case "buyoffer"://求购
                                        if (loginuser.UGP_IsBuyLinkMathod.ToString().ToLower() == "true")
                                        {
                                            linktype = "1";
                                        }
                                        else
                                        {
                                            linktype = "0";
                                        }
                                        break;
                                    case "sellmachining"://加工
                                        if (loginuser.UGP_IsSupplyMachiningLinkMathod.ToString().ToLower() == "true")
                                        {
                                            linktype = "1";
                                        }
                                        else
                                        {
                                            linktype = "0";
                                        }
                                        break;
                                    case "buymachining":
                                        if (loginuser.UGP_IsBuyMachiningLinkMathod.ToString().ToLower() == "true")
                                        {
                                            linktype = "1";
                                        }
                                        else
                                        {
                                            linktype = "0";
                                        }
                                        break;
                                    case "sellinvestment":
                                        if (loginuser.UGP_IsBuinessLinkMathod.ToString().ToLower() == "true")
                                        {
                                            linktype = "1";
                                        }
                                        else
                                        {
                                            linktype = "0";
                                        }
                                        break;
                                    // buyinvestment is governed by UGP_IsSurrogateLinkMathod,
                                    // while sellinvestment above uses UGP_IsBuinessLinkMathod.
                                    case "buyinvestment":
                                        if (loginuser.UGP_IsSurrogateLinkMathod.ToString().ToLower() == "true")
                                        {
                                            linktype = "1";
                                        }
                                        else
                                        {
                                            linktype = "0";
                                        }
                                        break;
                                    case "sellservice":
                                        if (loginuser.UGP_IsSupplyServerLinkMathod.ToString().ToLower() == "true")
                                        {
                                            linktype = "1";
                                        }
                                        else
                                        {
                                            linktype = "0";
                                        }
                                        break;
                                    case "buyservice":
                                        if (loginuser.UGP_IsBuyServerLinkMathod.ToString().ToLower() == "true")
                                        {
                                            linktype = "1";
                                        }
                                        else
                                        {
                                            linktype = "0";
                                        }
                                        break;
                                    case "exhibition":
                                        if (loginuser.UGP_IsExhibtionLinkMathod.ToString().ToLower() == "true")
                                        {
                                            linktype = "1";
                                        }
                                        else
                                        {
                                            linktype = "0";
                                        }
                                        break;
                                    case "brand":
                                        if (loginuser.UGP_IsBrandLinkMathod.ToString().ToLower() == "true")
                                        {
                                            linktype = "1";
                                        }
                                        else
                                        {
                                            linktype = "0";
                                        }
                                        break;
                                    case "job":
                                        if (loginuser.UGP_IsJobLinkMathod.ToString().ToLower() == "true")
                                        {
                                            linktype = "1";
                                        }
                                        else
                                        {
                                            linktype = "0";
                                        }
                                        break;
                                    case "company":
                                        if (loginuser.UGP_IsCompanyLinkMathod.ToString().ToLower() == "true")
                                        {
                                            linktype = "1";
                                        }
                                        else
                                        {
                                            linktype = "0";
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
                #endregion

                #region 咨询用户信息
                // Full contact block: the subject is the matched record's publisher, or the viewer
                // when id is still 0.
                if (linktype == "1")
                {
                    EUserInfo eui = new EUserInfo();
                    UserInfo ui = new UserInfo();

                    if (id != 0)
                    {
                        // eu and eui are loaded for the same user, so the link, the table and the
                        // summary all describe one account.
                        eu = ur.Getuser(id);
                        eui = ui.GetEUserInfo(id);
                    }
                    else
                    {
                        eu = ur.Getuser(uid);
                        eui = ui.GetEUserInfo(uid);
                    }
                    // Without user info the table is dropped and struserinfo keeps its empty
                    // default.
                    if (eui != null)
                    {
                        html = html + "<table width=\"70%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" class=\"infoContact\">";
                        html = html + "<tr>";
                        html = html + "<th scope=\"row\">企业名称</th>";
                        html = html + "<td colspan=\"3\"><a href=\"";
                        // Company link: an empty HtmlPage gives the shop address, either a
                        // subdomain made from the user name plus domainhost or WebURL +
                        // "shop/<name>/index." + Suffix; otherwise it is WebURL plus the stored
                        // page.
                        if (eui.U_HtmlPage.ToString() == "")
                        {
                            if (isdomain)
                            {
                                html = html + "http://" + eu.U_Name + domainhost;
                            }
                            else
                            {

                                html = html + WebURL + "shop/" + eu.U_Name + "/index." + Suffix;
                            }
                        }
                        else
                        {
                            html = html + WebURL + eu.U_HtmlPage.ToString();
                        }
                        // The company name is HTML-encoded before it becomes the link text.
                        html = html + "\" class=\"company\"" + ">" + HttpUtility.HtmlEncode(eui.UI_Name.ToString()) + "</a></td>";
                        html = html + "</tr>";
                        html = html + "<tr>";
                        html = html + "<th scope=\"row\">联系人</th>";
                        html = html + "<td colspan=\"3\">" + HttpUtility.HtmlEncode(eui.UI_LinkMan.ToString()) + "</td>";
                        html = html + "</tr>";
                        html = html + "<tr>";
                        html = html + "<th scope=\"row\">联系电话</th>";
                        html = html + "<td>";
                        // Phone parts are appended only when non-empty, each after the first
                        // prefixed with "-". Parts A, B and C with no extension give "A-B-C", and
                        // an empty first part leaves a leading "-".
                        if (eui.UI_LinkTelephone.ToString() != "")
                        {
                            html = html + HttpUtility.HtmlEncode(eui.UI_LinkTelephone.ToString());
                        }
                        if (eui.UI_LinkQuHao.ToString() != "")
                        {
                            html = html + "-" + HttpUtility.HtmlEncode(eui.UI_LinkQuHao.ToString());
                        }
                        if (eui.UI_LinkCard.ToString() != "")
                        {
                            html = html + "-" + HttpUtility.HtmlEncode(eui.UI_LinkCard.ToString());
                        }
                        if (eui.UI_LinkFenJiHao.ToString() != "")
                        {
                            html = html + "-" + HttpUtility.HtmlEncode(eui.UI_LinkFenJiHao.ToString());
                        }
                        html = html + "</td>";
                        html = html + " <th scope=\"row\">传真</th>";
                        html = html + "<td>";
                        // The fax number is built the same way from its four parts.
                        if (eui.UI_FaxGuoBao.ToString() != "")
                        {
                            html = html + HttpUtility.HtmlEncode(eui.UI_FaxGuoBao.ToString());
                        }
                        if (eui.UI_Fax.ToString() != "")
                        {
                            html = html + "-" + HttpUtility.HtmlEncode(eui.UI_Fax.ToString());
                        }
                        if (eui.UI_FHaoMa.ToString() != "")
                        {
                            html = html + "-" + HttpUtility.HtmlEncode(eui.UI_FHaoMa.ToString());
                        }
                        if (eui.UI_FJiHao.ToString() != "")
                        {
                            html = html + "-" + HttpUtility.HtmlEncode(eui.UI_FJiHao.ToString());
                        }
                        html = html + "</td>";
                        html = html + " </tr>";
                        html = html + "<tr>";
                        html = html + " <th scope=\"row\">地址</th>";
                        html = html + " <td colspan=\"3\">" + HttpUtility.HtmlEncode(eui.UI_Area.ToString()) + "</td>";
                        html = html + "</tr>";
                        html = html + "<tr>";
                        html = html + "<th scope=\"row\">Email</th>";
                        html = html + "<td colspan=\"3\">" + HttpUtility.HtmlEncode(eui.UI_Email.ToString()) + "</td>";
                        html = html + " </tr>";
                        html = html + " <tr>";
                        html = html + "<th scope=\"row\">网址</th>";
                        // The home page value is used twice: HtmlAttributeEncode for the href and
                        // HtmlEncode for the visible text, matching the two contexts.
                        html = html + "  <td colspan=\"3\"><a href=\"" + HttpUtility.HtmlAttributeEncode(eui.UI_HomePage.ToString()) + "\"target =\"_blank\">" + HttpUtility.HtmlEncode(eui.UI_HomePage.ToString()) + "</a></td>";
                        html = html + " </tr>";
                        html = html + "</table>";


                        string logo = "";

                        string siteurl = "";

                        int satisfied = 0;

                        string reg = "";

                        // The logo comes from the owner's user-grade row: S_URL + At_Path when a
                        // path is stored, otherwise the template's default image. A missing grade
                        // row also falls back to the default.
                        DataTable dt_g = UserGreadFactory.GetDataTable(" where UG_ID=" + eu.UG_ID, "");

                        if (dt_g.Rows.Count > 0)
                        {
                            if (dt_g.Rows[0]["At_Path"].ToString() != "")
                                logo = dt_g.Rows[0]["S_URL"].ToString() + dt_g.Rows[0]["At_Path"].ToString();
                            else
                                logo = WebURL + "templates/" + templatepath + "/images/WelcomeInfro_32.gif";
                        }
                        else
                            logo = WebURL + "templates/" + templatepath + "/images/WelcomeInfro_32.gif";

                        if (eu.U_HtmlPage != "")
                            siteurl = WebURL + eu.U_HtmlPage;
                        else
                        {

                            if (isdomain)
                            {
                                siteurl = "http://" + eu.U_Name + System.Web.HttpContext .Current.Request.Params["HTTP_HOST"].Substring(System.Web.HttpContext.Current.Request.Params["HTTP_HOST"].IndexOf('.'));
                            }
                            else
                            {
                                siteurl = WebURL + "shop/" + eu.U_Name + "/index." + Suffix;
                            }
                        }

                            // satisfied is U_InFormation doubled; for example, 4 becomes 8.
                            satisfied = eu.U_InFormation * 2;

                        DateTime date1 = System.DateTime.Now;

                        DateTime date2 = eu.U_RegDate;
                        // reg holds only the sign of comparing now with the registration date
                        // (negative, zero or positive), not an elapsed time; a past registration
                        // date gives a positive value.
                        int result = DateTime.Compare(date1, date2);
                        reg = result.ToString();


                        // Nine '$'-separated fields in fixed order: group name, logo, site URL,
                        // company name, U_InFormation, satisfied, U_Cred, reg and webname.
                        struserinfo = eu.UG_Name + "$" + logo + "$" + siteurl + "$" + eui.UI_Name + "$" + eu.U_InFormation + "$" + satisfied + "$" + eu.U_Cred + "$" + reg + "$" + webname;

                    }
                    else
                    {
                        // With no user info the contact table is discarded, so the second response
                        // field is empty.
                        html = "";
                    }
                }
                else if (linktype == "0")
                {
                    // Short summary for linktype "0": the viewer's own group name and the site
                    // name, as two '$'-separated fields.
                    eu = ur.Getuser(userid);

                    struserinfo = eu.UG_Name +"$"+ webname;
                }
                #endregion

                #region 输出
                // Six comma-separated fields in order: ClickNum, html, messagenum, pause,
                // linktype, struserinfo. With no ID matched and linktype left empty the output is
                // "0,,0,0,,".
                System.Web.HttpContext.Current.Response.Write(ClickNum + "," + html + "," + messagenum.ToString() + "," + pause.ToString() + "," + linktype + "," + struserinfo);
                #endregion
            }
        }
        #endregion

        #region 参数
        //取数字编号参数
        private static long QueryId(string name)
        {
            long value;
            // TryParse leaves value at 0 when the parameter is missing or not a whole number, so
            // "abc" gives 0 and "42" gives 42.
            long.TryParse(XYRequest.GetQueryString(name), out value);
            return value;
        }
        #endregion
    }
}
