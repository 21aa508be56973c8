/*
 * Serves a signed-in member's list of their show records and applies batch actions posted from it.
 * The member is read from the U_ID cookie; without it the page only sets a login message and
 * redirect. A plain request loads the list. A post first calls setinfovalue, then acts on the
 * posted show value: it deletes the selected records with their attachment files, or sets
 * SHI_Pause to 1 or 0 on each selected audited record. Each action calls usershowlist again so the
 * counts and table reflect the change, and GetOwnedShowIds limits deletion to ids the member owns.
 */
using System;
using System.Data;
using System.Web;
using System.IO;
using draleviaCommon;
using draleviaFactory;

namespace talveTro.user
{
    public class showlist : BasePage
    {
        /// <summary>
        /// These three hold counts of the member's unexpired records with A_IsAudited equal to 1,
        /// null and 0, filled by usershowlist.
        /// </summary>
        public string AuditedCount = "";
        public string IsNotAuditedCount = "";
        public string IsAuditedCount = "";
        public string ui_name = "";
        public System.Data.DataTable DT;
        public string number = "";
        public string audt = "";
        public int summessage = 0;
        public int supplyinfocount = 0;
        /// <summary>
        /// Count of the member's records whose end time has passed, whatever their audit state.
        /// </summary>
        public int showlistdatedcount = 0;


