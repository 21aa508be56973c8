/*
 * Runs the second step of posting an information item for a logged-in user, with the query value
 * mid (1 to 5) choosing the module. All work happens in the constructor. Without a U_ID cookie it
 * sets up a five-second redirect to login. On a non-post request it loads module settings, builds
 * the extra-attribute form rows and fills public fields with the user's contact data for the page.
 * On a post it sets TabName from num and calls add, which stores the item and redirects to step 3.
 * The control names written by CreateInfoFieldInnerHTML are the ones InsertForField reads back.
 */
using System;
using System.Data;
using System.Text;
using draleviaCommon;
using lanriLia;
using draleviaFactory;
using BLL;
namespace talveTro.user
 {
	/// <summary>
	/// TabName, meta, WebURL, Suffix, page_err, msgbox_text, Onloadevents, datetype and
	/// setinfovalue are not declared here and come from BasePage.
	/// </summary>
	public class dis_post_step_2 : BasePage
	{
     
        /// <summary>
        /// Replaced on the non-post path by GetEUserInfo for the cookie user. Its link and fax
        /// parts feed tephone and fax, and its UI_Name, UI_LinkMan and UI_Email are copied to the
        /// public strings below.
        /// </summary>
        protected EUserInfo eu = new EUserInfo();
        protected EUser ur = new EUser();
        /// <summary>
        /// Set only for mid 3 on the non-post path, from InviteBusinessmanInfo.GetEntity with the
        /// productype value. Otherwise it keeps this new empty instance.
        /// </summary>
        protected EInviteBusinessmanInfo ei = new EInviteBusinessmanInfo();
        /// <summary>
        /// Built in the constructor from "", "1" and ",2". The steps around the user lookup show
        /// how its final value is chosen.
        /// </summary>
        public string ui_name = "";
        /// <summary>
        /// Holds WI_PType from the first web-info row. It stays empty when that table has no rows.
        /// </summary>
        public string ptype = "";
        /// <summary>
        /// Phone parts joined with "-", with empty parts skipped. fax below is built the same way
        /// from its own four parts.
        /// </summary>
        public string tephone = "";
        public string fax = "";
        public string linkman = "";
        public string Email = "";
        public string UI_Name = "";
        /// <summary>
        /// Table rows of extra-attribute controls from CreateInfoFieldInnerHTML, or a placeholder
        /// message when the type has no attributes. It is empty on post requests and when
        /// productype is missing.
        /// </summary>
        public string fieldinnerhtml = "" ;
        /// <summary>
        /// Module number 1 to 5, matching mid. It stays 0 for any other mid, and then minfo stays
        /// null and no title is derived.
        /// </summary>
        public int module = 0;//params module
        /// <summary>
        /// Filled only for mid 3, by GetProvince(-1). Otherwise it is an empty table with no
        /// columns.
        /// </summary>
        public DataTable provincedt = new DataTable();
        /// <summary>
        /// The module's M_CName, looked up by module number.
        /// </summary>
        public string  InfoName = "";
        /// <summary>
        /// Infotype and InfoTitle come from the config entry whose first part equals flag.
        /// InfoTitle is also preset to productname for mid 5.
        /// </summary>
        public string Infotype = "";
        public string InfoTitle = "";

        public dis_post_step_2()
        {
            // Set before the login check, so the load script is present on every path, including
            // the login redirect.
            Onloadevents = "busiinfo();";
            // Every later step converts this cookie with Convert.ToInt64. A U_ID that does not
            // parse as Int64 throws out of the constructor.
            if (Utils.GetCookie("U_ID") != "") //判断是否登录
            {
                // This path only fills the public fields the page renders. The post path in the
                // else branch stores the item and redirects.
                if (!XYRequest.IsPost())
                {
                    #region 获取获取属性
                    // Module lookups run only when productype is present, but the user contact
                    // data below is loaded either way. Each branch converts productype to Int64
                    // without a check, so a non-numeric value throws here.
                    if (XYRequest.GetQueryString("productype") != "")
                    {
                        // One instance of each is shared by the five branches. minfo stays null
                        // unless mid is one of 1 to 5.
                        ModuleConfig mconfigbll = new BLL.ModuleConfig();
                        Module mbll = new BLL.Module();
                        Model.ModuleConfigInfo minfo = null;
                        if (XYRequest.GetQueryString("mid") == "1")//供应
                        {
                            // Each mid branch follows the same pattern: table name, module number,
                            // the module's M_CName, its config, and the attribute rows for this
                            // productype.
                            TabName = "i_Supply";
                            module = 1;
                            InfoName = mbll.GetInfo(module).M_CName;
                            minfo = mconfigbll.GetInfo(module);
                            //config fieldinnerhtml
                            fieldinnerhtml = CreateInfoFieldInnerHTML(Convert.ToInt64(XYRequest.GetQueryString("productype")), 1);//得到扩展属性还有属性td         
                        }
                        else if (XYRequest.GetQueryString("mid") == "2")//求购
                        {
                            TabName = "i_Demand";
                            module = 2;
                            InfoName = mbll.GetInfo(module).M_CName;
                            minfo = mconfigbll.GetInfo(module);
                            //config fieldinnerhtml
                            fieldinnerhtml = CreateInfoFieldInnerHTML(Convert.ToInt64(XYRequest.GetQueryString("productype")), 2);//得到扩展属性还有属性td  
                        }
                        else if (XYRequest.GetQueryString("mid") == "3")//招商
                        {
                            // Unlike the other branches, mid 3 also loads the province list and
                            // the entity for this productype into ei. The attribute rows are built
                            // first, so a failure there stops before those lookups.
                            fieldinnerhtml = CreateInfoFieldInnerHTML(Convert.ToInt64(XYRequest.GetQueryString("productype")), 3);//得到扩展属性还有属性td   
                            Province provincebll = new Province();
                            TabName = "i_InviteBusinessmaninfo";
                            provincedt = provincebll.GetProvince(-1);
                            ei = InviteBusinessmanInfo.GetEntity(Convert.ToInt64(XYRequest.GetQueryString("productype")));
                            module = 3;
                            InfoName = mbll.GetInfo(module).M_CName;
                            minfo = mconfigbll.GetInfo(module);
                        }
                        else if (XYRequest.GetQueryString("mid") == "4")//服务
                        {
                            TabName = "i_ServiceInfo";
                            module = 4;
                            InfoName = mbll.GetInfo(module).M_CName;
                            minfo = mconfigbll.GetInfo(module);
                            //config fieldinnerhtml
                            fieldinnerhtml = CreateInfoFieldInnerHTML(Convert.ToInt64(XYRequest.GetQueryString("productype")), 4);//得到扩展属性还有属性td   
                        }
                        else if (XYRequest.GetQueryString("mid") == "5")//会展
                        {
                            module = 5;
                            InfoName = mbll.GetInfo(module).M_CName;
                            minfo = mconfigbll.GetInfo(module);
                            TabName = "i_ShowInfo";
                            // mid 5 seeds InfoTitle with the raw product name, so a title remains
                            // when no config entry matches flag. The other modules leave it empty
                            // in that case.
                            InfoTitle =    XYRequest.GetQueryString("productname") ;
                            //config fieldinnerhtml
                            fieldinnerhtml = CreateInfoFieldInnerHTML(Convert.ToInt64(XYRequest.GetQueryString("productype")), 5);//得到扩展属性还有属性td  
                        }
                        if (minfo != null)
                        {
                            // Items holds '&'-separated entries, each split on '$'. Part 0 is
                            // compared with flag; parts 1 and 2 wrap productname to form the
                            // title; part 3 is the type. Example: Items "1$Sell $ now$A&2$Buy
                            // $$B", flag "1" and productname "Tea" give InfoTitle "Sell Tea now"
                            // and Infotype "A".
                            string[] infotype = minfo.Items.Split('&');
                            for (int i = 0; i < infotype.Length; i++)
                            {
                                // The loop does not stop at a match, so if two entries share a
                                // flag value the later one wins. A matched entry with fewer than
                                // four parts throws IndexOutOfRangeException.
                                if (XYRequest.GetQueryString("flag") == infotype[i].Split('$')[0].ToString())
                                {
                                    InfoTitle = (  infotype[i].Split('$')[1].ToString() ) + XYRequest.GetQueryString("productname") + ( infotype[i].Split('$')[2].ToString());
                                    Infotype = infotype[i].Split('$')[3].ToString();
                                }
                            }
                        }
                    }

                    #region 得到用户信息
                    // GetDatalist must return at least one row for the cookie user, because
                    // Rows[0] throws on an empty table.
                    UserInfo userbll = new UserInfo();
                    DataTable userinfo = userbll.GetDatalist(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // ui_name is built in three steps: an empty table name sets "1", audit status
                    // appends ",2", and an empty entity UI_Name later resets it to "1". An audited
                    // user with both names set gets ",2". One whose table name alone is empty gets
                    // "1" or "1,2". Any user with an empty entity name ends with "1".
                    if (userinfo.Rows[0]["UI_Name"].ToString() == "")
                    {
                        ui_name = "1";
                    }
                    #region 查询信息配置（积分配置）
                    // WI_PType is read only when the web-info table has a row. add fetches the
                    // same table again for the audit and credit settings.
                    DataTable webinfo = WebInfoFactory.GetWebInfo();
                    if (webinfo.Rows.Count > 0)
                    {
                        ptype = webinfo.Rows[0]["WI_PType"].ToString();
                    }
                    #endregion
                    // A_IsAudited is compared as the exact string "1". Any other text leaves
                    // ui_name unchanged.
                    if (userinfo.Rows[0]["A_IsAudited"].ToString() == "1")
                    {
                        ui_name += ",2";
                    }
                    eu = userbll.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (eu.UI_Name.ToString() == "")
                    {
                        ui_name ="1" ;
                    }
                    // Starting from the telephone value, each non-empty part is appended after a
                    // "-". Parts "A", "B", "", "D" give "A-B-D". If the first part is empty and
                    // the second is "B", the result starts with a dash: "-B".
                    if (eu.UI_LinkTelephone.ToString() != "")
                    {
                        tephone = eu.UI_LinkTelephone.ToString();
                    }
                    if (eu.UI_LinkQuHao.ToString() != "")
                    {
                        tephone = tephone + "-" + eu.UI_LinkQuHao.ToString();
                    }
                    if (eu.UI_LinkCard.ToString() != "")
                    {
                        tephone = tephone + "-" + eu.UI_LinkCard.ToString();
                    }
                    if (eu.UI_LinkFenJiHao.ToString() != "")
                    {
                        tephone = tephone + "-" + eu.UI_LinkFenJiHao.ToString();
                    }

                    if (eu.UI_FaxGuoBao.ToString() != "")
                    {
                        fax = eu.UI_FaxGuoBao.ToString();
                    }
                    if (eu.UI_Fax.ToString() != "")
                    {
                        fax = fax + "-" + eu.UI_Fax.ToString();
                    }
                    if (eu.UI_FHaoMa.ToString() != "")
                    {
                        fax = fax + "-" + eu.UI_FHaoMa.ToString();
                    }
                    if (eu.UI_FJiHao.ToString() != "")
                    {
                        fax = fax + "-" + eu.UI_FJiHao.ToString();
                    }
                    // Copied with no empty check, so empty values reach the page as empty strings.
                    linkman = eu.UI_LinkMan.ToString();
                    Email = eu.UI_Email.ToString();
                    UI_Name = eu.UI_Name.ToString();
                    #endregion
                    #region 私有资料类的设定
                    // Called last on this path, after the display fields are set. On the post path
                    // it runs first, before TabName is chosen.
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    #endregion
                    #endregion
                }
                else
                {
                    #region 私有资料类的设定
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    #endregion

                    // Here TabName comes from num, while add picks its branch from mid. A num
                    // outside 1 to 5 leaves TabName unchanged.
                    if (XYRequest.GetQueryString("num") == "1")
                    {
                        TabName = "i_Supply";
                    }
                    else if (XYRequest.GetQueryString("num") == "2")
                    {
                        TabName = "i_Demand";
                    }
                    else if (XYRequest.GetQueryString("num") == "3")
                    {
                        TabName = "i_InviteBusinessmaninfo";
                    }
                    else if (XYRequest.GetQueryString("num") == "4")
                    {
                        TabName = "i_ServiceInfo";
                    }
                    else if (XYRequest.GetQueryString("num") == "5")
                    {
                        TabName = "i_ShowInfo";
                    }

                    // Runs after setinfovalue and the TabName choice. add reports its outcome only
                    // through meta, which redirects to step 3.
                    add();
                }
            }
            else
            {
                // page_err, msgbox_text and meta are the only outputs on this path. The login URL
                // is built from WebURL and Suffix, and the refresh waits five seconds.
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒种后自动跳转如果没有跳转请点击这里</a>";
                meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\">";               
            }
        }

        /// <summary>
        /// Stores one item for the module given by the query value mid. Any other mid does nothing
        /// and appends no redirect. Each branch fills an entity from query values (productype,
        /// productname, flag) and form values. It calls InsertForField so the attribute row's key
        /// goes into P_ID, then inserts the item. On t &gt;= 0 it may mark the item audited,
        /// credits the user, links attachments and redirects with type=success. t == -1 gives
        /// type=yes; other values give type=defeate.
        /// </summary>
        public void add()
        {
            // Web-info is fetched once and read in every branch after a successful insert. Its
            // first row supplies WI_MsAdtType and WI_AddInfo.
            try
            {
                /***********获取整站配置信息**************/
                DataTable webinfodt = WebInfoFactory.GetWebInfo();

                /************添加数据***********/
                if (XYRequest.GetQueryString("mid") == "1")//供应
                {
                    #region 供应
                    // Supply branch. The type key is PT_ID, the form fields use the s-prefixed
                    // names, and i_Supply is the audit table name.
                    Supply supply = new Supply();
                    ESupply supplyinfo = new ESupply();

                    supplyinfo.U_ID = Convert.ToInt64 (Utils.GetCookie("U_ID"));
                    // PT_ID is set only when productype is present. It is also the type key passed
                    // to InsertForField.
                    if (XYRequest.GetQueryString("productype") != "")
                    {
                        supplyinfo.PT_ID = Convert.ToInt64(XYRequest.GetQueryString("productype"));
                    }
                    supplyinfo.SD_Title = XYRequest.GetQueryString("productname");
                    // The description is form field dralevia after Utils.RemoveHTMLForEditor. The
                    // title is the raw productname query value.
                    supplyinfo.SD_Description = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
                    if (XYRequest.GetQueryString("flag") != "")
                    {
                        supplyinfo.SD_Flag = Convert.ToInt32(XYRequest.GetQueryString("flag"));
                    }
                    // When datetype is true, the end date is counted from now: rad "30" gives
                    // SD_EndDate of now plus 30 days and SD_Date 30. An empty rad leaves both at
                    // the entity defaults. When datetype is false, EndDate must parse as a date,
                    // otherwise the catch below handles it, and SD_Date is 0.
                    if (datetype)
                    {
                        if (XYRequest.GetFormString("rad") != "")
                        {
                            supplyinfo.SD_EndDate = Convert.ToDateTime(DateTime.Now.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad"))));
                            supplyinfo.SD_Date = Convert.ToInt32(XYRequest.GetFormString("rad"));
                        }
                    }
                    else
                    {
                        supplyinfo.SD_Date = 0;
                        supplyinfo.SD_EndDate = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
                    }
                    // InsertForField runs before supply.Add, so its attribute row is written even
                    // if the add then fails. P_ID gets that row's C_ID, or 0 when the type has no
                    // attributes.
                    if (XYRequest.GetQueryString("mid") != "")//配置表id
                        supplyinfo.P_ID = InsertForField(supplyinfo.PT_ID, Convert.ToInt32(XYRequest.GetQueryString("mid")));
                    else
                        supplyinfo.P_ID = 0;

                    // Optional numbers default to 0 and the unit to "". A value that does not
                    // parse throws, and the catch turns it into type=defeate.
                    if (XYRequest.GetFormString("txtsprice") != "")
                        supplyinfo.SD_Price = Convert.ToDecimal(XYRequest.GetFormString("txtsprice"));
                    else
                        supplyinfo.SD_Price = 0;
                    if (XYRequest.GetFormString("txtsunit") != "")
                        supplyinfo.SD_Unit = XYRequest.GetFormString("txtsunit");
                    else
                        supplyinfo.SD_Unit = "";
                    if (XYRequest.GetFormString("txtssmallnum") != "")
                        supplyinfo.SD_SmallNum = Convert.ToInt32(XYRequest.GetFormString("txtssmallnum"));
                    else
                        supplyinfo.SD_SmallNum = 0;
                    if (XYRequest.GetFormString("txtscountnum") != "")
                        supplyinfo.SD_CountNum = Convert.ToInt32(XYRequest.GetFormString("txtscountnum"));
                    else
                        supplyinfo.SD_CountNum = 0;
                    // The payment flag is true only for the exact form value "1"; anything else,
                    // including empty, gives false.
                    if (XYRequest.GetFormString("rbIsPayMent") != "")
                    {
                        if (XYRequest.GetFormString("rbIsPayMent") == "1")
                            supplyinfo.SD_IsPayMent = true;
                        else
                            supplyinfo.SD_IsPayMent = false;
                    }
                    else
                        supplyinfo.SD_IsPayMent = false;
                    int t = 0;
                    long id = 0;
                    // Add returns a status code and puts the new record's key in id. That key is
                    // used for the audit row and for linking attachments.
                    t = supply.Add(supplyinfo, out id);
                    // Zero counts as success as well as positive codes.
                    if (t >= 0)//添加成功
                    {
                        #region 免审核
                        if (webinfodt.Rows.Count > 0)
                        {
                            // ToLower lets "True" match as well as "true". When set, an EAuditing
                            // row is added for this table and id with A_IsAudited true.
                            if (webinfodt.Rows[0]["WI_MsAdtType"].ToString().ToLower() == "true")
                            {
                                EAuditing e = new EAuditing();
                                Auditing a = new Auditing();
                                e.DescTabName = "i_Supply";
                                e.DescTabID = id;
                                e.A_IsAudited = true;
                                a.Add(e);
                            }
                            // WI_AddInfo must parse as decimal. The amount goes to
                            // updateUserFictitiouCount for the cookie user after every successful
                            // post, whether or not auto-audit is on.
                            if (webinfodt.Rows[0]["WI_AddInfo"].ToString() != "")
                            {
                                UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(webinfodt.Rows[0]["WI_AddInfo"].ToString()));
                            }
                        }
                        #endregion
                        #region 完成后附件关联
                        // Attachment IDs are joined with a comma. At_ID "5" with AT_IDs "7,8"
                        // gives "5,7,8". An empty At_ID gives just AT_IDs, and when both are empty
                        // Attachment.Update is not called.
                        string attach;
                        attach = "";
                        attach = XYRequest.GetFormString("At_ID");
                        if (attach.Length > 0)
                        {
                            if (XYRequest.GetFormString("AT_IDs") != "")
                                attach = attach + "," + XYRequest.GetFormString("AT_IDs");
                        }
                        else
                            attach += XYRequest.GetFormString("AT_IDs");

                        if (attach.Length > 0)
                        {
                            Attachment.Update(attach, id);
                        }
                        #endregion
                        // A refresh delay of 0 sends the browser straight to step 3.
                        meta += "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3." + Suffix + "?type=success\">";
                    }
                    else if (t == -1)
                    {
                        // -1 is the only code with its own outcome, type=yes. Every other negative
                        // value falls through to type=defeate.
                        meta += "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3." + Suffix + "?type=yes\">";
                    }
                    else
                        meta += "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3." + Suffix + "?type=defeate\">";
                    #endregion
                }
                else if (XYRequest.GetQueryString("mid") == "2")//求购
                {
                    #region 求购
                    // Demand branch. It follows the same flow as supply, with the type key in
                    // MT_ID, c-prefixed form fields, no payment flag, and i_Demand as the audit
                    // table name.
                    EDemand demandinfo = new EDemand();
                    Demand demand = new Demand();
                    demandinfo.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                    if (XYRequest.GetQueryString("productype") != "")
                    {
                        demandinfo.MT_ID = Convert.ToInt64(XYRequest.GetQueryString("productype"));
                    }
                    demandinfo.SD_Title = XYRequest.GetQueryString("productname");
                    demandinfo.SD_Description = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
                    if (XYRequest.GetQueryString("flag") != "")
                    {
                        demandinfo.SD_Flag = Convert.ToInt32(XYRequest.GetQueryString("flag"));
                    }
                    if (datetype)
                    {
                        if (XYRequest.GetFormString("rad") != "")
                        {
                            demandinfo.SD_EndDate = Convert.ToDateTime(DateTime.Now.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad"))));
                            demandinfo.SD_Date = Convert.ToInt32(XYRequest.GetFormString("rad"));
                        }
                    }
                    else
                    {
                        demandinfo.SD_EndDate = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
                        demandinfo.SD_Date = 0;
                    }
                    if (XYRequest.GetQueryString("mid") != "")
                        demandinfo.P_ID = InsertForField(demandinfo.MT_ID, Convert.ToInt32(XYRequest.GetQueryString("mid")));
                    else
                        demandinfo.P_ID = 0;

                    // As in supply, empty numeric fields become 0 and an empty unit becomes "".
                    if (XYRequest.GetFormString("txtcprice") != "")
                        demandinfo.SD_Price = Convert.ToDecimal(XYRequest.GetFormString("txtcprice"));
                    else
                        demandinfo.SD_Price = 0;
                    if (XYRequest.GetFormString("txtcunit") != "")
                        demandinfo.SD_Unit = XYRequest.GetFormString("txtcunit");
                    else
                        demandinfo.SD_Unit = "";
                    if (XYRequest.GetFormString("txtcsmallnum") != "")
                        demandinfo.SD_SmallNum = Convert.ToInt32(XYRequest.GetFormString("txtcsmallnum"));
                    else
                        demandinfo.SD_SmallNum = 0;
                    if (XYRequest.GetFormString("txtccountnum") != "")
                        demandinfo.SD_CountNum = Convert.ToInt32(XYRequest.GetFormString("txtccountnum"));
                    else
                        demandinfo.SD_CountNum = 0;
                    int t = 0;
                    long id = 0;
                    t = demand.Add(demandinfo, out id);
                    if (t >= 0)
                    {
                        #region 免审核
                        if (webinfodt.Rows.Count > 0)
                        {
                            if (webinfodt.Rows[0]["WI_MsAdtType"].ToString().ToLower() == "true")
                            {
                                EAuditing e = new EAuditing();
                                Auditing a = new Auditing();
                                e.DescTabName = "i_Demand";
                                e.DescTabID = id;
                                e.A_IsAudited = true;
                                a.Add(e);
                            }
                            if (webinfodt.Rows[0]["WI_AddInfo"].ToString() != "")
                            {
                                UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(webinfodt.Rows[0]["WI_AddInfo"].ToString()));
                            }
                        }
                        #endregion
                        #region 完成后附件关联
                        string attach;
                        attach = "";
                        attach = XYRequest.GetFormString("At_ID");
                        if (attach.Length > 0)
                        {
                            if (XYRequest.GetFormString("AT_IDs") != "")
                                attach = attach + "," + XYRequest.GetFormString("AT_IDs");
                        }
                        else
                            attach += XYRequest.GetFormString("AT_IDs");

                        if (attach.Length > 0)
                        {
                            Attachment.Update(attach, id);
                        }
                        #endregion
                        meta += "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3." + Suffix + "?type=success\">";
                    }
                    else if (t == -1)
                    {
                        meta += "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3." + Suffix + "?type=yes\">";
                    }
                    else
                        meta += "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3." + Suffix + "?type=defeate\">";
                    #endregion
                }
                else if (XYRequest.GetQueryString("mid") == "3")//招商
                {
                    #region 招商
                    // Invitation branch. The type key is IT_ID, and the entity also takes brand,
                    // demand, support, page URL and description from the form.
                    EInviteBusinessmanInfo InviteBusinessman = new EInviteBusinessmanInfo();
                    InviteBusinessmanInfo InviteBusinessmanbll = new InviteBusinessmanInfo();

                    if (XYRequest.GetQueryString("productype") != "")
                    {
                        InviteBusinessman.IT_ID = Convert.ToInt64(XYRequest.GetQueryString("productype"));
                    }
                    // The area prefers city over ckarea: city "X" wins even when ckarea is set.
                    // With city empty and ckarea "Y", the area is "Y". With both empty it is "".
                    if (XYRequest.GetFormString("city") != "")
                    {
                        InviteBusinessman.A_Area = XYRequest.GetFormString("city");
                    }
                    else if (XYRequest.GetFormString("ckarea") != "")
                    {
                        InviteBusinessman.A_Area = XYRequest.GetFormString("ckarea");
                    }
                    else
                    {
                        InviteBusinessman.A_Area = "";
                    }
                    InviteBusinessman.S_Name = XYRequest.GetFormString("txtbrand");
                    InviteBusinessman.IBI_Demand = XYRequest.GetFormString("txtdemand");
                    InviteBusinessman.IBI_Support = XYRequest.GetFormString("txtsupport");
                    InviteBusinessman.IBI_URL = XYRequest.GetFormString("pageurl");
                    InviteBusinessman.IBI_Content = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
                    // flag is converted here with no empty check. A value that does not parse as
                    // Int32 throws, and the catch redirects with type=defeate.
                    InviteBusinessman.IBI_Sign = Convert.ToInt32(XYRequest.GetQueryString("flag"));
                    
                    InviteBusinessman.IBI_Description = XYRequest.GetFormString("txtproductdescription");
                    if (datetype)
                    {
                        if (XYRequest.GetFormString("rad") != "")
                        {
                            InviteBusinessman.IBI_EndTime = Convert.ToDateTime(DateTime.Now.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad"))));
                            InviteBusinessman.IBI_EndDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
                        }
                    }
                    else
                    {
                        InviteBusinessman.IBI_EndTime = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
                        InviteBusinessman.IBI_EndDate = 0;
                    }
                    if (XYRequest.GetQueryString("mid") != "")
                        InviteBusinessman.P_ID = InsertForField(InviteBusinessman.IT_ID, Convert.ToInt32(XYRequest.GetQueryString("mid")));
                    else
                        InviteBusinessman.P_ID = 0;
                    InviteBusinessman.IBI_Title = XYRequest.GetQueryString("productname");
                    // U_ID is set after InsertForField, because the attribute insert does not read
                    // it.
                    InviteBusinessman.U_ID = Convert.ToInt64 (Utils.GetCookie("U_ID"));
                   
                    int t = 0;
                    long id = 0;
                    t = InviteBusinessmanbll.Add(InviteBusinessman, out id);
                    if (t >= 0)
                    {
                        #region 免审核
                        if (webinfodt.Rows.Count > 0)
                        {
                            if (webinfodt.Rows[0]["WI_MsAdtType"].ToString().ToLower() == "true")
                            {
                                EAuditing e = new EAuditing();
                                Auditing a = new Auditing();
                                e.DescTabName = "i_InviteBusinessmaninfo";
                                e.DescTabID = id;
                                e.A_IsAudited = true;
                                a.Add(e);
                            }
                            if (webinfodt.Rows[0]["WI_AddInfo"].ToString() != "")
                            {
                                UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(webinfodt.Rows[0]["WI_AddInfo"].ToString()));
                            }
                        }
                        #endregion
                        #region 完成后附件关联
                        string attach;
                        attach = "";
                        attach = XYRequest.GetFormString("At_ID");
                        if (attach.Length > 0)
                        {
                            if (XYRequest.GetFormString("AT_IDs") != "")
                                attach = attach + "," + XYRequest.GetFormString("AT_IDs");
                        }
                        else
                            attach += XYRequest.GetFormString("AT_IDs");

                        if (attach.Length > 0)
                        {
                            Attachment.Update(attach, id);
                        }
                        #endregion
                        meta += "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3." + Suffix + "?type=success\">";
                    }
                    else if (t == -1)
                    {
                        meta += "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3." + Suffix + "?type=yes\">";
                    }
                    else
                        meta += "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3." + Suffix + "?type=defeate\">";
                    #endregion
                }
                else if (XYRequest.GetQueryString("mid") == "4")//服务
                {
                    #region 服务
                    // Service branch. The type key is ST_ID, the content comes from dralevia, and
                    // the insert goes through the static ServiceInfo.Insert.
                    EsrviecInfo Service = new EsrviecInfo();
                    ServiceInfo Servicebll = new ServiceInfo();

                    if (XYRequest.GetQueryString("productype") != "")
                    {
                        Service.ST_ID = Convert.ToInt64(XYRequest.GetQueryString("productype"));
                    }
                    Service.S_Content = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
                    Service.S_Title = XYRequest.GetQueryString("productname");
                    // U_ID is guarded by a cookie check here, although the constructor reaches add
                    // only after the same check.
                    if (Utils.GetCookie("U_ID") != "")
                    {
                        Service.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                    }
                    // S_EndDate is first taken from rad whatever datetype is. If datetype is
                    // false, the next block resets it to 0; if true and rad is set, the same value
                    // is assigned again.
                    if (XYRequest.GetFormString("rad") != "")
                    {
                        Service.S_EndDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
                    }
                    if (datetype)
                    {
                        if (XYRequest.GetFormString("rad") != "")
                        {
                            Service.S_EndTime = Convert.ToDateTime(DateTime.Now.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad"))));
                            Service.S_EndDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
                        }
                    }
                    else
                    {
                        Service.S_EndTime = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
                        Service.S_EndDate = 0;
                    }

                    // S_Flag is set only when flag is present; otherwise it keeps the entity
                    // default.
                    if (XYRequest.GetQueryString("flag") != "")
                    {
                        Service.S_Flag = Convert.ToInt32(XYRequest.GetQueryString("flag"));
                    }

                    if(XYRequest.GetQueryString("mid") != "")
                    Service.P_ID = InsertForField(Service.ST_ID, Convert.ToInt32(XYRequest.GetQueryString("mid")));
                    else
                    Service.P_ID = 0;//配置表id
                    int t = 0;
                    long id = 0;
                    t = ServiceInfo.Insert(Service, out id);
                    if (t >= 0)
                    {
                        #region 免审核
                        if (webinfodt.Rows.Count > 0)
                        {
                            if (webinfodt.Rows[0]["WI_MsAdtType"].ToString().ToLower() == "true")
                            {
                                EAuditing e = new EAuditing();
                                Auditing a = new Auditing();
                                e.DescTabName = "i_ServiceInfo";
                                e.DescTabID = id;
                                e.A_IsAudited = true;
                                a.Add(e);
                            }
                            if (webinfodt.Rows[0]["WI_AddInfo"].ToString() != "")
                            {
                                UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(webinfodt.Rows[0]["WI_AddInfo"].ToString()));
                            }
                        }
                        #endregion
                        #region 完成后附件关联
                        string attach;
                        attach = "";
                        attach = XYRequest.GetFormString("At_ID");
                        if (attach.Length > 0)
                        {
                            if (XYRequest.GetFormString("AT_IDs") != "")
                                attach = attach + "," + XYRequest.GetFormString("AT_IDs");
                        }
                        else
                            attach += XYRequest.GetFormString("AT_IDs");

                        if (attach.Length > 0)
                        {
                            Attachment.Update(attach, id);
                        }
                        #endregion
                        meta += "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3." + Suffix + "?type=success\">";
                    }
                    else if (t == -1)
                    {
                        meta += "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3." + Suffix + "?type=yes\">";
                    }
                    else
                        meta += "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3." + Suffix + "?type=defeate\">";
                    #endregion
                }
                else if (XYRequest.GetQueryString("mid") == "5")//会展
                {
                    #region 会展（新）

                    // Exhibition branch. The type key is SHT_ID, there are optional begin and end
                    // dates, and many free-text fields are copied straight from the form.
                    Show show = new Show();
                    Model.ShowInfo showinfo = new Model.ShowInfo();

                    if (Utils.GetCookie("U_ID") != "")
                    {
                        showinfo.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                    }

                    if (XYRequest.GetQueryString("productype") != "")
                    {
                        showinfo.SHT_ID = Convert.ToInt64(XYRequest.GetQueryString("productype"));
                    }
                    showinfo.SHI_Title = XYRequest.GetQueryString("productname");
                    showinfo.SHI_Content = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
                    // bgdate and egdate are separate from the info expiry set by datetype below.
                    // Each is converted only when non-empty.
                    if (XYRequest.GetFormString("bgdate") != "")
                    {
                        showinfo.SHI_Begintime = Convert.ToDateTime(XYRequest.GetFormString("bgdate"));
                    }
                    if (XYRequest.GetFormString("egdate") != "")
                    {
                        showinfo.SHI_Endtime = Convert.ToDateTime(XYRequest.GetFormString("egdate"));
                    }

                    if (datetype)
                    {
                        if (XYRequest.GetFormString("rad") != "")
                        {
                            showinfo.SHI_InfoEndTime = Convert.ToDateTime(DateTime.Now.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad"))));
                            showinfo.SHI_EndDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
                        }
                    }
                    else
                    {
                        showinfo.SHI_InfoEndTime = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
                        showinfo.SHI_EndDate = 0;
                    }


                    // The attribute insert runs before the exhibition fields are read, so its row
                    // is written even if a later parse fails.
                    if (XYRequest.GetQueryString("mid") != "")
                        showinfo.P_ID = InsertForField(showinfo.SHT_ID, Convert.ToInt32(XYRequest.GetQueryString("mid")));
                    else
                        showinfo.P_ID = 0;
                    //配置表id
                    showinfo.SHI_Place = XYRequest.GetFormString("showaddress");
                    showinfo.SHI_Stadiums = XYRequest.GetFormString("showchang");
                    showinfo.SHI_Sponsor = XYRequest.GetFormString("danwei");
                    showinfo.SHI_Undertake = XYRequest.GetFormString("undertakepost");
                    showinfo.SHI_Coorganizor = XYRequest.GetFormString("xieban");
                    showinfo.SHI_Sustain = XYRequest.GetFormString("showsuoppt");
                    showinfo.SHI_ShowSycle = XYRequest.GetFormString("showzhouqi");
                    showinfo.SHI_ShowURL = XYRequest.GetFormString("showhomepage");
                    showinfo.SHI_Landmeasure = XYRequest.GetFormString("showareaunit");
                    // Price, minimum and area use Convert.ToInt32, so a decimal value such as
                    // "12.5" throws and the catch redirects with type=defeate.
                    if (XYRequest.GetFormString("showprice") != "")
                    {
                        showinfo.SHI_Unitprice = Convert.ToInt32(XYRequest.GetFormString("showprice"));
                    }
                    if (XYRequest.GetFormString("showunit") != "")
                    {
                        showinfo.SHI_Minration = Convert.ToInt32(XYRequest.GetFormString("showunit"));
                    }
                    if (XYRequest.GetFormString("showarea") != "")
                    {
                        showinfo.SHI_TotalArea = Convert.ToInt32(XYRequest.GetFormString("showarea"));
                    }
                    showinfo.SHI_ShowCharacter = XYRequest.GetFormString("showtype");
                    // New exhibition records start not commended and with SHI_Pause true.
                    showinfo.SHI_IsCommend = false;
                    showinfo.SHI_Pause = true;

                    int t = 0;
                    long id = 0;
                    t = show.Insert(showinfo, out id);
                    if (t >= 0)
                    {
                        #region 免审核
                        if (webinfodt.Rows.Count > 0)
                        {
                            if (webinfodt.Rows[0]["WI_MsAdtType"].ToString().ToLower() == "true")
                            {
                                EAuditing e = new EAuditing();
                                Auditing a = new Auditing();
                                e.DescTabName = "i_ShowInfo";
                                e.DescTabID = id;
                                e.A_IsAudited = true;
                                a.Add(e);
                            }
                            if (webinfodt.Rows[0]["WI_AddInfo"].ToString() != "")
                            {
                                UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(webinfodt.Rows[0]["WI_AddInfo"].ToString()));
                            }
                        }
                        #endregion
                        #region 完成后附件关联
                        string attach;
                        attach = "";
                        attach = XYRequest.GetFormString("At_ID");
                        if (attach.Length > 0)
                        {
                            if (XYRequest.GetFormString("AT_IDs") != "")
                                attach = attach + "," + XYRequest.GetFormString("AT_IDs");
                        }
                        else
                            attach += XYRequest.GetFormString("AT_IDs");

                        if (attach.Length > 0)
                        {
                            Attachment.Update(attach, id);
                        }
                        #endregion
                        meta += "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3." + Suffix + "?type=success\">";
                    }
                    else if (t == -1)
                    {
                        meta += "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3." + Suffix + "?type=yes\">";
                    }
                    else
                        meta += "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3." + Suffix + "?type=defeate\">";
                    #endregion
                }
            }
            catch (Exception e)
            {
                // Any failure in a branch is logged under "user" and redirects with type=defeate.
                // This includes parse errors and failures after the insert in audit, credit or
                // attachment steps, so it happens even when the record was already stored.
                BLL.ErrMessage.WriteErrFile(e, "user");
                meta += "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3." + Suffix + "?type=defeate\">";
            }
        }

        /// <summary>
        /// 输出相关属性
        /// </summary>
        /// <param name="pt_id"></param>
        /// <param name="m_id"></param>
        /// <returns></returns>
        private string CreateInfoFieldInnerHTML(Int64 pt_id, int m_id)
        {
            try
            {
                // Builds one table row per attribute that FieldFactory returns for this type and
                // module. Each row has a th with F_CName and a full-width colon, then a td with
                // the control for F_Type and an optional F_Desp span. Control names are a type
                // prefix plus F_EName (tb, rd, sel, ta, cb), the same names InsertForField reads.
                StringBuilder fieldInnerHTML = new StringBuilder("");
                DataTable fieldDT = FieldFactory.GetDataTable(pt_id, m_id);//根据类型和模块得到所有属性
                if (fieldDT.Rows.Count > 0)
                {
                    for (int i = 0; i < fieldDT.Rows.Count; i++)
                    {
                        fieldInnerHTML.Append("         <tr>");
                        fieldInnerHTML.Append("             <th width=\"60\">");
                        fieldInnerHTML.Append(fieldDT.Rows[i]["F_CName"].ToString());
                        fieldInnerHTML.Append("：");
                        // The red asterisk appears only when F_IsNotNull is the exact string
                        // "True".
                        if (fieldDT.Rows[i]["F_IsNotNull"].ToString() == "True")
                            fieldInnerHTML.Append("<em class=\"red\">*</em>");
                        fieldInnerHTML.Append("             </th>");
                        fieldInnerHTML.Append("             <td>");
                        string[] fieldtemp = null;
                        switch (fieldDT.Rows[i]["F_Type"].ToString())
                        {
                            case "Text":
                                fieldInnerHTML.Append("<input name=\"tb");
                                fieldInnerHTML.Append(fieldDT.Rows[i]["F_EName"].ToString());
                                // Text inputs start empty, and the browser limits them to 50
                                // characters.
                                fieldInnerHTML.Append("\" type=\"text\"  value=\"\" size=\"30\" maxlength=\"50\" />");
                                break;
                            case "Radio":
                                // F_Select lists options separated by CRLF or commas:
                                // "Red\r\nBlue,Green" yields Red, Blue and Green. A trailing
                                // separator yields an extra empty option.
                                fieldtemp = fieldDT.Rows[i]["F_Select"].ToString().Replace("\r\n", ",").Split(',');
                                for (int j = 0; j < fieldtemp.Length; j++)
                                {
                                    // All radios of one attribute share a name, so the browser
                                    // submits only the checked one. None is preselected.
                                    fieldInnerHTML.Append("<input name=\"rd");
                                    fieldInnerHTML.Append(fieldDT.Rows[i]["F_EName"].ToString());
                                    fieldInnerHTML.Append("\" type=\"radio\" value=\"");
                                    fieldInnerHTML.Append(fieldtemp[j].ToString());
                                    fieldInnerHTML.Append("\" />");
                                    fieldInnerHTML.Append(fieldtemp[j].ToString());
                                }
                                break;
                            case "Select":
                                fieldInnerHTML.Append("<select name=\"sel");
                                fieldInnerHTML.Append(fieldDT.Rows[i]["F_EName"].ToString());
                                fieldInnerHTML.Append("\">");
                                fieldtemp = fieldDT.Rows[i]["F_Select"].ToString().Replace("\r\n", ",").Split(',');
                                for (int j = 0; j < fieldtemp.Length; j++)
                                {
                                    fieldInnerHTML.Append("<option value=\"");
                                    fieldInnerHTML.Append(fieldtemp[j].ToString());
                                    fieldInnerHTML.Append("\">");
                                    fieldInnerHTML.Append(fieldtemp[j].ToString());
                                    fieldInnerHTML.Append("</option>");
                                }
                                fieldInnerHTML.Append("</select>");
                                break;
                            case "Textarea":
                                fieldInnerHTML.Append("<textarea class=\"itextarea02\" name=\"ta");
                                fieldInnerHTML.Append(fieldDT.Rows[i]["F_EName"].ToString());
                                fieldInnerHTML.Append("\" cols=\"60\" rows=\"5\"></textarea>");
                                break;
                            case "Checkbox":
                                fieldtemp = fieldDT.Rows[i]["F_Select"].ToString().Replace("\r\n", ",").Split(',');
                                for (int j = 0; j < fieldtemp.Length; j++)
                                {
                                    // Checkboxes share one name, so several checked values arrive
                                    // under cb plus F_EName. InsertForField stores whatever
                                    // GetFormString returns for that name.
                                    fieldInnerHTML.Append("<input name=\"cb");
                                    fieldInnerHTML.Append(fieldDT.Rows[i]["F_EName"].ToString());
                                    fieldInnerHTML.Append("\" type=\"checkbox\" value=\"");
                                    fieldInnerHTML.Append(fieldtemp[j].ToString());
                                    fieldInnerHTML.Append("\" />");
                                    fieldInnerHTML.Append(fieldtemp[j].ToString());
                                }
                                break;
                            // An unknown F_Type leaves the cell empty, but the label is still
                            // written.
                            default:
                                break;
                        }
                        if (fieldDT.Rows[i]["F_Desp"].ToString() != "")
                        {
                            fieldInnerHTML.Append("<span>");
                            fieldInnerHTML.Append(fieldDT.Rows[i]["F_Desp"].ToString());
                            fieldInnerHTML.Append("</span>");
                        }
                        fieldInnerHTML.Append("</td>");
                        fieldInnerHTML.Append("         </tr>");
                    }
                }
                else
                {
                    // This message is returned instead of table rows when the type has no
                    // attributes.
                    fieldInnerHTML.Append("该分类下没有相关属性信息");
                }
                return fieldInnerHTML.ToString();
            }
            catch (Exception ex)
            {
                // Errors propagate to the constructor, which has no catch around this call.
                throw ex;
            }
        }
        /// <summary>
        /// 添加相关属性值
        /// </summary>
        /// <param name="pt_id"></param>
        /// <param name="m_id"></param>
        /// <returns></returns>
        private Int64 InsertForField(Int64 pt_id, int m_id)
        {
            try
            {
                // Writes one row of attribute values for this type and module and returns its
                // C_ID. It returns 0 when there are no attributes, when the attribute table name
                // is empty, or when the C_ID lookup finds nothing. Column names are F_EName
                // values. Each value is read from the form under the prefix
                // CreateInfoFieldInnerHTML used, then passed through SqlEscape and quoted.
                StringBuilder insertSQL = new StringBuilder("");
                StringBuilder valuesSQL = new StringBuilder("");
                DataTable fieldDT = FieldFactory.GetDataTable(pt_id, m_id);//根据类型和模块得到所有属性
                if (fieldDT.Rows.Count > 0)
                {
                    insertSQL.Append(" insert into ");
                    string tableName = FieldFactory.GetFieldTableName(pt_id, m_id);
                    // Returning here skips the insert even though attributes exist.
                    if (tableName != "")
                        insertSQL.Append(tableName);
                    else
                        return 0;
                    insertSQL.Append(" (");
                    valuesSQL.Append(" (");
                    for (int i = 0; i < fieldDT.Rows.Count; i++)
                    {
                        // The first column is written without a leading comma, and each later one
                        // gets a comma in both lists. Example: Color (Text) and Size (Select) with
                        // tbColor "O'Neil" and selSize "L" give: insert into T (Color,Size )
                        // values ('O''Neil','L').
                        if (i == 0)
                        {
                            insertSQL.Append(fieldDT.Rows[i]["F_EName"].ToString());
                            switch (fieldDT.Rows[i]["F_Type"].ToString())
                            {
                                case "Text":
                                    valuesSQL.Append("'");
                                    valuesSQL.Append(SqlEscape(XYRequest.GetFormString("tb" + fieldDT.Rows[i]["F_EName"].ToString())));
                                    valuesSQL.Append("'");
                                    break;
                                case "Radio":
                                    valuesSQL.Append("'");
                                    valuesSQL.Append(SqlEscape(XYRequest.GetFormString("rd" + fieldDT.Rows[i]["F_EName"].ToString())));
                                    valuesSQL.Append("'");
                                    break;
                                case "Select":
                                    valuesSQL.Append("'");
                                    valuesSQL.Append(SqlEscape(XYRequest.GetFormString("sel" + fieldDT.Rows[i]["F_EName"].ToString())));
                                    valuesSQL.Append("'");
                                    break;
                                case "Textarea":
                                    valuesSQL.Append("'");
                                    valuesSQL.Append(SqlEscape(XYRequest.GetFormString("ta" + fieldDT.Rows[i]["F_EName"].ToString())));
                                    valuesSQL.Append("'");
                                    break;
                                case "Checkbox":
                                    valuesSQL.Append("'");
                                    valuesSQL.Append(SqlEscape(XYRequest.GetFormString("cb" + fieldDT.Rows[i]["F_EName"].ToString())));
                                    valuesSQL.Append("'");
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            insertSQL.Append(",");
                            valuesSQL.Append(",");
                            insertSQL.Append(fieldDT.Rows[i]["F_EName"].ToString());
                            switch (fieldDT.Rows[i]["F_Type"].ToString())
                            {
                                case "Text":
                                    valuesSQL.Append("'");
                                    valuesSQL.Append(SqlEscape(XYRequest.GetFormString("tb" + fieldDT.Rows[i]["F_EName"].ToString())));
                                    valuesSQL.Append("'");
                                    break;
                                case "Radio":
                                    valuesSQL.Append("'");
                                    valuesSQL.Append(SqlEscape(XYRequest.GetFormString("rd" + fieldDT.Rows[i]["F_EName"].ToString())));
                                    valuesSQL.Append("'");
                                    break;
                                case "Select":
                                    valuesSQL.Append("'");
                                    valuesSQL.Append(SqlEscape(XYRequest.GetFormString("sel" + fieldDT.Rows[i]["F_EName"].ToString())));
                                    valuesSQL.Append("'");
                                    break;
                                case "Textarea":
                                    valuesSQL.Append("'");
                                    valuesSQL.Append(SqlEscape(XYRequest.GetFormString("ta" + fieldDT.Rows[i]["F_EName"].ToString())));
                                    valuesSQL.Append("'");
                                    break;
                                case "Checkbox":
                                    valuesSQL.Append("'");
                                    valuesSQL.Append(SqlEscape(XYRequest.GetFormString("cb" + fieldDT.Rows[i]["F_EName"].ToString())));
                                    valuesSQL.Append("'");
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    insertSQL.Append(" ) values ");
                    valuesSQL.Append(") ");
                    insertSQL.Append(valuesSQL.ToString());
                    // The built statement is run as one plain SQL string.
                    DbPublic.ExecuteSqlNoneQuery(insertSQL.ToString());//组装成insert（。。。）values（。。。）

                    // The new row's key is taken as the highest C_ID in the table, by sorting
                    // descending and reading the first row. An empty C_ID gives 0.
                    insertSQL = new StringBuilder("");
                    insertSQL.Append(" select C_ID from ");
                    insertSQL.Append(tableName);
                    insertSQL.Append(" order by C_ID DESC ");
                    fieldDT = DbPublic.ExecuteSqlQuery(insertSQL.ToString());//找一个最大的C_ID
                    if (fieldDT.Rows.Count > 0)
                    {
                        if (fieldDT.Rows[0]["C_ID"].ToString() != "")
                            return Convert.ToInt64(fieldDT.Rows[0]["C_ID"].ToString());
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                // Errors propagate to add, whose catch logs them and redirects with type=defeate.
                throw ex;
            }
        }

        /// <summary>
        /// 转义SQL字符串值中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlEscape(string value)
        {
            // Doubles each single quote so the value can sit inside '...': "it's" becomes "it''s".
            // Null is returned unchanged, and StringBuilder.Append then adds nothing for it.
            return value == null ? value : value.Replace("'", "''");
        }
	}
}
