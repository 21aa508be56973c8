using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Web;

namespace Tests
{
    /// <summary>
    /// Fetches pages of the started site with its own cookies, and posts forms back with the hidden
    /// __VIEWSTATE/__EVENTVALIDATION fields of the page it fetched last.
    /// </summary>
    public class Browser
    {
        public static readonly string Site = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/";
        public readonly CookieContainer Cookies = new CookieContainer();
        public string Html = "";
        public Uri Url;

        public string Get(string path)
        {
            return Send(Request(path, "GET"));
        }

        /// <summary>Posts the fields, as multipart/form-data with one file when fileField is given.</summary>
        public string Post(string path, IDictionary<string, string> fields, string fileField = null, string fileName = "", byte[] file = null)
        {
            var sb = new StringBuilder();
            string b = "--" + Guid.NewGuid().ToString("N");
            foreach (var f in fields)
                if (fileField != null) sb.Append("--" + b + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
                else sb.Append(sb.Length == 0 ? "" : "&").Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value ?? ""));
            var req = Request(path, "POST");
            req.ContentType = fileField == null ? "application/x-www-form-urlencoded" : "multipart/form-data; boundary=" + b;
            byte[] body = Encoding.UTF8.GetBytes(sb.ToString());
            if (fileField != null)
            {
                var ms = new MemoryStream();
                byte[] head = Encoding.UTF8.GetBytes("--" + b + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName
                    + "\"\r\nContent-Type: application/octet-stream\r\n\r\n"), tail = Encoding.UTF8.GetBytes("\r\n--" + b + "--\r\n");
                foreach (var part in new[] { body, head, file ?? new byte[0], tail }) ms.Write(part, 0, part.Length);
                body = ms.ToArray();
            }
            using (var s = req.GetRequestStream()) s.Write(body, 0, body.Length);
            return Send(req);
        }

        /// <summary>Posts the last page back to its own address, with its hidden fields and the given ones (and a file).</summary>
        public string PostBack(IDictionary<string, string> fields, string fileField = null, string fileName = "", byte[] file = null)
        {
            var all = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*type=\"hidden\"[^>]*>", RegexOptions.IgnoreCase))
            {
                var name = Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value;
                if (name.StartsWith("__")) all[name] = WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
            }
            foreach (var f in fields) all[f.Key] = f.Value;
            return Post(Url.PathAndQuery, all, fileField, fileName, file);
        }

        /// <summary>Clicks the grid link of the command (such as "del") in the row of the last page that holds text, posting the fields with it.</summary>
        public string Command(string text, string command, IDictionary<string, string> fields = null)
        {
            Match m = Regex.Match(Shared.Row(Html, text), "__doPostBack\\(&#39;([^&]*)&#39;,&#39;(" + command + "\\$\\d+)&#39;");
            return PostBack(Shared.With(fields ?? new Dictionary<string, string>(), "__EVENTTARGET", m.Groups[1].Value, "__EVENTARGUMENT", m.Groups[2].Value));
        }

        /// <summary>Signs in at fenvatia/login.aspx; returns the page it lands on.</summary>
        public string AdminSignIn(string name = Install.AdminName, string pwd = Install.AdminPwd)
        {
            Get("fenvatia/login.aspx");
            return PostBack(Shared.Form("txtname", name, "txtpwd", pwd, "btnlogin", "登录"));
        }

        /// <summary>A new browser with the administrator (or the given one) signed in.</summary>
        public static Browser Admin(string name = Install.AdminName, string pwd = Install.AdminPwd)
        {
            var b = new Browser();
            b.AdminSignIn(name, pwd);
            return b;
        }

        /// <summary>
        /// Signs a new member up through GetCheckLoginInfo.aspx, as register.aspx's form does: a company
        /// member, or an individual when company is false. Its U_ID cookie signs this browser in.
        /// </summary>
        public string MemberSignUp(string name, bool company = true)
        {
            return Post("GetCheckLoginInfo.aspx?type=register&UserName=" + Uri.EscapeDataString(name) + "&txtEmail="
                + Uri.EscapeDataString(name) + "%40example.com&txtwenti=q&txtKey=a&uflag=" + (company ? "1" : "0"), Shared.Form("Pwd", "pass123"));
        }

        /// <summary>A new browser signed in as a new member (MemberSignUp) named Unique(prefix); uid is its U_ID.</summary>
        public static Browser Member(string prefix, out long uid, out string name, bool company = true)
        {
            var b = new Browser();
            b.MemberSignUp(name = Shared.Unique(prefix), company);
            uid = long.Parse(b.Cookie("U_ID").Split('|')[0]);
            return b;
        }

        /// <summary>The value of the site's cookie, or null.</summary>
        public string Cookie(string name)
        {
            Cookie c = Cookies.GetCookies(new Uri(Site))[name];
            return c == null ? null : WebUtility.UrlDecode(c.Value);
        }

        /// <summary>Fetches the code image at path and reads its four digits, by drawing each number as getkey.aspx draws its code.</summary>
        public string Code(string path = "getkey.aspx")
        {
            byte[] shown;
            using (var res = Request(path, "GET").GetResponse())
            using (var image = new Bitmap(res.GetResponseStream()))
                shown = Pixels(image);
            using (var image = new Bitmap(50, 20))
            using (var g = Graphics.FromImage(image))
            using (var font = new Font(FontFamily.GenericSansSerif, 12))
                for (int code = 1000; code < 10000; code++)
                {
                    g.Clear(Color.White);
                    g.DrawString(code.ToString(), font, Brushes.Black, 2, 1);
                    if (Pixels(image).SequenceEqual(shown))
                        return code.ToString();
                }
            return null;
        }

        static byte[] Pixels(Bitmap image)
        {
            BitmapData d = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            byte[] pixels = new byte[d.Stride * d.Height];
            Marshal.Copy(d.Scan0, pixels, 0, pixels.Length);
            image.UnlockBits(d);
            return pixels;
        }

        HttpWebRequest Request(string path, string method)
        {
            var req = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(Site), path));
            req.Method = method;
            req.CookieContainer = Cookies;
            req.Timeout = 300000;
            return req;
        }

        string Send(HttpWebRequest req)
        {
            HttpWebResponse res;
            try { res = (HttpWebResponse)req.GetResponse(); }
            catch (WebException e) when (e.Response != null) { res = (HttpWebResponse)e.Response; }
            using (res)
            using (var r = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
            {
                Url = res.ResponseUri;
                Html = r.ReadToEnd();
            }
            return Html;
        }
    }
}
