/*
 * Drives the site's install wizard over HTTP and checks what it writes under SiteDir on disk.
 * ByName makes xunit run Install's tests in method-name order, so the A1 to A4 prefixes set the
 * order of the wizard's steps. Steps 2 and 3 share the static Wizard browser: its cookies and its
 * last fetched page carry the wizard on from one step to the next. A4 therefore only passes after
 * A3 has run in the same process.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace Tests
{
    /// <summary>Runs the test methods of a class in the order of their names.</summary>
    public class ByName : ITestCaseOrderer
    {
        public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> cases) where T : ITestCase
        {
            // Orders by name alone, so a new test runs wherever its name falls among the others.
            return cases.OrderBy(c => c.TestMethod.Method.Name);
        }
    }

    /// <summary>
    /// The install wizard on the fresh site, step by step; scripts/test.sh runs this class before the others.
    /// </summary>
    [TestCaseOrderer("Tests.ByName", "Tests")]
    public class Install
    {
        public static readonly string SiteDir = System.Environment.GetEnvironmentVariable("SITE_DIR") ?? "../.run/site";
        /// <summary>
        /// The wizard installs these credentials. Browser.AdminSignIn and Browser.Admin default to
        /// them, so changing them here changes every later admin sign-in.
        /// </summary>
        public const string AdminName = "admin", AdminPwd = "admin123";
        // steps 2 and 3 run in one browser, as the installer goes on from one to the other
        static readonly Browser Wizard = new Browser();

        [Fact]
        public void A1_IndexLeadsOnToStep1()
        {
            Assert.Contains("href=\"step1.aspx\"", new Browser().Get("install/index.aspx"));
        }

        [Fact]
        public void A2_Step1ChecksFilesAndShowsNextOnlyWhenAllPass()
        {
            string html = new Browser().Get("install/step1.aspx");
            Assert.DoesNotContain("class=\"wrong\"", html);
            Assert.Contains("step2.aspx", html);

            // urls.config is one of the files step 1 checks. Making it unwritable must turn its
            // entry wrong and hide the link to step 2.
            string file = Path.Combine(SiteDir, "config/urls.config");
            // read-only for the site's user; root writes read-only files, so also immutable where that is allowed
            Shell.Run("chmod", "a-w " + file);
            Shell.Run("chattr", "+i " + file);
            // The finally block restores write access even when an assert fails, so later runs of
            // step 1 see the file writable again.
            try
            {
                html = new Browser().Get("install/step1.aspx");
                Assert.Contains("<li class=\"wrong\">urls.config", html);
                Assert.DoesNotContain("step2.aspx", html);
            }
            finally
            {
                Shell.Run("chattr", "-i " + file);
                Shell.Run("chmod", "u+w " + file);
            }
        }

        [Fact]
        public void A3_Step2WritesTheConnectionStringAndGoesOnToStep3()
        {
            var b = Wizard;
            b.Get("install/step2.aspx");
            // Posting back the step 2 page sends its hidden fields with the form. The database
            // host is taken from the site's own address.
            b.PostBack(new Dictionary<string, string> {
                { "txtserverpath", new System.Uri(Browser.Site).Host }, { "txtuserid", "root" }, { "txtpassword", "portal" }, { "txtdatabase", "portal" },
                { "txtwebname", "测试商务网" }, { "txtwebdomain", Browser.Site }, { "txtadminname", AdminName }, { "txtadminpwd", AdminPwd } });
            // Url is the address the post ended on, so this checks that step 2 sent the browser on
            // to step 3.
            Assert.EndsWith("/install/step3.aspx", b.Url.AbsolutePath);
            // The admin name travels to step 3 in the query, but the password must not appear
            // there.
            Assert.Contains("adminname=" + AdminName, b.Url.Query);
            Assert.DoesNotContain("adminpwd", b.Url.Query);
            Assert.Contains("Initial Catalog=portal;User ID=root;Password=portal", File.ReadAllText(Path.Combine(SiteDir, "web.config")));
        }

        [Fact]
        public void A4_Step3CreatesTheDatabaseAndDeletesTheInstallFiles()
        {
            var b = Wizard;
            // Posts back the step 3 page that A3 ended on, using the hidden fields kept in the
            // shared Wizard.
            string html = b.PostBack(new Dictionary<string, string> { { "btnrun", "开始安装" } });
            Assert.EndsWith("/install/success.aspx", b.Url.AbsolutePath);
            Assert.Contains("安装成功", html);
            // Install files such as step2.aspx must be gone, while the success page itself is
            // kept.
            Assert.False(File.Exists(Path.Combine(SiteDir, "install/step2.aspx")));
            Assert.True(File.Exists(Path.Combine(SiteDir, "install/success.aspx")));
            Assert.Contains("<weburl>" + Browser.Site + "</weburl>", File.ReadAllText(Path.Combine(SiteDir, "config/common.config")));
        }
    }
}
