/*
 * Page helpers: map paths, read and write cookies, keep captcha codes in the server cache, format
 * dates and money, read the client address, and trim, clean or hash strings. The cookie signing
 * key is made once per process and kept only in memory. After an app restart, signed cookies
 * written earlier fail the check and read back as "". WriteCode must run on an earlier request
 * than TakeCode, because TakeCode finds the code through the cookie WriteCode wrote.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace draleviaCommon
{
    /// <summary>
    /// 通用工具：文件、Cookie、日期、金额、字符串。
    /// </summary>
    public class Utils
    {
        public static bool FileExists(string filename)
        {
            return File.Exists(filename);
        }

        /// <summary>
        /// 取得路径的物理路径；路径里的 \ 当作 / 。
        /// </summary>
        public static string GetMapPath(string strPath)
        {
            // For example, "/upload\a.jpg" becomes "/upload/a.jpg". Outside a request, the leading
            // slashes are stripped and the rest is joined to the base directory.
            strPath = strPath.Replace('\\', '/');
            if (HttpContext.Current != null)
                return HttpContext.Current.Server.MapPath(strPath);
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strPath.TrimStart('/'));
        }

        /// <summary>
        /// 会员身份的 Cookie（U_ID、U_Name）写出时带签名，签名不对的读出为空：客户端改不了身份。
        /// </summary>
        static readonly byte[] cookieKey = NewKey();

        static byte[] NewKey()
        {
            // 32 random bytes, used as the HMAC-SHA256 key.
            byte[] key = new byte[32];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(key);
            return key;
        }

        static bool IsSigned(string strName)
        {
            // Only these two names get signatures; every other cookie is read back exactly as
            // written.
            return strName == "U_ID" || strName == "U_Name";
        }

        static string Sign(string strName, string strValue)
        {
            // The cookie name is part of the signed text, so a signature made for U_ID does not
            // verify for U_Name.
            using (HMACSHA256 hmac = new HMACSHA256(cookieKey))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(strName + "=" + strValue)));
        }

        public static string GetCookie(string strName)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[strName];
            if (cookie != null && cookie.Value != null)
            {
                // Decoding comes first because WriteCookie URL-encodes the value together with its
                // signature.
                string value = HttpUtility.UrlDecode(cookie.Value);
                if (!IsSigned(strName))
                    return value;
                // The split is on the last '|', since Base64 never contains '|', so the value
                // itself may contain '|'. For example, "42|sig" yields "42" when sig matches.
                int i = value.LastIndexOf('|');
                // A missing or wrong signature reads as "", the same as having no cookie.
                return i >= 0 && value.Substring(i + 1) == Sign(strName, value.Substring(0, i)) ? value.Substring(0, i) : "";
            }
            return "";
        }

        public static void WriteCookie(string strName, string strValue)
        {
            WriteCookie(strName, strValue, 0);
        }

        /// <summary>
        /// 写 Cookie，expires 为过期分钟数：0 为关闭浏览器时过期，负数为已过期。
        /// </summary>
        public static void WriteCookie(string strName, string strValue, int expires)
        {
            // Empty values are not signed, so clearcookie writes a plain "", and reading it gives
            // "" because there is no '|'.
            if (IsSigned(strName) && strValue != "")
                strValue += "|" + Sign(strName, strValue);
            HttpCookie cookie = new HttpCookie(strName, HttpUtility.UrlEncode(strValue));
            cookie.Path = "/";
            // With 0, Expires stays unset, which makes a session cookie.
            if (expires != 0)
                cookie.Expires = DateTime.Now.AddMinutes(expires);
            HttpContext.Current.Response.AppendCookie(cookie);
        }

        public static void clearcookie(string strName)
        {
            // -1440 minutes is one day in the past, so the browser drops the cookie.
            WriteCookie(strName, "", -1440);
        }

        /// <summary>
        /// 验证码放在服务器上，Cookie 里只有它的随机编号；TakeCode 取出后即作废，没有时为 null。
        /// </summary>
        public static void WriteCode(string strName, string code)
        {
            string token = Guid.NewGuid().ToString("N");
            // The key joins the name with a random 32-character token, so codes for different
            // names and visitors don't collide. The code expires after a fixed 20 minutes.
            HttpRuntime.Cache.Insert(strName + token, code, null, DateTime.Now.AddMinutes(20), System.Web.Caching.Cache.NoSlidingExpiration);
            WriteCookie(strName, token);
        }

        public static string TakeCode(string strName)
        {
            // Remove returns the cached code and deletes it at once, so each code can be checked
            // only once. A missing cookie or an expired entry gives null.
            return (string)HttpRuntime.Cache.Remove(strName + GetCookie(strName));
        }

        public static string GetDate()
        {
            // Uses the server's local time.
            return DateTime.Now.ToString("yyyy-MM-dd");
        }

        public static string GetDateTime()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 金额保留两位小数；不是数字时为 0.00 。
        /// </summary>
        public static string GetMoney(string money)
        {
            decimal m;
            // Parses with the current culture, and anything that doesn't parse counts as 0. For
            // example, "12.3" gives "12.30".
            if (!decimal.TryParse(money, out m))
                m = 0;
            return m.ToString("0.00");
        }

        public static string GetRealIP()
        {
            HttpRequest request = HttpContext.Current.Request;
            // X-Forwarded-For wins when present and is returned as sent, which may be a
            // comma-separated list.
            string ip = request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            if (string.IsNullOrEmpty(ip))
                ip = request.ServerVariables["REMOTE_ADDR"];
            if (string.IsNullOrEmpty(ip))
                ip = request.UserHostAddress;
            // Never returns null.
            return ip ?? "";
        }

        /// <summary>
        /// 两个日期之间的整年数（入录网站年限），不满一年为 1 。
        /// </summary>
        public static string GetYear(DateTime begin, DateTime end)
        {
            // Example: begin in June of one year and end in May two years later. The year
            // difference is 2, but the second anniversary isn't reached, so it drops to 1.
            int years = end.Year - begin.Year;
            if (end < begin.AddYears(years))
                years--;
            // An end before begin also gives a negative count, which becomes 1.
            return Math.Max(years, 1).ToString();
        }

        /// <summary>
        /// 是否是由数字组成的非空串。
        /// </summary>
        public static bool IsNumber(string str)
        {
            // In .NET, \d also matches non-ASCII Unicode digits, not only 0-9.
            return !string.IsNullOrEmpty(str) && Regex.IsMatch(str, @"^\d+$");
        }

        /// <summary>
        /// 截取字符串到指定长度，超出部分以 ... 表示。
        /// </summary>
        public static string IsLength(int length, string str)
        {
            if (str == null)
                return "";
            if (str.Length <= length)
                return str;
            // Length counts UTF-16 chars. For example, length 3 and "abcdef" give "abc...".
            return str.Substring(0, length) + "...";
        }

        public static string MD5(string str)
        {
            using (MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                // null hashes like "", and the result is 32 lowercase hex characters.
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? ""));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        /// <summary>
        /// 去掉编辑器内容里的脚本、框架和事件属性，保留其余 HTML 。
        /// </summary>
        public static string RemoveHTMLForEditor(string html)
        {
            if (string.IsNullOrEmpty(html))
                return "";
            // Removes whole blocks together with their content; \1 makes the closing tag match the
            // opening tag's name.
            html = Regex.Replace(html, @"<(script|iframe|frameset|frame|object|embed|applet)[\s\S]*?</\1\s*>", "", RegexOptions.IgnoreCase);
            // Then removes any lone opening or closing tags left over, plus meta and link.
            html = Regex.Replace(html, @"<\/?(script|iframe|frameset|frame|object|embed|applet|meta|link)[^>]*>", "", RegexOptions.IgnoreCase);
            // Strips on... event attributes whether their values are double-quoted, single-quoted
            // or bare.
            html = Regex.Replace(html, @"\s+on[a-z]+\s*=\s*(""[^""]*""|'[^']*'|[^\s>]+)", "", RegexOptions.IgnoreCase);
            // Removes "javascript:" anywhere in the text, including plain text outside tags.
            html = Regex.Replace(html, @"javascript\s*:", "", RegexOptions.IgnoreCase);
            return html;
        }

        /// <summary>
        /// 多行文本换成 HTML 显示：换行变 &lt;br /&gt;；null 为空串。
        /// </summary>
        public static string StrFormat(string str)
        {
            // "\r\n" is replaced first so a Windows line end turns into one <br />, not two.
            return str == null ? "" : str.Replace("\r\n", "<br />").Replace("\n", "<br />");
        }
    }
}
