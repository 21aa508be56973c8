using System;
using System.Net;
using draleviaCommon;
using Xunit;

namespace Tests
{
    /// <summary>The public site start: home page, sign-up, sign-in with the code image, sign-out, password recovery, notices and the site-wide handlers.</summary>
    public class PublicStart
    {
        static string Unique(string s) { return "ps" + s + Guid.NewGuid().ToString("N").Substring(0, 8); }

        static string Cookie(Browser b, string name)
        {
            Cookie c = b.Cookies.GetCookies(new Uri(Browser.Site))[name];
            return c == null ? null : c.Value;
        }

        static long MemberId(string name)
        {
            return Convert.ToInt64(DbPublic.ExecuteScalar("select U_ID from u_User where U_Name=@n", "@n", name));
        }

        /// <summary>Fetches the code image (its VNum cookie) and signs in as login.aspx's form does; returns the answer.</summary>
        static string SignIn(Browser b, string name, string pwd, bool rightCode = true)
        {
            Assert.Contains("<img src=\"getkey.aspx\"", b.Get("login.aspx"));
            b.Get("getkey.aspx");
            Assert.Contains("PNG", b.Html);
            string code = rightCode ? Cookie(b, "VNum") : "x";
            return b.Get("GetCheckLoginInfo.aspx?UserName=" + name + "&Pwd=" + pwd + "&Code=" + code);
        }

        [Fact]
        public void HomePageShowsItsSeoTitleAndSearchBox()
        {
            string html = new Browser().Get("index.aspx");
            Assert.Contains("<title>首页</title>", html);
            Assert.Contains("onload=\"GetSearchKey('offer');\"", html);
            Assert.Contains("<form method=\"get\" action=\"search/seller_search.aspx\">", html);
            Assert.Contains("name=\"keyword\"", html);
        }

        [Fact]
        public void SignUpStoresTheMemberAndSignsTheBrowserIn()
        {
            var b = new Browser();
            string form = b.Get("register.aspx");
            foreach (string field in new[] { "action=\"GetCheckLoginInfo.aspx\"", "name=\"type\" value=\"register\"", "name=\"UserName\"", "name=\"Pwd\"", "name=\"txtEmail\"", "name=\"txtKey\"", "name=\"txtwenti\"", "name=\"uflag\" value=\"1\"" })
                Assert.Contains(field, form);
            string name = Unique("co");
            Assert.Equal("index,True,", b.MemberSignUp(name));
            long id = MemberId(name);
            Assert.Equal(id.ToString(), Cookie(b, "U_ID"));
            Assert.Equal(Utils.MD5("pass123"), DbPublic.ExecuteScalar("select U_PassWord from u_User where U_ID=@id", "@id", id));
            Assert.Equal(1L, Convert.ToInt64(DbPublic.ExecuteScalar("select count(*) from u_UserInfo where U_ID=@id", "@id", id)));
            Assert.Equal("company", b.Get("GetValues.aspx?flag=ifuser"));

            var p = new Browser();
            string person = Unique("pe");
            Assert.Equal("index,True,", p.MemberSignUp(person, false));
            Assert.Equal(1L, Convert.ToInt64(DbPublic.ExecuteScalar("select count(*) from u_Individual where U_ID=@id", "@id", MemberId(person))));
            Assert.Equal("individual", p.Get("GetValues.aspx?flag=ifuser"));
        }

        [Fact]
        public void ATakenNameIsRefusedAndSignsNothingIn()
        {
            string name = Unique("tk");
            new Browser().MemberSignUp(name);
            var b = new Browser();
            Assert.Equal("1", b.Get("uin.aspx?UserName=" + name));
            Assert.Equal("0", b.Get("uin.aspx?UserName=" + Unique("fr")));
            Assert.Equal("index,False,", b.MemberSignUp(name));
            Assert.Null(Cookie(b, "U_ID"));
            Assert.Equal(1L, Convert.ToInt64(DbPublic.ExecuteScalar("select count(*) from u_User where U_Name=@n", "@n", name)));
        }

