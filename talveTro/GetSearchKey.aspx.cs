/*
 * Builds an HTML list of search-keyword links for the "module" query value and writes it straight
 * to the response while the page is being constructed. Top keywords come from BLL.SearchKey, and
 * the site domain and suffix come from the first row of the web-info table. Each link points to
 * the seller search page with the module as flag. Any exception is logged and its message, with
 * line breaks removed, is written in place of the list.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
namespace talveTro
{
    public class GetSearchKey : draleviaFactory.BasePage
    {
        public GetSearchKey()
        {
            try
            {
                iscopyright = true;
                BLL.SearchKey sk = new BLL.SearchKey();
                string outPutstr = "";
                // An empty module writes the error text. A module with no keywords, or no web-info
                // rows, writes an empty response.
                if (draleviaCommon.XYRequest.GetQueryString("module") != "")
                {
                    DataTable dt = sk.GetTopDataTable(draleviaCommon.XYRequest.GetQueryString("module"));
                    if (dt.Rows.Count > 0)
                    {
                        DataTable wdt = draleviaFactory.WebInfoFactory.GetWebInfo();
                        if (wdt.Rows.Count > 0)
                        {
                            StringBuilder strb = new StringBuilder();
                            // One list item is written per keyword row. The keyword is used both
                            // as the keyword query value and as the link text.
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                strb.Append("<li><a href=\"");
                                strb.Append(wdt.Rows[0]["WI_DomanName"].ToString());
                                strb.Append("search/seller_search");
                                strb.Append(".");
                                strb.Append(wdt.Rows[0]["WI_Suffix"].ToString());
                                strb.Append("?flag=");
                                // Only the module value is URL-encoded here. The keyword at the
                                // next append is inserted as read from the row.
                                strb.Append(HttpUtility.UrlEncode(draleviaCommon.XYRequest.GetQueryString("module")));
                                strb.Append("&keyword=");
                                strb.Append(dt.Rows[i]["SK_Name"].ToString());
                                strb.Append("\" target=\"_blank\">");
                                strb.Append(dt.Rows[i]["SK_Name"].ToString());
                                strb.Append("</a></li>");
                            }
                            outPutstr = strb.ToString();
                        }
                    }
                }
                else
                {
                    outPutstr += "错误,请稍后重试.";
                }
                HttpContext.Current.Response.Write(outPutstr);
            }
            catch (Exception exc)
            {
                BLL.ErrMessage.WriteErrFile(exc);
                // The line breaks are stripped so the message stays on one line of the written
                // output.
                HttpContext.Current.Response.Write(exc.Message.Replace("\r\n",""));
            }
        }
    }
}
