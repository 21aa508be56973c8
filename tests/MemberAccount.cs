/*
 * Tests the company member centre through Browser instances signed in as fresh members made by
 * Browser.Member, so tests do not share accounts. Fixtures are written straight through the BLL,
 * draleviaFactory and DbPublic calls rather than through pages. Results are read back with Scalar,
 * Number and Text queries against the same tables the pages use. Order builds an order between two
 * members at a chosen state, and MessageTo stores a message. Many tests have one member act on
 * another member's record, then read the database to show that the record was left as it was.
 */
using System;
using draleviaCommon;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// The company member centre: account, orders, messages and favourites, money, keyword bidding, résumés received.
    /// </summary>
    public class MemberAccount
    {
        /// <summary>An order of buyer for a supply of seller, as search/orderadd stores it, at state type.</summary>
        static long Order(long seller, long buyer, string code, int type)
        {
            // The supply is stored unaudited and titled "bolts " plus the code, so order pages can
            // be searched for that title.
            long sd = Offer(seller, "bolts " + code, audited: false);
            long of;
            // OF_Money 10 equals price 2.5 times number 4. The type argument sets the starting
            // state; the full-walk test starts at 1, the state before the seller sets carriage.
            new BLL.OrderForm().Insert(out of, new Model.o_OrderForm { OF_Code = code, SD_ID = sd, OF_UID = seller, Customer_ID = buyer, OF_Price = 2.5m, OF_Number = 4,
                OF_Money = 10, OF_Type = type, OF_Achieye = true, OF_BeginTime = DateTime.Now, OF_AdateTime = DateTime.Now.AddDays(30), LinkMan = "Li" });
            return of;
        }

        static long OrderType(long of)
        {
            // Reads the state from the table, so each step is checked apart from whatever the page
            // reports.
            return Number("select OF_Type from o_OrderForm where OF_ID=@id", "@id", of);
        }

        [Fact]
        public void CentrePagesAskAVisitorToSignIn()
        {
            // One browser with no member cookie visits every page, so each page must turn a
            // visitor away by itself.
            var b = new Browser();
            foreach (string page in new[] { "user/index", "user/edituserinfo", "user/receivemessagelist", "user/cashacount", "user/searchkeyword", "user/resume",
                "user/infoselect", "user/dis_post_step_2", "user/supplylist", "user/brandadd", "user/engageadd", "user/certificatelist", "user/addnews",
                "user/FictitiouConsumptionInfo", "person/cashacount" })
            {
                string html = b.Get(page + ".aspx");
                Assert.Contains("您还没有登录", html);
                Assert.Contains(Browser.Site + "login.aspx", html);
            }
            // After the loop, b.Html holds the last page fetched, person/cashacount. It must
            // redirect to login and must not render the cash account list.
            Assert.Contains("url=" + Browser.Site + "login.aspx", b.Html);
            Assert.DoesNotContain("现金帐号列表</h1>", b.Html);
            // These two pages answer a visitor with a different message from the pages above.
            foreach (string page in new[] { "orderbuylist", "favoriteallbusinesslist" })
                Assert.Contains("您没有登录！", b.Get("user/" + page + ".aspx"));
        }

        [Fact]
        public void AccountDetailsPasswordAndShopTemplate()
        {
            // Member signs the new member up with password pass123, which the password checks
            // below rely on.
            var b = Browser.Member("ma", out long uid, out string name);
            Assert.Contains("欢迎您，" + name, b.Get("user/index.aspx"));
            Assert.Contains("资料完善成功", b.Post("user/edituserinfo.aspx", Form("companyname", "Acme " + name, "linkman", "Li Lei", "sext", "1", "email", name + "@example.com",
                "guohao", "86", "quhao", "10", "haoma", "5550000", "lbMobile", "13900000000", "txtarea", "1 Road", "txtpostcard", "100000")));
            Assert.Contains("资料完善成功", b.Post("user/edituserinfomore.aspx", Form("companyname", "Acme " + name, "pt", "bolts", "pt1", "nuts", "companynian", "1999", "renshu", "50")));
            string info = b.Get("user/registerinfo.aspx");
            Assert.Contains("Acme " + name, info);
            Assert.Contains("bolts,nuts", info);
            // The phone shows as its three fields joined by hyphens: 86, 10 and 5550000 give
            // 86-10-5550000.
            Assert.Contains("86-10-5550000", info);

            Assert.Contains("修改成功", b.Post("user/individualinfo.aspx", Form("type", "insert", "txtname", "Li Lei", "sext", "1", "provinceid", "0", "citytypeid", "0", "areatypeid", "0", "txtMobile", "139")));
            Assert.Contains("value=\"Li Lei\"", b.Get("user/individualinfo.aspx"));
            // Saving individual info must leave the email set earlier through edituserinfo
            // unchanged.
            Assert.Equal(name + "@example.com", Scalar("select U_Email from u_User where U_ID=@id", "@id", uid));

            // A wrong old password is refused first, so the second post still starts from pass123.
            Assert.Contains("原密码不正确", b.Post("user/edituserpassword.aspx", Form("oldpad", "wrong", "pwd", "new456")));
            Assert.Contains("修改成功", b.Post("user/edituserpassword.aspx", Form("oldpad", "pass123", "pwd", "new456")));
            // The stored password must equal Utils.MD5 of the new one.
            Assert.Equal(Utils.MD5("new456"), Scalar("select U_PassWord from u_User where U_ID=@id", "@id", uid));

            Assert.Contains("value=\"default\"", b.Get("user/selectshoptemp.aspx"));
            Assert.Contains("选择网店模板成功", b.Post("user/selectshoptemp.aspx", Form("tempname", "default")));
            Assert.Equal("default", Scalar("select U_TempName from u_User where U_ID=@id", "@id", uid));
        }

        [Fact]
        public void SellerAndBuyerTakeAnOrderThroughEveryState()
        {
            var s = Browser.Member("ma", out long seller, out _);
            var b = Browser.Member("ma", out long buyer, out string bname);
            // The code takes eight characters of the buyer's name after its first two, so it
            // differs between runs and can be searched for in the order lists.
            string code = "MA" + bname.Substring(2, 8);
            // Starting at state 1 lets the test walk every transition in turn.
            long of = Order(seller, buyer, code, 1);
            Assert.Contains(code, b.Get("user/orderbuylist.aspx"));
            Assert.Contains(code, s.Get("user/ordersalelist.aspx"));
            Assert.Contains("ordersaleinfo.aspx?OF_ID=" + of, s.Get("user/orderlist.aspx?OF_ID=" + of));
            Assert.Contains("修改订单 " + code, s.Get("user/ordersaleinfo.aspx?OF_ID=" + of));

            // The seller's edit of price, number and carriage moves the order from state 1 to
            // state 2.
            Assert.Contains("修改成功", s.Post("user/ordersaleinfo.aspx?OF_ID=" + of, Form("txtPrice", "3", "txtNumber", "5", "txtCarriage", "12", "cbear", "1", "cbegin", "0")));
            Assert.Equal(2, OrderType(of));
            // Money is price times number, without the carriage: 3 × 5 = 15. The carriage of 12
            // and who bears it go into their own columns.
            Assert.Equal(15m, Convert.ToDecimal(Scalar("select OF_Money from o_OrderForm where OF_ID=@id and OF_Carriage=12 and OF_CBear=1", "@id", of)));
            Assert.Contains("等待您确认运费", b.Get("user/orderlist.aspx?OF_ID=" + of));
            // Each later step posts type equal to the current state. The order then moves 2 to 3
            // on payment, 3 to 4 when the seller confirms money, 4 to 5 on shipping, 5 to 6 on
            // receipt, and 6 to 10 on finishing.
            Assert.Contains("成功确认已经付款", b.Post("user/orderbuyinfo.aspx?OF_ID=" + of + "&type=2", Form("pay", "1")));
            Assert.Equal(3, OrderType(of));
            Assert.Contains("onupdateof(" + of + ",3)", s.Get("user/orderlist.aspx?OF_ID=" + of));
            Assert.Contains("成功确认已经收款", s.Post("user/ordersaleinfo.aspx?OF_ID=" + of + "&type=3", Form("money", "1")));
            Assert.Equal(4, OrderType(of));
            Assert.Contains("成功确认已经发货", s.Post("user/ordersaleinfo.aspx?OF_ID=" + of + "&type=4", Form("goods", "1")));
            Assert.Equal(5, OrderType(of));
            // The money-received and shipped steps must also stamp their times.
            Assert.Equal(1, Number("select count(*) from o_OrderForm where OF_ID=@id and OF_AmoneyTime is not null and OF_BgoodsTime is not null", "@id", of));
            Assert.Contains("成功确认已经收货", b.Post("user/orderbuyinfo.aspx?OF_ID=" + of + "&type=5", Form("receive", "1")));
            Assert.Equal(6, OrderType(of));
            Assert.Contains("交易完成", b.Post("user/orderbuyinfo.aspx?OF_ID=" + of + "&type=6", Form("finish", "1")));
            Assert.Equal(10, OrderType(of));
            // At state 10 the order leaves the running buy list and shows in both parties'
            // finished lists.
            Assert.Contains(code, b.Get("user/orderbuythrulist.aspx"));
            Assert.DoesNotContain(code, b.Get("user/orderbuylist.aspx"));
            Assert.Contains(code, s.Get("user/ordersalethrulist.aspx"));

            // The buyer can still change the number at state 10. Money is recomputed from the
            // seller's price: 8 × 3 = 24.
            Assert.Contains("订货数量修改成功", b.Post("user/orderbuyinfo.aspx?OF_ID=" + of, Form("txtNumber", "8", "txtLinkMan", "Wang")));
            Assert.Equal(24m, Convert.ToDecimal(Scalar("select OF_Money from o_OrderForm where OF_ID=@id", "@id", of)));
        }

        [Fact]
        public void AnOrderCannotSkipAStateNorBeMovedByAnother()
        {
            var s = Browser.Member("ma", out long seller, out _);
            var b = Browser.Member("ma", out long buyer, out _);
            var o = Browser.Member("ma", out long other, out string n);
            // Seller, buyer and an unrelated third member share one order that starts at state 1.
            long of = Order(seller, buyer, "MB" + n.Substring(2, 8), 1);
            // not paid before the seller adds the carriage, not received nor shipped before it is paid; the terms are the seller's
            Assert.Contains("修改失败", b.Post("user/orderbuyinfo.aspx?OF_ID=" + of + "&type=2", Form("pay", "1")));
            Assert.Contains("修改失败", b.Post("user/orderbuyinfo.aspx?OF_ID=" + of + "&type=5", Form("receive", "1")));
            Assert.Contains("修改失败", s.Post("user/ordersaleinfo.aspx?OF_ID=" + of + "&type=4", Form("goods", "1")));
            // A member who is not the seller cannot change the terms through the seller's page.
            Assert.Contains("修改失败", o.Post("user/ordersaleinfo.aspx?OF_ID=" + of, Form("txtPrice", "1")));
            Assert.Contains("您不能查看此订单", b.Get("user/ordersaleinfo.aspx?OF_ID=" + of));
            // None of the refused posts above moved the order off state 1.
            Assert.Equal(1, OrderType(of));
            // The state is set to 2, where payment is the next allowed step. The refusal below can
            // then only come from the payer not being the buyer, not from the state.
            new BLL.OrderForm().UpdateType(" where OF_ID=" + of, "o_OrderForm", " OF_Type=2");
            Assert.DoesNotContain("成功确认已经付款", o.Post("user/orderbuyinfo.aspx?OF_ID=" + of + "&type=2", Form("pay", "1")));
            Assert.Contains("没有权限修改此订单", o.Post("user/orderbuyinfo.aspx?OF_ID=" + of, Form("txtNumber", "99")));
            // The outsider's pay and number posts left the order at state 2.
            Assert.Equal(2, OrderType(of));
            Assert.Contains("您不能查看此订单", o.Get("user/orderlist.aspx?OF_ID=" + of));
        }
        [Fact]
        public void MessagesBetweenMembersAndFavourites()
        {
            var s = Browser.Member("ma", out long seller, out _);
            var b = Browser.Member("ma", out long buyer, out string bname);
            long of = Order(seller, buyer, "MC" + bname.Substring(2, 8), 1);
            string title = "ship " + bname;
            Assert.Contains("给卖家留言", b.Get("user/ordermessageinfo.aspx?of_id=" + of));
            Assert.Contains("留言成功", b.Post("user/ordermessageinfo.aspx?of_id=" + of, Form("messtitle", title, "admincontent", "when do you ship")));
            // The message id is found by sender U_ID and recipient UR_ID, for use on the detail,
            // reply and delete pages.
            long mid = Number("select M_ID from u_Message where U_ID=@u and UR_ID=@r", "@u", buyer, "@r", seller);
            Assert.Contains(title, b.Get("user/sendmessagelist.aspx"));
            Assert.Contains(title, s.Get("user/receivemessagelist.aspx"));
            Assert.Contains("when do you ship", s.Get("user/receivemessageinfo.aspx?M_ID=" + mid));
            // M_HasReply is checked right after the recipient opened the message, so it must
            // already be true by then.
            Assert.Equal(true, Scalar("select M_HasReply from u_Message where M_ID=@id", "@id", mid));
            Assert.Contains("回复成功", s.Post("user/receivemessageinfo.aspx?M_ID=" + mid, Form("messageinfotitle", "re " + title, "rcontent", "tomorrow")));
            Assert.Contains("re " + title, b.Get("user/receivemessagelist.aspx"));
            // The sender's own view of the message shows the viewed marker once the recipient has
            // opened it.
            Assert.Contains("已查看", b.Get("user/sendmessageinfo.aspx?M_ID=" + mid));
            // another member's message is not shown
            Assert.DoesNotContain("when do you ship", b.Get("user/receivemessageinfo.aspx?M_ID=" + mid));
            // The recipient deletes the message by posting its id with the delete button's value,
            // and the row must then be gone.
            Assert.Contains("删除成功", s.Post("user/receivemessagelist.aspx", Form("sd_id", mid.ToString(), "message", "删除")));
            Assert.Null(Scalar("select M_ID from u_Message where M_ID=@id", "@id", mid));

            Assert.Contains("留言成功", b.Post("user/postadministratormessage.aspx", Form("messtitle", "to admin " + bname, "admincontent", "hello")));
            // A message to the administrator is stored with sender type administrator.
            Assert.Equal("administrator", Scalar("select M_SenderType from u_Message where U_ID=@u and M_Title=@t", "@u", buyer, "@t", "to admin " + bname));

            long sd = Number("select SD_ID from o_OrderForm where OF_ID=@id", "@id", of);
            // a message left on the seller's offer, as message.aspx stores it
            int offer = 0;
            // With sender type "1", UR_ID holds the supply's SD_ID rather than a member id. The
            // seller receives the message as the supply's owner, and the buyer cannot open it.
            new draleviaFactory.Message().Add(new draleviaFactory.EMessage { U_ID = buyer, UR_ID = sd, M_SenderType = "1", M_Title = "price " + bname }, ref offer);
            Assert.Contains("price " + bname, s.Get("user/receivemessageinfo.aspx?M_ID=" + offer));
            Assert.DoesNotContain("price " + bname, b.Get("user/receivemessageinfo.aspx?M_ID=" + offer));
            string offers = s.Get("user/receiveoffermessagelist.aspx");
            Assert.Contains("price " + bname, offers);
            // The offer message list shows the supply's title next to each message.
            Assert.Contains("bolts MC" + bname.Substring(2, 8), offers);
            // A favourite with DescTabName i_Supply points at the supply, so the favourites list
            // shows the supply's title.
            new draleviaFactory.Favorite().Add(new draleviaFactory.EFavorite { U_ID = buyer, DescTabID = sd, DescTabName = "i_Supply" });
            long fa = Number("select Fa_ID from u_Favorite where U_ID=@u", "@u", buyer);
            Assert.Contains("bolts MC" + bname.Substring(2, 8), b.Get("user/favoritelist.aspx"));
            // The favourite is deleted by its Fa_ID, and the row must then be gone.
            Assert.Contains("删除成功", b.Post("user/favoritelist.aspx", Form("sd_id", fa.ToString(), "buy", "删除")));
            Assert.Null(Scalar("select Fa_ID from u_Favorite where Fa_ID=@id", "@id", fa));
        }

        [Fact]
        public void RemitInvoiceAndTheCashAccount()
        {
            var b = Browser.Member("ma", out long uid, out string name);
            Assert.Contains("银行汇款", b.Get("user/paymathod.aspx"));
            // A non-numeric R_Money must store no remit row, so the assert checks the table rather
            // than the page.
            b.Post("user/remit.aspx", Form("R_Name", name, "R_Time", "2026-12-01", "R_Money", "many", "R_Bank", "BOC"));
            Assert.Null(Scalar("select R_ID from u_Remit where U_ID=@u", "@u", uid));
            Assert.Contains("汇款确认信息发送成功", b.Post("user/remit.aspx", Form("R_Name", name, "R_Time", "2026-12-01", "R_Money", "300", "R_Bank", "BOC")));
            Assert.Equal(300m, Convert.ToDecimal(Scalar("select R_Money from u_Remit where U_ID=@u", "@u", uid)));
            Assert.Contains("申请成功", b.Post("user/invoice.aspx", Form("I_Title", "Acme " + name, "I_Money", "12.5", "I_Name", name)));
            Assert.Equal(12.5m, Convert.ToDecimal(Scalar("select I_Money from u_Invoice where I_Title=@t", "@t", "Acme " + name)));

            // the administrator credits the remit, then the member pays 5 for a news item
            draleviaFactory.UserRemit.updatemoney(uid, 300);
            new BLL.ChargeNews().ConsumeUpdateMoney(uid, 77, 0, 5);
            // The 300 credited less the 5 spent leaves 295.00. The consumption page names the news
            // item by its id, 77.
            Assert.Contains("295.00", b.Get("user/cashacount.aspx"));
            string used = b.Get("user/consumptioninfo.aspx");
            Assert.Contains("阅读收费新闻 77", used);
            Assert.Contains("5.00", used);
        }

        [Fact]
        public void KeywordBidsRunningWonAndLost()
        {
            var b = Browser.Member("ma", out long uid, out string name);
            // The second member only serves as the winner of the lost period.
            Browser.Member("ma", out long other, out _);
            // The keyword carries the member's name, so its search finds only this test's periods.
            long ki = DbPublic.Insert("insert into b_Keyword (KI_Name, KI_SearchNum) values (@n, 30)", "@n", "kw" + name);
            // period takes begin and end as days from now and sets KT_EndSign when the end is
            // already past; winner goes into U_ID1. Example: period("won", -20, -10, uid) ended
            // ten days ago with this member winning.
            Func<string, int, int, long, long> period = (title, from, to, winner) => DbPublic.Insert("insert into b_KeywordTimes (KI_ID, KT_Title, KT_BeginTime, KT_EndTime,"
                + " KT_BasePrice, KT_EndSign, KT_EndPrice, U_ID1) values (@ki, @t, @b, @e, 10, @end, 20, @w)", "@ki", ki, "@t", title + name,
                "@b", DateTime.Now.AddDays(from), "@e", DateTime.Now.AddDays(to), "@end", to < 0, "@w", winner);
            // The member bids 15 once in every period. Which page lists a period then depends on
            // whether it has ended and who won it.
            foreach (long kt in new[] { period("running", -1, 10, 0), period("won", -20, -10, uid), period("lost", -20, -10, other) })
                DbPublic.ExecuteSqlNoneQuery("insert into u_UsercontestTimes (KT_ID, U_ID, UT_Money, UT_Counts, UT_Time) values (@kt, @u, 15, 1, now())", "@kt", kt, "@u", uid);

            // Search lists only periods still open, so the closed won period is absent.
            string found = b.Post("user/searchkeyword.aspx", Form("keyword", "kw" + name));
            Assert.Contains("running" + name, found);
            Assert.DoesNotContain("won" + name, found);
            string now = b.Get("user/keywordjoinnow.aspx");
            Assert.Contains("running" + name, now);
            Assert.DoesNotContain("lost" + name, now);

            // Without a date range the page asks for one.
            Assert.Contains("请选择你要查看记录的时间段", b.Get("user/userkeywordinfo.aspx"));
            // The last 30 days cover both closed periods, which ran from 20 to 10 days ago.
            var range = Form("begintime", DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd"), "endtime", DateTime.Now.ToString("yyyy-MM-dd"));
            string won = b.Post("user/userkeywordinfo.aspx", range);
            Assert.Contains("won" + name, won);
            Assert.DoesNotContain("lost" + name, won);
            // The aborted-bids page shows only closed periods that another member won.
            string lost = b.Post("user/keywordabortedinfo.aspx", range);
            Assert.Contains("lost" + name, lost);
            Assert.DoesNotContain("won" + name, lost);
        }

        [Fact]
        public void ResumesReceivedForAJob()
        {
            var c = Browser.Member("ma", out long company, out string cname);
            Browser.Member("ma", out long person, out string pname, false);
            // The person's name and résumé are stored directly, so the company's pages have
            // content to show.
            new BLL.Individual().Update(new Model.Individual { U_ID = person, UI_Name = "Zhang " + pname, UI_Sex = true, UI_Flag = 1 });
            new BLL.Resume().Update(new Model.Resume { U_ID = person, RE_School = "PKU", RE_Schoolage = 5, RE_Intentjob = "engineer" });
            long ei = 0;
            // ei receives the new job's EI_ID through the ref argument; the person's application
            // below needs it.
            new draleviaFactory.Engageinfo().Add(new draleviaFactory.Eengageinfo { U_ID = company, EI_Job = "job " + cname, EI_EndDate = DateTime.Now.AddDays(30) }, ref ei);
            new BLL.Resume().AddResume(person, ei);
            long er = Number("select ER_ID from u_JobResume where EI_ID=@e", "@e", ei);

            Assert.Contains("Zhang " + pname, c.Get("user/resumelist.aspx?ei_id=" + ei));
            // Without ei_id the list has no job to show.
            Assert.Contains("没有选择记录", c.Get("user/resumelist.aspx"));
            string info = c.Get("user/resumeinfo.aspx?RE_ID=" + er);
            Assert.Contains("Zhang " + pname, info);
            Assert.Contains("PKU", info);
            // Opening the résumé as the job's owner sets RE_LookType to 2.
            Assert.Equal(2, Number("select RE_LookType from u_JobResume where ER_ID=@id", "@id", er));
            // Posting Type 4 stores 4 in RE_Estate.
            Assert.Contains("修改成功", c.Post("user/resumeinfo.aspx?RE_ID=" + er, Form("Type", "4")));
            Assert.Equal(4, Number("select RE_Estate from u_JobResume where ER_ID=@id", "@id", er));

            // the company's own résumé and the jobs it applied for
            Assert.Contains("修改成功", c.Post("user/resume.aspx", Form("schoolname", "THU", "Speciality", "CS", "Schoolage", "5", "Gyear", "2010", "Gmonth", "7",
                "Gday", "1", "JobYear", "3", "Intentjob", "manager", "txtResume", "me")));
            Assert.Contains("value=\"THU\"", c.Get("user/resume.aspx"));
            // The company applies to its own job, so that application shows on its sent-résumé
            // page.
            new BLL.Resume().AddResume(company, ei);
            long mine = Number("select ER_ID from u_JobResume where U_ID=@u", "@u", company);
            Assert.Contains("job " + cname, c.Get("user/resumesend.aspx"));
            Assert.Contains("删除成功", c.Post("user/resumesend.aspx", Form("SD_ID", mine.ToString())));
            Assert.Contains("删除成功", c.Post("user/resumelist.aspx?ei_id=" + ei, Form("SD_ID", er.ToString())));
            // After deleting both its own application and the person's, no application to the job
            // remains.
            Assert.Null(Scalar("select ER_ID from u_JobResume where EI_ID=@e", "@e", ei));
        }

        [Fact]
        public void AnOrderAndFavouritesOfOthersStayTheirs()
        {
            var s = Browser.Member("ma", out long seller, out _);
            var b = Browser.Member("ma", out long buyer, out string bname);
            var o = Browser.Member("ma", out _, out _);
            string code = "MD" + bname.Substring(2, 8);
            long of = Order(seller, buyer, code, 1);
            // The seller's order view names the buyer.
            Assert.Contains("<th>买家</th><td>" + bname, s.Get("user/orderlist.aspx?OF_ID=" + of));
            Assert.DoesNotContain("bolts " + code, o.Get("user/orderlist.aspx?OF_ID=" + of));
            Assert.DoesNotContain("bolts " + code, o.Get("user/orderbuyinfo.aspx?OF_ID=" + of));
            Assert.Contains("bolts " + code, b.Get("user/orderbuyinfo.aspx?OF_ID=" + of));
            long sd = Number("select SD_ID from o_OrderForm where OF_ID=@id", "@id", of);
            new draleviaFactory.Favorite().Add(new draleviaFactory.EFavorite { U_ID = buyer, DescTabID = sd, DescTabName = "i_Supply" });
            new draleviaFactory.Favorite().Add(new draleviaFactory.EFavorite { U_ID = buyer, DescTabID = seller, DescTabName = "u_User" });
            // The unrelated member posts deletes for the buyer's lowest and highest Fa_ID, one on
            // each favourites page. Both favourites must survive.
            o.Post("user/favoritelist.aspx", Form("sd_id", Number("select min(Fa_ID) from u_Favorite where U_ID=@u", "@u", buyer), "buy", "删除"));
            o.Post("user/favoriteotherlist.aspx", Form("sd_id", Number("select max(Fa_ID) from u_Favorite where U_ID=@u", "@u", buyer), "buy", "删除"));
            Assert.Equal(2, Number("select count(*) from u_Favorite where U_ID=@u", "@u", buyer));
        }

        /// <summary>A message from the member from to uid (or, sender "1", on the supply uid); returns its M_ID.</summary>
        static long MessageTo(long uid, string sender = "user", long from = 1)
        {
            // id receives the new M_ID through the ref argument.
            int id = 0;
            new draleviaFactory.Message().Add(new draleviaFactory.EMessage { U_ID = from, UR_ID = uid, M_SenderType = sender, M_Title = "to " + uid }, ref id);
            return id;
        }

        [Theory]
        [InlineData("receivemessagelist")]
        [InlineData("sendmessagelist")]
        [InlineData("receiveoffermessagelist")]
        public void AMessageListKeepsAnotherMembersMessage(string page)
        {
            var b = Browser.Member("ma", out _, out _);
            Browser.Member("ma", out long other, out _);
            // For the offer list, the message is stored against a supply owned by the other
            // member. For the other lists, it goes from member 1 to the other member.
            long mid = page == "receiveoffermessagelist" ? MessageTo(Offer(other, "nuts " + other, audited: false), "1") : MessageTo(other);
            b.Post("user/" + page + ".aspx", Form("sd_id", mid.ToString(), "message", "删除"));
            // The message must still exist after b's delete post.
            Assert.NotNull(Scalar("select M_ID from u_Message where M_ID=@id", "@id", mid));
        }

        [Fact]
        public void ReceiveMessageInfoDoesNotReplyToAnotherMembersMessage()
        {
            var b = Browser.Member("ma", out long uid, out _);
            Browser.Member("ma", out long other, out _);
            long mid = MessageTo(other);
            Assert.Contains("回复失败", b.Post("user/receivemessageinfo.aspx?M_ID=" + mid, Form("messageinfotitle", "re", "rcontent", "ok")));
            // The refused reply must store no message from b.
            Assert.Null(Scalar("select M_ID from u_Message where U_ID=@u", "@u", uid));
        }

        [Fact]
        public void SendMessageInfoShowsOnlyTheMembersOwnMessage()
        {
            var b = Browser.Member("ma", out _, out _);
            var o = Browser.Member("ma", out long other, out _);
            // The message goes from the other member to member 1 and is titled "to 1", which marks
            // it on the page.
            long mid = MessageTo(1, "user", other);
            Assert.Contains("<td>to 1</td>", o.Get("user/sendmessageinfo.aspx?M_ID=" + mid));
            Assert.DoesNotContain("<td>to 1</td>", b.Get("user/sendmessageinfo.aspx?M_ID=" + mid));
        }

        [Fact]
        public void OrderMessageIsOnlyForTheOrdersParties()
        {
            var b = Browser.Member("ma", out _, out string name);
            Browser.Member("ma", out long seller, out _);
            // The order is between the seller and member 1, so b is neither party to it.
            long of = Order(seller, 1, "MX" + name.Substring(2, 8), 1);
            Assert.DoesNotContain("MX" + name.Substring(2, 8), b.Get("user/ordermessageinfo.aspx?of_id=" + of));
        }

        [Fact]
        public void ResumeSendKeepsAnotherMembersApplication()
        {
            var b = Browser.Member("ma", out _, out _);
            Browser.Member("ma", out long other, out _);
            // The application belongs to the other member, with EI_ID 0.
            long er = DbPublic.Insert("insert into u_JobResume (U_ID, EI_ID) values (@u, 0)", "@u", other);
            b.Post("user/resumesend.aspx", Form("SD_ID", er.ToString()));
            Assert.NotNull(Scalar("select ER_ID from u_JobResume where ER_ID=@id", "@id", er));
        }

        [Fact]
        public void ResumeListKeepsApplicationsToAnotherMembersJob()
        {
            var b = Browser.Member("ma", out _, out _);
            Browser.Member("ma", out long other, out _);
            long ei = DbPublic.Insert("insert into i_engageinfo (U_ID, EI_Job) values (@u, 'job')", "@u", other);
            // The job belongs to the other member and holds an application from member 1, which
            // b's delete post must not remove.
            long er = DbPublic.Insert("insert into u_JobResume (U_ID, EI_ID) values (1, @e)", "@e", ei);
            b.Post("user/resumelist.aspx?ei_id=" + ei, Form("SD_ID", er.ToString()));
            Assert.NotNull(Scalar("select ER_ID from u_JobResume where ER_ID=@id", "@id", er));
        }

        [Fact]
        public void AnApplicationToAnotherMembersJobIsNeitherListedNorOpened()
        {
            var b = Browser.Member("ma", out _, out _);
            Browser.Member("ma", out long other, out _);
            Browser.Member("ma", out long person, out string pname, false);
            new BLL.Individual().Update(new Model.Individual { U_ID = person, UI_Name = "Li " + pname, UI_Flag = 1 });
            new BLL.Resume().Update(new Model.Resume { U_ID = person, RE_School = "PKU" });
            long ei = DbPublic.Insert("insert into i_engageinfo (U_ID, EI_Job) values (@u, 'job')", "@u", other);
            long er = DbPublic.Insert("insert into u_JobResume (U_ID, EI_ID) values (@p, @e)", "@p", person, "@e", ei);
            Assert.DoesNotContain("Li " + pname, b.Get("user/resumelist.aspx?ei_id=" + ei));
            Assert.DoesNotContain("Li " + pname, b.Get("user/resumeinfo.aspx?RE_ID=" + er));
            Assert.DoesNotContain("修改成功", b.Post("user/resumeinfo.aspx?RE_ID=" + er, Form("Type", "3")));
            // Both columns are still 1, so neither b's opening nor b's post changed the
            // application.
            Assert.Equal("1|1", Text("select concat_ws('|', RE_Estate, RE_LookType) from u_JobResume where ER_ID=@id", "@id", er));
        }
    }
}