        public showlist()
        {
            // Names a script function for the page to run on load.
            this.Onloadevents = "businessinfo();";
            BLL.Module bbit = new BLL.Module();
            this.pagetitle = bbit.GetInfo(5).M_CName + "列表";
            // An empty U_ID cookie means not signed in and goes straight to the login redirect.
            if (draleviaCommon.Utils.GetCookie("U_ID").ToString() != "")
            {
                if (!draleviaCommon.XYRequest.IsPost())
                {
                    draleviaFactory.UserInfo u = new UserInfo();
                    draleviaFactory.EUserInfo eu = new draleviaFactory.EUserInfo();
                    eu = u.GetEUserInfo(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    // ui_name becomes "1" only when the member's UI_Name is empty, as a flag for
                    // the view; otherwise it stays empty.
                    if (eu.UI_Name.ToString() == "")
                    {
                        this.ui_name = "1";
                    }
                    setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    usershowlist(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                }
                else
                {
                    setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    try
                    {
                        // The posted show value picks the action; any value other than the two
                        // tested here falls to the pause branch.
                        if (draleviaCommon.XYRequest.GetFormString("show") == "永久删除")
                        {
                            // Only ids the member owns survive, e.g. a posted "3,x,7" where the
                            // member owns only 7 gives "7"; an empty result skips deletion and the
                            // list reload.
                            string SD_ID = GetOwnedShowIds(draleviaCommon.XYRequest.GetFormString("SD_ID"), Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                            if (SD_ID != "")
                            {
                                int nRet = 0;
                                draleviaFactory.Attachment attach = new draleviaFactory.Attachment();
                                draleviaFactory.Server server = new Server();
                                draleviaFactory.EServer eServer = new draleviaFactory.EServer();
                                // Loads the current server's record; its S_Path is the folder root
                                // the attachment paths are joined to.
                                eServer = server.GetDataReader(draleviaFactory.Server.GetCurrentServerID());
                                // Lists the selected records' attachments in i_ShowInfo by the
                                // filtered id string.
                                System.Data.DataTable dt1 = attach.getlist(SD_ID, "i_ShowInfo");
                                if (dt1.Rows.Count > 0)
                                {
                                    for (int i = 0; i < dt1.Rows.Count; ++i)
                                    {
                                        // Drops the first 13 characters of At_Path before joining
                                        // it to S_Path; a path shorter than that throws and the
                                        // catch below logs it.
                                        string L_URL = dt1.Rows[i]["At_Path"].ToString().Substring(13);
                                        if (System.IO.File.Exists(eServer.S_Path.ToString() + dt1.Rows[i]["At_Path"].ToString().Substring(13)))
                                        {
                                            // Files are deleted only when present, so a missing
                                            // file does not stop the loop.
                                            System.IO.File.Delete(eServer.S_Path.ToString() + dt1.Rows[i]["At_Path"].ToString().Substring(13));
                                        }
                                    }
                                }
                                BLL.Show cd = new BLL.Show();
                                // Deletes the records after their files; a result of zero or more
                                // counts as success, a negative one as failure.
                                nRet = cd.Delete(SD_ID);
                                if (nRet >= 0)
                                {
                                    this.page_err = 1;
                                    // Both outcomes show a message linking back to this list and
                                    // add a meta refresh that returns there after 5 seconds.
                                    this.msgbox_text = "<a href=\"" + this.WebURL + "user/showlist." + this.Suffix + "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    this.meta += "<meta http-equiv=refresh content=\"5; url=" + this.WebURL + "user/showlist." + this.Suffix + "\"> ";
                                    this.msgbox_url = this.WebURL + "user/showlist." + this.Suffix + "";
                                }
                                else
                                {
                                    this.page_err = 1;
                                    this.msgbox_text = "<a href=\"" + this.WebURL + "user/showlist." + this.Suffix + "\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    this.meta += "<meta http-equiv=refresh content=\"5; url=" + this.WebURL + "user/showlist." + this.Suffix + "\"> ";
                                    this.msgbox_url = this.WebURL + "user/showlist." + this.Suffix + "";

                                }
                                usershowlist(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                            }
                        }
                        else if (draleviaCommon.XYRequest.GetFormString("show") == "启用")
                        {
                            // Here the raw posted list is used; each id is checked on its own in
                            // the loop below.
                            string SD_ID = draleviaCommon.XYRequest.GetFormString("SD_ID");
                            if (SD_ID != "")
                            {
                                string SD_ID_Str = SD_ID.ToString();
                                char[] delimiter1 = { ',' };
                                string[] oderstr = SD_ID_Str.Split(delimiter1);
                                for (int i = 0; i < oderstr.Length; i++)
                                {
                                    long showId;
                                    // An id that fails to parse leaves showId at 0 and is looked
                                    // up as 0.
                                    long.TryParse(oderstr[i], out showId);
                                    // Only records that are audited (A_IsAudited = 1) and belong
                                    // to the cookie's member may be switched on.
                                    System.Data.DataTable dt2 = draleviaCommon.Function.GetDataTable(" where A_IsAudited=1 and SHI_ID=" + showId.ToString() + " and U_ID=" + Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")).ToString(), "", "uv_i_Show_UserInfo");
                                    if (dt2.Rows.Count > 0)
                                    {
                                        int nRet = 0;
                                        // Sets SHI_Pause to 1 for that one record; the message
                                        // fields are overwritten per id, so the last id processed
                                        // decides what is shown.
                                        nRet = draleviaCommon.Function.UpdateSD_Pause("i_ShowInfo", " where SHI_ID=" + showId.ToString() + "", " SHI_Pause=1 ");
                                        if (nRet >= 0)
                                        {
                                            this.page_err = 1;

                                            this.msgbox_text = "<a href=\"" + this.WebURL + "user/showlist." + this.Suffix + "\">您选择的信息已被启用！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                            this.meta += "<meta http-equiv=refresh content=\"5; url=" + this.WebURL + "user/showlist." + this.Suffix + "\"> ";
                                            this.msgbox_url = this.WebURL + "user/showlist." + this.Suffix + "";
                                        }
                                        else
                                        {
                                            this.page_err = 1;

                                            this.msgbox_text = "<a href=\"" + this.WebURL + "user/showlist." + this.Suffix + "\">您选择的信息启用失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                            this.meta += "<meta http-equiv=refresh content=\"5; url=" + this.WebURL + "user/showlist." + this.Suffix + "\"> ";
                                            this.msgbox_url = this.WebURL + "user/showlist." + this.Suffix + "";
                                        }
                                    }
                                    else
                                    {
                                        this.page_err = 1;

                                        // An id that is unaudited or not the member's only sets
                                        // this message, without a refresh of its own.
                                        this.msgbox_text = "<a href=\"" + this.WebURL + "user/showlist." + this.Suffix + "\">没有通过审核的是信息不能启用的！</a>";
                                    }
                                    // The list is rebuilt once per id, inside the loop.
                                    usershowlist(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                                }
                            }
                        }
                        else
                        {
                            string SD_ID = draleviaCommon.XYRequest.GetFormString("SD_ID");
                            if (SD_ID != "")
                            {
                                string SD_ID_Str = SD_ID.ToString();
                                char[] delimiter1 = { ',' };
                                string[] oderstr = SD_ID_Str.Split(delimiter1);
                                for (int i = 0; i < oderstr.Length; i++)
                                {
                                    long showId;
                                    long.TryParse(oderstr[i], out showId);
                                    // Same ownership and audit check as the enable branch.
                                    System.Data.DataTable dt2 = draleviaCommon.Function.GetDataTable(" where A_IsAudited=1 and SHI_ID=" + showId.ToString() + " and U_ID=" + Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")).ToString(), "", "uv_i_Show_UserInfo");
                                    if (dt2.Rows.Count > 0)
                                    {
                                        int nRet = 0;
                                        // Sets SHI_Pause to 0, the opposite of the enable branch.
                                        nRet = draleviaCommon.Function.UpdateSD_Pause("i_ShowInfo", " where SHI_ID=" + showId.ToString() + "", " SHI_Pause=0");
                                        if (nRet >= 0)
                                        {
                                            this.page_err = 1;

                                            this.msgbox_text = "<a href=\"" + this.WebURL + "user/showlist." + this.Suffix + "\">您选择的信息已被暂停！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                            this.meta += "<meta http-equiv=refresh content=\"5; url=" + this.WebURL + "user/showlist." + this.Suffix + "\"> ";
                                            this.msgbox_url = this.WebURL + "user/showlist." + this.Suffix + "";
                                        }
                                        else
                                        {
                                            this.page_err = 1;

                                            this.msgbox_text = "<a href=\"" + this.WebURL + "user/showlist." + this.Suffix + "\">您选择的信息暂停失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                            this.meta += "<meta http-equiv=refresh content=\"5; url=" + this.WebURL + "user/showlist." + this.Suffix + "\"> ";
                                            this.msgbox_url = this.WebURL + "user/showlist." + this.Suffix + "";
                                        }
                                    }
                                    else
                                    {
                                        this.page_err = 1;

                                        this.msgbox_text = "<a href=\"" + this.WebURL + "user/showlist." + this.Suffix + "\">没有通过审核的信息是不能暂停的！</a>";
                                    }
                                    usershowlist(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the actions is logged under user; no message is set
                        // here.
                        BLL.ErrMessage.WriteErrFile(ex, "user");
                    }

                }

            }
            else
            {
                // Without the cookie the page shows a login link and a meta refresh to the login
                // page after 5 seconds.
                this.page_err = 1;
                this.msgbox_text = "<a href=\"" + this.WebURL + "login." + this.Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                this.meta += "<meta http-equiv=refresh content=\"5; url=" + this.WebURL + "login." + this.Suffix + "\"> ";
            }

        }
        /// <summary>
        /// Fills the three status counts, one page of the member's unexpired audited records and
        /// the count of expired ones, all from uv_i_Show_UserInfo filtered by U_ID.
        /// </summary>
        public void usershowlist(long U_ID)
        {
            try
            {
                //已经来院审核信息的总数
                this.AuditedCount = draleviaCommon.Function.GetRows(" uv_i_Show_UserInfo ", "SHI_ID", " where  SHI_InfoEndTime>'" + DateTime.Now + "'  and  A_IsAudited=1 and U_ID=" + U_ID.ToString()).ToString();
                // Records with A_IsAudited null go to IsAuditedCount and those with 0 to
                // IsNotAuditedCount.
                this.IsAuditedCount = draleviaCommon.Function.GetRows(" uv_i_Show_UserInfo ", "SHI_ID", " where SHI_InfoEndTime>'" + DateTime.Now + "'  and  A_IsAudited is null and U_ID=" + U_ID.ToString()).ToString();
                this.IsNotAuditedCount = draleviaCommon.Function.GetRows(" uv_i_Show_UserInfo ", "SHI_ID", " where SHI_InfoEndTime>'" + DateTime.Now + "' and  A_IsAudited=0 and U_ID=" + U_ID.ToString()).ToString();
                this.BPageSize = Convert.ToInt32(20);//设置默认的页面大小                
                string Condition = " where SHI_InfoEndTime>'" + DateTime.Now + "' and  A_IsAudited=1 and U_ID=" + U_ID.ToString();//设置默认信息列表的数据
                // BPageCount takes the GetRows result for the listing condition and is passed with
                // page size 20 to FPage.
                this.BPageCount = draleviaCommon.Function.GetRows(" uv_i_Show_UserInfo ", "SHI_ID", Condition);
                // The page number comes from the PageIndex query value, 1 when absent.
                this.BPageIndex = draleviaCommon.XYRequest.GetInt("PageIndex", 1);
                base.FPage(this.BPageIndex, this.WebURL + "user/showlist." + this.Suffix, BPageCount, BPageSize);

                // Newest first by SHI_AddTime, all columns, keyed on SHI_ID.
                this.DT = draleviaCommon.Function.GetPages(BPageSize, BPageIndex, Condition, " order by SHI_AddTime desc ", " uv_i_Show_UserInfo ", "*", " SHI_ID ");
                //过期信展示数
                this.showlistdatedcount = draleviaCommon.Function.GetRows("uv_i_Show_UserInfo", "SHI_ID", " where SHI_InfoEndTime<'" + DateTime.Now + "' and U_ID=" + U_ID.ToString());
            }
            catch (Exception ex)
            {
                // Errors are logged and leave the fields at their earlier values.
                BLL.ErrMessage.WriteErrFile(ex, "user");
            }
        }

        /// <summary>
        /// Turns a comma-separated id list into one holding only the ids that parse as long and
        /// have a row for userId, in posted order, with one query per id.
        /// </summary>
        private string GetOwnedShowIds(string ids, long userId)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string part in ids.Split(','))
            {
                long showId;
                // Blank or non-numeric parts, e.g. the empty piece after a trailing comma, are
                // skipped rather than sent to the query.
                if (!long.TryParse(part.Trim(), out showId))
                {
                    continue;
                }
                System.Data.DataTable owned = draleviaCommon.Function.GetDataTable(" where SHI_ID=" + showId.ToString() + " and U_ID=" + userId.ToString(), "", "uv_i_Show_UserInfo");
                if (owned.Rows.Count > 0)
                {
                    // A comma is added only between kept ids, so the result never starts or ends
                    // with one.
                    if (sb.Length > 0)
                    {
                        sb.Append(',');
                    }
                    sb.Append(showId.ToString());
                }
            }
            // Returns an empty string when nothing qualifies.
            return sb.ToString();
        }
    }
}
