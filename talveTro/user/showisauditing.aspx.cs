/*
 * Lists the logged-in user's show records that are still running and not yet audited, and deletes
 * chosen ones together with their attachment files. A first (non-post) request sets the profile
 * flag, calls setinfovalue and fills the counts and the page through usershowisauditing. A post
 * whose "show" button carries the delete label reads the comma-separated SD_ID form value and
 * needs IsOwnShowList to confirm that every id belongs to the user. It then removes the attachment
 * files under the current server's path, deletes the records with Show.Delete, sets a result
 * message with a five-second refresh and reloads the list. Without the U_ID cookie only the login
 * message is set.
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

    public class showisauditing : BasePage
    {
        public DataTable DTS;
        public string AuditedCount = "";
        public string IsNotAuditedCount = "";
        public string IsAuditedCount = "";
        public string ui_name = "";
        public string number = "";
        public string audt = "";
        public int summessage = 0;
        public int supplyinfocount = 0;
        public int showlistdatedcount = 0;

        public showisauditing()
        {
            
            this.Onloadevents = "businessinfo();";
            Module module = new Module();
            // The title is the name stored for module 5 followed by the list suffix. It is set
            // before the cookie check, so the login message page gets it too.
            this.pagetitle = module.GetInfo(5).M_CName + "列表";
            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                if (!XYRequest.IsPost())
                {
                    UserInfo info2 = new UserInfo();
                    EUserInfo info3 = new EUserInfo();
                    info3 = info2.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (info3.UI_Name.ToString() == "")
                    {
                        this.ui_name = "1";
                    }
                    base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    this.usershowisauditing(Convert.ToInt64(Utils.GetCookie("U_ID")));
                }
                else
                {
                    // setinfovalue also runs on every post, before the delete branch.
                    base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    try
                    {
                        if (XYRequest.GetFormString("show") == "永久删除")
                        {
                            string formString = XYRequest.GetFormString("SD_ID");
                            // The ownership check is all-or-nothing: one foreign or malformed id
                            // cancels the whole delete, and nothing is removed.
                            if (formString != "" && this.IsOwnShowList(formString, Convert.ToInt64(Utils.GetCookie("U_ID"))))
                            {
                                int num = 0;
                                Attachment attachment = new Attachment();
                                Server server = new Server();
                                EServer currentServerID = new EServer();
                                // The current server's record supplies S_Path, the local folder
                                // that each attachment path is joined to.
                                currentServerID = server.GetDataReader(draleviaFactory.Server.GetCurrentServerID());
                                DataTable sDIDs = attachment.getlist(formString, "i_ShowInfo");
                                if (sDIDs.Rows.Count > 0)
                                {
                                    for (int i = 0; i < sDIDs.Rows.Count; i++)
                                    {
                                        // Each At_Path loses its first 13 characters before being
                                        // appended to S_Path. A path shorter than that makes
                                        // Substring throw; the catch logs it, and the records are
                                        // then not deleted.
                                        string str2 = sDIDs.Rows[i]["At_Path"].ToString().Substring(13);
                                        if (File.Exists(currentServerID.S_Path.ToString() + sDIDs.Rows[i]["At_Path"].ToString().Substring(13)))
                                        {
                                            File.Delete(currentServerID.S_Path.ToString() + sDIDs.Rows[i]["At_Path"].ToString().Substring(13));
                                        }
                                    }
                                }
                                Show show = new Show();
                                // A return of zero or more counts as success; only a negative
                                // return selects the failure message.
                                num = show.Delete(formString);
                                if (num >= 0)
                                {
                                    this.page_err = 1;
                                    this.msgbox_text = "<a href=\"" + base.WebURL + "user/showisauditing." + base.Suffix+"\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + base.WebURL +"user/showisauditing." + base.Suffix+"\"> ";
                                    this.msgbox_url =  base.WebURL + "user/showisauditing." + base.Suffix;
                                }
                                else
                                {
                                    this.page_err = 1;
                                    this.msgbox_text = "<a href=\"" + base.WebURL + "user/showisauditing." + base.Suffix+"\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + base.WebURL + "user/showisauditing." + base.Suffix+"\"> ";
                                    this.msgbox_url = base.WebURL + "user/showisauditing." + base.Suffix;
                                }
                                // The list is rebuilt after either message, so the counts reflect
                                // the delete.
                                this.usershowisauditing(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            }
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
                this.msgbox_text =  "<a href=\"" + base.WebURL + "login." + base.Suffix+"\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + base.WebURL  + "login." + base.Suffix+"\"> ";
            }
        }

        private bool IsOwnShowList(string ids, long U_ID)
        {
            // For example, "12, 15" is trimmed to 12 and 15, and each must match a row with this
            // U_ID. An empty entry, such as one from a trailing comma, fails TryParse and returns
            // false. Only parsed longs are written back into the where clause, so that text holds
            // digits only.
            foreach (string part in ids.Split(','))
            {
                long id;
                if (!long.TryParse(part.Trim(), out id))
                {
                    return false;
                }
                if (Function.GetRows(" uv_i_Show_UserInfo ", "SHI_ID", " where SHI_ID=" + id.ToString() + " and U_ID=" + U_ID.ToString()) <= 0)
                {
                    return false;
                }
            }
            return true;
        }

        public  void usershowisauditing(long U_ID)
        {
            try
            {
                
                // The three counts cover only rows whose SHI_InfoEndTime is after now, split by
                // A_IsAudited: 1 goes to AuditedCount, null to IsAuditedCount and 0 to
                // IsNotAuditedCount. DateTime.Now enters the SQL in its default string form, which
                // follows the server's current culture.
                this.AuditedCount = Function.GetRows(" uv_i_Show_UserInfo ", "SHI_ID", " where SHI_InfoEndTime>'" + DateTime.Now + "' and  A_IsAudited=1 and U_ID=" + U_ID.ToString()).ToString();
                this.IsAuditedCount = Function.GetRows(" uv_i_Show_UserInfo ", "SHI_ID", " where SHI_InfoEndTime>'" + DateTime.Now + "' and  A_IsAudited is null and U_ID=" + U_ID.ToString()).ToString();
                this.IsNotAuditedCount = Function.GetRows(" uv_i_Show_UserInfo ", "SHI_ID", " where SHI_InfoEndTime>'" + DateTime.Now + "' and  A_IsAudited=0 and U_ID=" + U_ID.ToString()).ToString();
                this.BPageSize = 20;
                // The page shows only the null (pending) group, 20 rows per page. BPageCount is
                // the total row count that FPage turns into page links.
                string sWhere = " where SHI_InfoEndTime>'" + DateTime.Now + "' and A_IsAudited is null and U_ID=" + U_ID;
                this.BPageCount = Function.GetRows(" uv_i_Show_UserInfo ", "SHI_ID", sWhere);
                // PageIndex comes from the query string and defaults to 1.
                this.BPageIndex = XYRequest.GetInt("PageIndex", 1);
                base.FPage(this.BPageIndex, base.WebURL+ "user/showisauditing." + base.Suffix, this.BPageCount, this.BPageSize);
                this.DTS = Function.GetPages(this.BPageSize, this.BPageIndex, sWhere, " order by SHI_AddTime desc ", " uv_i_Show_UserInfo ", "*", " SHI_ID ");

                // Rows whose end time is before now are counted here whatever their audit state.
                this.showlistdatedcount = Function.GetRows("uv_i_Show_UserInfo", "SHI_ID", " where SHI_InfoEndTime<'" + DateTime.Now + "' and U_ID=" + U_ID.ToString());
            }
            catch (Exception exception)
            {
                // A failure is logged, and the counts and DTS not yet reached keep their previous
                // values.
                ErrMessage.WriteErrFile(exception, "user");
            }
        }
    }
}
