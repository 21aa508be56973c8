/*
 * Lists the business-message replies whose R_ID is the signed-in member, and deletes chosen ones.
 * The constructor branches on the request. A GET loads the profile flag, the page info and the
 * list. A post with the query button, or any post it does not recognise, only relists. A post with
 * the delete button checks the ids and deletes them. messagelsit builds a WHERE clause from the
 * U_ID cookie plus optional filters from the form or the query string, and adds those filters to
 * the pager URL so later pages keep them. ToIdList normalises the posted id list before it goes
 * into SQL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using draleviaFactory;
using Model;
using draleviaCommon;
namespace talveTro.user
{
    public class receiveoffermessagelist : BasePage
    {
        /// <summary>
        /// Holds the current page of rows from uv_receivebusinessmessage; it stays null when the
        /// visitor is not signed in, on the delete branch, or when the query throws.
        /// </summary>
        public DataTable dt;
        public string ui_name = "";
        public receiveoffermessagelist()
        {
            this.Onloadevents = " messageinfo();";
            if (draleviaCommon.Utils.GetCookie("U_ID").ToString() != "")
            {
                if (!XYRequest.IsPost())
                {
                    UserInfo ui = new UserInfo();
                    EUserInfo eui = new EUserInfo();
                    eui = ui.GetEUserInfo(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    if (eui.UI_Name.ToString() == "")
                    {
                        ui_name = "1";
                    }
                    setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    pagetitle = "我收到的商业信息留言信息";
                    messagelsit();
                }
                else if (XYRequest.GetFormString("msg") == "查询")
                {
                    messagelsit();
                }
                else if (XYRequest.GetFormString("message") == "删除")
                {
                    try
                    {
                        setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        String messageid = "";
                        // ToIdList returns "" when any piece fails to parse, so one bad id cancels
                        // the whole delete rather than deleting the valid rest.
                        messageid = ToIdList(XYRequest.GetFormString("sd_id"));
                        // Ownership check: the number of rows matching both the member's R_ID and
                        // the id list must equal the number of ids posted, otherwise the list is
                        // cleared and nothing is deleted. For "4,9" where only message 4 is the
                        // member's, the count is 1 against 2 ids. A repeated id such as "4,4" also
                        // counts 1 row against 2 ids and is refused.
                        if (messageid != "" && Function.GetRows(" uv_receivebusinessmessage ", "M_ID", " where R_ID=" + Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")) + " and M_ID in (" + messageid + ")") != messageid.Split(',').Length)
                        {
                            messageid = "";
                        }
                        if (messageid.ToString() != "")
                        {
                            int count = 0;
                            count = Message.deletes(messageid);
                            // Any non-negative return from Message.deletes, including 0, is
                            // reported as success; only a negative value shows the failure text.
                            if (count >= 0)
                            {
                                this.page_err = 1;
                                this.msgbox_text = "删除成功！\n 系统会在5秒后自动跳转到指定页面！";
                                // Both the meta refresh and msgbox_url send the member to
                                // receivemessageList, not back to this page.
                                this.meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/receivemessageList." + Suffix + "\"> ";
                                this.msgbox_url = WebURL + "user/receivemessageList." + Suffix + "";
                            }
                            else
                            {
                                this.msgbox_text = "删除失败！";
                                this.msgbox_url = WebURL + "user/receivemessageList." + Suffix + "";
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        ErrMessage.WriteErrFile(e, "user");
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
                this.meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }
        }
        /// <summary>
        /// Builds the filter and the pager URL, then loads one page of ten rows, newest first, into
        /// dt; an exception is logged and leaves dt as it was.
        /// </summary>
        public void messagelsit()
        {
            try
            {
                string url = WebURL + "user/receiveoffermessagelist."+Suffix;
                if (XYRequest.GetQueryString("PageIndex") != "")
                {
                    this.BPageIndex = Convert.ToInt32(XYRequest.GetQueryString("pageindex"));
                }
                else
                {
                    this.BPageIndex = 1;
                }
                // Every query is limited to the member's own messages by R_ID; a non-numeric
                // cookie makes Convert.ToInt64 throw, and the catch logs it.
                String where = " where  R_ID=" + Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID"));
                // The posted filter nokan is written into the URL as nosee, which the query-string
                // branch below reads when the next page is requested.
                if (XYRequest.GetFormString("nokan") != "")
                {
                    where += " and M_HasReply=" + Convert.ToInt32(XYRequest.GetFormString("nokan")) + "";
                    // The first filter added starts the query string with '?' and later ones
                    // append with '&', e.g. nosee=0 then type=2 gives ...?nosee=0&type=2.
                    if (url.IndexOf('?') == -1)
                    {
                        url += "?nosee=" + XYRequest.GetFormString("nokan");
                    }
                    else
                    {
                        url += "&nosee=" + XYRequest.GetFormString("nokan");
                    }
                }
                // datemes is a number of months: 3 limits M_AddTime to the span from three months
                // before now up to now.
                if (XYRequest.GetFormString("datemes") != "")
                {
                    where += " and M_AddTime  between  '" + System.DateTime.Now.AddMonths(-Convert.ToInt32(XYRequest.GetFormString("datemes"))) + "' and  '" + System.DateTime.Now + "'";
                    if (url.IndexOf('?') == -1)
                    {
                        url += "?datemes=" + XYRequest.GetFormString("datemes");
                    }
                    else
                    {
                        url += "&datemes=" + XYRequest.GetFormString("datemes");
                    }
                }
                // type is read only from the query string and filters on M_SenderType.
                if (XYRequest.GetQueryString("type") != "")
                {
                    where += " and M_SenderType=" + Convert.ToInt32(XYRequest.GetQueryString("type")) + "";
                    if (url.IndexOf('?') == -1)
                    {
                        url += "?type=" + XYRequest.GetQueryString("type");
                    }
                    else
                    {
                        url += "&type=" + XYRequest.GetQueryString("type");
                    }
                }
                if (XYRequest.GetQueryString("datemes") != "")
                {
                    where += " and M_AddTime  between  '" + System.DateTime.Now.AddMonths(-Convert.ToInt32(XYRequest.GetQueryString("datemes"))) + "' and  '" + System.DateTime.Now + "'";
                    if (url.IndexOf('?') == -1)
                    {
                        url += "?datemes=" + XYRequest.GetQueryString("datemes");
                    }
                    else
                    {
                        url += "&datemes=" + XYRequest.GetQueryString("datemes");
                    }
                }
                if (XYRequest.GetQueryString("nosee") != "")
                {
                    where += " and M_HasReply=" + Convert.ToInt32(XYRequest.GetQueryString("nosee"));
                    if (url.IndexOf('?') == -1)
                    {
                        url += "?nosee=" + XYRequest.GetQueryString("nosee");
                    }
                    else
                    {
                        url += "&nosee=" + XYRequest.GetQueryString("nosee");
                    }
                }
                // Count uses the same where clause as the page query, so the pager total matches
                // the rows listed.
                this.BPageSize = 10;
                this.Count = Function.GetRows(" uv_receivebusinessmessage ", "M_ID", where);
                this.BPageIndex = XYRequest.GetInt("PageIndex", 1);
                base.FPage(BPageIndex, url, Count, BPageSize);
                dt = Function.GetPages(BPageSize, BPageIndex, where, " order by M_AddTime  desc ", " uv_receivebusinessmessage ", "M_ID, Title,M_AddTime,M_HasReply,type,UR_ID,M_Title,U_ID,M_UserName,M_CompanyName,type,S_URL,At_Path", " M_ID ");
            }
            catch (Exception e)
            {
                ErrMessage.WriteErrFile(e, "user");
            }
        }
        /// <summary>
        /// Turns a comma-separated id list into invariant-culture longs joined by commas. Blank
        /// pieces and surrounding spaces are dropped, so " 5, ,12 " gives "5,12". Any piece that is
        /// not an integer, as in "5,x", makes the whole result "". Null input also gives "".
        /// </summary>
        private static string ToIdList(string value)
        {
            System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
            foreach (string part in (value ?? "").Split(','))
            {
                string item = part.Trim();
                if (item == "") continue;
                long id;
                if (!long.TryParse(item, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out id)) return "";
                ids.Add(id.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            return string.Join(",", ids.ToArray());
        }
    }
}
