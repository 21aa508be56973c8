/*
 * Lists the messages the signed-in user has sent, ten per page from uv_SendMessage, newest first,
 * and deletes selected ones. A post whose message field equals the delete label passes the sd_id
 * list through filterOwnIds. It deletes only when every id belongs to the user, then reloads the
 * list; other posts just reload it. Without a U_ID cookie a login link and 5-second refresh are
 * shown instead.
 */
using System;
using System.Data;
using draleviaFactory;
namespace talveTro.person
{
    public class sendmessagelist : BasePage
    {
        public DataTable dt;
        public string ui_name = "";
        public sendmessagelist()
        {
            Onloadevents = " ";
            if (draleviaCommon.Utils.GetCookie("U_ID").ToString() != "")
            {
                this.pagetitle = "管理你发出的留言";
                if (!draleviaCommon.XYRequest.IsPost())
                {
                    UserReg user = new UserReg();
                    setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    // This local dt hides the dt field; the field is filled only by
                    // sendmessagelsit.
                    DataTable dt = user.getdatatable(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    if (dt.Rows.Count == 1)
                    {
                        username = dt.Rows[0]["U_Name"].ToString();
                    }

                    if (draleviaCommon.Utils.GetCookie("U_ID").ToString() != "")
                    {
                        sendmessagelsit(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID").ToString()));
                    }

                }
                else
                {
                    // Compared with the exact button text, so changing the label in the form also
                    // requires changing it here.
                    if (draleviaCommon.XYRequest.GetFormString("message") == "删除")
                    {
                        try
                        {
                            setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                            //删除相关内容
                            string sdid = "";
                            sdid = filterOwnIds(draleviaCommon.XYRequest.GetFormString("sd_id"), Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                            // An empty filter result means no delete, no message and no list
                            // reload in this request.
                            if (sdid.ToString() != "")
                            {
                                int x = 0;
                                x = Message.deletes(sdid);
                                // After a successful delete the list is reloaded, so the page
                                // shows the remaining rows under the message.
                                if (x >= 0)
                                {
                                    page_err = 1;
                                    msgbox_text = "删除成功！\n 系统会在5秒后自动跳转到指定页面！";

                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "person/sendmessageList." + Suffix + "\"> ";
                                    msgbox_url = "" + WebURL + "person/sendmessageList." + Suffix + "";
                                    sendmessagelsit(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID").ToString()));


                                }
                                else
                                {
                                    msgbox_text = "删除失败！";
                                    msgbox_url = "" + WebURL + "person/sendmessageList." + Suffix + "";
                                }
                            }
                        }
                        catch (Exception err)
                        {
                            BLL.ErrMessage.WriteErrFile(err, "person");
                        }
                    }
                    else
                    {
                        sendmessagelsit(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID").ToString()));
                    }
                }
            }
            else
            {
                this.page_err = 1;
                this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                this.meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";

            }
        }
        /// <summary>
        /// Returns the ids as a comma list only when all of them belong to uid, else "". Each token
        /// must parse as long, so "3,x" gives "", and duplicates collapse, so "3, 7,3" becomes
        /// "3,7". The list is then kept only if GetRows for U_ID=uid and M_ID in (3,7) converts to
        /// 2. Ids are rebuilt from the parsed numbers, so only digits and a minus sign reach the
        /// in-list. Empty input gives "".
        /// </summary>
        private static string filterOwnIds(string sdid, long uid)
        {
            System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
            foreach (string s in sdid.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                long id;
                if (!long.TryParse(s.Trim(), out id)) return "";
                if (!ids.Contains(id.ToString())) ids.Add(id.ToString());
            }
            if (ids.Count == 0) return "";
            string list = string.Join(",", ids.ToArray());
            if (Convert.ToInt32(draleviaCommon.Function.GetRows(" uv_SendMessage ", "M_ID", " where U_ID=" + uid + " and M_ID in (" + list + ")")) != ids.Count) return "";
            return list;
        }
        public void sendmessagelsit(long U_ID)
        {
            try
            {
                if (draleviaCommon.XYRequest.GetQueryString("PageIndex") != "")
                {
                    BPageIndex = Convert.ToInt32(draleviaCommon.XYRequest.GetQueryString("PageIndex"));
                }
                else
                {
                    BPageIndex = 1;
                }

                BPageSize = 10;

                // The total uses the same view and U_ID condition as the page query below, so the
                // pager built by FPage matches the rows shown.
                Count = draleviaCommon.Function.GetRows(" uv_SendMessage ", "M_ID", " where U_ID=" + draleviaCommon.Utils.GetCookie("U_ID") + "");
                // This value is the one passed on, with 1 when PageIndex is absent. The Convert
                // above still runs first, so a non-numeric PageIndex throws and is logged before
                // anything loads.
                BPageIndex = draleviaCommon.XYRequest.GetInt("PageIndex", 1);
                this.FPage(BPageIndex, "" + WebURL + "person/sendmessageList." + Suffix + "", Count, BPageSize);
                dt = draleviaCommon.Function.GetPages(BPageSize, BPageIndex, " where U_ID=" + draleviaCommon.Utils.GetCookie("U_ID") + "", " order by M_AddTime desc  ", " uv_SendMessage ", "*", " M_ID ");

            }
            catch (Exception err)
            {
                BLL.ErrMessage.WriteErrFile(err, "person");
            }
        }
    }
}
