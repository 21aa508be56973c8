/*
 * Business-message list for the logged-in user, who is identified by the U_ID cookie. A GET loads
 * the user info and one page of received business messages. A postback with message=删除 deletes the
 * selected messages only if all of them belong to the user, and any other postback reloads the
 * list. Without the cookie the page shows a login link with a 5-second refresh. messagelsit builds
 * the filter from query values, counts the matching rows for the pager and fills dt.
 */
using System;
using System.Data;
using draleviaFactory;
using draleviaCommon;
using lanriLia;
namespace talveTro.person
{
    /// <summary>
    /// 收到交易信息页面
    /// </summary>
    public partial class receiveoffermessagelist : BasePage
    {

        #region --变量--


        public string ui_name = "";

        /// <summary>
        /// Filled by messagelsit with the current page of messages.
        /// </summary>
        public DataTable dt;

        #endregion

        #region --构造函数--
        public receiveoffermessagelist()
        {
            Onloadevents = "setuiname();";
            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                if (!XYRequest.IsPost())
                {
                    //显示用户信息
                    UserReg ur = new UserReg();

                    this.setinfovalue(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // This local table hides the field dt. The user name is taken only when
                    // exactly one row comes back.
                    DataTable dt = ur.getdatatable(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (dt.Rows.Count == 1)
                    {
                        this.username = dt.Rows[0]["U_Name"].ToString();
                    }

                    // setinfovalue runs a second time here with the same user id.
                    this.setinfovalue(System.Convert.ToInt64(Utils.GetCookie("U_ID")));

                    this.pagetitle = "我收到的商业信息留言信息";
                    messagelsit();
                }
                else
                    if (XYRequest.GetFormString("message") == "删除")
                    {
                        try
                        {
                            this.setinfovalue(System.Convert.ToInt64(Utils.GetCookie("U_ID")));

                            String s_ids = "";
                            // One malformed entry makes ToIdList return an empty string, which
                            // cancels the delete.
                            s_ids = ToIdList(XYRequest.GetFormString("sd_id"));
                            long uid = 0;
                            long.TryParse(Utils.GetCookie("U_ID"), out uid);
                            // The ownership check is all-or-nothing. The number of rows with this
                            // R_ID and M_ID in the list must equal the number of ids, otherwise
                            // the list is cleared. For example, 3,4 with only 3 owned gives 1
                            // against 2, so nothing is deleted. A repeated id such as 3,3 also
                            // fails, because the row is counted once.
                            if (s_ids != "" && draleviaCommon.Function.GetRows(" uv_receivebusinessmessage", "M_ID", " where R_ID=" + uid + " and M_ID in (" + s_ids + ")") != s_ids.Split(',').Length)
                            {
                                s_ids = "";
                            }

                            // A cleared list ends the request with no message set and no list
                            // loaded.
                            if (s_ids.ToString() != "")
                            {

                                int result = 0;
                                result = Message.deletes( s_ids);
                                // Any non-negative result counts as success.
                                if (result >= 0)
                                {
                                    this.page_err = 1;
                                    this.msgbox_text = "删除成功！\n 系统会在5秒后自动跳转到指定页面！";
                                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "person/receiveoffermessagelist." + Suffix + "\"> ";
                                    this.msgbox_url = "" + WebURL + "person/receiveoffermessagelist." + Suffix + "";
                                }
                                else
                                {
                                    this.msgbox_text = "删除失败！";
                                    this.msgbox_url = "" + WebURL + "person/receiveoffermessagelist." + Suffix + "";
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            BLL.ErrMessage.WriteErrFile(e, "user");
                        }
                    }
                    else
                    {
                        messagelsit();
                    }
            }
            else
            {
                this.page_err = 1;
                this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }

        }
        #endregion


        #region --方法--
        /// <summary>
        /// Normalizes a comma list of ids. Blank parts are skipped and each trimmed part must parse
        /// as a long. For example, " 07,8" gives "7,8", while "4,x" gives "" for the whole list.
        /// </summary>
        private static string ToIdList(string ids)
        {
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            foreach (string part in (ids ?? "").Split(','))
            {
                if (part.Trim() == "") continue;
                long id;
                if (!long.TryParse(part.Trim(), out id)) return "";
                list.Add(id.ToString());
            }
            return string.Join(",", list.ToArray());
        }

        /// <summary>
        /// 收到留言信息
        /// </summary>
        public void messagelsit()
        {
            try
            {
                // A non-numeric PageIndex makes Convert.ToInt32 throw, and the list is not loaded.
                // Otherwise GetInt replaces this value below.
                if (XYRequest.GetQueryString("PageIndex") != "")
                {
                    this.BPageIndex = System.Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
                }
                else
                {
                    BPageIndex = 1;
                }
                //查询条件  

                long uid = 0;
                // A cookie that is not a number leaves uid at 0.
                long.TryParse(Utils.GetCookie("U_ID"), out uid);
                string wherestr = " where R_ID=" + uid;
                int senderType;
                // type is appended only when it parses as an integer.
                if (int.TryParse(XYRequest.GetQueryString("type"), out senderType))
                {
                    wherestr += " and M_SenderType=" + senderType;
                }
                // Only the exact values 0 and 1 filter on M_HasReply; any other nosee value adds
                // nothing.
                if (XYRequest.GetQueryString("nosee") == "0")
                {
                    wherestr += " and M_HasReply=0";
                }
                if (XYRequest.GetQueryString("nosee") == "1")
                {
                    wherestr += " and M_HasReply=1";
                }
                if (XYRequest.GetQueryString("restore") == "1")
                {
                    wherestr += " and M_Restore=1";
                }

                // Pages hold 10 rows, ordered by M_AddTime with the newest first.
                BPageSize = 10;
                //总数据计算

                Count = draleviaCommon.Function.GetRows(" uv_receivebusinessmessage", "M_ID", wherestr);
                // The Count taken just above uses the full wherestr, so the pager total follows
                // the same filters as the rows shown. The final page index comes from GetInt, with
                // a default of 1.
                BPageIndex = XYRequest.GetInt("PageIndex", 1);
                this.FPage(BPageIndex, "" + WebURL + "person/receiveoffermessagelist." + Suffix + "", Count, BPageSize);
                //生成分页数据  

                dt = draleviaCommon.Function.GetPages(BPageSize, BPageIndex, wherestr, " order by M_AddTime  desc ", " uv_receivebusinessmessage", "M_ID, Title,M_AddTime,M_HasReply,type,UR_ID,M_Title,U_ID,M_UserName,M_CompanyName,type,S_URL,At_Path", " M_ID ");
            }
            catch (Exception e)
            {
                BLL.ErrMessage.WriteErrFile(e, "user");
            }
        }
        #endregion
    }
}
