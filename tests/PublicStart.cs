/*
 * Drives the public site through Browser sessions and checks each answer both in the returned text
 * and in the rows read back with the shared Number and Scalar helpers. Most tests create their own
 * member with MemberSignUp under a Unique name, so they do not share rows. The password throughout
 * is pass123, which the MD5 check and SignIn rely on. Each browser keeps its own cookies, so a
 * test uses a fresh Browser whenever it needs a visitor who is not signed in. Type-list tests seed
 * a parent and a child with TypeRows, then ask GetType.aspx for lists built from them.
 */
using System;
using draleviaCommon;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>The public site start: home page, sign-up, sign-in with the code image, sign-out, password recovery, notices and the site-wide handlers.</summary>
    public class PublicStart
    {
        /// <summary>
        /// Finds a member's id by name. The tests build names with Unique, so for those names the
        /// query matches the one row the test created.
        /// </summary>
        static long MemberId(string name)
        {
            return Number("select U_ID from u_User where U_Name=@n", "@n", name);
        }

        /// <summary>Fetches the code image and signs in as login.aspx's form does, the password in the body; returns the answer.</summary>
        static string SignIn(Browser b, string name, string pwd, bool rightCode = true)
        {
            // Fetches the image's code immediately before posting, so every sign-in carries the
            // code just issued to this browser. With rightCode false, the literal x is sent
            // instead and is refused as a wrong code.
            string code = b.Code();
            // Name and code travel in the query string and the password in the form body, as
            // login.aspx sends them. The wrong-code test shows that a password placed in the
            // address is not accepted.
            return b.Post("GetCheckLoginInfo.aspx?UserName=" + name + "&Code=" + (rightCode ? code : "x"), Form("Pwd", pwd));
        }

        /// <summary>
        /// Checks only fixed markup: the title, the onload call that fills the offer search keys,
        /// and the GET search form with its keyword field.
        /// </summary>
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
            // The register form posts to the same handler as sign-in and is told apart by
            // type=register. The form markup also carries uflag 1.
            foreach (string field in new[] { "action=\"GetCheckLoginInfo.aspx\"", "name=\"type\" value=\"register\"", "name=\"UserName\"", "name=\"Pwd\"", "name=\"txtEmail\"", "name=\"txtKey\"", "name=\"txtwenti\"", "name=\"uflag\" value=\"1\"" })
                Assert.Contains(field, form);
            string name = Unique("psco");
            // The answer index,True, marks a stored member; a refused sign-up answers index,False,
            // instead.
            Assert.Equal("index,True,", b.MemberSignUp(name));
            long id = MemberId(name);
            // The U_ID cookie starts with the new id and a bar, so the sign-up browser is already
            // signed in without a separate sign-in.
            Assert.StartsWith(id + "|", b.Cookie("U_ID"));
            // The stored password is the MD5 of pass123, not the plain text.
            Assert.Equal(Utils.MD5("pass123"), Scalar("select U_PassWord from u_User where U_ID=@id", "@id", id));
            Assert.Equal(1L, Number("select count(*) from u_UserInfo where U_ID=@id", "@id", id));
            // The company sign-up wrote one u_UserInfo row, and ifuser reports this browser as a
            // company member.
            Assert.Equal("company", b.Get("GetValues.aspx?flag=ifuser"));

            var p = new Browser();
            string person = Unique("pspe");
            // Passing false signs up a person instead, who gets a u_Individual row, and ifuser
            // answers individual.
            Assert.Equal("index,True,", p.MemberSignUp(person, false));
            Assert.Equal(1L, Number("select count(*) from u_Individual where U_ID=@id", "@id", MemberId(person)));
            Assert.Equal("individual", p.Get("GetValues.aspx?flag=ifuser"));
        }

        [Fact]
        public void ATakenNameIsRefusedAndSignsNothingIn()
        {
            string name = Unique("pstk");
            new Browser().MemberSignUp(name);
            var b = new Browser();
            // uin.aspx answers 1 for a taken name and 0 for a free one.
            Assert.Equal("1", b.Get("uin.aspx?UserName=" + name));
            Assert.Equal("0", b.Get("uin.aspx?UserName=" + Unique("psfr")));
            // A second sign-up with the taken name answers False, sets no cookie and leaves
            // exactly one row for that name.
            Assert.Equal("index,False,", b.MemberSignUp(name));
            Assert.Null(b.Cookie("U_ID"));
            Assert.Equal(1L, Number("select count(*) from u_User where U_Name=@n", "@n", name));
        }

        [Fact]
        public void SignInWithTheCodeImageAndSignOut()
        {
            string name = Unique("psin");
            new Browser().MemberSignUp(name);
            var b = new Browser();
            Assert.Contains("<img src=\"getkey.aspx\"", b.Get("login.aspx"));
            // The image answer is checked only for the PNG signature text in its bytes.
            Assert.Contains("PNG", b.Get("getkey.aspx"));
            // A right code and password answer with the member type; a sign-up without false makes
            // a company member.
            Assert.Equal("company", SignIn(b, name, "pass123"));
            Assert.StartsWith(MemberId(name) + "|", b.Cookie("U_ID"));
            Assert.StartsWith(name + "|", b.Cookie("U_Name"));
            // After this sign-in, exactly one u_UserLogin row exists for the member.
            Assert.Equal(1L, Number("select count(*) from u_UserLogin where U_ID=@id", "@id", MemberId(name)));
            // flag=order answers OK while the cookie is present. It answers Not once
            // getloginout.aspx has answered loginout and the U_ID cookie is gone.
            Assert.Equal("OK", b.Get("GetValues.aspx?flag=order"));
            Assert.Equal("loginout", b.Get("getloginout.aspx"));
            Assert.Null(b.Cookie("U_ID"));
            Assert.Equal("Not", b.Get("GetValues.aspx?flag=order"));
        }

        [Fact]
        public void AWrongCodeNameOrPasswordSignsNothingIn()
        {
            string name = Unique("pswr");
            new Browser().MemberSignUp(name);
            var b = new Browser();
            // Each refusal has its own answer: CodeErr for the code, Err for the password and
            // noname for an unknown member. None of them leaves a U_ID cookie.
            Assert.Equal("CodeErr", SignIn(b, name, "pass123", false));
            Assert.Equal("Err", SignIn(b, name, "wrong"));
            Assert.Equal("noname", SignIn(b, Unique("psno"), "pass123"));
            Assert.Null(b.Cookie("U_ID"));
            // A browser that never fetched the image is refused with CodeErr, even with the right
            // password and a made-up code.
            Assert.Equal("CodeErr", new Browser().Post("GetCheckLoginInfo.aspx?UserName=" + name + "&Code=1234", Form("Pwd", "pass123")));
            // a code counts once, right or wrong, and the password is not read from the address
            string code = b.Code();
            Assert.Equal("Err", b.Post("GetCheckLoginInfo.aspx?UserName=" + name + "&Code=" + code, Form("Pwd", "wrong")));
            Assert.Equal("CodeErr", b.Post("GetCheckLoginInfo.aspx?UserName=" + name + "&Code=" + code, Form("Pwd", "pass123")));
            code = b.Code();
            // Only NotEqual is asserted, so the exact refusal answer for a query-string password
            // is left open; the cookie check below confirms no sign-in happened.
            Assert.NotEqual("company", b.Get("GetCheckLoginInfo.aspx?UserName=" + name + "&Pwd=pass123&Code=" + code));
            Assert.Null(b.Cookie("U_ID"));
        }

        [Fact]
        public void PasswordRecoverySetsANewPasswordOnlyForTheRightAnswer()
        {
            string name = Unique("pspw");
            new Browser().MemberSignUp(name);
            var b = new Browser();
            // The recovery form posts flag=password to GetValues.aspx with the name, question,
            // answer and new password fields.
            string form = b.Get("getPassword.aspx");
            foreach (string field in new[] { "action=\"GetValues.aspx\"", "name=\"flag\" value=\"password\"", "name=\"username\"", "name=\"question\"", "name=\"key\"", "name=\"password\"" })
                Assert.Contains(field, form);
            // MemberSignUp sends txtKey=a (the question) and txtwenti=q (its answer)
            Assert.Equal("qerr", b.Post("GetValues.aspx?flag=password&username=" + name + "&question=a&key=x", Form("password", "new1")));
            // An unknown name answers err, and an empty question answers not.
            Assert.Equal("err", b.Post("GetValues.aspx?flag=password&username=" + Unique("psno") + "&question=a&key=q", Form("password", "new1")));
            Assert.Equal("not", b.Post("GetValues.aspx?flag=password&username=" + name + "&question=&key=q", Form("password", "new1")));
            // Sign-in with new1 still fails, which shows none of the refused requests changed the
            // password.
            Assert.Equal("Err", SignIn(b, name, "new1"));
            // The right question and answer with the new password only in the query string answer
            // not, so the new password must come in the body.
            Assert.Equal("not", b.Get("GetValues.aspx?flag=password&username=" + name + "&question=a&key=q&password=new1"));
            Assert.Equal("ok", b.Post("GetValues.aspx?flag=password&username=" + name + "&question=a&key=q", Form("password", "new1")));
            // After the ok answer, new1 signs in and the member type comes back.
            Assert.Equal("company", SignIn(b, name, "new1"));
        }

        [Fact]
        public void NoticePagesAndAVisitorMessageWithItsCode()
        {
            var b = new Browser();
            Assert.Contains("您访问的页面不存在", b.Get("page404.aspx"));
            Assert.Contains("操作出错", b.Get("error.aspx"));
            // msg=0 and msg=-1 give different notice texts on the same redirect page.
            Assert.Contains("该信息已被暂停!", b.Get("redirect.aspx?msg=0"));
            Assert.Contains("该信息已被删除!", b.Get("redirect.aspx?msg=-1"));

            // Creates the member the message is addressed to; only the id is kept.
            Browser.Member("psms", out long id, out _);
            // Issues a message code into this session before the wrong attempt, so the refusal of
            // x is a comparison against an issued code.
            b.Code("getkey.aspx?key=MessVNum");
            string title = Unique("pst");
            string send = "message.aspx?vs=visitor&ids=" + id + "&title=" + title + "&Content=hello&linkman=Tom&type=user&PassCode=";
            Assert.StartsWith("CodeErr,", b.Get(send + "x"));
            // A second fetch issues a new code that is sent at once. The answer starts with ok,
            // and u_Message gains the row with this unique title, addressed to the member.
            Assert.StartsWith("ok,", b.Get(send + b.Code("getkey.aspx?key=MessVNum")));
            Assert.Equal(id, Number("select UR_ID from u_Message where M_Title=@t", "@t", title));
            // A fresh browser without vs=visitor is answered with nologin.
            Assert.StartsWith("nologin,", new Browser().Get("message.aspx?title=x&PassCode=1"));
        }

        /// <summary>A parent row and its child in a type table; returns the parent's id.</summary>
        static long TypeRows(string table, string name, string parent, string more = "", string moreValue = "")
        {
            // Inserts the parent with parent id 0, then the child under the parent's returned id.
            // more and moreValue are spliced in as written, so callers pass them with a leading
            // comma, such as ", M_ID" and ", 5", or leave both empty.
            long id = DbPublic.Insert("insert into " + table + " (" + name + ", " + parent + more + ") values (@n, 0" + moreValue + ")", "@n", "ps_p");
            DbPublic.Insert("insert into " + table + " (" + name + ", " + parent + more + ") values (@n, @p" + moreValue + ")", "@n", "ps_c", "@p", id);
            return id;
        }

        [Fact]
        public void GetTypeAnswersEveryListItServes()
        {
            var b = new Browser();
            // These lines rely on rows already present in the database, such as province 3 and
            // post 4, not on rows this test inserts.
            Assert.Contains("selecttypeinfo(2,'其他')", b.Get("GetType.aspx?type=productlist&m_id=1&PT_ID=1"));
            Assert.Contains("selectlistprovince(3,'河北')", b.Get("GetType.aspx?type=selectlist&flag=province"));
            Assert.Contains("selectcityinfo(3,'石家庄')", b.Get("GetType.aspx?type=city&Province_ID=3"));
            Assert.Contains("'东城区')", b.Get("GetType.aspx?type=area&City_ID=1"));
            Assert.Contains("selectjobtypeinfo(4,'总经理')", b.Get("GetType.aspx?type=postlist&P_ID=1"));
            Assert.Contains("selectlistcpost(4,'总经理')", b.Get("GetType.aspx?type=selectlist&flag=cpost&pid=1"));
            Assert.Contains("'农林牧渔')", b.Get("GetType.aspx?type=companytypelist"));
            // Each row holds: query type, id parameter, table, name column, parent column, then
            // the extra column and its value for module-bound tables.
            foreach (var t in new[] {
                new[] { "label", "LT_ID", "b_LabelType", "LT_Name", "LT_ParentID", "", "" },
                new[] { "newtitles", "NT_ID", "n_NewsTitleInfo", "NT_Name", "NT_PID", "", "" },
                new[] { "adtype", "AT_ID", "b_AdPlaceType", "AT_Name", "AT_PID", "", "" },
                new[] { "FriendLinkType", "FS_ID", "b_FriendLinkSort", "FS_Name", "FS_PID", "", "" },
                new[] { "cooperatelist&m_id=5", "CT_ID", "i_ShowType", "SHT_Name", "SHT_ParentID", ", M_ID", ", 5" },
                new[] { "processlist&m_id=2", "MT_ID", "i_MachiningType", "MT_Name", "MT_ParentID", ", M_ID", ", 2" },
                new[] { "serverlist&m_id=4", "ST_ID", "i_ServiceType", "ST_Name", "ST_ParentID", ", M_ID", ", 4" },
                new[] { "suogateselist&m_id=3", "IT_ID", "i_InviteBusinessType", "IT_Name", "IT_ParentID", ", M_ID", ", 3" } })
            {
                // The parent and child names are the same on every run, so the answer is found by
                // the new parent's id, not by name.
                long id = TypeRows(t[2], t[3], t[4], t[5], t[6]);
                string html = b.Get("GetType.aspx?type=" + t[0] + "&" + t[1] + "=" + id);
                // The answer starts with the parent's name before a $ and lists the child as a
                // quoted item.
                Assert.StartsWith("ps_p$", html);
                Assert.Contains("," + "'ps_c')", html);
            }
            // The label row is the first in the loop and the only one using b_LabelType, so the
            // highest LT_ID is the ps_c child inserted there.
            long lt = Number("select max(LT_ID) from b_LabelType");
            Assert.Contains("canceltype(" + lt + ");", b.Get("GetType.aspx?type=selectlabel&LT_IDS=" + lt));
            // SM_Type 991 keys the message-type query below.
            DbPublic.Insert("insert into u_sysmessage (SM_Type, SM_Title, SM_Content) values (991, @t, 'c')", "@t", "ps_sm");
            Assert.Contains("selectmsinfo('ps_sm','c')", b.Get("GetType.aspx?type=messagetype&sm_typeid=991"));
        }

        [Fact]
        public void GetValuesAndSearchKeysAnswerTheirFlags()
        {
            var b = new Browser();
            // The escaped bracketed title answers 1 and plain abc answers 0.
            Assert.Equal("1", b.Get("GetValues.aspx?flag=infotitle&ptName=" + Uri.EscapeDataString("[供应]布料")));
            Assert.Equal("0", b.Get("GetValues.aspx?flag=infotitle&ptName=abc"));
            // Without sign-in, acticebbs answers nouser and ifuser answers Not.
            Assert.Equal("nouser", b.Get("GetValues.aspx?flag=acticebbs"));
            Assert.Equal("Not", b.Get("GetValues.aspx?flag=ifuser"));
            string key = Unique("psk"), module = Unique("psm");
            DbPublic.Insert("insert into b_SearchKey (SK_Name, SK_Module) values (@k, @m)", "@k", key, "@m", module);
            // Unique key and module make this link the only match. The link carries the module as
            // flag and the key as keyword.
            Assert.Contains("search/seller_search.aspx?flag=" + module + "&keyword=" + key + "\"", b.Get("GetSearchKey.aspx?module=" + module));
            // With no module, the handler answers a fixed error text.
            Assert.Equal("错误,请稍后重试.", b.Get("GetSearchKey.aspx"));
        }

        [Fact]
        public void FavoritesNeedASignedInMemberAndAreStoredOnce()
        {
            var b = new Browser();
            // Both favourite handlers refuse a visitor, with different answers: login and nologin.
            Assert.Equal("login", b.Get("GetFavorite.aspx?Table_ID=1&Table_Name=i_Supply"));
            Assert.Equal("nologin", b.Get("SetFavorite.aspx?Table_ID=1&type=i_Supply&U_ID=1"));
            string name = Unique("psfv");
            b.MemberSignUp(name);
            long id = MemberId(name);
            string title = Unique("pssd");
            // The supply row is owned by U_ID 0.
            long sd = DbPublic.Insert("insert into i_Supply (U_ID, SD_Title) values (0, @t)", "@t", title);
            Assert.Equal("ok", b.Get("GetFavorite.aspx?Table_ID=" + sd + "&Table_Name=i_Supply"));
            // Saving the same supply twice answers ok, then no; SetFavorite reports its duplicate
            // as exis instead.
            Assert.Equal("no", b.Get("GetFavorite.aspx?Table_ID=" + sd + "&Table_Name=i_Supply"));
            Assert.Equal("ok", b.Get("SetFavorite.aspx?Table_ID=8&type=i_Demand&U_ID=0"));
            Assert.Equal("exis", b.Get("SetFavorite.aspx?Table_ID=8&type=i_Demand&U_ID=0"));
            // Type u_User answers nomessage, so the count below is 2: the supply and the demand.
            Assert.Equal("nomessage", b.Get("SetFavorite.aspx?Table_ID=9&type=u_User&U_ID=" + id));
            Assert.Equal(2L, Number("select count(*) from u_Favorite where U_ID=@id", "@id", id));

            long fa = Number("select Fa_ID from u_Favorite where U_ID=@id and DescTabID=@sd and DescTabName='i_Supply'", "@id", id, "@sd", sd);
            // The favourites page lists the supply's title beside a checkbox whose value is the
            // Fa_ID. Posting that value with the delete button removes the row.
            Assert.Contains("name=\"sd_id\" value=\"" + fa + "\" /></td><td>" + title + "</td>", b.Get("user/favoriteallbusinesslist.aspx"));
            Assert.Contains("删除成功", b.Post("user/favoriteallbusinesslist.aspx", Form("sd_id", fa, "buy", "删除")));
            Assert.Equal(0L, Number("select count(*) from u_Favorite where Fa_ID=@fa", "@fa", fa));
        }

        [Fact]
        public void UpDataNumCountsAShopsClicks()
        {
            Browser.Member("pscl", out long id, out string name);
            var b = new Browser();
            // The first field counts the shop's clicks: 1, then 2, across two visits from the same
            // browser.
            Assert.StartsWith("1,,0,", b.Get("UpDataNum.aspx?Shop_ID=" + id));
            Assert.StartsWith("2,,0,", b.Get("UpDataNum.aspx?Shop_ID=" + id));
            foreach (string counter in new[] { "Shop_ID", "Supply_ID", "Buy_ID", "Buiness_ID", "Surrogate_ID", "Show_ID", "Brand_ID", "Job_ID" })
                Assert.Equal("0,,0,-1,,", b.Get("UpDataNum.aspx?" + counter + "=999999"));
            b.MemberSignUp(Unique("pscv"));
            // With a signed-in viewer and moduleflag=company, the answer is split on commas. Field
            // 1 holds the shop link, field 4 is 1, and field 5 starts with the grade text and a $.
            string[] contact = b.Get("UpDataNum.aspx?moduleflag=company&Shop_ID=" + id).Split(',');
            Assert.Contains("shop/" + name + "/index.aspx", contact[1]);
            Assert.Equal("1", contact[4]);
            Assert.StartsWith("普通会员$", contact[5]);
        }

        [Fact]
        public void MemberPagesOfTheRootListConsumptionAndCredit()
        {
            var b = Browser.Member("psfc", out long id, out string name);
            string content = Unique("psc");
            DbPublic.Insert("insert into u_FictitiouConsumption (U_ID, FC_Money, FC_Content) values (@id, 2.5, @c)", "@id", id, "@c", content);
            // FC_Money 2.5 is shown with two decimals as 2.50 next to its content.
            Assert.Contains("<td>2.50</td><td>" + content + "</td>", b.Get("user/FictitiouConsumptionInfo.aspx"));
            // A visitor browser opens the credit page, and it still shows the member's name, grade
            // and the 10% figure.
            string html = new Browser().Get("shop/cred.aspx?u_name=" + name);
            Assert.Contains("会员：" + name + " 等级：普通会员", html);
            Assert.Contains("资料完整度：10%", html);
        }

        [Fact]
        public void SlideNewsAndAJobApplication()
        {
            // Random.Next excludes the upper bound, so NT_ID falls between 100000 and 899999,
            // which keeps this slide apart from other news.
            int nt = new Random().Next(100000, 900000);
            DbPublic.Insert("insert into n_News (NT_ID, NS_NewsName, NS_Type, NS_PicUrl, NS_IsSlide, NS_IsAuditing) values (@nt, 'ps_slide', 2, '/a.jpg', 1, 1)", "@nt", nt);
            // The answer splits on $ into picture, link and name, in that order.
            string[] news = new Browser().Get("GetValues.aspx?flag=news&num=0&ntid=" + nt).Split('$');
            Assert.Equal("/a.jpg", news[0]);
            Assert.Contains("news/content.aspx?ns_id=", news[1]);
            Assert.Equal("ps_slide", news[2]);

            var company = Browser.Member("psjc", out long co, out _);
            long job = DbPublic.Insert("insert into i_engageinfo (U_ID, P_ID) values (@id, 4)", "@id", co);
            string apply = "addjobre.aspx?job=user&EI_ID=" + job;
            // The company applying to its own job answers self.
            Assert.Equal("self", company.Get(apply));
            var person = Browser.Member("psjp", out long pe, out _, false);
            // A person with no u_Resume row answers resume. After the row is added, the first
            // application answers ok3 and a repeat answers not1.
            Assert.Equal("resume", person.Get(apply));
            DbPublic.Insert("insert into u_Resume (U_ID) values (@id)", "@id", pe);
            Assert.Equal("ok3", person.Get(apply));
            Assert.Equal("not1", person.Get(apply));
        }

        [Fact]
        public void ForUploadRecordsShowsAndDeletesAnAttachment()
        {
            var b = new Browser();
            // The answer is path,id. The path is Upload/u_User/, a yyyy-mm-dd folder and a numeric
            // .jpg name.
            string[] answer = b.Get("ForUpload.aspx?FilePath=a.jpg&TabName=u_User&photo=one").Split(',');
            Assert.Matches("^Upload/u_User/\\d{4}-\\d{2}-\\d{2}/\\d+\\.jpg$", answer[0]);
            // At_ID and atds both return the path with a leading slash.
            Assert.Equal("/" + answer[0], b.Get("ForUpload.aspx?At_ID=" + answer[1]));
            Assert.Equal("/" + answer[0], b.Get("ForUpload.aspx?atds=" + answer[1]));
            // a visitor deletes nothing, in none of the four delete forms
            foreach (string delete in new[] { "flag=delete", "flag=deletes", "flag=&delete=de", "flag=&delete=&str=de" })
                Assert.Equal("", b.Get("ForUpload.aspx?" + delete + "&At_ID=" + answer[1]));
            // The attachment still resolves after the visitor's four attempts.
            Assert.Equal("/" + answer[0], b.Get("ForUpload.aspx?At_ID=" + answer[1]));
            b.MemberSignUp(Unique("psup"));
            // Once signed in, flag=delete answers a default image path, and bigimage then answers
            // empty for that id.
            Assert.Equal("/templates/default/images/WelcomeInfro_32.gif", b.Get("ForUpload.aspx?flag=delete&At_ID=" + answer[1]));
            Assert.Equal("", b.Get("ForUpload.aspx?bigimage=" + answer[1]));
        }

        [Fact]
        public void NewsRedirectAsksForThePriceOfAChargedNews()
        {
            // NS_ID is the current maximum plus 1000, or 1000 on an empty table. For example, a
            // maximum of 40 gives 1040. Insert returns the new CNS_ID, so the next line reads the
            // NS_ID back.
            long ns = DbPublic.Insert("insert into n_ChargeNewsSet (NS_ID, CN_ConsumeWebMoney, CN_ConsumeMoney, CN_VisitPopedom) select ifnull(max(NS_ID),0)+1000, 5, 3, 0 from n_ChargeNewsSet");
            ns = Number("select NS_ID from n_ChargeNewsSet where CNS_ID=@id", "@id", ns);
            string url = "news/Redirect.aspx?type=0&old=/news/a.aspx&new=/news/b.aspx&nsid=" + ns;
            // A visitor is shown the members-only notice instead of the price.
            Assert.Contains("至少成为会员才能查看该新闻", new Browser().Get(url));
            var b = new Browser();
            b.MemberSignUp(Unique("psnw"));
            string html = b.Get(url);
            // The signed-in member sees the two prices stored in the row, 5 and 3.
            Assert.Contains("将扣除虚拟货币：5", html);
            Assert.Contains("现金货币：3", html);
            // Raising CN_VisitPopedom to 9 turns the price page into the insufficient-rights
            // notice for the same member.
            DbPublic.ExecuteSqlNoneQuery("update n_ChargeNewsSet set CN_VisitPopedom=9 where NS_ID=@ns", "@ns", ns);
            Assert.Contains("抱歉,您的权限不足", b.Get(url));
            // type=1 with ret=-1 points the member to user/inputmoney.aspx; with no parameters the
            // page shows a msgbox.
            Assert.Contains("user/inputmoney.aspx", b.Get("news/Redirect.aspx?type=1&ret=-1&old=/news/a.aspx"));
            Assert.Contains("class=\"msgbox\"", b.Get("news/Redirect.aspx"));
        }

        [Fact]
        public void SetFavoriteStoresEachOfSeveralIds()
        {
            var b = new Browser();
            string name = Unique("psfv");
            b.MemberSignUp(name);
            // A comma-separated Table_ID stores one favourite row per id, both under the signed-in
            // member.
            Assert.Equal("ok", b.Get("SetFavorite.aspx?Table_ID=11,12&type=i_Demand&U_ID=0"));
            Assert.Equal(2L, Number("select count(*) from u_Favorite where U_ID=@id and DescTabName='i_Demand' and DescTabID in (11, 12)", "@id", MemberId(name)));
        }
    }
}
