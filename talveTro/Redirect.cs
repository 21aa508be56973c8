/*
 * Builds the notice shown around paid news. For type 0 it asks the charging rules whether the
 * visitor may read an item, then either explains a refusal or renders a confirm and cancel form
 * with the web-money and cash prices. For type 1 it turns a deduction result code from the query
 * into a message. The result lands in cueinfo as HTML, while missing or malformed parameters set
 * page_err. Return addresses from the query pass through LocalUrlOrHash and HTML attribute
 * encoding before they go into markup.
 */
using System;
using System.Text;
using draleviaCommon;
using draleviaFactory;
using BLL;
using Model;
using System.Web;

namespace talveTro
{
    namespace news
    {
        public class Redirect : BasePage
        {
            
            public int cnconsumewebmoney;       //新闻对应的消费WEB货币
            public int cnconsumemoney;          //新闻对应的消费现金货币

            public string cueinfo;  //提示信息

            /// <summary>
            /// Set from the nsid query value on the type 0 path; it stays zero otherwise.
            /// </summary>
            public long ns_id ;
            public short cn_visitpopedom;
            /// <summary>
            /// Stays zero for visitors without a U_ID cookie, and GetIsCharged receives that zero
            /// as it is.
            /// </summary>
            public long u_id;

            public Redirect()
            {
                ns_id = 0;
                cn_visitpopedom = 0;
                u_id = 0;
                try
                {
                    ChargeNewsSet chsbll = new ChargeNewsSet();
                    ChargeNews chnbll = new ChargeNews();
                    if (XYRequest.GetQueryString("type") != "")
                    {
                        if (Convert.ToInt32(XYRequest.GetQueryString("type")) == 0)
                        {
                            if (XYRequest.GetQueryString("nsid") != "")
                            {
                                string geturl;                  //查看的原始地址
                                geturl = XYRequest.GetQueryString("old");
                                // The return address is kept only if it is on this site or
                                // relative, and "#" is used otherwise. It is then
                                // attribute-encoded because it is placed inside quoted href and
                                // value attributes.
                                geturl = LocalUrlOrHash(geturl);
                                geturl = HttpUtility.HtmlAttributeEncode(geturl);
                                string newurl;                  //查看地址
                                newurl = XYRequest.GetQueryString("new");
                                // An empty target becomes "#"; it is then attribute-encoded for
                                // the hidden newurl input.
                                if (string.IsNullOrEmpty(newurl)) newurl = "#";
                                newurl = HttpUtility.HtmlAttributeEncode(newurl);
                                // A non-numeric nsid throws here into the catch, which logs it and
                                // sets page_err.
                                ns_id=Convert.ToInt64(HttpContext.Current.Request.QueryString["nsid"].ToString());
                                if (!"".Equals(Utils.GetCookie("U_ID").ToString()))
                                    u_id = Convert.ToInt64(Utils.GetCookie("U_ID").ToString());

                                // GetIsCharged fills both prices by ref. Negative results are
                                // refusals: -3 and -2 each get their own message and any other
                                // negative gets a generic one. 0 means the item is charged and
                                // shows the payment form, while a positive result leaves cueinfo
                                // unset.
                                int ret = chnbll.GetIsCharged(u_id, ns_id, ref cnconsumewebmoney, ref cnconsumemoney);

                                if (ret < 0)
                                {
                                    if (ret == -3)
                                    {
                                        cueinfo = "<p><a href=\" " + geturl + " \">至少成为会员才能查看该新闻,请先登录或注册.点此返回.</a></p>";
                                    }
                                    else if (ret == -2)
                                    {
                                        cueinfo = "<p><a href=\" " + geturl + " \">抱歉,您的权限不足.点此返回.</a></p>";
                                    }
                                    else
                                    {
                                        cueinfo = "<p><a href=\"" + geturl + "\">抱歉,请求出错.点此返回.</a></p>";
                                    }
                                }
                                else if (ret == 0)          //收费新闻时进入
                                {
                                    // The hidden inputs hwebmoney, hmoney, NID, geturl and newurl
                                    // carry the prices, news id and both addresses for the Showok
                                    // and Showno calls named in the buttons' onclick.
                                    StringBuilder sb = new StringBuilder("");
                                    sb.Append("<h2>该新闻为收费新闻,如查看该新闻</h2><br />");
                                    sb.Append("<h2>将扣除虚拟货币：" + cnconsumewebmoney + "<input type=\"hidden\" id=\"hwebmoney\" value=\"" + cnconsumewebmoney + "\" />&nbsp;现金货币：" + cnconsumemoney + "<input type=\"hidden\" id=\"hmoney\" value=\"" + cnconsumemoney + "\"/><input type=\"hidden\" id=\"NID\" value=\"" + ns_id + "\" /></h2>");
                                    sb.Append("<p  id=\"valueinfo\"></p>");
                                    sb.Append("<h2>");
                                    sb.Append("1:点击确定,系统将自动从你帐户扣除该新闻所需的金额<br />");
                                    sb.Append("2:点击取消,系统默认放弃查看该新闻并返回你上一页面</h2>");
                                    sb.Append("<h2>");
                                    sb.Append("<input type=\"button\" value=\"确 定\" id=\"btnbuttonko\" name=\"button\" onclick=Showok(); class=\"button\"/>");
                                    sb.Append("<input type=\"button\" value=\"取 消\" id=\"btnbuttonno\" name=\"button\" onclick=Showno(); class=\"button\"/>");
                                    sb.Append("<input type=\"hidden\" id=\"geturl\" value=\"" + geturl + "\">");
                                    sb.Append("<input type=\"hidden\" id=\"newurl\" value=\"" + newurl + "\">");
                                    sb.Append("</h2>");

                                    cueinfo = sb.ToString();
                                }
                            }
                            else//参数不正确
                            {
                                page_err = 1;
                            }
                        }
                        else if (Convert.ToInt32(XYRequest.GetQueryString("type")) == 1)
                        {
                            if (XYRequest.GetQueryString("ret") != "")
                            {
                                string geturl;                  //查看的原始地址
                                geturl = XYRequest.GetQueryString("old");
                                geturl = LocalUrlOrHash(geturl);
                                geturl = HttpUtility.HtmlAttributeEncode(geturl);
                                int ret;                        //扣款返回错误类型
                                // ret is a code taken from the query. 0 and 1 each produce an
                                // error message with a return link, -1 adds a link to the
                                // user/inputmoney page, and other values leave cueinfo unset; a
                                // non-numeric value throws into the catch.
                                ret= Convert.ToInt32(XYRequest.GetQueryString("ret"));

                                if (ret == 0)
                                {
                                    cueinfo = "<p><a href=\" " + geturl + " \">抱歉,参数错误.请稍后重试,点此返回.</a></p>";
                                }
                                else if (ret == 1)
                                {
                                    cueinfo = "<p><a href=\" " + geturl + " \">扣款失败.请稍后重试,点此返回.</a></p>";
                                }
                                else if (ret == -1)
                                {
                                    string url = "" + WebURL + "user/inputmoney."+Suffix+"";
                                    cueinfo = "<p><a href=\" " + url + " \">抱歉,您的余额不足.你可以: 1.点此前往缴费页面.</a></p>";
                                    cueinfo += "<p><a href=\" " + geturl + " \">2.点此返回.</a></p>";
                                }
                            }
                            else//参数不正确
                            {
                                page_err = 1;
                            }
                        }
                        else//参数不正确
                        {
                            page_err = 1;
                        }

                    }
                    else//参数不正确
                    {
                        page_err = 1;
                    }
                }
                catch (Exception ex)
                {
                    ErrMessage.WriteErrFile(ex, "index");
                    // Any failure in either path, including non-numeric type, nsid or ret values,
                    // ends as page_err after logging.
                    page_err = 1;
                }
            }

            /// <summary>
            /// Keeps url only if it starts with WebURL or carries no scheme or authority, and
            /// returns "#" otherwise. After trimming and turning backslashes into slashes, a
            /// leading "//" is rejected, and a ':' before the first '/', '?' or '#' counts as a
            /// scheme. So "news/a.htm?x=1" is kept, while "//host/x", "\\host" and "javascript:x"
            /// all become "#". The original string, not the trimmed copy, is returned.
            /// </summary>
            private string LocalUrlOrHash(string url)
            {
                if (string.IsNullOrEmpty(url)) return "#";
                string baseUrl = "" + WebURL;
                if (baseUrl != "" && url.StartsWith(baseUrl, StringComparison.OrdinalIgnoreCase)) return url;
                string t = url.Trim().Replace('\\', '/');
                if (t.StartsWith("//")) return "#";
                int end = t.IndexOfAny(new char[] { '/', '?', '#' });
                if ((end < 0 ? t : t.Substring(0, end)).IndexOf(':') >= 0) return "#";
                return url;
            }
        }
    }


}
