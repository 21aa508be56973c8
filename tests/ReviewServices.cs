/*
 * Drives the admin pages under one folder with admin Browser sessions, posting web forms back and
 * then checking both page text and the database. Each test seeds its own members and rows, all
 * named with the class's Tag, so searches and name lookups match only this run's rows. Most review
 * tests follow one order: search a list, pass or recommend rows with row commands, open a detail
 * page, post a failure with a gravity choice, compare Standing before and after with
 * AssertPenalty, then delete by checkbox. The last tests replay an admin's page from a fresh
 * Browser and check that nothing was shown or changed.
 */
using System;
using System.Text.RegularExpressions;
using draleviaCommon;
using draleviaFactory;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>The admin's review of shows, services, investment offers and jobs, with their categories.</summary>
    public class ReviewServices
    {
        /// <summary>
        /// Every admin page path below is relative to this folder.
        /// </summary>
        const string Dir = "fenvatia/";
        /// <summary>
        /// Set once when the class is loaded and shared by all its tests. Every inserted name
        /// starts with it, which keeps lookups by name unique to the run.
        /// </summary>
        static readonly string Tag = Unique("审");

        /// <summary>
        /// Each row gives the list and info pages, the column prefix, the name box, the module id,
        /// the table, and five bar-separated messages: add, duplicate, add child, edit, delete.
        /// </summary>
        [Theory]
        [InlineData("ShowInfoManage/ShowTypeList", "ShowInfoManage/ShowTypeInfo", "SHT", "tbctname", "5", "i_ShowType", "添加展会信息类别成功|该类别下已有雷同展会类别|添加展会信息子类别成功|编辑展会信息类别成功|删除合作类别信息成功")]
        [InlineData("Surrogate/ServiceTypeList", "Surrogate/ServiceTypeInfo", "ST", "tbstname", "4", "i_ServiceType", "添加服务信息类别成功|该类别下已有雷同服务类别|添加服务信息子类别成功|编辑服务信息类别成功|删除服务类别信息成功")]
        [InlineData("InviteBusinessman/TypeList", "InviteBusinessman/TyepInfo", "IT", "tbitname", "3", "i_InviteBusinessType", "添加招商代理类别成功|该类别下已有雷同合作类别|添加招商代理子类别成功|编辑招商代理类别成功|删除招商代理类别信息成功")]
        public void TypesAreAddedEditedListedAndDeletedChildrenFirst(string list, string info, string p, string box, string module, string table, string messages)
        {
            string[] msg = messages.Split('|');
            string root = Tag + p + "根", child = Tag + p + "子";
            var b = Browser.Admin();
            b.Get(Dir + list + ".aspx");
            // The list's add link leads to the info page, which the next line checks by address.
            b.PostBack(Form("lnkAdd", "添加"));
            Assert.EndsWith(info + ".aspx", b.Url.AbsolutePath);
            var form = Form(box, root, "ddlmodul", module, "btadd", "保存");
            // The same form is posted twice: the first adds the root, the second is refused as a
            // duplicate, so the name lookup below finds one row.
            Assert.Contains(msg[0], b.PostBack(form));
            Assert.Contains(msg[1], b.PostBack(form));
            long rootId = Number("select " + p + "_ID from " + table + " where " + p + "_Name=@n", "@n", root);

            // The list filtered by the root's id shows the root's name.
            Assert.Contains(root, b.Get(Dir + list + ".aspx?" + p + "_ParentID=" + rootId));
            // Type=0 opens the root with its name in the box; saving from that page adds a child
            // named child0 under the root.
            Assert.Contains("value=\"" + root + "\"", b.Get(Dir + info + ".aspx?" + p + "_ID=" + rootId + "&Type=0"));
            Assert.Contains(msg[2], b.PostBack(Form(box, child + "0", "ddlmodul", module, "btadd", "保存")));
            // Only the child has the root as parent, so this query finds it.
            long childId = Number("select " + p + "_ID from " + table + " where " + p + "_ParentID=@p", "@p", rootId);
            // The child's _BID column also holds the root's id.
            Assert.Equal(rootId, Number("select " + p + "_BID from " + table + " where " + p + "_ID=@id", "@id", childId));
            Assert.Contains("value=\"" + child + "0\"", b.Get(Dir + info + ".aspx?" + p + "_ID=" + childId + "&Type=1"));
            // Type=1 opens the child. Saving without ddlmodul renames it to child, and the next
            // line shows the parent is unchanged.
            Assert.Contains(msg[3], b.PostBack(Form(box, child, "btadd", "保存")));
            Assert.Equal(rootId, Number("select " + p + "_ParentID from " + table + " where " + p + "_ID=@id and " + p + "_Name=@n", "@id", childId, "@n", child));

            b.Get(Dir + list + ".aspx");
            // Deleting the root while it still has a child is refused.
            Assert.Contains("你选择的类别下还有子类别", b.PostBack(Form(CheckBox(b.Html, root), "on", "lnkDel", "删除")));
            b.Get(Dir + list + ".aspx?" + p + "_ParentID=" + rootId);
            // The child is deleted by its row command from the root-filtered list, and then the
            // root deletes, leaving neither row.
            Assert.Contains(msg[4], b.Command(child, "del"));
            b.Get(Dir + list + ".aspx");
            Assert.Contains(msg[4], b.PostBack(Form(CheckBox(b.Html, root), "on", "lnkDel", "删除")));
            Assert.Equal(0, Number("select count(*) from " + table + " where " + p + "_ID in (@r, @c)", "@r", rootId, "@c", childId));
        }

        [Fact]
        public void InvestmentCategoryMessagesLeadToPagesThatAnswer()
        {
            string root = Tag + "招商根";
            var b = Browser.Admin();
            b.Get(Dir + "InviteBusinessman/TyepInfo.aspx");
            string html = b.PostBack(Form("tbitname", root, "ddlmodul", "3", "btadd", "保存"));
            // Alert yields the alert message text of the answer.
            Assert.Equal("添加招商代理类别成功.", Alert(html));
            // The alert's second argument is an address, resolved against the current URL. The
            // page it loads must link the new root by name.
            Assert.Contains(">" + root + "</a>", b.Get(new Uri(b.Url, Regex.Match(html, "alertmsg\\(\"[^\"]*\",\"([^\"]*)\"").Groups[1].Value).ToString()));
            long rootId = Number("select IT_ID from i_InviteBusinessType where IT_Name=@n", "@n", root);

            b.Get(Dir + "InviteBusinessman/TypeList.aspx?IT_ParentID=" + rootId);
            html = b.PostBack(Form("lnkA", "添加子类别"));
            // The add-child link answers with a script redirect. Following it opens a form with
            // the root's name read-only.
            string form = b.Get(new Uri(b.Url, Regex.Match(html, "window\\.location\\.href = \"([^\"]*)\"").Groups[1].Value).ToString());
            Assert.Contains("value=\"" + root + "\" readonly", form);
        }

        [Fact]
        public void ShowsAreSearchedPassedRecommendedFailedWithAPenaltyAndDeleted()
        {
            Browser.Member("rvshow", out long uid, out _);
            long type = DbPublic.Insert("insert into i_ShowType set SHT_Name=@n, M_ID=5", "@n", Tag + "展类");
            string first = Tag + "展会甲", second = Tag + "展会乙";
            long a = DbPublic.Insert("insert into i_ShowInfo set U_ID=@u, SHT_ID=@t, SHI_Title=@n, SHI_Content='内容', SHI_Place='北京'", "@u", uid, "@t", type, "@n", first);
            long c = DbPublic.Insert("insert into i_ShowInfo set U_ID=@u, SHT_ID=@t, SHI_Title=@n, SHI_Content='内容', SHI_Place='北京'", "@u", uid, "@t", type, "@n", second);
            var b = Browser.Admin();
            // The search keeps both drop-downs at -1 and filters by the first title.
            var search = Form("tbtitle", first, "ddltype", "-1", "DropDownList1", "-1");
            b.Get(Dir + "ShowInfoManage/ShowInfoList.aspx");
            // Only the first show is listed, still unreviewed.
            string html = b.PostBack(With(search, "btFind", "查询"));
            Assert.Contains("未审核", html);
            Assert.DoesNotContain(second, html);
            // Each row command is passed the search fields, so the post carries the same filter.
            Assert.Contains(">审核通过</a>", b.Command(first, "SetAuditing", search));
            // AuditState 1 marks the show as passed.
            Assert.Equal("1", AuditState("i_ShowInfo", a));
            // The recommend command sets SHI_IsCommend to 1, and the detail page then reports the
            // passed state.
            Assert.Contains(">推荐<", b.Command(first, "SetCommend", search));
            Assert.Equal(1, Number("select SHI_IsCommend from i_ShowInfo where SHI_ID=@id", "@id", a));
            Assert.Contains("审核已通过", b.Get(Dir + "ShowInfoManage/ShowInfoShow.aspx?shi=" + a));

            html = b.Get(Dir + "ShowInfoManage/ShowInfoShow.aspx?shi=" + c);
            Assert.Contains(second, html);
            Assert.Contains("未审核", html);
            // Standing is read before each failure so AssertPenalty can compare the member's
            // figures.
            decimal[] before = Standing(uid);
            // A failure posted with rbgravenesserror is checked with false; one with rbcommonerror
            // is checked with true.
            b.PostBack(Form("err", "rbgravenesserror", "tareason", "不实", "taadvice", "改正", "btadd", "审核不通过"));
            // After a failure, AuditState reads 0 followed by the reason text.
            Assert.Equal("0不实", AuditState("i_ShowInfo", c));
            AssertPenalty(before, false, uid);
            Assert.Contains("审核未通过", b.Get(Dir + "ShowInfoManage/ShowInfoShow.aspx?shi=" + c));
            before = Standing(uid);
            b.PostBack(Form("err", "rbcommonerror", "tareason", "不全", "taadvice", "补全", "btadd", "审核不通过"));
            AssertPenalty(before, true, uid);

            // Widening the title to the Tag prefix lists both shows, so both checkboxes are on the
            // page for the delete.
            search["tbtitle"] = Tag + "展会";
            b.Get(Dir + "ShowInfoManage/ShowInfoList.aspx");
            b.PostBack(With(search, "btFind", "查询"));
            Assert.Contains("删除成功", b.PostBack(With(search, CheckBox(b.Html, first), "on", CheckBox(b.Html, second), "on", "lnkDel", "删除")));
            Assert.Equal(0, Number("select count(*) from i_ShowInfo where SHI_ID in (@a, @c)", "@a", a, "@c", c));
        }

        [Fact]
        public void ServicesAreSearchedPassedRecommendedFailedWithAPenaltyAndDeleted()
        {
            Browser.Member("rvsvc", out long uid, out _);
            long type = DbPublic.Insert("insert into i_ServiceType set ST_Name=@n, M_ID=4", "@n", Tag + "服类");
            string first = Tag + "服务甲", second = Tag + "服务乙";
            long a, c;
            // ServiceInfo.Insert hands the new S_ID back through its out argument.
            ServiceInfo.Insert(new EsrviecInfo { U_ID = uid, ST_ID = type, S_Title = first, S_Content = "内容", S_Flag = 9 }, out a);
            ServiceInfo.Insert(new EsrviecInfo { U_ID = uid, ST_ID = type, S_Title = second, S_Content = "内容", S_Flag = 9 }, out c);
            var b = Browser.Admin();
            var search = Form("txtname", Tag + "服务", "ddlType", "-1", "DropDownList1", "-1");
            b.Get(Dir + "Surrogate/ServiceList.aspx");
            // The list shows the title after a bracketed label.
            Assert.Contains("[提供服务]" + first, b.PostBack(With(search, "Button4", "查询")));
            // shenhe passes the service, and tj sets S_Vouch to 1.
            Assert.Contains(">通过审核</a>", b.Command(first, "shenhe", search));
            Assert.Equal("1", AuditState("i_ServiceInfo", a));
            b.Command(first, "tj", search);
            Assert.Equal(1, Number("select S_Vouch from i_ServiceInfo where S_ID=@id", "@id", a));

            // The look command moves the browser to the service's detail page, where the failure
            // form is posted.
            b.Command(second, "look", search);
            Assert.EndsWith("ServiceInfo.aspx?S_ID=" + c, b.Url.PathAndQuery);
            Assert.Contains("未审核", b.Html);
            decimal[] before = Standing(uid);
            Assert.Contains("审核成功", b.PostBack(Form("err", "rbcommonerror", "tbA_Reason", "不实", "tbA_Advice", "改正", "Button1", "审核不通过")));
            Assert.Equal("0不实", AuditState("i_ServiceInfo", c));
            AssertPenalty(before, true, uid);
            Assert.Contains("审核没有通过", b.Get(Dir + "Surrogate/ServiceInfo.aspx?S_ID=" + c));
            // After a failure then a pass, the test requires exactly one b_Auditing row for the
            // service.
            Assert.Contains("审核成功", b.PostBack(Form("err", "rbnoerror", "tbA_Reason", "", "tbA_Advice", "", "btnAuditing", "审核通过")));
            Assert.Equal("1", AuditState("i_ServiceInfo", c));
            Assert.Equal(1, Number("select count(*) from b_Auditing where DescTabName='i_ServiceInfo' and DescTabID=@id", "@id", c));

            b.Get(Dir + "Surrogate/ServiceList.aspx");
            b.PostBack(With(search, "Button4", "查询"));
            // This list's delete button is Btndel, not lnkDel.
            Assert.Contains("删除成功", b.PostBack(With(search, CheckBox(b.Html, first), "on", CheckBox(b.Html, second), "on", "Btndel", "删除")));
            Assert.Equal(0, Number("select count(*) from i_ServiceInfo where S_ID in (@a, @c)", "@a", a, "@c", c));
        }

        [Fact]
        public void InvestmentOffersAreFilteredPassedFailedWithAPenaltyAndDeleted()
        {
            Browser.Member("rvinv", out long uid, out _);
            string first = Tag + "招商甲", second = Tag + "招商乙";
            long a, c;
            new InviteBusinessmanInfo().Add(new EInviteBusinessmanInfo { U_ID = uid, IBI_Title = first, IBI_Content = "内容", IBI_Sign = 7 }, out a);
            new InviteBusinessmanInfo().Add(new EInviteBusinessmanInfo { U_ID = uid, IBI_Title = second, IBI_Content = "内容", IBI_Sign = 7 }, out c);
            var b = Browser.Admin();
            // ddlType value is null lists unreviewed offers, so the second offer shows. Value =1
            // lists only the passed first offer.
            var search = Form("txtTitle", Tag + "招商", "ddlType", "is null", "DropDownList1", "-1");
            b.Get(Dir + "InviteBusinessman/InfoList.aspx");
            Assert.Contains("[招商]" + second, b.PostBack(With(search, "btnFind", "查询")));
            b.Command(first, "Audited", search);
            Assert.Equal("1", AuditState("i_InviteBusinessmanInfo", a));
            search["ddlType"] = "=1";
            string html = b.PostBack(With(search, "btnFind", "查询"));
            Assert.Contains(first, html);
            Assert.DoesNotContain(second, html);

            Assert.Contains("未审核", b.Get(Dir + "InviteBusinessman/Details.aspx?IBI_ID=" + c));
            decimal[] before = Standing(uid);
            // Failing from the detail page returns the browser to InfoList.aspx.
            b.PostBack(Form("err", "rbcommonerror", "txtReason", "不实", "txtAdvice", "改正", "Button2", "审核不通过"));
            Assert.EndsWith("/InfoList.aspx", b.Url.AbsolutePath);
            Assert.Equal("0不实", AuditState("i_InviteBusinessmanInfo", c));
            AssertPenalty(before, true, uid);
            Assert.Contains("审核没有通过", b.Get(Dir + "InviteBusinessman/Details.aspx?IBI_ID=" + c));
            // A pass from the detail page then sets the state to 1.
            b.PostBack(Form("err", "rbnoerror", "txtReason", "", "txtAdvice", "", "btnAuditing", "审核通过"));
            Assert.Equal("1", AuditState("i_InviteBusinessmanInfo", c));

            search["ddlType"] = "-1";
            b.PostBack(With(search, "btnFind", "查询"));
            // One offer is deleted by row command, the other by checkbox, leaving neither row.
            Assert.Contains("删除成功", b.Command(first, "del", search));
            Assert.Contains("删除成功", b.PostBack(With(search, CheckBox(b.Html, second), "on", "lnkDel", "删除")));
            Assert.Equal(0, Number("select count(*) from i_InviteBusinessmanInfo where IBI_ID in (@a, @c)", "@a", a, "@c", c));
        }

        [Fact]
        public void JobsAreFailedWithAPenaltyAndPassedWhileTheirListKeepsItsLicenceCheck()
        {
            Browser.Member("rvjob", out long uid, out _);
            long id = 0;
            // Engageinfo.Add hands the new EI_ID back through its ref argument.
            new Engageinfo().Add(new Eengageinfo { U_ID = uid, P_ID = 4, EI_Job = Tag + "职位", EI_Request = "要求" }, ref id);
            var b = Browser.Admin();
            // The list answers with the licence notice, and the browser ends on a query of
            // key=004.
            Assert.Contains("授权文件不存在", b.Get(Dir + "engaggeinfo/list.aspx"));
            Assert.Equal("key=004", b.Url.Query.TrimStart('?'));

            string html = b.Get(Dir + "engaggeinfo/lookenage.aspx?EI_ID=" + id);
            Assert.Contains(Tag + "职位", html);
            Assert.Contains("未审核", html);
            decimal[] before = Standing(uid);
            // On this page the advice box comes before the reason, and Button1 posts the failure.
            Assert.Contains("审核成功", b.PostBack(Form("err", "rbcommonerror", "tbA_Advice", "改正", "tbA_Reason", "不全", "Button1", "审核不通过")));
            Assert.Equal("0不全", AuditState("i_engageinfo", id));
            AssertPenalty(before, true, uid);
            Assert.Equal(before[4] + 1, Standing(uid)[4]); // the poster is sent a message
            // The detail page is reloaded so the second failure posts from a fresh page.
            b.Get(Dir + "engaggeinfo/lookenage.aspx?EI_ID=" + id);
            before = Standing(uid);
            Assert.Contains("审核成功", b.PostBack(Form("err", "rbgravenesserror", "tbA_Advice", "改正", "tbA_Reason", "不实", "Button1", "审核不通过")));
            Assert.Equal("0不实", AuditState("i_engageinfo", id));
            AssertPenalty(before, false, uid);
            Assert.Contains("未通过审核", b.Get(Dir + "engaggeinfo/lookenage.aspx?EI_ID=" + id));
            // Button2 posts the pass after two failures.
            Assert.Contains("审核成功", b.PostBack(Form("err", "rbnoerror", "tbA_Advice", "", "tbA_Reason", "", "Button2", "审核通过")));
            Assert.Equal("1", AuditState("i_engageinfo", id));
        }

        [Fact]
        public void AVisitorWithoutASessionSeesNoInvestmentOffer()
        {
            Browser.Member("rvinvv", out long uid, out _);
            long id;
            new InviteBusinessmanInfo().Add(new EInviteBusinessmanInfo { U_ID = uid, IBI_Title = Tag + "招商丙", IBI_Content = "内容", IBI_Sign = 7 }, out id);
            var visitor = new Browser();
            // A visitor with no admin session sees the offer's title on neither the detail nor the
            // list page.
            Assert.DoesNotContain(Tag + "招商丙", visitor.Get(Dir + "InviteBusinessman/Details.aspx?IBI_ID=" + id));
            Assert.DoesNotContain(Tag + "招商丙", visitor.Get(Dir + "InviteBusinessman/InfoList.aspx"));
        }

        [Fact]
        public void PassingAFailedInvestmentOfferSendsNoFailureNotice()
        {
            // Sets WI_IsNote to 1 on every b_WebInfo row and leaves it set after the test.
            DbPublic.ExecuteSqlNoneQuery("update b_WebInfo set WI_IsNote=1");
            Browser.Member("rvinvp", out long uid, out _);
            string title = Tag + "招商丁";
            long id;
            new InviteBusinessmanInfo().Add(new EInviteBusinessmanInfo { U_ID = uid, IBI_Title = title, IBI_Content = "内容", IBI_Sign = 7 }, out id);
            // Audit records a failure with its reason before the snapshot, so any later change
            // comes only from the pass.
            Audit("i_InviteBusinessmanInfo", id, false, "不实");
            decimal[] before = Standing(uid);
            var b = Browser.Admin();
            var search = Form("txtTitle", title, "ddlType", "-1", "DropDownList1", "-1");
            b.Get(Dir + "InviteBusinessman/InfoList.aspx");
            b.PostBack(With(search, "btnFind", "查询"));
            b.Command(title, "Audited", search);
            Assert.Equal("1", AuditState("i_InviteBusinessmanInfo", id));
            // Passing through the list's Audited command leaves Standing index 4, which the job
            // test ties to messages sent, unchanged.
            Assert.Equal(before[4], Standing(uid)[4]);
        }

        [Fact]
        public void ServiceReviewAuditsTheServiceItShowsAndEncodesItsTitle()
        {
            Browser.Member("rvsvc2", out long uid, out _);
            long type = DbPublic.Insert("insert into i_ServiceType set ST_Name=@n, M_ID=4", "@n", Tag + "服类二");
            long a, c;
            // The first service has markup in both its title and its content.
            ServiceInfo.Insert(new EsrviecInfo { U_ID = uid, ST_ID = type, S_Title = Tag + "<i>服务丙</i>", S_Content = "<b>内容</b>", S_Flag = 9 }, out a);
            ServiceInfo.Insert(new EsrviecInfo { U_ID = uid, ST_ID = type, S_Title = Tag + "服务丁", S_Content = "内容", S_Flag = 9 }, out c);
            var b = Browser.Admin();
            string html = b.Get(Dir + "Surrogate/ServiceInfo.aspx?S_ID=" + a);
            // The title appears HTML-encoded, while the content's markup appears as written.
            Assert.Contains(Tag + "&lt;i&gt;服务丙&lt;/i&gt;", html);
            Assert.Contains("<b>内容</b>", html);
            // A second admin browser opens service c while b still holds the page for a, so b's
            // pass audits a. Service c is left without any b_Auditing row.
            Browser.Admin().Get(Dir + "Surrogate/ServiceInfo.aspx?S_ID=" + c);
            Assert.Contains("审核成功", b.PostBack(Form("err", "rbnoerror", "tbA_Reason", "", "tbA_Advice", "", "btnAuditing", "审核通过")));
            Assert.Equal("1", AuditState("i_ServiceInfo", a));
            Assert.Equal(0, Number("select count(*) from b_Auditing where DescTabName='i_ServiceInfo' and DescTabID=@id", "@id", c));
        }

        [Fact]
        public void ServiceAndShowPagesShowAndChangeNothingWithoutASession()
        {
            Browser.Member("rvnos", out long uid, out _);
            string name = Tag + "无";
            long type = DbPublic.Insert("insert into i_ShowType set SHT_Name=@n, M_ID=5", "@n", name + "展类");
            long show = DbPublic.Insert("insert into i_ShowInfo set U_ID=@u, SHT_ID=@t, SHI_Title=@n, SHI_Content='内容', SHI_Place='北京'", "@u", uid, "@t", type, "@n", name + "展");
            long stype = DbPublic.Insert("insert into i_ServiceType set ST_Name=@n, M_ID=4", "@n", name + "服类");
            long svc;
            ServiceInfo.Insert(new EsrviecInfo { U_ID = uid, ST_ID = stype, S_Title = name + "服", S_Content = "内容", S_Flag = 9 }, out svc);
            var visitor = new Browser();
            // A visitor sees the tagged names on none of the show and service pages, including a
            // type's edit page.
            foreach (string page in new[] { "Surrogate/ServiceList.aspx", "ShowInfoManage/ShowInfoList.aspx", "ShowInfoManage/ShowTypeList.aspx", "ShowInfoManage/ShowTypeInfo.aspx?SHT_ID=" + type + "&Type=0" })
                Assert.DoesNotContain(name, visitor.Get(Dir + page));

            var b = Browser.Admin();
            var search = Form("tbtitle", name + "展", "ddltype", "-1", "DropDownList1", "-1");
            b.Get(Dir + "ShowInfoManage/ShowInfoList.aspx");
            b.PostBack(With(search, "btFind", "查询"));
            // A new Browser carrying only b's Html and Url posts the delete, and the show row
            // remains.
            new Browser { Html = b.Html, Url = b.Url }.PostBack(With(search, CheckBox(b.Html, name + "展"), "on", "lnkDel", "删除"));
            Assert.Equal(1, Number("select count(*) from i_ShowInfo where SHI_ID=@id", "@id", show));
            b.Get(Dir + "ShowInfoManage/ShowTypeInfo.aspx");
            // The same replay of the type form adds no type.
            new Browser { Html = b.Html, Url = b.Url }.PostBack(Form("tbctname", name + "新", "ddlmodul", "5", "btadd", "保存"));
            Assert.Equal(0, Number("select count(*) from i_ShowType where SHT_Name=@n", "@n", name + "新"));
            search = Form("txtname", name + "服", "ddlType", "-1", "DropDownList1", "-1");
            b.Get(Dir + "Surrogate/ServiceList.aspx");
            b.PostBack(With(search, "Button4", "查询"));
            // The replayed audit command answers with a link to outlogin.aspx, and no b_Auditing
            // row is written for the service.
            Assert.Contains("outlogin.aspx", new Browser { Html = b.Html, Url = b.Url }.Command(name + "服", "shenhe", search));
            Assert.Equal(0, Number("select count(*) from b_Auditing where DescTabName='i_ServiceInfo' and DescTabID=@id", "@id", svc));
        }
    }
}
