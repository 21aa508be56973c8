/*
 * Lists the logged-in user's supply listings that are still awaiting audit, together with counts
 * per audit state, and deletes selected listings with their attachment files. The constructor
 * reads the "offer" module config for the item list and page title. On a plain request it sets the
 * profile flag and page info and calls usersupply. On a post it branches on the submitted button
 * text to either delete or search. The delete path checks ownership through IsOwnSupply, removes
 * attachment files from the current server's disk, deletes the rows, then reruns usersupply.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draleviaCommon;
using draleviaFactory;
using lanriLia;

namespace talveTro.user
{
    public class supplyisauditing : BasePage
    {
        /// <summary>
        /// Holds the current page of pending, unexpired listings for the view.
        /// </summary>
        public DataTable DTS;
        /// <summary>
        /// The three counters hold row counts as strings, for unexpired listings only. AuditedCount
        /// counts A_IsAudited=1, IsAuditedCount counts A_IsAudited null, and IsNotAuditedCount
        /// counts A_IsAudited=0.
        /// </summary>
        public string AuditedCount = "";
        public string IsNotAuditedCount = "";
        public string IsAuditedCount = "";
        public string ui_name = "";
        public string number = "";
        public string audt = "";
        public int supplyinfocount = 0;
        /// <summary>
        /// Counts the user's listings whose end date has passed, in any audit state.
        /// </summary>
        public int supplycountdated = 0;
        public string sItems = "";
        public supplyisauditing()
        {
            Onloadevents = "businessinfo();";
            BLL.ModuleConfig mc = new BLL.ModuleConfig();
            sItems = mc.GetInfo("offer").Items;
            BLL.Module m = new BLL.Module();
            // The title is the display name of the module configured for "offer", followed by the
            // list suffix.
            this.pagetitle = m.GetInfo(mc.GetInfo("offer").ID).M_CName + "列表";
            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                if (!XYRequest.IsPost())
                {
                    UserInfo UI = new UserInfo();
                    EUserInfo eu_info = new EUserInfo();
                    eu_info = UI.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (eu_info.UI_Name.ToString() == "")
                    {
                        ui_name = "1";
                    }

                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    //设置页面信息

                    usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    //查询该登陆用户的交易信息是否存在
                }
                else
                {
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    //设置页面信息
                    try
                    {
                        // The action is chosen by the submitted button's text: the Supply field
                        // carries the delete label, and submit_search carries the search label.
                        if (XYRequest.GetFormString("Supply") == "删除")
                        {
                            string SD_ID = XYRequest.GetFormString("SD_ID");

                            // Deletion proceeds only when the selection is non-empty and every id
                            // in it is owned by this user.
                            if (SD_ID != "" && IsOwnSupply(SD_ID, Convert.ToInt64(Utils.GetCookie("U_ID"))))
                            {
                                int iReval = 0;
                                Attachment atta = new Attachment();	//附件类实例化
                                Server ServerInfo = new Server();	//服务器类
                                EServer ServerInfo_E = new EServer();	//服务器实体类
                                // The current server's record supplies the S_Path root under which
                                // attachment files are stored.
                                ServerInfo_E = ServerInfo.GetDataReader(draleviaFactory.Server.GetCurrentServerID()); //当前服务器信息
                                DataTable dt = atta.getlist(SD_ID, "i_Supply");   //查询交易信息的附件
                                if (dt.Rows.Count > 0)	//删除附件
                                {
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        // The first 13 characters of At_Path are dropped before
                                        // the rest is appended to S_Path. A path shorter than 13
                                        // characters throws, and the outer catch logs it.
                                        string path = dt.Rows[i]["At_Path"].ToString().Substring(13);
                                        // The existence check lets the loop skip files that are
                                        // already missing instead of failing.
                                        if (System.IO.File.Exists(ServerInfo_E.S_Path.ToString() + dt.Rows[i]["At_Path"].ToString().Substring(13)))
                                        {
                                            System.IO.File.Delete(ServerInfo_E.S_Path.ToString() + dt.Rows[i]["At_Path"].ToString().Substring(13));
                                        }
                                    }
                                }
                                Supply s = new Supply();
                                // The attachment files are removed before the rows are deleted, so
                                // a failed row delete leaves those files already gone.
                                iReval = s.Deletes(SD_ID);
                                // Any non-negative result, including 0, is reported as success.
                                if (iReval >= 0)
                                {
                                    usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                                    page_err = 1;
                                    this.msgbox_text = "<a href=\"" + WebURL + "user/supplyisauditing." + Suffix + "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/supplyisauditing." + Suffix + "\"> ";
                                    this.msgbox_url = "" + WebURL + "user/supplyisauditing." + Suffix + "";
                                }
                                else
                                {
                                    page_err = 1;
                                    this.msgbox_text = "<a href=\"" + WebURL + "user/supplyisauditing." + Suffix + "\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/supplyisauditing." + Suffix + "\"> ";
                                    this.msgbox_url = "" + WebURL + "user/supplyisauditing." + Suffix + "";
                                }
                                // Runs after both outcomes, so the counters and DTS show the state
                                // after the delete attempt.
                                usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                                //查询该登陆用户的交易信息是否存在

                            }
                        }
                        else if (XYRequest.GetFormString("submit_search") == "查询")
                        {
                            usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            //查询该登陆用户的交易信息是否存在
                        }
                    }
                    catch (Exception e)
                    {
                        // Exceptions from the delete or search paths are only logged, and the page
                        // keeps whatever state was already set.
                        BLL.ErrMessage.WriteErrFile(e, "user");
                    }

                }
            }
            else
            {
                page_err = 1;
                this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }
        }
        /// <summary>
        /// 判断所选交易信息是否全部属于当前用户
        /// </summary>
        private bool IsOwnSupply(string ids, Int64 U_ID)
        {
            // Parses the comma-separated ids into distinct longs, skipping blank parts. For
            // example, "5, 9,5," gives [5,9]. Any non-numeric part such as "5,a" returns false at
            // once, and an empty result also returns false.
            System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();
            foreach (string s in ids.Split(','))
            {
                if (s.Trim() == "") continue;
                long v;
                if (!long.TryParse(s.Trim(), out v)) return false;
                if (!list.Contains(v)) list.Add(v);
            }
            if (list.Count == 0) return false;
            string inList = "";
            foreach (long v in list)
            {
                inList = inList + (inList == "" ? "" : ",") + v.ToString();
            }
            // True only when the rows matching these ids and this user number exactly as many as
            // the distinct ids. For example, [5,9] needs 2 rows.
            return Function.GetRows(" uv_Supply_UserInfo_City_Province ", "SD_ID", " where SD_ID in (" + inList + ") and U_ID=" + U_ID) == list.Count;
        }
        /// <summary>
        /// 查询当前用户的供应数据
        /// </summary>
        /// <param name="U_ID"></param>
        public void usersupply(Int64 U_ID)
        {
            try
            {
                // Each count adds the end-date condition, so expired listings are excluded;
                // supplycountdated counts those separately.
                AuditedCount = Function.GetRows(" uv_Supply_UserInfo_City_Province ", "SD_ID", " where  SD_EndDate>'" + System.DateTime.Now + "' and  A_IsAudited=1 and U_ID=" + U_ID).ToString();
                //计算出已通过审核的交易信息的条数
                IsAuditedCount = Function.GetRows(" uv_Supply_UserInfo_City_Province ", "SD_ID", " where  SD_EndDate>'" + System.DateTime.Now + "' and A_IsAudited is null and U_ID=" + U_ID).ToString();
                //计算出未审核的交易信息的条数
                IsNotAuditedCount = Function.GetRows(" uv_Supply_UserInfo_City_Province ", "SD_ID", " where  SD_EndDate>'" + System.DateTime.Now + "' and A_IsAudited=0 and U_ID=" + U_ID).ToString();
                //计算出未审核未通过的交易信息的条数


                BPageSize = 20;
                // The pager total counts all of the user's pending listings without the end-date
                // condition that the page query applies.
                BPageCount = Function.GetRows(" uv_Supply_UserInfo_City_Province ", "SD_ID", "where A_IsAudited is null  and   U_ID=" + U_ID); //求出数据的记录总数
                BPageIndex = XYRequest.GetInt("PageIndex", 1);
                // The pager uses a page size of 20 and links back to this page.
                this.FPage(BPageIndex, "" + WebURL + "user/supplyisauditing." + Suffix + "", this.BPageCount, this.BPageSize);
                string strWhere = " where  SD_EndDate>'" + System.DateTime.Now + "' and  A_IsAudited is null and U_ID=" + U_ID.ToString() + "";
                //设置查询交易信息的条件
                if (XYRequest.GetFormString("selectinfoname") != "")
                {
                    //如果查询条件不为空增加查询条件
                    if (XYRequest.GetFormString("selectinfoname") == "all")
                    {
                        //如果查询的条件是全部
                        strWhere = " where  SD_EndDate>'" + System.DateTime.Now + "' and  A_IsAudited is null and U_ID=" + U_ID.ToString() + "";
                    }
                    else
                    {
                        //如果查询的条件是符合查询关键字的 
                        long flag;
                        // A numeric selectinfoname such as "3" adds SD_Flag=3. A value that is
                        // neither "all" nor a number leaves the base filter unchanged.
                        if (long.TryParse(XYRequest.GetFormString("selectinfoname"), out flag))
                        {
                            strWhere = strWhere + " and  SD_Flag=" + flag + "";
                        }
                    }
                }
                if (XYRequest.GetFormString("productname") != "")
                {
                    // The product name must match the title exactly. Single quotes are doubled for
                    // the SQL literal, so O'Neil becomes O''Neil.
                    strWhere = strWhere + "  and SD_Title='" + XYRequest.GetFormString("productname").Replace("'", "''") + "'";
                }

                // Fetches the requested page of 20 listings, newest publish date first.
                DTS = Function.GetPages(BPageSize, BPageIndex, strWhere, " order by SD_PublishDate desc ", " uv_Supply_UserInfo_City_Province ", "*", " SD_ID ");
                // Uses a strict less-than on the end date, in contrast to the greater-than used by
                // the counters above.
                supplycountdated = Function.GetRows("uv_Supply_UserInfo_City_Province", "SD_ID", " where SD_EndDate<'" + System.DateTime.Now + "' and U_ID=" + U_ID + "");
            }
            catch (Exception e)
            {
                // Only logs the exception, so fields already assigned keep their values and the
                // rest keep their defaults.
                BLL.ErrMessage.WriteErrFile(e, "user");
            }
        }
    }
}
