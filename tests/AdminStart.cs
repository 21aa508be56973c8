using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Tests
{
    public class AdminStart
    {
        [Fact]
        public void WrongPasswordIsRefusedAndSignsNothingIn()
        {
            var b = new Browser();
            Assert.Contains("用户名或密码错误", b.AdminSignIn(Install.AdminName, "not-the-password"));
            Assert.Contains("outlogin.aspx", b.Get("fenvatia/Define/BBS.aspx"));
        }

        [Fact]
        public void SignInListsTheAdminPagesAndSignOutEndsIt()
        {
            var b = new Browser();
            string html = b.AdminSignIn();
            Assert.EndsWith("/fenvatia/index.aspx", b.Url.AbsolutePath);
            Assert.Contains("href=\"Define/BBS.aspx\"", html);
            Assert.Contains("没有此项操作的权限", b.Get("fenvatia/err.aspx?key=001"));
            b.Get("fenvatia/outlogin.aspx");
            b.Get("fenvatia/index.aspx");
            Assert.EndsWith("/fenvatia/login.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public void ForumLinkSettingsAreShownAndSaved()
        {
            var b = new Browser();
            b.AdminSignIn();
            string html = b.Get("fenvatia/Define/BBS.aspx");
            Assert.Contains("value=\"rbnotstate\" checked=\"checked\"", html);
            b.PostBack(new Dictionary<string, string> {
                { "tbid", "2" }, { "tbpasswordkey", "key" }, { "tbdomain", ".bbs.test" }, { "tbconnectionstring", "Data Source=bbs" },
                { "tburl", "http://bbs.test/" }, { "state", "rbnotstate" }, { "btnok", "保存" } });
            string config = File.ReadAllText(Path.Combine(Install.SiteDir, "config/bbs.config"));
            Assert.Contains("<url>http://bbs.test/</url>", config);
            Assert.Contains("<state>False</state>", config);
            Assert.Contains("value=\"http://bbs.test/\"", b.Get("fenvatia/Define/BBS.aspx"));
        }
    }
}
