/*
 * News article page. On a GET with ns_id it loads the article and fills the title, date, author,
 * origin and SEO fields, then splits the body into pages at a fixed HTML separator block. The
 * index query value picks which page goes into infocontent, and a numbered pager is built from the
 * raw URL with any existing index parameter removed. The article's comma-separated keywords become
 * search links whose form depends on bogusstatic. If a U_ID cookie exists, the viewer's user name
 * is looked up as well; any exception is logged and leaves the remaining fields at their defaults.
 */
namespace talveTro.news
{
    using BLL;
    using draleviaCommon;
    using draleviaFactory;
    using System;
    using System.Text;
    using System.Web;

    public class content : BasePage
    {
        public string adddate = "";
        public string author = "";
        public string infocontent = "";
        /// <summary>
        /// Stays "0" when no U_ID cookie is present.
        /// </summary>
        public string NDUserID = "0";
        public string NDUserName = "";
        public string NewsID = "";
        public string ntname = "";
        public string origin = "";
        public string pageurl = "";
        public string tag = "";
        public string title = "";

        public content()
        {
            // Set before the GET check, so it applies to postbacks as well.
            this.Onloadevents = "GetDiscuss();";
            if (!base.ispost)
            {
                try
                {
                    if (XYRequest.GetQueryString("ns_id") != "")
                    {
                        this.NewsID = XYRequest.GetQueryString("ns_id");
                        string url = XYRequest.GetUrl();
                        // A non-numeric cookie makes Convert.ToInt64 throw, which jumps to the
                        // catch and leaves all article fields unset.
                        if (Utils.GetCookie("U_ID").ToString() != "")
                        {
                            UserInfo info = new UserInfo();
                            this.NDUserID = Utils.GetCookie("U_ID");
                            EUser eUser = new UserReg().GetEUser(Convert.ToInt64(this.NDUserID));
                            this.NDUserName = eUser.U_Name;
                        }
                        News news = new News();
                        news = EFNewsFactory.GetNews(Convert.ToInt64(XYRequest.GetQueryString("ns_id")));
                        this.title = news.NS_NewsName;
                        this.adddate = Convert.ToDateTime(news.NS_AddTime).ToShortDateString();
                        this.author = news.NS_NewsAuthor;
                        this.origin = news.NS_NewsOrigin;
                        base.SEO_title = news.NS_NewsName;
                        base.SEO_description = news.NS_NewsLess;
                        base.SEO_keywords = news.NS_KeyWord;
                        base.SEO_robots = true;
                        // num is the zero-based page of the body; for example index=1 selects the
                        // second segment. A non-numeric index throws and is logged.
                        int num = 0;
                        if (XYRequest.GetQueryString("index") != "")
                        {
                            num = Convert.ToInt32(XYRequest.GetQueryString("index"));
                        }
                        // Each occurrence of the separator block becomes the ┆ character and the
                        // text is split on it, so a body with two separators yields three
                        // segments. A body without the block is one segment, and any ┆ already in
                        // the body also splits it.
                        string[] strArray = news.NS_NewsNote.Replace("<div style=\"border-right: #009933 1px dotted; border-top: #009933 1px dotted; margin: 1px; border-left: #009933 1px dotted; border-bottom: #009933 1px dotted; height: auto; background-color: #b0c4de\" calssName=\"next\" next=\"border:#009933 1px dotted;margin:3px;height:auto;background-color:#B0C4DE;\">分页:<br /><br /></div>", "┆").Split(new char[] { '┆' });
                        StringBuilder builder = new StringBuilder("");
                        string rawUrl = HttpContext.Current.Request.RawUrl;
                        // Strips an existing index parameter so page links do not pile it up. For
                        // example, /news/content.aspx?ns_id=5&index=2 loses everything from the
                        // character before index to the end, leaving /news/content.aspx?ns_id=5.
                        // The > 0 test skips URLs where index is absent.
                        if (rawUrl.IndexOf("index") > 0)
                        {
                            rawUrl = rawUrl.Remove(rawUrl.IndexOf("index") - 1, rawUrl.Substring(rawUrl.IndexOf("index")).Length + 1);
                        }
                        // The current page is written as plain text and every other page as a
                        // link. Each link carries its zero-based number in &index but shows a
                        // one-based label. An index outside the segment range leaves infocontent
                        // empty and turns every entry into a link.
                        for (int i = 0; i < strArray.Length; i++)
                        {
                            if (i == num)
                            {
                                this.infocontent = strArray[i];
                            }
                            if (i == num)
                            {
                                builder.Append(i + 1);
                                builder.Append("&nbsp;");
                            }
                            else
                            {
                                builder.Append("<a href=\"");
                                builder.Append(HttpUtility.HtmlAttributeEncode(rawUrl));
                                builder.Append("&index=");
                                builder.Append(i);
                                builder.Append("\" >");
                                builder.Append(i + 1);
                                builder.Append("</a>&nbsp;");
                            }
                        }
                        // A single-segment article gets no pager, so pageurl stays empty.
                        if (strArray.Length > 1)
                        {
                            this.pageurl = builder.ToString();
                        }
                        // Keywords are split on commas only, so surrounding spaces stay in both
                        // the link text and the URL. An empty NS_KeyWord yields one empty entry
                        // and therefore one link without text.
                        string[] keywords = news.NS_KeyWord.Split(new char[] { ',' });
                        StringBuilder builder2 = new StringBuilder("");
                        for (int j = 0; j < keywords.Length; j++)
                        {
                            // When bogusstatic is set, the keyword goes into a path-style URL
                            // instead of the flag and keyword query parameters.
                            if (!base.bogusstatic)
                            {
                                builder2.Append("<a href=\"" + base.WebURL + "search/seller_search." + base.Suffix + "?flag=news&keyword=");
                                builder2.Append(keywords[j]);
                                builder2.Append("\" >");
                                builder2.Append(keywords[j]);
                                builder2.Append("</a>");
                            }
                            else
                            {
                                builder2.Append("<a href=\"" + base.WebURL + "search/seller_search-news-");
                                builder2.Append(keywords[j]);
                                builder2.Append("." + base.Suffix + "\" >");
                                builder2.Append(keywords[j]);
                                builder2.Append("</a>");
                            }
                        }
                        this.tag = builder2.ToString();
                        // Category name looked up from the article's NT_ID.
                        this.ntname = NewsTitlesFactory.GetNewsTtiles(Convert.ToInt32(news.NT_ID));
                    }
                }
                catch (Exception exception)
                {
                    ErrMessage.WriteErrFile(exception, "index");
                }
            }
        }
    }
}