        [Fact]
        public void SignInWithTheCodeImageAndSignOut()
        {
            string name = Unique("in");
            new Browser().MemberSignUp(name);
            var b = new Browser();
            Assert.Equal("company", SignIn(b, name, "pass123"));
            Assert.Equal(MemberId(name).ToString(), Cookie(b, "U_ID"));
            Assert.Equal(name, Cookie(b, "U_Name"));
            Assert.Equal(1L, Convert.ToInt64(DbPublic.ExecuteScalar("select count(*) from u_UserLogin where U_ID=@id", "@id", MemberId(name))));
            Assert.Equal("OK", b.Get("GetValues.aspx?flag=order"));
            Assert.Equal("loginout", b.Get("getloginout.aspx"));
            Assert.Null(Cookie(b, "U_ID"));
            Assert.Equal("Not", b.Get("GetValues.aspx?flag=order"));
        }

        [Fact]
        public void AWrongCodeNameOrPasswordSignsNothingIn()
        {
            string name = Unique("wr");
            new Browser().MemberSignUp(name);
            var b = new Browser();
            Assert.Equal("CodeErr", SignIn(b, name, "pass123", false));
            Assert.Equal("Err", SignIn(b, name, "wrong"));
            Assert.Equal("noname", SignIn(b, Unique("no"), "pass123"));
            Assert.Null(Cookie(b, "U_ID"));
            Assert.Equal("CodeErr", new Browser().Get("GetCheckLoginInfo.aspx?UserName=" + name + "&Pwd=pass123&Code=1234"));
        }

        [Fact]
        public void PasswordRecoverySetsANewPasswordOnlyForTheRightAnswer()
        {
            string name = Unique("pw");
            new Browser().MemberSignUp(name);
            var b = new Browser();
            string form = b.Get("getPassword.aspx");
            foreach (string field in new[] { "action=\"GetValues.aspx\"", "name=\"flag\" value=\"password\"", "name=\"username\"", "name=\"question\"", "name=\"key\"", "name=\"password\"" })
                Assert.Contains(field, form);
            // MemberSignUp sends txtKey=a (the question) and txtwenti=q (its answer)
            Assert.Equal("qerr", b.Get("GetValues.aspx?flag=password&username=" + name + "&question=a&key=x&password=new1"));
            Assert.Equal("err", b.Get("GetValues.aspx?flag=password&username=" + Unique("no") + "&question=a&key=q&password=new1"));
            Assert.Equal("not", b.Get("GetValues.aspx?flag=password&username=" + name + "&question=&key=q&password=new1"));
            Assert.Equal("Err", SignIn(b, name, "new1"));
            Assert.Equal("ok", b.Get("GetValues.aspx?flag=password&username=" + name + "&question=a&key=q&password=new1"));
            Assert.Equal("company", SignIn(b, name, "new1"));
        }

        [Fact]
        public void NoticePagesAndAVisitorMessageWithItsCode()
        {
            var b = new Browser();
            Assert.Contains("您访问的页面不存在", b.Get("page404.aspx"));
            Assert.Contains("操作出错", b.Get("error.aspx"));
            Assert.Contains("该信息已被暂停!", b.Get("redirect.aspx?msg=0"));
            Assert.Contains("该信息已被删除!", b.Get("redirect.aspx?msg=-1"));

            string name = Unique("ms");
            new Browser().MemberSignUp(name);
            long id = MemberId(name);
            b.Get("getkey.aspx?key=MessVNum");
            string title = Unique("t");
            string send = "message.aspx?vs=visitor&ids=" + id + "&title=" + title + "&Content=hello&linkman=Tom&type=user&PassCode=";
            Assert.StartsWith("CodeErr,", b.Get(send + "x"));
            Assert.StartsWith("ok,", b.Get(send + Cookie(b, "MessVNum")));
            Assert.Equal(id, Convert.ToInt64(DbPublic.ExecuteScalar("select UR_ID from u_Message where M_Title=@t", "@t", title)));
            Assert.StartsWith("nologin,", new Browser().Get("message.aspx?title=x&PassCode=1"));
        }
    }
}
