/*
 * Serves comment data for a news item, picking its mode from the query string and writing plain
 * text straight to the response. When "type" is present and equals "0", it renders up to four
 * comments for "ns_id" as dd/dt HTML pairs. When "type" is absent and "ND_Content", "ns_id" and
 * "txtCode" are all non-empty, it checks the code against the "VNum" cookie, saves the comment and
 * writes a short status text. Any other input gets an error message. Exceptions are logged, and
 * nothing is written for them.
 */
namespace talveTro.news
{
    using BLL;
    using System;
    using System.Web;
    using draleviaCommon;
    using draleviaFactory;

    public class GetNewsDiscuss : BasePage
    {
        public GetNewsDiscuss()
        {
            try
            {
                string strs = "";
                NewsDiscuss newsDiscuss = new NewsDiscuss();
                if (HttpContext.Current.Request.QueryString["type"] != null)
                {
                    // A "type" value other than "0" leaves strs empty, so the response body is
                    // empty.
                    if (XYRequest.GetQueryString("type") == "0")
                    {
                        string queryString = XYRequest.GetQueryString("ns_id");
                        string str1 = "";
                        string str2 = " ND_ID, U_Name, U_ID, ND_Content, ND_AddTime ";
                        int num = 4;
                        // The column list and the count of 4 go to GetTopDataTable; only these
                        // five columns are read from the returned rows.
                        System.Data.DataTable topDataTable = newsDiscuss.GetTopDataTable(queryString, str1, str2, num);
                        if (topDataTable.Rows.Count > 0)
                        {
                            for (int i = 0; i < topDataTable.Rows.Count; i++)
                            {
                                string strs1 = "";
                                string str3 = "";
                                // A U_ID of "0" marks a guest: the name is shown bold with a guest
                                // label and no link.
                                if (topDataTable.Rows[i]["U_ID"].ToString() == "0")
                                {
                                    strs1 = string.Concat("<strong>", HttpUtility.HtmlEncode(topDataTable.Rows[i]["U_Name"].ToString()), "</strong>(游客)");
                                }
                                else
                                {
                                    if (this.isdomain)
                                    {
                                        // Keeps the current host from its first dot onward and
                                        // puts the user name in front of it as a subdomain.
                                        str3 = string.Concat("http://", topDataTable.Rows[i]["U_Name"].ToString(), HttpContext.Current.Request.ServerVariables["HTTP_HOST"].Substring(HttpContext.Current.Request.ServerVariables["HTTP_HOST"].IndexOf(".")), "/");
                                    }
                                    else
                                    {
                                        str3 = string.Concat(this.WebURL, "shop/", topDataTable.Rows[i]["U_Name"].ToString(), "/index.", this.Suffix);
                                    }
                                    strs1 = string.Concat("<strong><a href=\"", HttpUtility.HtmlAttributeEncode(str3), "\">", HttpUtility.HtmlEncode(topDataTable.Rows[i]["U_Name"].ToString()), "</a></strong>");
                                }
                                // Each row adds a dd with author and time and a dt with the
                                // content; stored values are HTML-encoded before they go into the
                                // markup.
                                strs = string.Concat(strs, "<dd>", strs1, " 于 ", HttpUtility.HtmlEncode(topDataTable.Rows[i]["ND_AddTime"].ToString()), "</dd><dt>", HttpUtility.HtmlEncode(topDataTable.Rows[i]["ND_Content"].ToString()), "</dt>");
                            }
                        }
                        else
                        {
                            strs = string.Concat(strs, "<dd>没有评论信息！</dd>");
                        }
                    }
                }
                else if (XYRequest.GetQueryString("ND_Content") != "" && XYRequest.GetQueryString("ns_id") != "" && XYRequest.GetQueryString("txtCode") != "")
                {
                    // Without a "VNum" cookie nothing is assigned, so the response is empty.
                    if (Utils.GetCookie("VNum") != null)
                    {
                        if (XYRequest.GetQueryString("txtCode").ToString() != Utils.TakeCode("VNum"))
                        {
                            strs = "验证码错误.";
                        }
                        else
                        {
                            Model.NewsDiscussInfo newsDiscussInfo = new Model.NewsDiscussInfo();
                            // A non-empty U_ID cookie means a logged-in user; a non-numeric value
                            // makes long.Parse throw into the catch below.
                            if (Utils.GetCookie("U_ID").ToString() != "")
                            {
                                UserInfo userInfo = new UserInfo();
                                newsDiscussInfo.U_ID = long.Parse(Utils.GetCookie("U_ID"));
                                System.Data.DataTable datalist = userInfo.GetDatalist(Convert.ToInt64(Utils.GetCookie("U_ID")));
                                // Assumes GetDatalist returns at least one row; an empty table
                                // throws into the catch.
                                if (datalist.Rows[0]["U_Name"].ToString() != "")
                                {
                                    newsDiscussInfo.U_Name = datalist.Rows[0]["U_Name"].ToString();
                                }
                            }
                            else
                            {
                                newsDiscussInfo.ND_ID = (long)0;
                                // Visitors who are not logged in use the submitted name, or a
                                // fixed default when none is given.
                                if (XYRequest.GetQueryString("U_Name").ToString() != "")
                                {
                                    newsDiscussInfo.U_Name = XYRequest.GetQueryString("U_Name").ToString();
                                }
                                else
                                {
                                    newsDiscussInfo.U_Name = "匿名网友";
                                }
                            }
                            newsDiscussInfo.ND_Content = XYRequest.GetQueryString("ND_Content");
                            // A non-numeric ns_id throws here, so nothing is inserted and nothing
                            // is written.
                            newsDiscussInfo.NS_ID = long.Parse(XYRequest.GetQueryString("ns_id"));
                            newsDiscussInfo.ND_IsShow = true;
                            int nID = newsDiscuss.Insert(newsDiscussInfo);
                            // Insert reports failure with a negative number; zero or more counts
                            // as success and sends "OK".
                            if (nID < 0)
                            {
                                strs = "评论发表失败,可重新发表.";
                            }
                            else
                            {
                                strs = "OK";
                            }
                        }
                    }
                }
                else
                {
                    // Reached when "type" is absent and at least one of the three submit
                    // parameters is empty.
                    strs = "系统错误,请稍后重试!";
                }
                HttpContext.Current.Response.Write(strs);
            }
            catch (Exception exception)
            {
                // Logs with the tag "index"; the client receives no body.
                ErrMessage.WriteErrFile(exception, "index");
            }
        }
    }
}
