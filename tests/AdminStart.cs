/*
 * Drives the admin area under fenvatia through a Browser session. It checks that a wrong password
 * fails and leaves no session, and that a real sign-in lands on index.aspx and sign-out ends it.
 * It checks that a list of admin pages bounces an anonymous visitor and refuses an administrator
 * whose role has no rights. It also checks that the forum link settings round-trip through
 * config/bbs.config. Each test makes its own Browser, so no sign-in is shared between tests.
 */
using System.IO;
using draleviaCommon;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    public class AdminStart
    {
        [Fact]
        public void WrongPasswordIsRefusedAndSignsNothingIn()
        {
            var b = new Browser();
            Assert.Contains("用户名或密码错误", b.AdminSignIn(Install.AdminName, "not-the-password"));
            // A protected page still answering with the outlogin script shows that the failed
            // attempt left the session signed out.
            Assert.Contains("outlogin.aspx", b.Get("fenvatia/Define/BBS.aspx"));
        }

        [Fact]
        public void SignInListsTheAdminPagesAndSignOutEndsIt()
        {
            var b = new Browser();
            string html = b.AdminSignIn();
            // A good sign-in ends on index.aspx, whose menu must link the forum settings page
            // opened by the last test.
            Assert.EndsWith("/fenvatia/index.aspx", b.Url.AbsolutePath);
            Assert.Contains("href=\"Define/BBS.aspx\"", html);
            // The err page with key 001 is the refusal page the role test is later redirected to,
            // so its wording is checked here directly.
            Assert.Contains("没有此项操作的权限", b.Get("fenvatia/err.aspx?key=001"));
            b.Get("fenvatia/outlogin.aspx");
            b.Get("fenvatia/index.aspx");
            // After outlogin.aspx, asking for index.aspx must end on login.aspx, which shows that
            // the session was cleared.
            Assert.EndsWith("/fenvatia/login.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public void AdminPagesSendAVisitorToSignInAndRefuseAnAdministratorWithoutTheirTables()
        {
            // Every page here must pass both loops below, redirecting a visitor and refusing a
            // role without rights, so adding a page means it must do both.
            string[] pages = { "HtmlPageManage/Default.aspx", "ModuleManage/ModuleList.aspx", "SEO/Default.aspx", "basic/PayMathod.aspx", "FinanceManage/RemitList.aspx",
                "FinanceManage/InputMoney.aspx", "Supply/list.aspx", "Supply/LookSupply.aspx?SD_ID=0", "Demand/LookDemand.aspx?SD_ID=0", "Demand/list.aspx", "Demand/MachiningTypeList.aspx",
                "Demand/MachiningTypeInfo.aspx", "BrandManage/BranList.aspx", "BrandManage/BarndInfo.aspx?B_ID=0", "advertising/AdPlaceTypeList.aspx",
                "advertising/AdPlaceType.aspx", "advertising/AdPlaceList.aspx", "advertising/advertisingadd.aspx", "advertising/AdList.aspx", "advertising/AdPtList.aspx",
                "advertising/AdAdd.aspx", "ShowInfoManage/ShowInfoList.aspx", "ShowInfoManage/ShowInfoShow.aspx", "ShowInfoManage/ShowTypeList.aspx",
                "ShowInfoManage/ShowTypeInfo.aspx", "Surrogate/ServiceList.aspx", "Surrogate/ServiceInfo.aspx", "Surrogate/ServiceTypeList.aspx",
                "Surrogate/ServiceTypeInfo.aspx", "InviteBusinessman/InfoList.aspx", "InviteBusinessman/Details.aspx", "InviteBusinessman/TypeList.aspx",
                "InviteBusinessman/TyepInfo.aspx", "engaggeinfo/lookenage.aspx" };
            var visitor = new Browser();
            for (int i = 0; i < pages.Length; i++)
            {
                string html = visitor.Get("fenvatia/" + pages[i]);
                // The refusal is a script that moves the parent frame to outlogin.aspx, so the
                // body is searched for that text rather than for a redirect.
                Assert.Contains("window.parent.location.href='../outlogin.aspx'", html);
                // the admin site's pages (the first six) stop there; some review lists go on to write their grid
                if (i < 6) Assert.DoesNotContain("<tr>", html);
            }

            string name = Unique("asnorole");
            // The role row gets only a name, so it carries no rights to any page.
            long role = DbPublic.Insert("insert into b_UserRole (UR_Name) values (@n)", "@n", name);
            // The password is stored through Utils.MD5 while Browser.Admin is given the plain
            // text, so the sign-in has to hash it before comparing.
            new BLL.Admin().Add(new BLL.EAdmin { UM_Name = name, UM_Pwd = Utils.MD5("pass123"), UR_ID = (int)role });
            var b = Browser.Admin(name, "pass123");
            foreach (string page in pages)
            {
                Assert.Contains("没有此项操作的权限", b.Get("fenvatia/" + page));
                Assert.EndsWith("/fenvatia/err.aspx", b.Url.AbsolutePath);
                // StartsWith lets anything follow key=001 in the query.
                Assert.StartsWith("?key=001", b.Url.Query);
            }
        }

        [Fact]
        public void ForumLinkSettingsAreShownAndSaved()
        {
            var b = Browser.Admin();
            string html = b.Get("fenvatia/Define/BBS.aspx");
            // On a fresh site the forum link starts switched off.
            Assert.Contains("value=\"rbnotstate\" checked=\"checked\"", html);
            b.PostBack(Form("tbid", "2", "tbpasswordkey", "key", "tbdomain", ".bbs.test", "tbconnectionstring", "Data Source=bbs",
                "tburl", "http://bbs.test/", "state", "rbnotstate", "btnok", "保存"));
            // The settings land in config/bbs.config in the site folder, so the file is read
            // straight from Install.SiteDir.
            string config = File.ReadAllText(Path.Combine(Install.SiteDir, "config/bbs.config"));
            Assert.Contains("<url>http://bbs.test/</url>", config);
            Assert.Contains("<state>False</state>", config);
            // Reloading shows the saved URL, so the page reads its values back from that file.
            Assert.Contains("value=\"http://bbs.test/\"", b.Get("fenvatia/Define/BBS.aspx"));
        }
    }
}
