/*
 * Shows the logged-in user's show-info entries with A_IsAudited = 0 and lets the user delete
 * selected entries. usershownotauditing counts the user's unexpired entries by audit state and
 * pages the A_IsAudited = 0 entries, 20 per page and newest first, into DTY. It also counts the
 * expired entries. On a POST with the 永久删除 button, GetOwnedShowIDs reduces the submitted SD_ID
 * list to ids this user owns. Attachment files for those ids are removed under the current
 * server's path, the records are deleted through BLL.Show.Delete, and the lists are reloaded.
 */
using System;
using System.Data;
using draleviaFactory;
using draleviaCommon;

/// <summary>
///shownotauditing 
/// </summary>
namespace talveTro.user
{
    public class shownotauditing : BasePage
    {
        /// <summary>
        /// Holds the current page of entries with A_IsAudited = 0, filled by usershownotauditing.
        /// </summary>
        public DataTable DTY;

        /// <summary>
        /// AuditedCount counts A_IsAudited = 1, IsAuditedCount counts A_IsAudited null, and
        /// IsNotAuditedCount counts A_IsAudited = 0; all three cover unexpired entries only.
        /// </summary>
        public String AuditedCount = "";
        public String IsNotAuditedCount = "";
        public String IsAuditedCount = "";
        public String ui_name = "";
        public String number = "";
        public String audt = "";
        public int summessage = 0;
        public int supplyinfocount = 0;
        public int showlistdatedcount = 0;
        public shownotauditing()
        {  
            //页面的标题 及 导航信息
            this.Onloadevents = "businessinfo();"; //当前导航菜单
            BLL.Module bllM = new BLL.Module();
            // The page title is module 5's M_CName followed by 列表.
            this.pagetitle = bllM.GetInfo(5).M_CName + "列表";
            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                if (XYRequest.IsPost() == false)
                {
                    UserInfo ui = new UserInfo();
                    EUserInfo eui = new EUserInfo();

                    eui = ui.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (eui.UI_Name.ToString() == "")//账户设置--不是联系人
                    {
                        ui_name = "1";
                    }
                    base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    //此用户发布的信息赋值
                    this.usershownotauditing(Convert.ToInt64(Utils.GetCookie("U_ID")));
                }
                else
                {
                    base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    try
                    {
                        if (XYRequest.GetFormString("show") == "永久删除") //产品批量删除
                        {
                            // Only ids that parse and belong to this user survive; an empty result
                            // skips deletion, the reload and the message box.
                            string SD_ID = this.GetOwnedShowIDs(XYRequest.GetFormString("SD_ID"), Convert.ToInt64(Utils.GetCookie("U_ID")));
                            if (SD_ID != "")
                            {
                                int del = 0;
                                Attachment attn = new Attachment();
                                Server sr = new Server();
                                EServer esr = new EServer();
                                // The current server record supplies S_Path, the disk root that
                                // each attachment path is appended to.
                                esr = sr.GetDataReader(draleviaFactory.Server.GetCurrentServerID());
                                DataTable dt_attn = attn.getlist(SD_ID, "i_ShowInfo");
                                if (dt_attn.Rows.Count > 0)//删除附件图片
                                {
                                    for (int j = 0; j < dt_attn.Rows.Count; j++)
                                    {
                                        // The first 13 characters of At_Path are dropped and the
                                        // rest is appended to S_Path; a missing file is skipped,
                                        // and an At_Path shorter than 13 characters throws into
                                        // the catch below.
                                        string fileName = dt_attn.Rows[j]["At_Path"].ToString().Substring(13);
                                        if (System.IO.File.Exists(esr.S_Path.ToString() + dt_attn.Rows[j]["At_Path"].ToString().Substring(13)))
                                        {
                                            System.IO.File.Delete(esr.S_Path.ToString() + dt_attn.Rows[j]["At_Path"].ToString().Substring(13));
                                        }
                                    }
                                }
                                BLL.Show sd = new BLL.Show();
                                del = sd.Delete(SD_ID);
                                // Any non-negative result from Delete counts as success; both
                                // outcomes send the page back to shownotauditing after five
                                // seconds.
                                if (del >= 0)
                                {
                                    page_err = 1;
                                    msgbox_text = "<a href=\"" + WebURL + "user/shownotauditing." + Suffix + "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/shownotauditing." + Suffix + "\"> ";
                                    msgbox_url = "" + WebURL + "user/shownotauditing." + Suffix + "";
                                }
                                else
                                {
                                    page_err = 1;
                                    msgbox_text = "<a href=\"" + WebURL + "user/shownotauditing." + Suffix + "\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/shownotauditing." + Suffix + "\"> ";
                                    msgbox_url = "" + WebURL + "user/shownotauditing." + Suffix + "";
                                }

                                // Reloading after the delete refreshes the counts and DTY shown in
                                // this same response.
                                this.usershownotauditing(Convert.ToInt64(Utils.GetCookie("U_ID")));
                            }


                        }
                    }
                    catch (Exception ex)
                    {
                        BLL.ErrMessage.WriteErrFile(ex, "user");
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

        private string GetOwnedShowIDs(string ids, Int64 U_ID)
        {
            string owned = "";
            // Each comma part is trimmed and parsed, and non-numeric parts are skipped; each valid
            // id costs one count query matching both SHI_ID and U_ID. E.g. "3, x,7" with only 7
            // owned yields "7", and duplicates stay, so "7,7" gives "7,7".
            foreach (string part in ids.Split(','))
            {
                Int64 id;
                if (Int64.TryParse(part.Trim(), out id) && Function.GetRows(" uv_i_Show_UserInfo ", "SHI_ID", " where SHI_ID=" + id.ToString() + " and U_ID=" + U_ID.ToString()) > 0)
                {
                    owned += (owned == "" ? "" : ",") + id.ToString();
                }
            }
            return owned;
        }

        public void usershownotauditing(Int64 U_ID)
        {
            try
            {
                // An entry counts as current when SHI_InfoEndTime is later than DateTime.Now,
                // which is placed into the where text as a quoted string.
                this.AuditedCount = Function.GetRows(" uv_i_Show_UserInfo ", "SHI_ID", " where SHI_InfoEndTime>'" + DateTime.Now + "' and A_IsAudited=1 and U_ID=" + U_ID.ToString()).ToString();
                this.IsAuditedCount = Function.GetRows(" uv_i_Show_UserInfo ", "SHI_ID", " where SHI_InfoEndTime>'" + DateTime.Now + "' and A_IsAudited is null and U_ID=" + U_ID.ToString()).ToString();
                this.IsNotAuditedCount = Function.GetRows(" uv_i_Show_UserInfo ", "SHI_ID", " where SHI_InfoEndTime>'" + DateTime.Now + "' and A_IsAudited=0 and U_ID=" + U_ID.ToString()).ToString();

                BPageSize = 20;
                string strsql = " where SHI_InfoEndTime>'" + DateTime.Now + "' and A_IsAudited=0 and U_ID=" + U_ID.ToString() + "";

                BPageCount = Function.GetRows(" uv_i_Show_UserInfo ", "SHI_ID", strsql);
                // PageIndex defaults to 1 when absent; FPage builds the pager from the total
                // before GetPages fetches that page, e.g. 45 rows at size 20 make three pages, the
                // last holding 5.
                BPageIndex = XYRequest.GetInt("PageIndex", 1);
                base.FPage(BPageIndex, WebURL + "user/shownotauditing." + Suffix + "", BPageCount, BPageSize);
                DTY = Function.GetPages(BPageSize, BPageIndex, strsql, " order by SHI_AddTime desc ", " uv_i_Show_UserInfo ", "*", "SHI_ID");

                // Expired entries are counted regardless of audit state.
                this.showlistdatedcount = Function.GetRows("uv_i_Show_UserInfo", "SHI_ID", " where SHI_InfoEndTime<'" + DateTime.Now + "' and U_ID=" + U_ID.ToString());

            }
            catch (Exception ex)
            {
                // Errors are only logged; counts keep their earlier values and DTY can stay null.
                BLL.ErrMessage.WriteErrFile(ex, "user");
            }
        }
    }
}
