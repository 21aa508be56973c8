/*
 * Drives the member centre over HTTP the way a browser would, then checks the outcome directly in
 * the database. Tests sign in a company member with Company, post or edit items through the user
 * pages, and read columns back with Text to compare with what was posted. Post and Upload create
 * rows and attachments. Audit and direct SQL move items between passed, under-audit, not-passed
 * and expired, so the list pages have something to sort. The Families table lets one theory cover
 * all five modules, and several tests sign in a second member, replay the owner's buttons and
 * check that the owner's row is unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using draleviaCommon;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// The company member centre: posting supply, demand, investment, service and show items step by step,
    /// editing them, managing them by audit state, brands, jobs, certificates and company news.
    /// </summary>
    public class MemberPosting
    {
        /// <summary>Uploads a picture (a 1x1 gif) of table tab through fenvatia/UploadImage.aspx, as the posting pages open it; returns its At_ID.</summary>
        static string Upload(string tab)
        {
            // The page is loaded before PostBack so there is a form to post back to, and TabName
            // picks the table the attachment will belong to.
            var b = new Browser();
            b.Get("fenvatia/UploadImage.aspx?TabName=" + tab + "&photo=one");
            // The response carries returnValue="…" and the regex takes what is inside the quotes.
            // If the page lacks it, the capture is empty and the StartsWith check below fails.
            string answer = Regex.Match(b.PostBack(Form("Button1", "上传"), "file1", "p.gif",
                Convert.FromBase64String("R0lGODlhAQABAIAAAP///wAAACH5BAEAAAAALAAAAAABAAEAAAICRAEAOw==")), "returnValue=\"([^\"]*)\"").Groups[1].Value;
            Assert.StartsWith("/Upload/" + tab + "/", answer);
            // returnValue holds comma-separated parts: the stored path under /Upload/<tab>/ first,
            // then the At_ID. So a value like "/Upload/i_Supply/a.gif,17" returns "17".
            return answer.Split(',')[1];
        }

        /// <summary>Posts step 2 of module mid (category 1, kind 1) for the signed-in member, for the day count days (common.config's datetype is on).</summary>
        static string Post(Browser b, int mid, string title, string days, params object[] kv)
        {
            // Step 2 reads the title from the query string, so it travels there escaped, with
            // flag=1 and productype=1 fixed. The caller's field pairs are joined with the day
            // count and a fixed HTML body, so callers only pass module-specific fields.
            return b.Post("user/dis_post_step_2.aspx?mid=" + mid + "&flag=1&productype=1&productname=" + Uri.EscapeDataString(title),
                With(Form(kv), "rad", days, "dralevia", "<p>内容</p>"));
        }

        [Fact]
        public void SupplyIsPostedStepByStepWithItsPicture()
        {
            // name is the member's login, used below to open the member's public shop page.
            var b = Company("mp", out long uid, out string name);
            // These checks walk the links a member follows: centre index, module choice, the
            // editor, then step 1 with its kind options. A broken link fails here rather than
            // during posting.
            Assert.Contains("href=\"infoselect.aspx\"", b.Get("user/index.aspx"));
            Assert.Contains("href=\"dis_post_step.aspx?mid=1\"", b.Get("user/infoselect.aspx"));
            Assert.Contains("name=\"dralevia\"", b.Get("user/kindediter.aspx"));
            Assert.Contains("<option value=\"2\">[求购]</option>", b.Get("user/dis_post_step.aspx?mid=1"));
            // step 1's script opens category 1 to choose category 2
            Assert.Contains("selecttypeinfo(2,'其他')", b.Get("GetType.aspx?m_id=1&type=productlist&PT_ID=1"));
            // A title of its own keeps the duplicate-title refusal below tied to this test's row.
            string title = Unique("钢材");
            // productype=2 here, unlike Post's 1, is what the PT_ID=2 check in the query below
            // expects.
            string step2 = "user/dis_post_step_2.aspx?mid=1&flag=1&productype=2&productname=" + Uri.EscapeDataString(title);
            string html = b.Get(step2);
            Assert.Contains("[供应]" + title, html);
            Assert.Contains("公司：mp", html);
            string at = Upload("i_Supply");
            // At_ID links the uploaded picture; txtsprice and rbIsPayMent end up in SD_Price and
            // SD_IsPayMent, as the query below checks.
            html = b.Post(step2, Form("dralevia", "<p>好钢</p>", "rad", "30", "txtsprice", "12.5", "At_ID", at, "rbIsPayMent", "1"));
            Assert.Contains("dis_post_step_3.aspx?type=success", html);
            // rad=30 is stored as SD_Date and puts SD_EndDate about 30 days ahead. Comparing with
            // 29 days leaves slack for the time between the post and the query.
            string id = Text("select SD_ID from i_Supply where U_ID=@u and SD_Title=@t and PT_ID=2 and SD_Price=12.5 and SD_IsPayMent=1 and SD_Date=30 and SD_EndDate>now()+interval 29 day", "@u", uid, "@t", title);
            Assert.NotEqual("", id);
            // Posting ties the attachment to the new item by writing the item's id into its
            // DescTabID.
            Assert.Equal(id, Text("select DescTabID from b_Attachment where At_ID=@a", "@a", at));
            // the shop shows the picture, and the file is there
            Audit("i_Supply", id);
            string path = Text("select At_Path from b_Attachment where At_ID=@a", "@a", at);
            Assert.Contains("<img src=\"/" + path + "\"", new Browser().Get("shop/offer.aspx?u_name=" + name));
            // The stored file must be served at the same path with a length of 43, showing the
            // bytes were written and not only the row.
            Assert.Equal(43, new System.Net.WebClient().DownloadData(Browser.Site + path).Length);
            Assert.Contains("发布成功", b.Get("user/dis_post_step_3.aspx?type=success"));
            // the same title again is refused
            Assert.Contains("dis_post_step_3.aspx?type=yes", b.Post(step2, Form("dralevia", "x", "rad", "30")));
            // a price that is no number is a failed post
            Assert.Contains("dis_post_step_3.aspx?type=defeate", b.Post(step2 + "2", Form("dralevia", "x", "rad", "30", "txtsprice", "12,5元")));
            // Only the first post made a row. The repeat was refused for its title. The bad-price
            // post appended "2" to the title, so it failed on the price rather than the duplicate
            // check.
            Assert.Equal("1", Text("select count(*) from i_Supply where U_ID=@u", "@u", uid));
        }

        [Fact]
        public void DemandInvestmentServiceAndShowItemsArePosted()
        {
            var b = Company("mp", out long uid, out _);
            // txtcprice and txtcunit are demand's price and unit fields; SD_Price comes back with
            // two decimals, so 3 reads as 3.00.
            Assert.Contains("dis_post_step_3.aspx?type=success", Post(b, 2, "加工件", "30", "txtcprice", "3", "txtcunit", "件"));
            Assert.Equal("3.00", Text("select SD_Price from i_Demand where U_ID=@u and SD_Title='加工件' and SD_Unit='件'", "@u", uid));
            // Investment's step 2 offers area checkboxes; posting several names stores them
            // comma-joined in A_Area, and txtbrand lands in S_Name.
            Assert.Contains("name=\"ckarea\" value=\"北京\"", b.Get("user/dis_post_step_2.aspx?mid=3&flag=2&productype=1&productname=x"));
            Assert.Contains("dis_post_step_3.aspx?type=success", Post(b, 3, "招商", "30", "ckarea", "北京,上海", "txtbrand", "好牌"));
            Assert.Equal("北京,上海", Text("select A_Area from i_InviteBusinessmanInfo where U_ID=@u and IBI_Title='招商' and S_Name='好牌'", "@u", uid));
            // Service posts no extra fields. Its day count goes to S_EndDate and its end time to
            // S_EndTime, whereas supply keeps the end time in SD_EndDate.
            Assert.Contains("dis_post_step_3.aspx?type=success", Post(b, 4, "咨询", "30"));
            Assert.Equal("1", Text("select count(*) from i_ServiceInfo where U_ID=@u and S_Title='咨询' and S_EndDate=30 and S_EndTime>now()+interval 29 day", "@u", uid));
            // Show's bgdate, showaddress and showprice are checked against SHI_BeginTime,
            // SHI_Place and SHI_Unitprice.
            Assert.Contains("dis_post_step_3.aspx?type=success", Post(b, 5, "博览会", "30", "bgdate", "2030-01-02", "egdate", "2030-01-05", "showaddress", "上海", "showprice", "100"));
            Assert.Equal("上海", Text("select SHI_Place from i_ShowInfo where U_ID=@u and SHI_Title='博览会' and SHI_BeginTime='2030-01-02' and SHI_Unitprice=100", "@u", uid));
        }

        [Fact]
        public void AnEditedItemGoesBackToAudit()
        {
            var b = Company("mp", out long uid, out _);
            Post(b, 1, "原标题", "30", "txtsprice", "5");
            string id = Text("select SD_ID from i_Supply where U_ID=@u", "@u", uid);
            // The item is passed first, so the edit below is seen to take it out of the passed
            // state.
            Audit("i_Supply", id);
            // num is the module id and flag=1 the kind, the same form the not-passed list links
            // to.
            string page = "user/adv_post.aspx?num=1&info_ID=" + id + "&flag=1";
            string html = b.Get(page);
            // The edit page opens with the stored title and the price as stored with two decimals
            // (5 reads as 5.00).
            Assert.Contains("getsupplybuyproductname('1',", html);
            Assert.Contains("name=\"infotitle\" value=\"原标题\"", html);
            Assert.Contains("name=\"txtsprice\" value=\"5.00\"", html);
            // The edit sends new title, items and supplyid both 2, price 6 and a day count of 10.
            html = b.Post(page, Form("items", "2", "infotitle", "新标题", "supplyid", "2", "txtsprice", "6", "dralevia", "新内容", "rad", "10"));
            Assert.Contains("dis_post_step_3.aspx?type=editsuccess", html);
            // the day count lengthens the item's time
            Assert.Equal("新标题|2|2|6.00|10|1", Text("select concat_ws('|', SD_Title, SD_Flag, PT_ID, SD_Price, SD_Date, SD_EndDate>now()+interval 39 day) from i_Supply where SD_ID=@id", "@id", id));
            // The edit drops the item's audit row, which moves it from the passed list to the
            // under-audit list, as the two page checks show.
            Assert.Equal("0", Text("select count(*) from b_Auditing where DescTabName='i_Supply' and DescTabID=@id", "@id", id));
            Assert.Contains("新标题", b.Get("user/supplyisauditing.aspx"));
            Assert.DoesNotContain("新标题", b.Get("user/supplylist.aspx"));
        }

        [Fact]
        public void TheCompanyPictureIsLinkedToTheMember()
        {
            var b = Company("mp", out long uid, out _);
            // With the u_User tab, loadimage.aspx links the attachment to the member's own U_ID
            // rather than to an item.
            string at = Upload("u_User");
            Assert.Contains("企业形象照上传成功", b.Post("user/loadimage.aspx", Form("At_ID", at)));
            Assert.Equal(uid.ToString(), Text("select DescTabID from b_Attachment where At_ID=@a", "@a", at));
            // Reopening the page hands the linked At_ID to getimageid, so the picture shows again.
            Assert.Contains("onload=\"getimageid(1," + at + ")\"", b.Get("user/loadimage.aspx"));
        }

        /// <summary>A module's four lists (passed, being audited, not passed, expired), its buttons and state column.</summary>
        static readonly object[][] Families = {
            new object[] { 1, "i_Supply", "SD_ID", "SD_Title", "SD_IsSupply", "SD_PublishDate", "SD_EndDate", "SD_Date",
                new[] { "supplylist", "supplyisauditing", "supplynotauditing", "supplylistdated" }, "SD_ID", "Supply", "删除", "暂停", "启用", "refurbish" },
            new object[] { 2, "i_Demand", "SD_ID", "SD_Title", "SD_IsSupply", "SD_PublishDate", "SD_EndDate", "SD_Date",
                new[] { "buylist", "buylistisauditing", "buylistnotauditing", "buylistdated" }, "SD_ID", "Supply", "删除", "暂停", "启用", "refurbish" },
            new object[] { 3, "i_InviteBusinessmanInfo", "IBI_ID", "IBI_Title", "IBI_Pause", "IBI_PublishDate", "IBI_EndTime", "IBI_EndDate",
                new[] { "businesslist", "businessisauditinglist", "businessnotaudtiinglist", "businessdated" }, "sd_id", "business", "永久删除", "暂停招商", "启用招商", "refurbish" },
            new object[] { 4, "i_ServiceInfo", "S_ID", "S_Title", "S_Pause", "S_AddTime", "S_EndTime", "S_EndDate",
                new[] { "surrogatelist", "surrogateisauditinglist", "surrogatenotauditinglist", "servicelistdated" }, "SD_ID", "surrogate", "删除", "暂停", "启用", "surrogate" },
            new object[] { 5, "i_ShowInfo", "SHI_ID", "SHI_Title", "SHI_Pause", "SHI_AddTime", "SHI_InfoEndTime", "SHI_EndDate",
                new[] { "showlist", "showisauditing", "shownotauditing", null }, "SD_ID", "show", "永久删除", "暂停", "启用", null },
        };

        /// <summary>
        /// InlineData picks a Families row by index, so 0 is supply (module 1) and 4 is show
        /// (module 5).
        /// </summary>
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void ListsByStatePauseRefreshResendAndDelete(int family)
        {
            object[] f = Families[family];
            // Each Families row holds, in order: module id; the table; the key, title, state,
            // publish, end and day-count columns; the four page names; the id field; the button
            // field; the delete, pause and enable values; and the refresh field, null where the
            // module has none.
            string table = (string)f[1], key = (string)f[2], titleCol = (string)f[3], state = (string)f[4], publish = (string)f[5], end = (string)f[6], days = (string)f[7];
            string[] pages = (string[])f[8];
            string ids = (string)f[9], button = (string)f[10], delete = (string)f[11], refresh = (string)f[14];
            var b = Company("mp", out long uid, out _);
            var id = new Dictionary<string, string>();
            foreach (string s in new[] { "甲", "乙", "丙", "丁" })
            {
                // Four items are posted, one per state the lists sort into: 甲 passed, 乙 under
                // audit, 丙 not passed, 丁 expired.
                Post(b, (int)f[0], "条目" + s, "30");
                id[s] = Text("select " + key + " from " + table + " where U_ID=@u and " + titleCol + "=@t", "@u", uid, "@t", "条目" + s);
                // the install data's automatic audit passes what is posted; these lists start from items under audit
                DbPublic.ExecuteSqlNoneQuery("delete from b_Auditing where DescTabName=@t and DescTabID=@id", "@t", table, "@id", id[s]);
            }
            // An end date in the past makes 丁 expired. It has no audit row, yet the counts below
            // show it is not counted as under audit.
            DbPublic.ExecuteSqlNoneQuery("update " + table + " set " + end + "='2020-01-31' where " + key + "=@id", "@id", id["丁"]);
            Audit(table, id["甲"]);
            // The false flag fails 丙 with a reason, which the not-passed list must show.
            Audit(table, id["丙"], false, "资料不全");
            // The passed list shows 甲 alone and the three tab counts. Each count is 1 because 丁,
            // though unaudited, is left out by its expiry.
            string html = b.Get("user/" + pages[0] + ".aspx");
            Assert.Contains("条目甲", html);
            Assert.DoesNotContain("条目乙", html);
            Assert.Contains("已通过（1）", html);
            Assert.Contains("审核中（1）", html);
            Assert.Contains("未通过（1）", html);
            html = b.Get("user/" + pages[1] + ".aspx");
            Assert.Contains("条目乙", html);
            Assert.DoesNotContain("条目甲", html);
            html = b.Get("user/" + pages[2] + ".aspx");
            Assert.Contains("条目丙", html);
            Assert.Contains("资料不全", html);
            // The not-passed list links each row to the edit page with its module and id; the & is
            // written as &amp; in the HTML.
            Assert.Contains("adv_post.aspx?num=" + f[0] + "&amp;info_ID=" + id["丙"], html);

            // The pause value, then the enable value, is posted from the passed list. The state
            // column reads 0, then 1, and +0 makes MySQL return it as a number.
            b.Post("user/" + pages[0] + ".aspx", Form(button, f[12], ids, id["甲"]));
            Assert.Equal("0", Text("select " + state + "+0 from " + table + " where " + key + "=@id", "@id", id["甲"]));
            b.Post("user/" + pages[0] + ".aspx", Form(button, f[13], ids, id["甲"]));
            Assert.Equal("1", Text("select " + state + "+0 from " + table + " where " + key + "=@id", "@id", id["甲"]));
            if (refresh != null)
            {
                // The publish date is first set far back, so the grade's interval allows the
                // refresh and its effect shows as a date within the last hour.
                DbPublic.ExecuteSqlNoneQuery("update " + table + " set " + publish + "='2020-01-01' where " + key + "=@id", "@id", id["甲"]);
                b.Post("user/" + pages[0] + ".aspx", Form(refresh, "刷新", ids, id["甲"]));
                Assert.Equal("1", Text("select " + publish + ">now()-interval 1 hour from " + table + " where " + key + "=@id", "@id", id["甲"]));
            }
            if (pages[3] != null)
            {
                // 重发 gives 丁 its 30 days again
                Assert.Equal("30", Text("select " + days + " from " + table + " where " + key + "=@id", "@id", id["丁"]));
                Assert.Contains("条目丁", b.Get("user/" + pages[3] + ".aspx"));
                b.Post("user/" + pages[3] + ".aspx", Form("setadd", "重发", ids, id["丁"]));
                Assert.Equal("1", Text("select " + end + ">now()+interval 29 day from " + table + " where " + key + "=@id", "@id", id["丁"]));
                Assert.DoesNotContain("条目丁", b.Get("user/" + pages[3] + ".aspx"));
            }
            // Deleting 乙 from the under-audit page removes its row, leaving 甲, 丙 and 丁.
            b.Post("user/" + pages[1] + ".aspx", Form(button, delete, ids, id["乙"]));
            Assert.Equal("0", Text("select count(*) from " + table + " where " + key + "=@id", "@id", id["乙"]));
            Assert.Equal("3", Text("select count(*) from " + table + " where U_ID=@u", "@u", uid));
        }

        [Fact]
        public void RefreshingMoreOftenThanTheGradeAllowsIsRefused()
        {
            var b = Company("mp", out long uid, out _);
            Post(b, 1, "常刷", "30");
            string id = Text("select SD_ID from i_Supply where U_ID=@u", "@u", uid);
            Audit("i_Supply", id);
            // UGP_RefubishTimes is the member grade's refresh limit; that many refreshes must
            // succeed before the next one is refused.
            int times = int.Parse(Text("select UGP_RefubishTimes from b_UserGradePopedom p join u_User u on u.UG_ID=p.UG_ID where u.U_ID=@u", "@u", uid));
            // wait pushes the publish date back before posting, so the interval since the last
            // refresh has passed.
            Func<bool, string> refresh = wait =>
            {
                // wait: the grade's refresh interval has passed since the publish date
                if (wait) DbPublic.ExecuteSqlNoneQuery("update i_Supply set SD_PublishDate='2020-01-01' where SD_ID=@id", "@id", id);
                return b.Post("user/supplylist.aspx", Form("refurbish", "刷新", "SD_ID", id));
            };
            // With the date pushed back each time, every refresh up to the limit succeeds.
            for (int i = 0; i < times; i++)
                Assert.Contains("您选择的信息已被刷新", refresh(true));
            // Without waiting, the date set by the last refresh is too recent, so this refusal is
            // about the interval. The message text, including the doubled 能, must match the page.
            Assert.Contains("不能能刷新", refresh(false));
            // Waiting again gets past the interval, and now the refusal names the count limit.
            Assert.Contains("只能能刷新" + times + "次", refresh(true));
        }

        [Theory]
        [InlineData("buylist")]
        [InlineData("buylistdated")]
        public void RefreshingADemandMoreOftenThanTheGradeAllowsIsRefused(string page)
        {
            var b = Company("mp", out long uid, out _);
            Post(b, 2, "常刷", "30");
            string id = Text("select SD_ID from i_Demand where U_ID=@u", "@u", uid);
            int times = int.Parse(Text("select UGP_RefubishTimes from b_UserGradePopedom p join u_User u on u.UG_ID=p.UG_ID where u.U_ID=@u", "@u", uid));
            // Demands are left unaudited here and the date is never pushed back, yet the grade's
            // count of refreshes all succeed in a row. Demand's message differs from supply's by
            // 中.
            for (int i = 0; i < times; i++)
                Assert.Contains("您选择中的信息已被刷新", b.Post("user/" + page + ".aspx", Form("refurbish", "刷新", "SD_ID", id)));
            // One refresh beyond the grade's count is refused, on both the current and the expired
            // list.
            Assert.Contains("只能能刷新" + times + "次", b.Post("user/" + page + ".aspx", Form("refurbish", "刷新", "SD_ID", id)));
        }

        [Fact]
        public void DemandsUnderAuditAreListedTwentyToAPage()
        {
            var b = Company("mp", out long uid, out _);
            // 21 demands are enough for a second page, and deleting their audit rows puts all of
            // them under audit.
            for (int i = 0; i < 21; i++) Post(b, 2, "待审" + i, "30");
            DbPublic.ExecuteSqlNoneQuery("delete from b_Auditing where DescTabName='i_Demand' and DescTabID in (select SD_ID from i_Demand where U_ID=@u)", "@u", uid);
            // Each listed row has one SD_ID checkbox, so counting name="SD_ID" counts rows: 20 on
            // page 1 and 1 on page 2.
            Assert.Equal(20, Regex.Matches(b.Get("user/buylistisauditing.aspx"), "name=\"SD_ID\"").Count);
            Assert.Single(Regex.Matches(b.Get("user/buylistisauditing.aspx?PageIndex=2"), "name=\"SD_ID\""));
        }

        [Fact]
        public void AnotherMembersShowIsNotDeleted()
        {
            var owner = Company("mp", out long uid, out _);
            Post(owner, 5, "别人的展会", "30");
            string id = Text("select SHI_ID from i_ShowInfo where U_ID=@u", "@u", uid);
            // The show is failed so it sits on the not-passed list, one of the two pages the other
            // member posts to.
            Audit("i_ShowInfo", id, false);
            var other = Company("mp", out _, out _);
            other.Post("user/shownotauditing.aspx", Form("show", "永久删除", "SD_ID", id));
            other.Post("user/showlist.aspx", Form("show", "永久删除", "SD_ID", id));
            Assert.Equal("1", Text("select count(*) from i_ShowInfo where SHI_ID=@id", "@id", id));
        }

        [Fact]
        public void BrandsAreAddedUpdatedListedAndDeleted()
        {
            var b = Company("mp", out long uid, out _);
            // u_Barnd is the tab and table name as the site spells it.
            string at = Upload("u_Barnd");
            // supplyid is stored as PT_ID, the txtsm text as B_Remark, and AT_ID ties the picture
            // to the new brand.
            Assert.Contains("添加成功", b.Post("user/brandadd.aspx", Form("txtname", "好牌子", "supplyid", "2", "txtsm", "<b>说明</b>", "AT_ID", at)));
            string id = Text("select B_ID from u_Barnd where U_ID=@u and B_Type='好牌子' and PT_ID=2 and B_Remark like '%说明%'", "@u", uid);
            Assert.Equal(id, Text("select DescTabID from b_Attachment where At_ID=@a", "@a", at));
            Assert.Contains("好牌子", b.Get("user/brandlist.aspx"));
            string html = b.Get("user/brandupdate.aspx?B_ID=" + id);
            Assert.Contains("value=\"好牌子\"", html);
            // The update page carries the linked attachment id in its AT_ID field.
            Assert.Contains("name=\"AT_ID\" value=\"" + at + "\"", html);
            // The update posts no AT_ID. The name and category change, and the brand goes back
            // under audit, appearing on barndisauditinglist until passed.
            Assert.Contains("修改成功", b.Post("user/brandupdate.aspx?B_ID=" + id, Form("txtname", "新牌子", "supplyid", "1", "txtsm", "新说明")));
            Assert.Equal("新牌子|1", Text("select concat(B_Type, '|', PT_ID) from u_Barnd where B_ID=@id", "@id", id));
            Assert.Contains("新牌子", b.Get("user/barndisauditinglist.aspx"));
            Audit("u_Barnd", id);
            Assert.Contains("新牌子", b.Get("user/brandlist.aspx"));
            // Deleting answers with a page that points back to the brand list.
            html = b.Post("user/brandlist.aspx", Form("barnd", "删除", "sd_id", id));
            Assert.Contains("user/brandlist.aspx", html);
            Assert.Equal("0", Text("select count(*) from u_Barnd where B_ID=@id", "@id", id));
        }

        [Fact]
        public void JobsArePostedShownEditedPausedAndDeleted()
        {
            var b = Company("mp", out long uid, out _);
            // engageaid is stored as P_ID; the end date and number of places are stored as posted.
            Assert.Contains("发布招聘信息成功", b.Post("user/engageadd.aspx", Form("EI_Job", "会计", "engageaid", "5", "EI_EndDate", "2030-06-30", "EI_Number", "2", "provinceid", "1", "citytypeid", "1")));
            string id = Text("select EI_ID from i_engageinfo where U_ID=@u and EI_Job='会计' and P_ID=5 and EI_Number=2", "@u", uid);
            // The same job title is refused a second time, even without the other fields.
            Assert.Contains("已经发过", b.Post("user/engageadd.aspx", Form("EI_Job", "会计", "EI_EndDate", "2030-06-30")));
            Assert.Contains("resumelist.aspx?ei_id=" + id, b.Get("user/engagelist.aspx"));
            string html = b.Get("user/engageinfo.aspx?ei_id=" + id);
            // The detail page shows the position's label rather than its id, and the end date as
            // year/month/day without leading zeros.
            Assert.Contains("岗位：行政人员", html);
            Assert.Contains("有效期至：2030/6/30", html);
            Assert.Contains("name=\"EI_Job\" value=\"会计\"", b.Get("user/engageedit.aspx?EI_ID=" + id));
            // The edit accepts a slash date, and the stored end date reads back as 2030-07-31.
            Assert.Contains("修改成功", b.Post("user/engageedit.aspx?EI_ID=" + id, Form("EI_Job", "出纳", "engageaid", "5", "EI_EndDate", "2030/7/31", "EI_Number", "1", "ProvinceID", "1", "citytypeid", "1")));
            Assert.Equal("出纳|2030-07-31", Text("select concat(EI_Job, '|', date(EI_EndDate)) from i_engageinfo where EI_ID=@id", "@id", id));
            Audit("i_engageinfo", id);
            // engagelist?puach=0 lists paused jobs: pausing puts 出纳 there and enabling takes it
            // off.
            b.Post("user/engagelist.aspx", Form("engage", "暂停", "SD_ID", id));
            Assert.Contains("出纳", b.Get("user/engagelist.aspx?puach=0"));
            b.Post("user/engagelist.aspx", Form("engage", "启用", "SD_ID", id));
            Assert.DoesNotContain("出纳", b.Get("user/engagelist.aspx?puach=0"));
            b.Post("user/engagelist.aspx", Form("engage", "删除", "SD_ID", id));
            Assert.Equal("0", Text("select count(*) from i_engageinfo where EI_ID=@id", "@id", id));
        }

        [Fact]
        public void CertificatesAreListedEditedClosedAndDeleted()
        {
            var b = Company("mp", out long uid, out _);
            // The certificate row is inserted straight into the table, and the uploaded picture is
            // tied to it by setting DescTabID by hand.
            long id = DbPublic.Insert("insert into u_Certificate (U_ID, CE_Name, CE_Organ, CE_Type, CE_Begin, CE_Upto) values (@u, 'ISO9001', '质检局', 2, '2026-01-01', '2029-01-01')", "@u", uid);
            string at = Upload("u_Certificate");
            DbPublic.ExecuteSqlNoneQuery("update b_Attachment set DescTabID=@id where At_ID=@a", "@id", id, "@a", at);
            Assert.Contains("ISO9001", b.Get("user/certificatelist.aspx"));
            // Posting txttype=1 filters the list by type, so the type-2 certificate drops out.
            Assert.DoesNotContain("ISO9001", b.Post("user/certificatelist.aspx", Form("txttype", "1")));
            string html = b.Get("user/certificateinfo.aspx?ce_id=" + id);
            Assert.Contains("name=\"txtorgan\" value=\"质检局\"", html);
            Assert.Contains("getimageid(1," + at + ")", html);
            // Editing answers with a refresh to the list page; the new name, type 3 and the end
            // date (as 2030-01-01) are stored.
            html = b.Post("user/certificateinfo.aspx?ce_id=" + id, Form("txtname", "ISO14001", "txtorgan", "认证中心", "txttype", "3", "txtbegin", "2026/2/1", "txtupto", "2030/1/1"));
            Assert.Contains("url=" + Browser.Site + "user/certificatelist.aspx", html);
            Assert.Equal("ISO14001|3|2030-01-01", Text("select concat_ws('|', CE_Name, CE_Type, date(CE_Upto)) from u_Certificate where CE_ID=@id", "@id", id));
            // notopen sets CE_Isopen to 0, and Delete then removes the row.
            b.Post("user/certificatelist.aspx", Form("isSetPause", "notopen", "sd_id", id));
            Assert.Equal("0", Text("select CE_Isopen+0 from u_Certificate where CE_ID=@id", "@id", id));
            Assert.Contains("删除成功", b.Post("user/certificatelist.aspx", Form("isDelete", "Delete", "sd_id", id)));
            Assert.Equal("0", Text("select count(*) from u_Certificate where CE_ID=@id", "@id", id));
        }

        [Fact]
        public void CompanyNewsIsAddedOnceAndEdited()
        {
            var b = Company("mp", out long uid, out _);
            Assert.Contains("发布成功", b.Post("user/addnews.aspx", Form("title", "开业", "dralevia", "<p>今日开业</p>")));
            // A second news post by the same member is refused with the page's message.
            Assert.Contains("该用户已发布次信息", b.Post("user/addnews.aspx", Form("title", "开业", "dralevia", "again")));
            string id = Text("select N_ID from u_News where U_ID=@u and N_title='开业' and N_content like '%今日开业%'", "@u", uid);
            Assert.Contains("name=\"title\" value=\"开业\"", b.Get("user/editnew.aspx?N_ID=" + id));
            Assert.Contains("修改成功", b.Post("user/editnew.aspx?N_ID=" + id, Form("title", "周年", "dralevia", "一周年")));
            Assert.Equal("周年", Text("select N_title from u_News where N_ID=@id", "@id", id));
        }

        [Fact]
        public void AnotherMembersNewsAndCertificateAreNotEdited()
        {
            var b = Company("mp", out long uid, out _);
            Assert.Contains("发布成功", b.Post("user/addnews.aspx", Form("title", "开业", "dralevia", "<p>今日开业</p>")));
            string id = Text("select N_ID from u_News where U_ID=@u", "@u", uid);
            long ce = DbPublic.Insert("insert into u_Certificate (U_ID, CE_Name, CE_Organ, CE_Type, CE_Begin, CE_Upto) values (@u, 'ISO9001', '质检局', 2, '2026-01-01', '2029-01-01')", "@u", uid);
            var other = Company("mp", out _, out _);
            // The other member's edit page does not fill in the owner's title, and posting to it
            // reports failure and leaves the row as it was.
            Assert.DoesNotContain("value=\"开业\"", other.Get("user/editnew.aspx?N_ID=" + id));
            Assert.Contains("修改失败", other.Post("user/editnew.aspx?N_ID=" + id, Form("title", "周年", "dralevia", "一周年")));
            Assert.Equal("开业", Text("select N_title from u_News where N_ID=@id", "@id", id));
            // The certificate page likewise hides the owner's organ and refuses the other member's
            // edit.
            Assert.DoesNotContain("质检局", other.Get("user/certificateinfo.aspx?ce_id=" + ce));
            Assert.Contains("修改失败", other.Post("user/certificateinfo.aspx?ce_id=" + ce, Form("txtname", "ISO14001", "txtorgan", "认证中心", "txttype", "3", "txtbegin", "2026/2/1", "txtupto", "2030/1/1")));
            Assert.Equal("ISO9001", Text("select CE_Name from u_Certificate where CE_ID=@id", "@id", ce));
        }

        [Theory]
        [InlineData(1, "supplylist", "Supply", "删除")]
        [InlineData(1, "supplylist", "Supply", "暂停")]
        [InlineData(1, "supplylist", "refurbish", "刷新")]
        [InlineData(1, "supplyisauditing", "Supply", "删除")]
        [InlineData(1, "supplynotauditing", "Supply", "删除")]
        [InlineData(1, "supplylistdated", "Supply", "删除")]
        [InlineData(1, "supplylistdated", "setadd", "重发")]
        [InlineData(1, "supplylistdated", "refurbish", "刷新")]
        [InlineData(2, "buylist", "Supply", "删除")]
        [InlineData(2, "buylist", "Supply", "暂停")]
        [InlineData(2, "buylist", "refurbish", "刷新")]
        [InlineData(2, "buylistisauditing", "Supply", "删除")]
        [InlineData(2, "buylistnotauditing", "Supply", "删除")]
        [InlineData(2, "buylistdated", "Supply", "删除")]
        [InlineData(2, "buylistdated", "setadd", "重发")]
        [InlineData(2, "buylistdated", "refurbish", "刷新")]
        [InlineData(5, "showisauditing", "show", "永久删除")]
        public void AnotherMembersItemIsLeftAlone(int mid, string page, string button, string value)
        {
            // Each case posts the owner's item, then a second member posts one button from one
            // list with the owner's id.
            var owner = Company("mp", out long uid, out _);
            Post(owner, mid, "别人的条目", "30");
            // row reads the state column and publish date joined into one string: SHI_Pause and
            // SHI_AddTime for shows, SD_IsSupply and SD_PublishDate for supply and demand. A
            // pause, refresh or resend changes it, and a delete removes the row it comes from.
            string table = mid == 1 ? "i_Supply" : mid == 2 ? "i_Demand" : "i_ShowInfo", row = mid == 5 ? "concat(SHI_Pause+0, SHI_AddTime) from i_ShowInfo where SHI_ID" : "concat(SD_IsSupply+0, SD_PublishDate) from " + table + " where SD_ID";
            string id = Text("select " + (mid == 5 ? "SHI_ID" : "SD_ID") + " from " + table + " where U_ID=@u", "@u", uid);
            // The publish date is set back to 2020, so a refresh or resend would visibly move it.
            DbPublic.ExecuteSqlNoneQuery("update " + table + " set " + (mid == 5 ? "SHI_AddTime" : "SD_PublishDate") + "='2020-01-01' where U_ID=@u", "@u", uid);
            string before = Text("select " + row + "=@id", "@id", id);
            // The id field is named SD_ID even for shows, as the show pages use it.
            Company("mp", out _, out _).Post("user/" + page + ".aspx", Form(button, value, "SD_ID", id));
            Assert.Equal(before, Text("select " + row + "=@id", "@id", id));
        }

        [Theory]
        [InlineData(1, "supplylistdated", "101")] // refreshes once the grade's time has passed since the last
        [InlineData(2, "buylist", "110")]          // refreshes until that time has passed
        [InlineData(2, "buylistdated", "110")]
        public void ARefreshKeepsToTheGradesTime(int mid, string page, string refreshed)
        {
            var b = Company("mp", out long uid, out _);
            Post(b, mid, "刷新间隔", "30");
            string table = mid == 1 ? "i_Supply" : "i_Demand", id = Text("select SD_ID from " + table + " where U_ID=@u", "@u", uid);
            // refresh sets the publish date minutesAgo back and posts a refresh. It returns 1 if
            // the date now lies within the last ten minutes, meaning the refresh took effect, else
            // 0.
            Func<int, string> refresh = minutesAgo =>
            {
                DbPublic.ExecuteSqlNoneQuery("update " + table + " set SD_PublishDate=now()-interval " + minutesAgo + " minute where SD_ID=@id", "@id", id);
                b.Post("user/" + page + ".aspx", Form("refurbish", "刷新", "SD_ID", id));
                return Text("select SD_PublishDate>now()-interval 10 minute from " + table + " where SD_ID=@id", "@id", id);
            };
            // With a 60-minute grade time, supply's expired list refreshes at 90 minutes, refuses
            // at 30 and refreshes at 90, giving 101. Demand's lists refresh at 90 and 30 and
            // refuse at 90, giving 110.
            Assert.Equal(refreshed, refresh(90) + refresh(30) + refresh(90)); // the grade's time is 60 minutes
        }

        [Theory]
        [InlineData(2)]
        [InlineData(3)]
        public void AnotherMembersItemIsNotChangedFromItsLists(int family)
        {
            // Families 2 and 3 are investment and service, both with an expired page and a refresh
            // field, which are used below.
            object[] f = Families[family];
            string table = (string)f[1], key = (string)f[2], state = (string)f[4], publish = (string)f[5], end = (string)f[6], ids = (string)f[9], button = (string)f[10];
            var owner = Company("mp", out long uid, out _);
            Post(owner, (int)f[0], "别人的条目", "30");
            string id = Text("select " + key + " from " + table + " where U_ID=@u", "@u", uid);
            Audit(table, id);
            // Both dates are set far back, so a refresh or resend would change them.
            DbPublic.ExecuteSqlNoneQuery("update " + table + " set " + publish + "='2020-01-01', " + end + "='2020-01-31' where " + key + "=@id", "@id", id);
            var other = Company("mp", out _, out _);
            string[] pages = (string[])f[8];
            // The other member tries pause on the passed list, resend on the expired list, then
            // refresh and delete on every list.
            other.Post("user/" + pages[0] + ".aspx", Form(button, f[12], ids, id));
            other.Post("user/" + pages[3] + ".aspx", Form("setadd", "重发", ids, id));
            foreach (string page in pages)
                other.Post("user/" + page + ".aspx", Form(f[14], "刷新", ids, id));
            foreach (string page in pages)
                other.Post("user/" + page + ".aspx", Form(button, f[11], ids, id));
            // State 1 and both dates unchanged show that none of those posts touched the owner's
            // row.
            Assert.Equal("1|2020-01-01 00:00:00|2020-01-31 00:00:00", Text("select concat_ws('|', " + state + "+0, " + publish + ", " + end + ") from " + table + " where " + key + "=@id", "@id", id));
        }

        [Fact]
        public void AnotherMembersJobIsNotChangedFromTheJobList()
        {
            Company("mp", out long uid, out _);
            long id = 0;
            // The job is added through the factory class rather than the page, and Add fills id by
            // ref with the new EI_ID.
            new draleviaFactory.Engageinfo().Add(new draleviaFactory.Eengageinfo { U_ID = uid, P_ID = 1, EI_Job = "焊工", EI_EndDate = DateTime.Now.AddDays(30) }, ref id);
            Audit("i_engageinfo", id);
            // EI_AddDate is set back, so a refresh from the other member would visibly move it.
            DbPublic.ExecuteSqlNoneQuery("update i_engageinfo set EI_AddDate='2020-01-01' where EI_ID=@id", "@id", id);
            var other = Company("mp", out _, out _);
            other.Post("user/engagelist.aspx", Form("engage", "暂停", "SD_ID", id));
            other.Post("user/engagelist.aspx", Form("refurbish", "刷新", "SD_ID", id));
            other.Post("user/engagelist.aspx", Form("engage", "删除", "SD_ID", id));
            // EI_Puach still 1 and the date unchanged mean the pause, refresh and delete all left
            // the row alone.
            Assert.Equal("1|2020-01-01 00:00:00", Text("select concat_ws('|', EI_Puach+0, EI_AddDate) from i_engageinfo where EI_ID=@id", "@id", id));
        }

        [Fact]
        public void AnotherMembersBrandsAndCertificatesStay()
        {
            var b = Company("mp", out long uid, out _);
            // The brand is added without a picture; only its row matters here.
            Assert.Contains("添加成功", b.Post("user/brandadd.aspx", Form("txtname", "他的牌子", "supplyid", "2", "txtsm", "说明")));
            string id = Text("select B_ID from u_Barnd where U_ID=@u", "@u", uid);
            long ce = DbPublic.Insert("insert into u_Certificate (U_ID, CE_Name, CE_Organ, CE_Type, CE_Begin, CE_Upto) values (@u, 'ISO9001', '质检局', 2, '2026-01-01', '2029-01-01')", "@u", uid);
            var other = Company("mp", out _, out _);
            other.Post("user/barndisauditinglist.aspx", Form("barnd", "删除", "sd_id", id));
            other.Post("user/brandlist.aspx", Form("barnd", "删除", "sd_id", id));
            Assert.Equal("1", Text("select count(*) from u_Barnd where B_ID=@id", "@id", id));
            other.Post("user/certificatelist.aspx", Form("isSetPause", "notopen", "sd_id", ce));
            other.Post("user/certificatelist.aspx", Form("isDelete", "Delete", "sd_id", ce));
            // CE_Isopen still reading 1 also requires the row to exist, so neither the close nor
            // the delete took effect.
            Assert.Equal("1", Text("select CE_Isopen+0 from u_Certificate where CE_ID=@id", "@id", ce));
        }
    }
}
