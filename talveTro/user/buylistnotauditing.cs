/*
 * Shows a logged-in user's demand listings that are still unexpired and have A_IsAudited=0, and on
 * post-back lets the user delete some of them or filter the list. All work runs in the
 * constructor: the U_ID cookie decides between a login prompt and the page. A GET loads the user
 * info and calls userdemand. A POST handles either a delete, which removes attachment files and
 * then the rows, or a search. Both paths then rebuild the counts and the page of rows through
 * userdemand.
 */
using System;
using System.Web;
using draleviaFactory;
using draleviaCommon;
using System.IO;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Web.UI.WebControls;
using BLL;
 
namespace talveTro.user
{
	/// <summary>
	/// buylistnotauditing页面类
	/// </summary>
	public class buylistnotauditing : BasePage
	{
        /// <summary>
        /// Holds one page of rows from uv_Demand_UserInfo_City_Province for the template; it stays
        /// null if userdemand fails before GetPages.
        /// </summary>
        public DataTable DT;
        private string[] ids;
        #region Count
        public String AuditedCount = "";
        public string IsNotAuditedCount = "";
        public string IsAuditedCount = "";
        public string PauseCount = "";
        public int SumCount = 0;
       
        public int summessage = 0;
       
        #endregion
      
        public string ui_name = "";
       
