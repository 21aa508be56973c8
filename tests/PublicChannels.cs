/*
 * Drives the public, mostly anonymous, channel pages through fresh Browser instances and checks
 * the rendered HTML, after seeding data with the program's own BLL and factory classes or with
 * direct DbPublic inserts. Unique and the names returned by Browser.Member and Company give each
 * test its own titles, so assertions can search pages that also list other tests' rows. Job
 * postings, demands, services and brands are passed to Audit before they are searched for, and a
 * job posting is shown missing from its list until then. Signed-in browsers are used where a
 * page's answer depends on the member: buying news, seeing offer contacts, commenting and
 * ordering.
 */
using System;
using System.Text.RegularExpressions;
using draleviaCommon;
using draleviaFactory;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// The public channels (brand, company, exhibition, investment, job, machining, offer, service), keyword
    /// bidding, news and search, on items stored through the program's classes for members named "pc...".
    /// </summary>
    public class PublicChannels
    {
        /// <summary>
        /// Stores an audited news item of type nt. The title is used as both its name and its
        /// keyword, and the body is "body of " plus the title, so the content page can be checked
        /// for it. Type 1 is the channel opened by nt_id=1.
        /// </summary>
        static long News(string title, int nt = 1)
        {
            return DbPublic.Insert("insert into n_News (NT_ID, NS_NewsName, NS_NewsAuthor, NS_KeyWord, NS_NewsNote, NS_IsAuditing) values (@nt, @t, 'pcauthor', @t, @note, 1)",
                "@nt", nt, "@t", title, "@note", "body of " + title);
        }

        [Fact]
        public void ChannelHomesAndCategoryPages()
        {
            var b = new Browser();
            // Each entry is "folder:title"; Split(':') yields the channel folder and the page
            // title expected there.
            foreach (var p in new[] { "brand:品牌", "company:企业", "exhibition:展会信息", "investment:招商代理信息", "job:人才", "machining:加工信息", "offer:供求信息", "news:资讯" })
            {
                string html = b.Get(p.Split(':')[0] + "/index.aspx");
                Assert.Contains("<title>" + p.Split(':')[1] + "</title>", html);
                // Each home page calls GetSearchKey with its own folder name.
                Assert.Contains("GetSearchKey('" + p.Split(':')[0] + "')", html);
            }
            Assert.Contains("channel.aspx?nt_id=1\">行业资讯", b.Get("news/index.aspx"));

            string n = Unique("pc");
            // M_ID selects the channel for each new category: 5 for exhibitions, 3 for investment,
            // 2 for machining and 4 for services, matching the sort pages checked below.
            new BLL.ShowType().Insert(new Model.ShowTypeInfo { SHT_Name = n + "show", M_ID = 5 });
            // Insert returns no id, so the parent's SHT_ID is read back by its unique name.
            long sht = Number("select SHT_ID from i_ShowType where SHT_Name=@n", "@n", n + "show");
            // The child category hangs under the parent through SHT_ParentID.
            new BLL.ShowType().Insert(new Model.ShowTypeInfo { SHT_Name = n + "fair", SHT_ParentID = sht, M_ID = 5 });
            new BLL.InviteBusinessType().Insert(new Model.InviteBusinessTypeInfo { IT_Name = n + "agent", M_ID = 3 });
            new BLL.MachiningType().Insert(new Model.MachiningTypeInfo { MT_Name = n + "cnc", M_ID = 2 });
            new BLL.ServiceType().Insert(new Model.ServiceTypeInfo { ST_Name = n + "repair", M_ID = 4 });
            string show = b.Get("exhibition/sort.aspx");
            // The parent appears as a heading linked by its pt_id, and the child as a link beneath
            // it.
            Assert.Contains("pt_id=" + sht + "\">" + n + "show</a></h3>", show);
            Assert.Contains(">" + n + "fair</a>", show);
            Assert.Contains(n + "agent", b.Get("investment/sort.aspx"));
            Assert.Contains(n + "cnc", b.Get("machining/sort.aspx"));
            Assert.Contains(n + "repair", b.Get("service/sort.aspx"));
            // The offer, brand and job categories checked from here on are fixed rows the database
            // already holds.
            Assert.Contains("pt_id=2\">其他</a>", b.Get("offer/sort.aspx"));
            Assert.Contains("flag=brand&pt_id=1\">综合</a>", b.Get("brand/sort.aspx"));
            string jobs = b.Get("job/sort.aspx");
            Assert.Contains("<title>人才招聘</title>", jobs);
            Assert.Contains("list.aspx?p_id=6\">工程师</a>", jobs);
        }

        [Fact]
        public void ExhibitionInfoAndJobList()
        {
            Browser.Member("pc", out long uid, out string name);
            new BLL.ShowType().Insert(new Model.ShowTypeInfo { SHT_Name = name, M_ID = 5 });
            long sht = Number("select SHT_ID from i_ShowType where SHT_Name=@n", "@n", name);
            long shi;
            // The exhibition's id comes back through the out parameter.
            new BLL.Show().Insert(new Model.ShowInfo { U_ID = uid, SHT_ID = sht, SHI_Title = name + "expo", SHI_Place = "Hall " + name, SHI_Content = "about " + name }, out shi);
            string info = new Browser().Get("exhibition/info.aspx?infoid=" + shi);
            // The title repeats SHI_Title on both sides of an underscore.
            Assert.Contains("<title>" + name + "expo_" + name + "expo</title>", info);
            Assert.Contains("Hall " + name, info);
            // The hidden fields carry the item id and the type value 5; the offer page carries 1
            // in the same field.
            Assert.Contains("name=\"ids\" value=\"" + shi + "\"", info);
            Assert.Contains("name=\"type\" value=\"5\"", info);

            long ei = 0;
            // The posting ends thirty days from now, so it is still current.
            new Engageinfo().Add(new Eengageinfo { U_ID = uid, P_ID = 6, EI_Job = name + "engineer", EI_EndDate = DateTime.Now.AddDays(30) }, ref ei);
            var b = new Browser();
            // An unaudited posting is not listed, even when the keyword matches.
            Assert.DoesNotContain(name + "engineer", b.Get("job/list.aspx?keyword=" + name));
            Audit("i_engageinfo", ei);
            // Filtering by category 6 and the member's name finds exactly this posting.
            string list = b.Get("job/list.aspx?p_id=6&keyword=" + name);
            Assert.Contains("ei_id=" + ei + "\">" + name + "engineer</a>", list);
            Assert.Contains("<title>人才招聘</title>", list);
            Assert.Contains("共1条", list);
        }

        [Fact]
        public void KeywordListAndBidding()
        {
            Browser.Member("pc", out long uid, out string name);
            // A keyword already searched 7 times.
            long ki = DbPublic.Insert("insert into b_Keyword (KI_Name, KI_SearchNum) values (@n, 7)", "@n", name);
            // The bidding window opened a day ago and closes in ten days, with a base price of 10
            // and steps of 1 to 5.
            long kt = DbPublic.Insert("insert into b_KeywordTimes (KI_ID, KT_Title, KT_BeginTime, KT_EndTime, KT_BasePrice, KT_AddMin, KT_AddMax) values (@ki, @n, @b, @e, 10, 1, 5)",
                "@ki", ki, "@n", name, "@b", DateTime.Now.AddDays(-1), "@e", DateTime.Now.AddDays(10));
            // One bid of 12 by the member, which the info page shows as the highest price.
            DbPublic.ExecuteSqlNoneQuery("insert into u_UsercontestTimes (KT_ID, U_ID, UT_Money, UT_Counts, UT_Time) values (@kt, @u, 12, 1, now())", "@kt", kt, "@u", uid);

            var b = new Browser();
            Assert.Contains("action=\"list.aspx\"", b.Get("keyword/index.aspx"));
            // Searching posts the keyword to the list page, which shows its search count of 7 and
            // links to the bidding.
            string list = b.Post("keyword/list.aspx", Form("keyword", name));
            Assert.Contains("<td>" + name + "</td><td>7</td>", list);
            Assert.Contains("info.aspx?ktid=" + kt, list);
            // Listing the keyword raised KI_SearchNum by one, from 7 to 8.
            Assert.Equal(8, Number("select KI_SearchNum from b_Keyword where KI_ID=@id", "@id", ki));

            string info = b.Get("keyword/info.aspx?ktid=" + kt);
            Assert.Contains("关键字“" + name + "”的竞价", info);
            Assert.Contains("<li>" + name + " 12.00</li>", info);
            Assert.Contains("当前最高价：12.00", info);
            // A ktid that is not a number gives the message box page.
            Assert.Contains("class=\"msgbox\"", b.Get("keyword/info.aspx?ktid=x"));
        }

        [Fact]
        public void NewsChannelContentAndComments()
        {
            string n = Unique("pc");
            // The first item is stored before twenty more and the last after them, so it is the
            // oldest of the 22.
            long first = News(n + "first");
            for (int i = 0; i < 20; i++) News(n + "more" + i);
            long last = News(n + "last");
            var b = new Browser();
            string page1 = b.Get("news/channel.aspx?nt_id=1");
            Assert.Contains("<title>行业资讯</title>", page1);
            Assert.Contains("content.aspx?ns_id=" + last + "\">" + n + "last</a>", page1);
            // With the twenty-one newer items of the same type, the first one is not on page one.
            Assert.DoesNotContain(n + "first<", page1);
            Assert.Contains("channel.aspx?nt_id=1&pageindex=2\"", page1);
            // On page 2, the current page number is shown in bold.
            Assert.Contains("<b>2</b>", b.Get("news/channel.aspx?nt_id=1&pageindex=2"));

            string content = b.Get("news/content.aspx?ns_id=" + first);
            Assert.Contains("<h1>" + n + "first</h1>", content);
            Assert.Contains("body of " + n + "first", content);
            Assert.Contains("行业资讯", content);
            // The content page links to the charged-news check with type=0 and the item's nsid.
            Assert.Contains("GetChargeNews.aspx?type=0&nsid=" + first, content);

            // Code sets a verification code for this browser, so the wrong value "x" that follows
            // is refused.
            b.Code();
            Assert.Equal("验证码错误.", b.Get("news/GetNewsDiscuss.aspx?ns_id=" + first + "&ND_Content=hi&txtCode=x"));
            // Code returns the browser's current code, which a comment must send back as txtCode.
            string code = b.Code();
            Assert.Equal("OK", b.Get("news/GetNewsDiscuss.aspx?ns_id=" + first + "&U_Name=" + n + "guest&ND_Content=" + n + "said&txtCode=" + code));
            // a code counts once
            Assert.Equal("验证码错误.", b.Get("news/GetNewsDiscuss.aspx?ns_id=" + first + "&U_Name=" + n + "guest&ND_Content=" + n + "again&txtCode=" + code));
            var m = Browser.Member("pc", out long uid, out string name);
            // A signed-in member comments without U_Name and is shown by name as a link.
            Assert.Equal("OK", m.Get("news/GetNewsDiscuss.aspx?ns_id=" + first + "&ND_Content=" + name + "said&txtCode=" + m.Code()));
            string top = b.Get("news/GetNewsDiscuss.aspx?type=0&ns_id=" + first);
            // A guest comment shows the given U_Name in bold with the guest marker.
            Assert.Contains("<strong>" + n + "guest</strong>(游客)", top);
            Assert.Contains(">" + name + "</a></strong>", top);
            string all = b.Get("news/comment.aspx?ns_id=" + first);
            // The comment page counts both comments, the guest's and the member's.
            Assert.Contains("的评论（2）", all);
            Assert.Contains(n + "said", all);
            Assert.Contains("u_name=" + name + "\">" + name + "</a>", all);
            // An item with no comments shows the empty-list text.
            Assert.Contains("<dd>没有评论信息！</dd>", b.Get("news/GetNewsDiscuss.aspx?type=0&ns_id=" + last));
        }

        [Fact]
        public void ChargedNewsIsSoldToMembersOnce()
        {
            long ns = News(Unique("pc"));
            // The first item is made charged at 5 web money; the item created on the next line is
            // free.
            DbPublic.ExecuteSqlNoneQuery("insert into n_ChargeNewsSet (NS_ID, CN_ConsumeWebMoney) values (@ns, 5)", "@ns", ns);
            // A free item answers ok$0, even for an anonymous browser.
            Assert.Equal("ok$0", new Browser().Get("news/GetChargeNews.aspx?type=0&nsid=" + News(Unique("pc"))));
            // A charged item answers err$0 to an anonymous browser, and a purchase from one
            // answers err$-3.
            Assert.Equal("err$0", new Browser().Get("news/GetChargeNews.aspx?type=0&nsid=" + ns));
            Assert.Equal("err$-3", new Browser().Get("news/GetChargeNews.aspx?type=1&ns_id=" + ns + "&webmoney=5&money=0"));

            var b = Browser.Member("pc", out long uid, out string name);
            // A member with no money is told err$-1 together with the price of 5 and the amount 0.
            Assert.Equal("err$-1$5$0", b.Get("news/GetChargeNews.aspx?type=0&nsid=" + ns));
            Assert.Equal("err$-1", b.Get("news/GetChargeNews.aspx?type=1&ns_id=" + ns + "&webmoney=5&money=0"));
            // Credits the member's virtual account with 8, enough for the price of 5 with 3 left,
            // as checked below.
            UserFictitiouCount.updateUserFictitiouCount(uid, 8);
            Assert.Equal("ok$1", b.Get("news/GetChargeNews.aspx?type=1&ns_id=" + ns + "&webmoney=5&money=0"));
            // After the purchase, the check answers ok$1 without charging again: 8 minus 5 leaves
            // 3, and one consumption row of 5 is stored.
            Assert.Equal("ok$1", b.Get("news/GetChargeNews.aspx?type=0&nsid=" + ns));
            Assert.Equal(3, Number("select C_LeftMoney from u_FictitiouCount where U_ID=@u", "@u", uid));
            Assert.Equal(5, Number("select FC_Money from u_FictitiouConsumption where U_ID=@u", "@u", uid));
        }

        [Fact]
        public void SearchByKeywordCategoryAndArea()
        {
            Company("pc", out long uid, out string name);
            // The company is placed in province 19, which the search below filters on.
            DbPublic.ExecuteSqlNoneQuery("update u_UserInfo set Province_ID=19 where U_ID=@u", "@u", uid);
            // Offer's default type is the one seller_search lists; the next call passes 2, which
            // buyer_search lists.
            long sell = Offer(uid, name + "pump");
            long buy = Offer(uid, name + "valve", 2);
            // The unaudited offer must not appear in any search.
            Offer(uid, name + "unaudited", audited: false);

            var b = new Browser();
            // The keyword, type 2 and province 19 together match only the audited pump offer.
            string found = b.Get("search/seller_search.aspx?flag=offer&pt_id=2&provinceid=19&keyword=" + name);
            Assert.Contains("sell.aspx?flag=offer&infoid=" + sell + "\">" + name + "pump</a>", found);
            Assert.Contains(name + "公司", found);
            Assert.DoesNotContain(name + "valve", found);
            Assert.DoesNotContain(name + "unaudited", found);
            Assert.Contains("共1条", found);
            // The page title is the keyword searched for.
            Assert.Contains("<title>" + name + "</title>", found);
            // Searching province 1 leaves out an offer from province 19.
            Assert.DoesNotContain(name + "pump<", b.Get("search/seller_search.aspx?flag=offer&provinceid=1&keyword=" + name));
            Assert.Contains(name + "valve</a>", b.Get("search/buyer_search.aspx?flag=offer&keyword=" + name));

            // A fresh Unique keyword matches nothing, so the page shows a count of 0 and the
            // not-found text.
            string none = b.Get("search/seller_search.aspx?flag=offer&keyword=" + Unique("pc"));
            Assert.Contains("共0条", none);
            Assert.Contains("没有找到相关信息。", none);
        }

        [Fact]
        public void TheCompanyChannelListsANewMember()
        {
            Company("pc", out _, out string name);
            // The company's name is listed with the company suffix.
            Assert.Contains(name + "公司</a>", new Browser().Get("search/seller_search.aspx?flag=company&keyword=" + name));
        }

        [Fact]
        public void TheCompanyChannelLeavesOutIndividuals()
        {
            Browser.Member("pc", out _, out string person, false);
            Company("pc", out _, out string name);
            // the whole list, newest first: the company, not the individual who signed up just before it
            string html = new Browser().Get("search/seller_search.aspx?flag=company");
            // The company appears, and the individual is not linked by name.
            Assert.Contains("u_name=" + name + "\">" + name + "公司</a>", html);
            Assert.DoesNotContain("u_name=" + person + "\"", html);
        }

        [Fact]
        public void MachiningSearchForAllDatesFindsTheItem()
        {
            Company("pc", out long uid, out string name);
            long id;
            // SD_Flag 4 with an end date thirty days ahead is the demand that the machining search
            // finds.
            new Demand().Add(new EDemand { U_ID = uid, SD_Title = name + "cnc", SD_Flag = 4, SD_EndDate = DateTime.Now.AddDays(30) }, out id);
            Audit("i_Demand", id);
            // date=0 and provinceid=0 leave out the date and area filters.
            Assert.Contains(name + "cnc</a>", new Browser().Get("search/seller_search.aspx?flag=machining&keyword=" + name + "&provinceid=0&date=0"));
        }

        [Fact]
        public void BuyersFindServiceSeekersAndBrandsTheirCategory()
        {
            Browser.Member("pc", out long uid, out string name);
            long offer, seek, brand = 0;
            // S_Flag 9 is an offered service and 10 a sought one; both end nine days from now.
            ServiceInfo.Insert(new EsrviecInfo { U_ID = uid, S_Title = name + "offers", S_Flag = 9, S_EndTime = DateTime.Now.AddDays(9) }, out offer);
            ServiceInfo.Insert(new EsrviecInfo { U_ID = uid, S_Title = name + "seeks", S_Flag = 10, S_EndTime = DateTime.Now.AddDays(9) }, out seek);
            Audit("i_ServiceInfo", offer);
            Audit("i_ServiceInfo", seek);
            var b = new Browser();
            // The buyer search lists only the sought service; the seller search lists the offered
            // one.
            string buyers = b.Get("search/buyer_search.aspx?flag=service&keyword=" + name);
            Assert.Contains(name + "seeks</a>", buyers);
            Assert.DoesNotContain(name + "offers", buyers);
            Assert.Contains(name + "offers</a>", b.Get("search/seller_search.aspx?flag=service&keyword=" + name));

            // The brand is filed under category 2, whose name becomes the list page's title.
            new Brand().add(new EBrand { U_ID = uid, PT_ID = 2, B_Type = name + "mark" }, ref brand);
            Audit("u_Barnd", brand);
            string brands = b.Get("search/seller_search.aspx?flag=brand&pt_id=2");
            Assert.Contains("<title>其他</title>", brands);
            Assert.Contains("b_id=" + brand + "\">" + name + "mark</a>", brands);
        }

        [Fact]
        public void OfferPageAndCompare()
        {
            Browser.Member("pc", out long uid, out string name);
            // Two offers, so the compare page can show them side by side.
            long a = Offer(uid, name + "pump"), c = Offer(uid, name + "hose");
            var b = new Browser();
            string sell = b.Get("search/sell.aspx?flag=offer&infoid=" + a);
            Assert.Contains("<h1>" + name + "pump</h1>", sell);
            // Price and unit come from the values Offer stores and are shown as price/unit.
            Assert.Contains("价格：2.50/box", sell);
            Assert.Contains("orderadd.aspx?flag=offer&infoid=" + a, sell);
            Assert.Contains("name=\"ids\" value=\"" + a + "\"", sell);
            Assert.Contains("name=\"type\" value=\"1\"", sell);
            Assert.Contains("我对您在", sell);
            // Without an infoid, the page shows the message box.
            Assert.Contains("class=\"msgbox\"", b.Get("search/sell.aspx?flag=offer"));

            // compare.aspx takes the ids as a comma-separated list and shows one row for each.
            string compare = b.Get("search/compare.aspx?flag=offer&id=" + a + "," + c);
            Assert.Contains("<th>" + name + "pump</th><td>2.50/box</td>", compare);
            Assert.Contains("<th>" + name + "hose</th>", compare);
        }

        [Fact]
        public void OfferContactIsShownToTheGradesAllowedIt()
        {
            Company("pc", out long uid, out string name);
            long id = Offer(uid, name + "valve");
            // This member keeps the grade given at sign-up.
            var allowed = Browser.Member("pc", out _, out _);
            var refused = Browser.Member("pc", out long rid, out _);
            // no page sets a grade's rights: the refused member's grade may not see supply contacts
            long grade = DbPublic.Insert("insert into b_UserGrade (UG_Name) values (@n)", "@n", Unique("pcg"));
            // Stores a rights row that refuses supply contacts to the new grade, then moves the
            // refused member into that grade.
            DbPublic.ExecuteSqlNoneQuery("insert into b_UserGradePopedom (UG_ID, UGP_IsSupplyLinkMathod) values (@g, 0); update u_User set UG_ID=@g where U_ID=@u", "@g", grade, "@u", rid);
            string page = allowed.Get("search/sell.aspx?flag=offer&infoid=" + id);
            // The page itself does not carry the contact name; the script's UpDataNum call fetches
            // it.
            Assert.DoesNotContain("张三", page);
            // the page's script asks UpDataNum for the contact block of its module
            string ask = Regex.Match(page, "\"/(UpDataNum.aspx\\?[^\"]*)\"").Groups[1].Value;
            Assert.Equal("UpDataNum.aspx?Supply_ID=" + id + "&moduleflag=selloffer", ask);
            // The answer is comma-separated: field 1 holds the contact block and field 4 is 1 when
            // the contact is shown and 0 when it is refused.
            string[] answer = allowed.Get(ask).Split(',');
            Assert.Contains("<a href=\"" + Browser.Site + "shop/" + name + "/index.aspx\" class=\"company\">" + name + "公司</a>", answer[1]);
            Assert.Contains("张三", answer[1]);
            Assert.Equal("1", answer[4]);
            answer = refused.Get(ask).Split(',');
            // The refused member gets an empty contact block and a flag of 0.
            Assert.Equal("", answer[1]);
            Assert.Equal("0", answer[4]);
        }

        [Fact]
        public void OrderOnAnOffer()
        {
            var s = Browser.Member("pc", out long seller, out string sname);
            var b = Browser.Member("pc", out long buyer, out _);
            long sd = Offer(seller, sname + "pump");
            // The order page shows the offer's title and carries its SD_ID in a hidden field, read
            // back from b.Html.
            Assert.Contains("订购：" + sname + "pump", b.Get("search/orderadd.aspx?flag=offer&infoid=" + sd));
            Assert.Contains("name=\"sd_id\" value=\"" + sd + "\"", b.Html);
            // The query ends with an empty Code, so each call below can append a code.
            string order = "search/GetOrderForm.aspx?sd_id=" + sd + "&Number=4&lxr=Li&guobie=86&quhao=20&haoma=5550000&fenjihao=&lxdz=Road+1&Code=";
            b.Code();
            // A wrong code answers CodeErr.
            Assert.Equal("CodeErr", b.Get(order + "x"));
            // The seller ordering from its own offer gets Err1, even with a valid code.
            Assert.Equal("Err1", s.Get(order + s.Code()));
            // An empty Number gives Err2 and an offer that ended yesterday gives Err3; each call
            // sends a fresh, valid code.
            Assert.Equal("Err2", b.Get(order.Replace("Number=4", "Number=") + b.Code()));
            Assert.Equal("Err3", b.Get(order.Replace("sd_id=" + sd, "sd_id=" + Offer(seller, sname + "old", days: -1)) + b.Code()));
            string given = b.Code();
            Assert.Equal("OK", b.Get(order + given));
            // The code that placed the order is spent, so sending it again answers CodeErr.
            Assert.Equal("CodeErr", b.Get(order + given));

            var row = DbPublic.ExecuteSqlQuery("select * from o_OrderForm where SD_ID=@sd", "@sd", sd).Rows;
            // Only the one accepted order was stored.
            Assert.Equal(1, row.Count);
            Assert.Equal(seller, Convert.ToInt64(row[0]["OF_UID"]));
            Assert.Equal(buyer, Convert.ToInt64(row[0]["Customer_ID"]));
            // The order money is the quantity times the price: 4 × 2.50 = 10.
            Assert.Equal(10m, Convert.ToDecimal(row[0]["OF_Money"]));
            Assert.Equal("Li", row[0]["LinkMan"]);
            string code = row[0]["OF_Code"].ToString();
            // The order code is today's date in yyyyMMdd followed by four digits.
            Assert.Matches("^" + DateTime.Now.ToString("yyyyMMdd") + "[0-9]{4}$", code);
            // Both the seller and the buyer receive a message that opens with the order code.
            Assert.Equal(2, Number("select count(*) from u_Message where M_Content like @c and UR_ID in (@s, @b)", "@c", "订单：" + code + "%", "@s", seller, "@b", buyer));
        }

        [Fact]
        public void CommentsShowTheirTextAsWritten()
        {
            long ns = News(Unique("pc"));
            var b = new Browser();
            // The name "Tom & Jerry" and the text "1 < 2" are sent URL-encoded.
            Assert.Equal("OK", b.Get("news/GetNewsDiscuss.aspx?ns_id=" + ns + "&U_Name=Tom+%26+Jerry&ND_Content=1+%3C+2&txtCode=" + b.Code()));
            string top = b.Get("news/GetNewsDiscuss.aspx?type=0&ns_id=" + ns);
            // Both are HTML-escaped once, in the top list and on the comment page alike.
            Assert.Contains("<strong>Tom &amp; Jerry</strong>(游客)", top);
            Assert.Contains("<dt>1 &lt; 2</dt>", top);
            Assert.Contains("<dd>Tom &amp; Jerry(游客)", b.Get("news/comment.aspx?ns_id=" + ns));
        }

        [Fact]
        public void OfferContactShowsTheCompanyNameAsWritten()
        {
            Company("pc", out long uid, out string name);
            // A company name containing an ampersand.
            DbPublic.ExecuteSqlNoneQuery("update u_UserInfo set UI_Name=@n where U_ID=@id", "@n", name + " & Co", "@id", uid);
            long id = Offer(uid, name + "valve");
            var b = Browser.Member("pc", out _, out _);
            // The contact answer escapes the ampersand once within the company link.
            Assert.Contains("class=\"company\">" + name + " &amp; Co</a>", b.Get("UpDataNum.aspx?Supply_ID=" + id + "&moduleflag=selloffer"));
        }
    }
}
