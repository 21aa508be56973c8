/*
 * Builds a logged-in user's list of their own purchase demands that are still awaiting audit, and
 * handles the delete and search forms posted back to it. The constructor reads the U_ID cookie
 * and, without one, sets a message that redirects to the login page. On a GET it loads the user's
 * info and calls userdemand. On a POST it either deletes the posted demand IDs or reruns
 * userdemand for a search. A delete goes ahead only after IsOwnDemand confirms the IDs belong to
 * the user, and each demand's attachment files are removed from disk first.
 */
using System;
using System.Data;
namespace talveTro.user
{
    public class buylistisauditing : draleviaFactory.BasePage
    {
        /// <summary>
        /// One page of up to 20 rows of the user's unexpired demands with A_IsAudited null, newest
        /// SD_PublishDate first; filled by userdemand.
        /// </summary>
        public DataTable DTS;
        /// <summary>
        /// Filled by userdemand as decimal text, counting the user's unexpired demands with
        /// A_IsAudited=1.
        /// </summary>
        public string AuditedCount = "";
        /// <summary>
        /// Counts the user's demands with A_IsAudited=0, with no end-date filter.
        /// </summary>
        public string IsNotAuditedCount = "";
        /// <summary>
        /// Counts the user's unexpired demands with A_IsAudited null, which is the same filter the
        /// paged list uses.
        /// </summary>
        public string IsAuditedCount = "";
        public string PauseCount = "";
        public int SumCount = 0;
        public int summessage = 0;
        /// <summary>
        /// Set to "1" only on a GET, and only when the user's UI_Name is empty.
        /// </summary>
        public string ui_name = "";
        /// <summary>
        /// Counts all of the user's demands whose SD_EndDate has passed, in any audit state.
        /// </summary>
        public int buycountdated = 0;
        public string sItems = "";
        public buylistisauditing()
        {
            Onloadevents = "businessinfo();";

            BLL.ModuleConfig bll = new BLL.ModuleConfig();

            sItems = bll.GetInfo("machining").Items;

            BLL.Module bll1 = new BLL.Module();
            // The title is the CName of the Module whose ID equals the "machining" config's ID,
            // followed by "列表".
            pagetitle = bll1.GetInfo(bll.GetInfo("machining").ID).M_CName + "列表";
            // An empty cookie means no login. Convert.ToInt64 on the cookie throws FormatException
            // if it is not numeric.
            if (draleviaCommon.Utils.GetCookie("U_ID") != "")
            {
                if (!draleviaCommon.XYRequest.IsPost())
                {
                    draleviaFactory.UserInfo ui = new draleviaFactory.UserInfo();
                    draleviaFactory.EUserInfo eui = new draleviaFactory.EUserInfo();
                    eui = ui.GetEUserInfo(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    if (eui.UI_Name.ToString() == "")
                    {
                        ui_name = "1";
                    }
                    setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    userdemand(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                }
                else
                {
                    // A POST first runs setinfovalue, then chooses its action from the submit
                    // button's value. A POST with neither button value leaves the count fields at
                    // their initial values.
                    setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    try
                    {
                        string buyId = "";
                        if (draleviaCommon.XYRequest.GetFormString("Supply") == "删除")
                        {
                            //得到删除的ID
                            buyId = draleviaCommon.XYRequest.GetFormString("SD_ID");
                            // SD_ID may hold several comma-separated IDs. If any of them fails
                            // IsOwnDemand, the value is blanked, nothing is deleted, and the list
                            // is still reloaded below.
                            if (buyId != "" && !IsOwnDemand(buyId, Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID"))))
                            {
                                buyId = "";
                            }

                            if (buyId != "")
                            {
                                draleviaFactory.Demand buy = new draleviaFactory.Demand();
                                draleviaFactory.Attachment att = new draleviaFactory.Attachment();
                                draleviaFactory.Server server = new draleviaFactory.Server();
                                draleviaFactory.EServer edlc = new draleviaFactory.EServer();
                                // The current server's record supplies S_Path, the base directory
                                // that the attachment paths are appended to.
                                edlc = server.GetDataReader(draleviaFactory.Server.GetCurrentServerID());
                                DataTable dtb = att.getlist(buyId.ToString(), "i_Demand");
                                if (dtb.Rows.Count > 0)
                                {
                                    for (int i = 0; i < dtb.Rows.Count; i++)
                                    {
                                        // The first 13 characters of At_Path are dropped before it
                                        // is joined to S_Path. A path shorter than 13 characters
                                        // throws, and the catch below logs it.
                                        string imgl = dtb.Rows[i]["At_Path"].ToString().Substring(13);
                                        if (System.IO.File.Exists(edlc.S_Path.ToString() + dtb.Rows[i]["At_Path"].ToString().Substring(13)))
                                        {
                                            // Files that no longer exist are skipped, so a missing
                                            // attachment does not stop the delete.
                                            System.IO.File.Delete(edlc.S_Path.ToString() + dtb.Rows[i]["At_Path"].ToString().Substring(13));
                                        }
                                    }
                                }
                                int jieg = 0;
                                // A non-negative result from Deletes counts as success.
                                jieg = buy.Deletes(buyId.ToString());

                                if (jieg >= 0)
                                {
                                    // page_err with the link text and the appended refresh meta
                                    // tag shows a message, then returns to this page after five
                                    // seconds.
                                    page_err = 1;
                                    msgbox_text = "<a href=\"" + WebURL + "user/buylistisauditing." + Suffix + "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylistisauditing." + Suffix + "\"> ";
                                    msgbox_url = "" + WebURL + "user/buylistisauditing." + Suffix + "";
                                    userdemand(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                                }
                                else
                                {
                                    page_err = 1;
                                    msgbox_text = "<a href=\"" + WebURL + "user/buylistisauditing." + Suffix + "\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/buylistisauditing." + Suffix + "\"> ";
                                    msgbox_url = "" + WebURL + "user/buylistisauditing." + Suffix + "";
                                }
                            }
                            userdemand(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        }
                        else if (draleviaCommon.XYRequest.GetFormString("submit_search") == "查询")
                        {
                            userdemand(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        }
                    }
                    catch (Exception exc)
                    {
                        // Failures in the delete or search path are logged under "user" and
                        // swallowed, so the page still renders with whatever fields were already
                        // set.
                        BLL.ErrMessage.WriteErrFile(exc, "user");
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
        public void userdemand(long U_ID)
        {
            try
            {
                // A missing PageIndex means page 1. Non-numeric text makes Convert.ToInt32 throw,
                // and the catch at the end logs it.
                if (draleviaCommon.XYRequest.GetQueryString("PageIndex").ToString() != "")
                {
                    BPageIndex = Convert.ToInt32(draleviaCommon.XYRequest.GetQueryString("PageIndex").ToString());
                }
                else
                {
                    BPageIndex = 1;
                }
                // Each count is a GetRows call over the view. The current time is inserted as text
                // and compared with SD_EndDate.
                AuditedCount = draleviaCommon.Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", " where SD_EndDate>'" + DateTime.Now + "' and A_IsAudited=1 and U_ID=" + U_ID.ToString()).ToString();
                IsAuditedCount = draleviaCommon.Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", " where  SD_EndDate>'" + DateTime.Now + "' and A_IsAudited is null and U_ID=" + U_ID.ToString()).ToString();
                IsNotAuditedCount = draleviaCommon.Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", " where A_IsAudited=0 and U_ID=" + U_ID.ToString()).ToString();


                // BPageCount receives the total row count for this filter, and FPage builds the
                // paging from that total, the index and a page size of 20.
                string strWhere = " where SD_EndDate>'" + DateTime.Now + "'  and A_IsAudited is null and U_ID=" + U_ID.ToString();
                BPageSize = 20;
                BPageCount = draleviaCommon.Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", strWhere);
                FPage(BPageIndex, "buylistisauditing." + Suffix + "", BPageCount, BPageSize);
                // These filters are added after FPage has run, so they narrow DTS but not the
                // paging total.
                if (draleviaCommon.XYRequest.GetFormString("buyselect") != "")
                {

                    // "all" resets the filter to the base condition. An integer adds an SD_Flag
                    // test; for example, "2" appends " and SD_Flag=2". Any other text adds
                    // nothing.
                    if (draleviaCommon.XYRequest.GetFormString("buyselect") == "all")
                    {
                        strWhere = " where SD_EndDate>'" + DateTime.Now + "'  and A_IsAudited is null and U_ID=" + U_ID.ToString();
                    }
                    else
                    {
                        int flag;
                        if (int.TryParse(draleviaCommon.XYRequest.GetFormString("buyselect"), out flag))
                        {
                            strWhere = strWhere + " and  SD_Flag=" + flag.ToString();
                        }
                    }
                }
                if (draleviaCommon.XYRequest.GetFormString("buyname") != "")
                {
                    // Matches the exact title. Single quotes are doubled, so a'b becomes a''b
                    // inside the literal.
                    strWhere = strWhere + "  and SD_Title='" + draleviaCommon.XYRequest.GetFormString("buyname").Replace("'", "''") + "'";
                }

                // The arguments are page size, page index, filter, order, source view, columns and
                // key column.
                DTS = draleviaCommon.Function.GetPages(BPageSize, BPageIndex, strWhere, " order by SD_PublishDate desc ", " uv_Demand_UserInfo_City_Province ", " * ", " SD_ID ");


                buycountdated = draleviaCommon.Function.GetRows("uv_Demand_UserInfo_City_Province", "SD_ID", " where SD_EndDate<'" + DateTime.Now + "' and U_ID=" + U_ID.ToString());
            }
            catch (Exception exc)
            {
                BLL.ErrMessage.WriteErrFile(exc, "user");
            }
        }

        private string[] ids;

        /// <summary>
        /// Returns true only if every comma-separated part parses as a long and all the distinct
        /// IDs belong to U_ID. For example, "5, 7,5" becomes [5,7] and needs GetRows to return 2.
        /// Re-rendering each ID with v.ToString() means only digits and signs go into the SQL, and
        /// an empty string fails to parse, so it returns false.
        /// </summary>
        private bool IsOwnDemand(string idList, long U_ID)
        {
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            foreach (string p in idList.Split(','))
            {
                long v;
                if (!long.TryParse(p.Trim(), out v)) return false;
                if (!list.Contains(v.ToString())) list.Add(v.ToString());
            }
            if (list.Count == 0) return false;
            return draleviaCommon.Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", " where SD_ID in (" + string.Join(",", list.ToArray()) + ") and U_ID=" + U_ID.ToString()) == list.Count;
        }



    }
}