        /// <summary>
        /// Row count under the full filtered condition, including the buyselect and buyname
        /// filters, unlike BPageCount.
        /// </summary>
        public int buycountdated = 0;
        public string sItems = "";
		public buylistnotauditing ()
		{
            Onloadevents = "businessinfo();";

            ModuleConfig moduleconfig = new ModuleConfig();
            // Items of the "machining" module configuration; the same configuration's ID also
            // supplies the page title below.
            this.sItems = moduleconfig.GetInfo("machining").Items;
            Module module = new Module();
            this.pagetitle = module.GetInfo(moduleconfig.GetInfo("machining").ID).M_CName + "列表";
			if (Utils.GetCookie("U_ID")!="")
			{
				if (!XYRequest.IsPost())
				{
                    UserInfo user = new UserInfo();
                    EUserInfo euser = new EUserInfo();
                    euser = user.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID"))); 
                    // ui_name becomes "1" only when the stored UI_Name is empty, giving the
                    // template a flag for a missing name.
                    if (euser.UI_Name.ToString() == "")
                    {
                        this.ui_name = "1";
                    }
                    // setinfovalue runs before userdemand on every path, so the shared user values
                    // are in place before the list is built.
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    userdemand(Convert.ToInt64(Utils.GetCookie("U_ID")));
				}
				else
				{
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    try
                    {
                        string SD_ID = XYRequest.GetFormString("Supply");
                        // The Supply field carries the value of the pressed button, so only the
                        // delete button's value leads into the delete branch.
                        if (XYRequest.GetFormString("Supply") == "删除")
                        {
                            string id = XYRequest.GetFormString("SD_ID");
                            // SD_ID may hold a comma-separated list; nothing is deleted unless
                            // IsOwnDemand shows that every id belongs to this user.
                            if (id != "" && IsOwnDemand(id, Convert.ToInt64(Utils.GetCookie("U_ID"))))
                            {
                                Demand demand = new Demand();
                                Attachment attachment = new Attachment();
                                Server server = new Server();

                                EServer eserver = new EServer();
                                eserver = server.GetDataReader(draleviaFactory.Server.GetCurrentServerID());

                                // Attachments are looked up by the same id string and the
                                // "i_Demand" type, and their files are removed before the database
                                // rows.
                                DataTable DTatta = attachment.getlist(id, "i_Demand");
                                if (DTatta.Rows.Count > 0)
                                {
                                    for (int i = 0; i < DTatta.Rows.Count; i++)
                                    {
                                        // The first 13 characters of At_Path are dropped before it
                                        // is joined to the current server's S_Path. A path shorter
                                        // than that makes Substring throw, and the outer catch
                                        // logs the error, so neither later files nor the rows are
                                        // deleted.
                                        string attafilename = DTatta.Rows[i]["At_Path"].ToString().Substring(13);
                                        if (File.Exists(eserver.S_Path.ToString() + DTatta.Rows[i]["At_Path"].ToString().Substring(13)))
                                        {
                                            File.Delete(eserver.S_Path.ToString() + DTatta.Rows[i]["At_Path"].ToString().Substring(13));
                                        }
                                    }
                                }
                                int delnumber = 0;
                                delnumber = demand.Deletes(id);

                                
                                
                                // Any non-negative count, including zero rows, is reported as
                                // success; only a negative result shows the failure message.
                                if (delnumber >= 0)
                                {
                                    page_err = 1;
                                    this.msgbox_text = "<a href=\"" + WebURL + "user/buylistnotauditing." + Suffix + "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    // Both outcomes append a meta refresh that returns to this
                                    // page after 5 seconds, along with the clickable link in
                                    // msgbox_text.
                                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylistnotauditing." + Suffix + "\"> ";
                                    this.msgbox_url = "" + WebURL + "user/buylistnotauditing." + Suffix + "";
                                    userdemand(Convert.ToInt64(Utils.GetCookie("U_ID")));
                                }
                                else
                                {
                                    page_err = 1;
                                    this.msgbox_text = "<a href=\"" + WebURL + "user/buylistnotauditing." + Suffix + "\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylistnotauditing." + Suffix + "\"> ";
                                    this.msgbox_url = "" + WebURL + "user/buylistnotauditing." + Suffix + "";
                                }
                            }

                            // Runs whether or not the ownership check passed, so the list is
                            // always rebuilt after a delete request.
                            userdemand(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        }
                        else if (XYRequest.GetFormString("submit_search") == "查询")
                        {
                            userdemand(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from the delete or search branch are only logged; the page
                        // still renders with whatever state was set.
                        BLL.ErrMessage.WriteErrFile(ex, "user");
                    }
				}
			}
			else
			{
				// Without the cookie, page_err and a 5-second meta refresh send the user to the
				// login page, and no list is loaded.
				page_err=1;
                this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
				this.meta  = this.meta+"<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
			}
		}
        /// <summary>
        /// Every comma part must parse as Int64 before the id string is placed into the SQL. For
        /// example, "12, 15" passes parsing and is true only if two rows with U_ID match; "12,x"
        /// returns false without a query, and "12,12" yields one row against two parts, so it is
        /// false.
        /// </summary>
        private bool IsOwnDemand(string id, Int64 U_ID)
        {
            string[] parts = id.Split(',');
            foreach (string p in parts)
            {
                long v;
                if (!Int64.TryParse(p.Trim(), out v))
                {
                    return false;
                }
            }
            return Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", " where SD_ID in (" + id + ") and U_ID=" + U_ID.ToString()) == parts.Length;
        }
        public void userdemand(Int64 U_ID)
        {
            try
            {
                // A non-numeric PageIndex makes Convert.ToInt32 throw, and the catch leaves every
                // count and DT unset.
                if (XYRequest.GetQueryString("PageIndex").ToString() != "")
                {
                    BPageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex").ToString());
                }
                else
                {
                    BPageIndex = 1;
                }
                // The current time is put into the SQL as text in the culture's default format.
                // This count covers unexpired rows with A_IsAudited=1, and the next one covers
                // unexpired rows where it is null.
                this.AuditedCount = Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", " where SD_EndDate>'" + System.DateTime.Now + "' and A_IsAudited=1 and U_ID=" + U_ID.ToString()).ToString();
                this.IsAuditedCount = Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", " where SD_EndDate>'" + System.DateTime.Now + "' and  A_IsAudited is null and U_ID=" + U_ID.ToString()).ToString();
                // Unlike the other two counts, this one ignores SD_EndDate and counts every row
                // with A_IsAudited=0.
                this.IsNotAuditedCount = Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", " where A_IsAudited=0 and U_ID=" + U_ID.ToString()).ToString();
                string term = " where  SD_EndDate>'"+System.DateTime.Now+"'  and  A_IsAudited=0 and U_ID=" + U_ID.ToString();
                this.BPageSize = 20;
                
                // The pager is sized from the base condition before the buyselect and buyname
                // filters are added, so it can show more pages than the filtered rows fill.
                this.BPageCount = Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", term);

                base.FPage(this.BPageIndex, "buylistnotauditing." + Suffix + "", this.BPageCount, this.BPageSize);
                
                if (XYRequest.GetFormString("buyselect") != "")
                {
                    // "all" resets term to the base condition; a numeric value adds an SD_Flag
                    // match, and any other value is ignored.
                    if (XYRequest.GetFormString("buyselect") == "all")
                    {
                        term = " where  SD_EndDate>'" + System.DateTime.Now + "'  and  A_IsAudited=0 and U_ID=" + U_ID.ToString();
                    }
                    else
                    {
                        int flag;
                        if (int.TryParse(XYRequest.GetFormString("buyselect"), out flag))
                        {
                            term = term + " and  SD_Flag=" + flag + "";
                        }
                    }
                }
                if (XYRequest.GetFormString("buyname") != "")
                {
                    // Matches the exact title; single quotes are doubled for the SQL literal, so
                    // O'Neil becomes O''Neil.
                    term = term + "  and SD_Title='" + XYRequest.GetFormString("buyname").Replace("'", "''") + "'";
                }
                this.buycountdated = Function.GetRows("uv_Demand_UserInfo_City_Province", "SD_ID", term);
                // Newest SD_PublishDate first, 20 rows per page, keyed by SD_ID.
                this.DT = Function.GetPages(this.BPageSize, this.BPageIndex, term, " order by SD_PublishDate  desc ", " uv_Demand_UserInfo_City_Province ", " * ", " SD_ID ");
            }
            catch (Exception ex)
            {
                BLL.ErrMessage.WriteErrFile(ex, "user");
            }
        }

	}
}
