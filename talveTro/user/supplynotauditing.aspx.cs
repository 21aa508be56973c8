/*
 * Lists the logged-in user's supply records that are still running and have A_IsAudited=0, with
 * optional type and title filters, and deletes selected ones with their attachment files. The
 * constructor reads the "offer" module config for sItems and the page title. On a first request it
 * then loads the profile flag and calls usersupply. A post either deletes, after OwnedSupplyIds
 * has kept only the user's own ids, or, on the search button, just calls usersupply again, which
 * reads the filters straight from the form. Without the U_ID cookie only the login message with a
 * five-second refresh is set.
 */
namespace talveTro.user
{
    using BLL;
    using System;
    using System.Data;
    using System.IO;
    using System.Runtime.CompilerServices;
    using draleviaCommon;
    using draleviaFactory;

    public class supplynotauditing : BasePage
    {
        public DataTable DTY;
        public string AuditedCount = "";
        public string IsNotAuditedCount = "";
        public string IsAuditedCount = "";
        public string ui_name = "";
        public string number = "";
        public string audt = "";
        public int supplyinfocount = 0;
        public int supplycountdated = 0;
        public string sItems = "";

        public supplynotauditing()
        {
            
            this.Onloadevents = "businessinfo();";
            ModuleConfig info2 = new ModuleConfig();
            // sItems and the title both come from the "offer" config entry, and its ID picks the
            // module whose name heads the title.
            this.sItems = info2.GetInfo("offer").Items;
            Module module = new Module();
            this.pagetitle = module.GetInfo(info2.GetInfo("offer").ID).M_CName + "列表";
            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                if (!XYRequest.IsPost())
                {
                    UserInfo info3 = new UserInfo();
                    EUserInfo info4 = new EUserInfo();
                    info4 = info3.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (info4.UI_Name.ToString() == "")
                    {
                        this.ui_name = "1";
                    }
                    base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    this.usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                }
                else
                {
                    base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    try
                    {
                        if (XYRequest.GetFormString("Supply") == "删除")
                        {
                            // Ids that the user does not own or that don't parse are dropped here,
                            // and the delete goes on with the rest. If none remain the result is
                            // empty and nothing is deleted.
                            string formString = this.OwnedSupplyIds(XYRequest.GetFormString("SD_ID"), Convert.ToInt64(Utils.GetCookie("U_ID")));
                            if (formString != "")
                            {
                                int num = 0;
                                Attachment attachment = new Attachment();
                                Server server = new Server();
                                EServer currentServerID = new EServer();
                                currentServerID = server.GetDataReader(draleviaFactory.Server.GetCurrentServerID());
                                DataTable sDIDs = attachment.getlist(formString, "i_Supply");
                                if (sDIDs.Rows.Count > 0)
                                {
                                    for (int i = 0; i < sDIDs.Rows.Count; i++)
                                    {
                                        // At_Path without its first 13 characters is joined to
                                        // S_Path. A shorter path throws, the catch logs it, and
                                        // Deletes is never reached.
                                        string str2 = sDIDs.Rows[i]["At_Path"].ToString().Substring(13);
                                        if (File.Exists(currentServerID.S_Path.ToString() + sDIDs.Rows[i]["At_Path"].ToString().Substring(13)))
                                        {
                                            File.Delete(currentServerID.S_Path.ToString() + sDIDs.Rows[i]["At_Path"].ToString().Substring(13));
                                        }
                                    }
                                }
								
						Supply supply_delete = new Supply();
						 // A return of zero or more counts as success; a negative return selects
						 // the failure message.
						 num = supply_delete.Deletes(formString);
								
                                if (num >= 0)
                                {
                                    // On success the list is loaded both here and again after the
                                    // if/else; on failure it is loaded once.
                                    this.usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                                    this.page_err = 1;
                                    this.msgbox_text = "<a href=\"" + base.WebURL+"user/supplynotauditing." + base.Suffix+"\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + base.WebURL + "user/supplynotauditing." + base.Suffix+"\"> ";
                                    this.msgbox_url =  base.WebURL + "user/supplynotauditing." + base.Suffix;
                                }
                                else
                                {
                                    this.page_err = 1;
                                    this.msgbox_text ="<a href=\"" + base.WebURL+ "user/supplynotauditing." + base.Suffix+"\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + base.WebURL  + "user/supplynotauditing." + base.Suffix+"\"> ";
                                    this.msgbox_url =  base.WebURL + "user/supplynotauditing." + base.Suffix;
                                }
                                this.usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            }
                        }
                        else if (XYRequest.GetFormString("submit_search") == "查询")
                        {
                            // The search button needs nothing else, because usersupply reads
                            // selectinfoname and productname from the posted form.
                            this.usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        }
                    }
                    catch (Exception exception)
                    {
                        ErrMessage.WriteErrFile(exception, "user");
                    }
                }
            }
            else
            {
                this.page_err = 1;
                this.msgbox_text = "<a href=\"" + base.WebURL + "login." + base.Suffix+"\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + base.WebURL  + "login." + base.Suffix+"\"> ";
            }
        }

