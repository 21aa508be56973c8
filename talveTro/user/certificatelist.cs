/*
 * Lists the logged-in member's enterprise certificates and lets them switch visibility or delete
 * them. The constructor reads the U_ID cookie. Without it, the page shows a login link and
 * refreshes to the login page after five seconds. A GET flags whether the member's profile lacks a
 * name and then loads the list. A POST first applies the delete or open/close action named by the
 * form to the comma-separated ids in sd_id, then reloads the list so it shows the change. Update
 * and Deletes both strip ids down to digits and commas and limit changes to rows owned by the
 * cookie's user. Every method logs exceptions under "user" instead of throwing.
 */
using System;
using System.Data;
using draleviaCommon;
using draleviaFactory;

namespace talveTro.user
{
    /// <summary>
    /// 企业证书管理列表
    /// </summary>
    public class certificatelist : BasePage
    {
        /// <summary>
        /// Filled only by Getdata. It is null when the user is not logged in or Getdata fails,
        /// because the dt declared inside the GET branch is a separate local.
        /// </summary>
        public DataTable dt;
        /// <summary>
        /// Set to "1" when the member's profile name is empty, for the template; only the GET path
        /// sets it.
        /// </summary>
        public string ui_name = ""; 
        public certificatelist()
        {
            try
            {

                pagetitle = "企业证书管理";
                TabName = "U_Certificate";
                Onloadevents = "basicinfo();";
                if (Utils.GetCookie("U_ID") != "")
                {
                    Int64 uid = Convert.ToInt64(Utils.GetCookie("U_ID"));

                    setinfovalue(uid);

                    if (!XYRequest.IsPost())
                    {
                        UserInfo uinfo = new UserInfo();
                        DataTable dt = uinfo.GetDatalist(uid);
                        // Reads row 0 directly, so an empty result from GetDatalist throws here
                        // and is logged by the outer catch, and the list is never loaded.
                        if (dt.Rows[0]["UI_Name"].ToString() == "")
                        {
                            ui_name = "1";
                        }
                        Getdata(uid);
                    }
                    else
                    {
                        string sd_id = "";
                        sd_id = XYRequest.GetFormString("sd_id");
                        //删除
                        if (XYRequest.GetFormString("isDelete").ToString() == "Delete")
                        {
                            // One post can carry both a delete and a visibility change; the delete
                            // runs first.
                            Deletes(sd_id);
                        }

                        //显示
                        if (XYRequest.GetFormString("isSetPause").ToString() == "notopen")
                        {
                            Update(sd_id, false);
                        }
                        else if (XYRequest.GetFormString("isSetPause").ToString() == "open")
                        {
                            Update(sd_id, true);
                        }
                        // Reloading after the action lets the list show deleted or toggled rows.
                        // The same form's txttype filter is applied here too.
                        Getdata(uid);
                    }
                }
                else
                {
                    page_err = 1;
                    msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "" + "\"> ";

                }
            }
            catch (Exception ex)
            {
                BLL.ErrMessage.WriteErrFile(ex, "user");
            }
        }
        /// <summary>
        /// 列表
        /// </summary>
        public void Getdata(Int64 U_ID)
        {
            try
            {
                // The filter always starts with the owner. A non-numeric txttype makes
                // Convert.ToInt32 throw, which is logged and leaves dt unset.
                string strWhere = "  where U_ID=" + U_ID;
                if (XYRequest.GetFormString("txttype") != "")
                {
                    strWhere = strWhere + " and CE_Type=" + Convert.ToInt32(XYRequest.GetFormString("txttype"));
                }
                // Count feeds FPage, which builds pager links back to this page. The page index
                // defaults to 1 when PageIndex is absent.
                Count = Function.GetRows(" uv_Certificate ", "CE_ID", strWhere);
                BPageSize = 10;
                BPageIndex = XYRequest.GetInt("PageIndex", 1);
                FPage(
                    BPageIndex,
                      "" + WebURL + "user/certificatelist." + Suffix + "",
                                Count,
                                BPageSize
                                   );
                dt = Function.GetPages(BPageSize,
                                BPageIndex,
                                 strWhere,
                                 " order by CE_Addtime desc ",
                                 " uv_Certificate ",
                                 "*",
                                 " CE_ID ");
            }
            catch (Exception ex)
            {
                BLL.ErrMessage.WriteErrFile(ex, "user");
            }
        }
        /// <summary>
        /// 修改
        /// </summary>
        public void Update(string CE_IDS, bool isopen)
        {

            try
            {

                BLL.Certificate bll = new BLL.Certificate();
                if (CE_IDS.ToString() != "")
                {
                    // Keeps only digits and commas, so "12, 15" becomes "12,15" before it is
                    // placed in the IN list.
                    string ids = System.Text.RegularExpressions.Regex.Replace(CE_IDS, "[^0-9,]", "");
                    Int64 uid = Convert.ToInt64(Utils.GetCookie("U_ID"));
                    // The U_ID condition limits the change to certificates owned by the logged-in
                    // user. CE_Isopen is set to 1 or 0 to match isopen.
                    if (isopen)
                        Function.UpdateSD_Pause("u_Certificate", "  where CE_ID in (" + ids + ") and U_ID=" + uid, " CE_Isopen=1 ");
                    else
                        Function.UpdateSD_Pause("u_Certificate", "  where CE_ID in (" + ids + ") and U_ID=" + uid, " CE_Isopen=0 ");
                }
            }
            catch (Exception ex)
            {
                BLL.ErrMessage.WriteErrFile(ex, "user");
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        public void Deletes(string CE_IDS)
        {

            try
            {

                BLL.Certificate bll = new BLL.Certificate();
                if (CE_IDS.ToString() != "")
                {
                    // Strips every other character and then trims edge commas, so ",4, 5," becomes
                    // "4,5".
                    CE_IDS = System.Text.RegularExpressions.Regex.Replace(CE_IDS, "[^0-9,]", "").Trim(',');
                    Int64 uid = Convert.ToInt64(Utils.GetCookie("U_ID"));
                    // Compares how many of the ids exist with how many belong to this user. If any
                    // id belongs to someone else, the counts differ and the method returns without
                    // deleting or showing a message.
                    if (Function.GetRows(" uv_Certificate ", "CE_ID", " where CE_ID in (" + CE_IDS + ")") != Function.GetRows(" uv_Certificate ", "CE_ID", " where CE_ID in (" + CE_IDS + ") and U_ID=" + uid))
                    {
                        return;
                    }
                    Attachment Ab = new Attachment();
                    Server S = new Server();
                    EServer ES = new EServer();
                    ES = S.GetDataReader(draleviaFactory.Server.GetCurrentServerID());

                    // Fetches the attachments linked to these certificate ids under the
                    // U_Certificate kind, so their files can be removed from disk.
                    DataTable listA = Ab.getlist(CE_IDS, "U_Certificate");
                    if (listA.Rows.Count > 0)
                    {
                        for (int i = 0; i < listA.Rows.Count; i++)
                        {
                            // Drops the first 13 characters of At_Path and appends the rest to the
                            // current server's S_Path to find the file on disk; files that are
                            // already missing are skipped.
                            string str = listA.Rows[i]["At_Path"].ToString().Substring(13);
                            if (System.IO.File.Exists(ES.S_Path.ToString() + listA.Rows[i]["At_Path"].ToString().Substring(13)))
                            {
                                System.IO.File.Delete(ES.S_Path.ToString() + listA.Rows[i]["At_Path"].ToString().Substring(13));
                            }
                        }
                    }

                    int result = 0;
                    result = bll.Deletes(CE_IDS);
                    // Any non-negative result, including zero rows, counts as success. Both
                    // branches show a link back to this list and schedule a five-second refresh to
                    // it.
                    if (result >= 0)
                    {
                        page_err = 1;
                        msgbox_text = "<a href=\"" + WebURL + "user/certificatelist." + Suffix + "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                        meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/certificatelist." + Suffix + "" + "\"> ";
                    }
                    else
                    {
                        page_err = 1;
                        msgbox_text = "<a href=\"" + WebURL + "user/certificatelist." + Suffix + "\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                        meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/certificatelist." + Suffix + "" + "\"> ";
                    }
                }
            }
            catch (Exception ex)
            {
                BLL.ErrMessage.WriteErrFile(ex, "user");
            }
        }
    }
}
