/*
 * Rewrites each request's path from the rules in config/urls.config, hooked to BeginRequest so it
 * runs before the page handler is picked. The file is loaded again on every request. Its rewrite
 * elements are tried in document order against the raw URL, query string included, and the first
 * match wins.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;

namespace draleviaCommon
{
    /// <summary>
    /// 按 config/urls.config 改写请求地址：每条 rewrite 的 path 是与请求地址（含查询字符串）比较的正则，
    /// page 是改写成的地址（$1、$2 … 为 path 的分组）。第一条相符的规则生效。
    /// </summary>
    public class UrlRewrite : IHttpModule
    {
        public void Init(HttpApplication app)
        {
            app.BeginRequest += new EventHandler(BeginRequest);
        }

        void BeginRequest(object sender, EventArgs e)
        {
            HttpContext context = ((HttpApplication)sender).Context;
            string url = context.Request.RawUrl;
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config/urls.config"));
            foreach (XmlElement rule in doc.DocumentElement.SelectNodes("rewrite"))
            {
                Regex path = new Regex(rule.GetAttribute("path"), RegexOptions.IgnoreCase);
                if (path.IsMatch(url))
                {
                    // Replace substitutes only the matched text. A pattern without ^ and $
                    // therefore rewrites part of the URL and keeps the rest, and it rewrites every
                    // match, not just the first.
                    context.RewritePath(path.Replace(url, rule.GetAttribute("page")));
                    return;
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