        public  void usersupply(long U_ID)
        {
            try
            {
                
                // The counts compare against the full DateTime.Now in its default string form and
                // split unexpired rows by A_IsAudited: 1 into AuditedCount, null into
                // IsAuditedCount and 0 into IsNotAuditedCount.
                this.AuditedCount = Function.GetRows(" uv_Supply_UserInfo_City_Province ", "SD_ID", " where  SD_EndDate>'" + DateTime.Now + "' and  A_IsAudited=1 and U_ID=" + U_ID.ToString()).ToString();
                this.IsAuditedCount = Function.GetRows(" uv_Supply_UserInfo_City_Province ", "SD_ID", " where   SD_EndDate>'" + DateTime.Now + "' and A_IsAudited is null and U_ID=" + U_ID.ToString()).ToString();
                this.IsNotAuditedCount = Function.GetRows(" uv_Supply_UserInfo_City_Province ", "SD_ID", " where   SD_EndDate>'" + DateTime.Now + "' and A_IsAudited=0 and U_ID=" + U_ID.ToString()).ToString();
                this.BPageSize = 20;
                // The listing compares SD_EndDate with today's short date only, so it differs from
                // the counts. At 15:00, a row that ended at 10:00 today is still listed but is no
                // longer counted.
                string sWhere = " where SD_EndDate>'" + DateTime.Now.ToShortDateString() + "' and A_IsAudited=0 and U_ID=" + U_ID.ToString();
                if (XYRequest.GetFormString("selectinfoname") != "")
                {
                    // "all" rebuilds the same base filter, so it adds nothing. An integer adds an
                    // SD_Flag match, and any other text is ignored. Parsing to int keeps the flag
                    // numeric in the SQL.
                    if (XYRequest.GetFormString("selectinfoname") == "all")
                    {
                        sWhere =" where SD_EndDate>'" + DateTime.Now.ToShortDateString() + "' and A_IsAudited=0 and U_ID=" + U_ID.ToString();
                    }
                    else
                    {
                        int flag;
                        if (int.TryParse(XYRequest.GetFormString("selectinfoname"), out flag))
                        {
                            sWhere = sWhere + " and  SD_Flag=" + flag.ToString();
                        }
                    }
                }
                if (XYRequest.GetFormString("productname") != "")
                {
                    // productname must equal SD_Title exactly. Single quotes are doubled for the
                    // SQL text, so Tom's becomes 'Tom''s'.
                    sWhere = sWhere + "  and SD_Title='" + XYRequest.GetFormString("productname").Replace("'", "''") + "'";
                }
                // BPageCount and DTY use the same sWhere, so the page links describe the same set
                // of rows that is loaded.
                this.BPageCount = Function.GetRows(" uv_Supply_UserInfo_City_Province ", "SD_ID", sWhere);
                this.BPageIndex = XYRequest.GetInt("PageIndex", 1);
                base.FPage(this.BPageIndex, base.WebURL+ "user/supplynotauditing." + base.Suffix, this.BPageCount, this.BPageSize);
                this.DTY = Function.GetDataTable(sWhere, "", "uv_Supply_UserInfo_City_Province");

                // Expired rows are counted whatever their audit state.
                this.supplycountdated = Function.GetRows("uv_Supply_UserInfo_City_Province", "SD_ID", " where SD_EndDate<'" + DateTime.Now + "' and U_ID=" + U_ID.ToString());
            }
            catch (Exception exception)
            {
                // Errors are logged under "user", and values set before the failure stay.
                ErrMessage.WriteErrFile(exception, "user");
            }
        }

        private string OwnedSupplyIds(string ids, long U_ID)
        {
            // For example, "5, x, 9" where the user owns only 5 returns "5": "x" fails parsing and
            // 9 fails the ownership query. Commas go only between kept ids, so the result is
            // either empty or a comma list of longs.
            string result = "";
            foreach (string part in ids.Split(','))
            {
                long id;
                if (long.TryParse(part.Trim(), out id) && Function.GetRows(" uv_Supply_UserInfo_City_Province ", "SD_ID", " where SD_ID=" + id.ToString() + " and U_ID=" + U_ID.ToString()) > 0)
                {
                    result += (result == "" ? "" : ",") + id.ToString();
                }
            }
            return result;
        }
    }
}
