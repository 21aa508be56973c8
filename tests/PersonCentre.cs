/*
 * Exercises the personal member centre pages end to end: each test signs up a fresh individual
 * member, drives pages with that member's Browser, then checks both the returned HTML and the rows
 * read back through Scalar and Number. Test data goes straight into the tables through DbPublic
 * and is keyed by the new member's U_ID, with titles suffixed by that id, so rows left by other
 * tests in the shared database cannot match an assertion. MessageTo is the common way to plant a
 * u_Message row addressed to a member. The later tests pair two members to check that list, info
 * and delete pages act only on the signed-in member's own rows.
 */
using System;
using System.Text.RegularExpressions;
using draleviaCommon;
using draleviaFactory;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>The personal member centre (person/): an individual member signed in by the U_ID cookie.</summary>
    public class PersonCentre
    {
        /// <summary>A new individual member (its name starts with "pc") signed in on its own browser.</summary>
        static Browser Member(out long uid)
        {
            // Every test that needs a second member calls this again. That member gets its own
            // browser, which those tests discard, keeping only its uid.
            return Browser.Member("pc", out uid, out _, false);
        }

        /// <summary>A message from the member from to the member uid; returns its M_ID.</summary>
        static long MessageTo(long uid, string title, string sender = "user", long from = 1)
        {
            // Sender, receiver, title and sender type vary; the rest is fixed. The phone parts
            // '+86', '021' and '5550000' are what the info pages join into "+86-021-5550000". With
            // the default from of 1, a reply to this message is stored with UR_ID=1. A from of -1
            // gives the system message that cannot be answered.
            return DbPublic.Insert("insert into u_Message (U_ID, UR_ID, M_Title, M_Content, M_UserName, M_CompanyName, M_Phone, M_PQHao, M_PHMa, M_SenderType, M_RecverType)"
                + " values (@from, @to, @t, '内容', '李四', '某公司', '+86', '021', '5550000', @s, 'user')", "@from", from, "@to", uid, "@t", title, "@s", sender);
        }

        [Fact]
        public void IndividualInfoSavesTheDetails()
        {
            var b = Member(out long uid);
            // The form must carry the hidden type=update field, because the post below sends that
            // same value back.
            Assert.Contains("name=\"type\" value=\"update\"", b.Get("person/individualinfo.aspx"));
            // The email includes the uid so it is unique among members. The sext value "2" is the
            // one checked below as a false UI_Sex and as the checked radio button.
            string html = b.Post("person/individualinfo.aspx", Form("type", "update", "oldEmail", "x@example.com", "At_ID", "", "txtname", "张三",
                "sext", "2", "provinceid", "1", "citytypeid", "1", "areatypeid", "0", "txtaddress", "北京路1号", "txtcode", "110101", "txtpostcard", "100000",
                "guohao", "+86", "quhao", "010", "txtphone", "12345678", "fenjiahao", "8", "txtMobile", "13900000000", "email", "pc" + uid + "@example.com"));
            Assert.Contains("修改成功", html);
            Assert.Equal("张三", Scalar("select UI_Name from u_Individual where U_ID=@u", "@u", uid));
            // A sext of "2" is stored as false in the UI_Sex bit.
            Assert.Equal(false, Scalar("select UI_Sex from u_Individual where U_ID=@u", "@u", uid));
            Assert.Equal("pc" + uid + "@example.com", Scalar("select U_Email from u_User where U_ID=@u", "@u", uid));
            // Reloading shows that the saved address and sex are rendered back into the form.
            html = b.Get("person/individualinfo.aspx");
            Assert.Contains("value=\"北京路1号\"", html);
            Assert.Contains("value=\"2\" checked", html);
        }

        [Fact]
        public void IndividualListShowsTheDetails()
        {
            var b = Member(out long uid);
            // The u_Individual row already exists from sign-up, so an update fills in the fields
            // the list page composes.
            DbPublic.ExecuteSqlNoneQuery("update u_Individual set UI_Name='王五', UI_Sex=1, Province_ID=1, C_ID=1, UI_Guohao='+86', UI_Quhao='010',"
                + " UI_LinkTelephone='87654321', UI_Fenjihao='9' where U_ID=@u", "@u", uid);
            string html = b.Get("person/individuallist.aspx");
            // With UI_Sex=1, the name is followed by a space and the title for men.
            Assert.Contains("王五 先生", html);
            // Province_ID=1 and C_ID=1 render as province-city- with an empty area part.
            Assert.Contains("北京-北京-", html);
            // The four phone fields are joined with hyphens in the order country, area, number,
            // extension.
            Assert.Contains("+86-010-87654321-9", html);
        }

        [Fact]
        public void EditUserPasswordNeedsTheOldPassword()
        {
            var b = Member(out long uid);
            // A wrong old password is refused, and the next assertion shows the stored hash is
            // still MD5 of the sign-up password "pass123".
            Assert.Contains("原密码不正确", b.Post("person/edituserpassword.aspx", Form("oldpad", "wrong", "pwd", "new456")));
            Assert.Equal(Utils.MD5("pass123"), Scalar("select U_PassWord from u_User where U_ID=@u", "@u", uid));
            Assert.Contains("修改成功", b.Post("person/edituserpassword.aspx", Form("oldpad", "pass123", "pwd", "new456")));
            Assert.Equal(Utils.MD5("new456"), Scalar("select U_PassWord from u_User where U_ID=@u", "@u", uid));
        }

        [Fact]
        public void PostAdministratorMessageStoresAMessageToTheAdministrator()
        {
            var b = Member(out long uid);
            DbPublic.ExecuteSqlNoneQuery("update u_Individual set UI_Name='赵六' where U_ID=@u", "@u", uid);
            // The title carries the uid so the row can be found among other tests' messages.
            Assert.Contains("留言成功", b.Post("person/postadministratormessage.aspx", Form("messtitle", "问题" + uid, "admincontent", "请问")));
            // An administrator message is stored with UR_ID=0, M_SenderType 'administrator' and
            // the member's UI_Name as M_UserName.
            Assert.Equal("administrator", Scalar("select M_SenderType from u_Message where U_ID=@u and M_Title=@t and UR_ID=0 and M_UserName='赵六'", "@u", uid, "@t", "问题" + uid));
        }

        [Fact]
        public void ReceiveMessageInfoShowsTheMessageMarksItSeenAndReplies()
        {
            var b = Member(out long uid);
            long mid = MessageTo(uid, "你好" + uid);
            string html = b.Get("person/receivemessageinfo.aspx?M_ID=" + mid);
            Assert.Contains("+86-021-5550000", html);
            // The reply title is prefilled with the reply prefix followed by the original title.
            Assert.Contains("value=\"回复：你好" + uid + "\"", html);
            // Just opening the message sets M_HasReply, which the list pages treat as the seen
            // flag.
            Assert.Equal(true, Scalar("select M_HasReply from u_Message where M_ID=@m", "@m", mid));
            // PostBack reposts the form of the page fetched last, here the message just opened.
            Assert.Contains("回复成功", b.PostBack(Form("messageinfotitle", "回复：你好" + uid, "rcontent", "好的")));
            // The reply goes from the member (U_ID=uid) back to the original sender (UR_ID=1) with
            // the typed content.
            Assert.Equal("好的", Scalar("select M_Content from u_Message where U_ID=@u and UR_ID=1 and M_Title=@t", "@u", uid, "@t", "回复：你好" + uid));
            // A message whose sender is -1 shows the system-message notice instead of a reply
            // form.
            Assert.Contains("系统消息，不能回复", b.Get("person/receivemessageinfo.aspx?M_ID=" + MessageTo(uid, "通知", "user", -1)));
        }

        [Fact]
        public void ReceiveMessageListShowsFiltersAndDeletesTheMembersMessages()
        {
            var b = Member(out long uid);
            // Only the second member's uid is used, to give it a message that must not show in the
            // first member's list.
            Member(out long other);
            long seen = MessageTo(uid, "已看" + uid), unseen = MessageTo(uid, "未看" + uid);
            MessageTo(other, "别人的" + other);
            // Marking one message seen directly lets the nosee filter below be checked without
            // opening it.
            DbPublic.ExecuteSqlNoneQuery("update u_Message set M_HasReply=1 where M_ID=@m", "@m", seen);
            string html = b.Get("person/receivemessagelist.aspx");
            Assert.Contains("已看" + uid, html);
            Assert.Contains("未看" + uid, html);
            Assert.DoesNotContain("别人的" + other, html);
            // With nosee=1, only messages with M_HasReply=1 are listed.
            html = b.Get("person/receivemessagelist.aspx?nosee=1");
            Assert.Contains("已看" + uid, html);
            Assert.DoesNotContain("未看" + uid, html);
            // The delete form names the message by sd_id and the button by its message value.
            Assert.Contains("删除成功", b.Post("person/receivemessagelist.aspx", Form("sd_id", unseen, "message", "删除")));
            // Only the selected row is removed: the unseen message is gone and the seen one is
            // kept.
            Assert.Equal(0L, Number("select count(*) from u_Message where M_ID=@m", "@m", unseen));
            Assert.Equal(1L, Number("select count(*) from u_Message where M_ID=@m", "@m", seen));
        }

        [Fact]
        public void ReceiveOfferMessageListShowsMessagesAboutTheMembersOffersAndDeletes()
        {
            var b = Member(out long uid);
            // A supply offer owned by the member; its SD_ID is what offer messages point at.
            long sd = DbPublic.Insert("insert into i_Supply (U_ID, SD_Title) values (@u, @t)", "@u", uid, "@t", "钢材" + uid);
            // An offer message stores the offer's SD_ID in UR_ID, not a user id, with M_SenderType
            // '1'.
            long mid = DbPublic.Insert("insert into u_Message (U_ID, UR_ID, M_Title, M_SenderType, M_UserName) values (1, @sd, @t, '1', '王')",
                "@sd", sd, "@t", "询价" + uid);
            // A direct message to the member, which the offer list must leave out.
            MessageTo(uid, "直接" + uid);
            string html = b.Get("person/receiveoffermessagelist.aspx");
            Assert.Contains("询价" + uid, html);
            Assert.Contains("钢材" + uid, html);
            Assert.DoesNotContain("直接" + uid, html);
            html = b.Post("person/receiveoffermessagelist.aspx", Form("sd_id", mid, "message", "删除"));
            Assert.Contains("删除成功", html);
            // After deleting, the page sends the browser back to the offer message list through a
            // url= refresh built on Browser.Site.
            Assert.Contains("url=" + Browser.Site + "person/receiveoffermessagelist.aspx", html);
            Assert.Equal(0L, Number("select count(*) from u_Message where M_ID=@m", "@m", mid));
        }

        [Fact]
        public void ResumeSendListsAndDeletesTheMembersApplications()
        {
            var b = Member(out long uid);
            // A job posting owned by user 1, which the member's application points at.
            long ei = DbPublic.Insert("insert into i_engageinfo (U_ID, EI_Job) values (1, @j)", "@j", "程序员" + uid);
            // The application row belongs to the member; its ER_ID is what the delete form sends.
            long er = DbPublic.Insert("insert into u_JobResume (U_ID, EI_ID) values (@u, @e)", "@u", uid, "@e", ei);
            string html = b.Get("person/resumesend.aspx");
            // The page counts the member's applications, here exactly one.
            Assert.Contains("共 1 份申请", html);
            Assert.Contains("程序员" + uid, html);
            // The delete form sends the application's ER_ID in a field named SD_ID.
            Assert.Contains("删除成功", b.Post("person/resumesend.aspx", Form("SD_ID", er)));
            Assert.Equal(0L, Number("select count(*) from u_JobResume where U_ID=@u", "@u", uid));
        }

        [Fact]
        public void ResumeFromTheHomePageThenAnApplicationTheCompanyReads()
        {
            long ei = 0;
            // Company signs up a company member with its own browser c, which later reads the
            // application.
            var c = Company("pc", out long company, out string cname);
            new Engageinfo().Add(new Eengageinfo { U_ID = company, P_ID = 1, EI_Job = cname + "焊工" }, ref ei);
            var b = Member(out long uid);
            DbPublic.ExecuteSqlNoneQuery("update u_Individual set UI_Name=@n where U_ID=@u", "@n", "张三" + uid, "@u", uid);
            // The same apply URL is requested before and after the resume is written.
            string apply = "addjobre.aspx?job=user&EI_ID=" + ei;
            // With no resume yet, the apply endpoint answers "resume".
            Assert.Equal("resume", b.Get(apply));
            // The resume editor's address is read from the member's index page, from the link just
            // before the resume label.
            string resume = Regex.Match(b.Get("person/index.aspx"), "href=\"([^\"]*)\">个人简历").Groups[1].Value;
            Assert.Contains("修改成功", b.Post(resume, Form("schoolname", "北大" + uid, "Speciality", "机械", "Schoolage", "5", "Gyear", "2010", "Gmonth", "7",
                "Gday", "1", "JobYear", "3", "Intentjob", "焊工", "txtResume", "认真")));
            // Once the resume is saved, the same request answers "ok3" and stores a u_JobResume
            // row for this posting.
            Assert.Equal("ok3", b.Get(apply));
            // The company reads the application through RE_ID set to the ER_ID of that row, and
            // sees the member's name and school.
            string info = c.Get("user/resumeinfo.aspx?RE_ID=" + Number("select ER_ID from u_JobResume where EI_ID=@e", "@e", ei));
            Assert.Contains("张三" + uid, info);
            Assert.Contains("北大" + uid, info);
        }

        [Fact]
        public void RemitAndInvoiceRequestsAreStored()
        {
            var b = Member(out long uid);
            // The remit form must be rendered before it is posted.
            Assert.Contains("name=\"R_Email\"", b.Get("person/remit.aspx"));
            // R_CName is checked further down through the R_RName column, and the money keeps its
            // two decimals.
            string html = b.Post("person/remit.aspx", Form("R_Name", "张三", "guohao", "+86", "quhao", "010", "haoma", "123", "fenjiahao", "", "R_Email", "a@example.com",
                "R_Time", "2026-12-01", "R_Money", "100.50", "R_Bank", "工行", "R_Account", "6222", "R_CName", "网站", "R_CAccount", "9999"));
            Assert.Contains("汇款确认信息发送成功", html);
            // The success page links back to the member's index page.
            Assert.Contains("href=\"" + Browser.Site + "person/index.aspx\"", html);
            Assert.Equal(100.50m, Scalar("select R_Money from u_Remit where U_ID=@u and R_RName='网站' and R_Bank='工行'", "@u", uid));
            // The invoice form's I_PostCode value is checked below through the I_Card column.
            Assert.Contains("申请成功", b.Post("person/invoice.aspx", Form("I_Title", "抬头" + uid, "I_Money", "88", "I_Product", "会员费",
                "I_Name", "张三", "I_Address", "北京", "I_PostCode", "100000", "I_Content", "")));
            Assert.Equal(88m, Scalar("select I_Money from u_Invoice where I_Title=@t and I_Card='100000'", "@t", "抬头" + uid));
        }

        [Fact]
        public void IndexAndAccountPagesShowTheMembersMoney()
        {
            // This call also yields the member's name, which the index and account pages print.
            var b = Browser.Member("pc", out long uid, out string name, false);
            // A cash account row is inserted, holding 500 in total and 320.5 left.
            DbPublic.ExecuteSqlNoneQuery("insert into u_UserAccount (U_ID, UGR_Money, UGR_LeftMoney) values (@u, 500, 320.5)", "@u", uid);
            // Updating the existing row sets the virtual money to 30 in total with 25 left.
            DbPublic.ExecuteSqlNoneQuery("update u_FictitiouCount set C_SumMoney=30, C_LeftMoney=25 where U_ID=@u", "@u", uid);
            // An unread message that the index page's unread count must include.
            MessageTo(uid, "未读" + uid);
            string html = b.Get("person/index.aspx");
            Assert.Contains("欢迎您，" + name, html);
            // A balance of 320.5 is printed with two decimals, as 320.50.
            Assert.Contains("现金余额：320.50 元", html);
            // sign-up may have left a welcome notice too (WI_IsNote)
            Assert.Contains("?nosee=0\">" + Scalar("select count(*) from uv_RecverManage where M_HasReply=0 and R_ID=@u", "@u", uid) + "</a> 条", html);
            // The cash account row prints the name, the total and the balance, each amount with
            // two decimals.
            Assert.Contains("<td>" + name + "</td><td>500.00</td><td>320.50</td>", b.Get("person/cashacount.aspx"));
            // the virtual-money account was opened at sign-up
            Assert.Contains("<td>" + name + "</td><td>30.00</td><td>25.00</td>", b.Get("person/fictitiouacount.aspx"));
        }

        [Fact]
        public void MoneyListsShowTheRecordsAndPageOnThemselves()
        {
            var b = Member(out long uid);
            // A payment method whose name carries the uid; the input-money rows below point at it
            // by PM_ID.
            long pm = DbPublic.Insert("insert into b_PayMathod (PM_Name, PM_Remark) values (@n, '开户行')", "@n", "邮局" + uid);
            Assert.Contains("<th>邮局" + uid + "</th><td>开户行</td>", b.Get("person/paymathod.aspx"));
            // One consumption record of 12.5, listed with two decimals next to its content.
            DbPublic.ExecuteSqlNoneQuery("insert into u_AccountConsumption (U_ID, AC_Money, AC_Content) values (@u, 12.5, @c)", "@u", uid, "@c", "新闻" + uid);
            Assert.Contains("<td>12.50</td><td>新闻" + uid + "</td>", b.Get("person/consumptioninfo.aspx"));
            // Eleven rows of each kind are enough for both lists below to need a second page.
            for (int i = 1; i <= 11; i++)
            {
                DbPublic.ExecuteSqlNoneQuery("insert into u_InputMoney (U_ID, IM_Count, PM_ID) values (@u, @c, @p)", "@u", uid, "@c", i, "@p", pm);
                DbPublic.ExecuteSqlNoneQuery("insert into u_FictitiouConsumption (U_ID, FC_Money, FC_Content) values (@u, @m, @c)", "@u", uid, "@m", i, "@c", "查看" + uid);
            }
            // Each pair holds a page name and the text expected just before the uid in one of its
            // cells.
            foreach (string[] list in new[] { new[] { "inputmoney", "</td><td>邮局" }, new[] { "FictitiouConsumptionInfo", "<td>查看" } })
            {
                string html = b.Get("person/" + list[0] + ".aspx");
                Assert.Contains(list[1] + uid + "</td>", html);
                // The pager links back to the same page with PageIndex=2.
                Assert.Contains("href=\"" + Browser.Site + "person/" + list[0] + ".aspx?PageIndex=2\"", html);
            }
        }

        [Fact]
        public void SentMessagesAreListedShownAndDeleted()
        {
            var b = Member(out long uid);
            Member(out long other);
            // The receiver's name is set so the sent list can be checked for it.
            DbPublic.ExecuteSqlNoneQuery("update u_Individual set UI_Name=@n where U_ID=@u", "@n", "收信人" + other, "@u", other);
            // The member uid sends to other, so the message counts as sent for the first member.
            long mid = MessageTo(other, "发给" + other, "user", uid);
            Assert.Contains("发给" + other + "</a></td><td>收信人" + other, b.Get("person/sendmessagelist.aspx"));
            string html = b.Get("person/sendmessageinfo.aspx?M_ID=" + mid);
            Assert.Contains("发给" + other, html);
            // The receiver has not opened it, so M_HasReply is still false and the page shows the
            // not-seen status.
            Assert.Contains("未查看", html);
            Assert.Contains("+86-021-5550000", html);
            // Deleting from the sent list removes the message from that list.
            Assert.Contains("删除成功", b.Post("person/sendmessagelist.aspx", Form("sd_id", mid, "message", "删除")));
            Assert.DoesNotContain("发给" + other, b.Get("person/sendmessagelist.aspx"));
        }

        /// <summary>
        /// The same check runs for both the received and the sent message lists.
        /// </summary>
        [Theory]
        [InlineData("receivemessagelist")]
        [InlineData("sendmessagelist")]
        public void AMessageListKeepsAnotherMembersMessage(string page)
        {
            var b = Member(out long uid);
            Member(out long other);
            long mid = MessageTo(other, "别人的" + other);
            // The page's answer is ignored; only whether the row survives matters.
            b.Post("person/" + page + ".aspx", Form("sd_id", mid, "message", "删除"));
            // The other member's message is still there after the first member's delete post.
            Assert.Equal(1L, Number("select count(*) from u_Message where M_ID=@m", "@m", mid));
        }

        [Fact]
        public void ReceiveOfferMessageListKeepsAnotherMembersMessage()
        {
            var b = Member(out long uid);
            Member(out long other);
            // The offer belongs to the other member, so the message about it is not the first
            // member's.
            long sd = DbPublic.Insert("insert into i_Supply (U_ID, SD_Title) values (@u, @t)", "@u", other, "@t", "钢材" + other);
            long mid = DbPublic.Insert("insert into u_Message (U_ID, UR_ID, M_Title, M_SenderType, M_UserName) values (1, @sd, '询价', '1', '王')", "@sd", sd);
            b.Post("person/receiveoffermessagelist.aspx", Form("sd_id", mid, "message", "删除"));
            Assert.Equal(1L, Number("select count(*) from u_Message where M_ID=@m", "@m", mid));
        }

        [Fact]
        public void ResumeSendKeepsAnotherMembersApplication()
        {
            var b = Member(out long uid);
            Member(out long other);
            // An application of the other member; EI_ID 0 is enough here, since no page has to
            // show it.
            long er = DbPublic.Insert("insert into u_JobResume (U_ID, EI_ID) values (@u, 0)", "@u", other);
            b.Post("person/resumesend.aspx", Form("SD_ID", er));
            Assert.Equal(1L, Number("select count(*) from u_JobResume where ER_ID=@e", "@e", er));
        }

        [Fact]
        public void MessageInfoPagesDoNotShowAnotherMembersMessage()
        {
            var b = Member(out long uid);
            Member(out long other);
            // received is addressed to the other member, and sent goes from the other member to
            // user 1, so neither belongs to the signed-in member.
            long received = MessageTo(other, "别人收到" + other), sent = MessageTo(1, "别人发出" + other, "user", other);
            string html = b.Get("person/receivemessageinfo.aspx?M_ID=" + received);
            Assert.DoesNotContain("别人收到" + other, html);
            Assert.DoesNotContain("+86-021-5550000", html);
            // Viewing another member's message leaves its M_HasReply unchanged.
            Assert.Equal(false, Scalar("select M_HasReply from u_Message where M_ID=@m", "@m", received));
            html = b.Get("person/sendmessageinfo.aspx?M_ID=" + sent);
            Assert.DoesNotContain("别人发出" + other, html);
            Assert.DoesNotContain("+86-021-5550000", html);
        }

        [Fact]
        public void ReceiveMessageInfoDoesNotReplyToAnotherMembersMessage()
        {
            var b = Member(out long uid);
            Member(out long other);
            long mid = MessageTo(other, "别人的" + other);
            // Replying to another member's message answers with the failure text.
            Assert.Contains("回复失败", b.Post("person/receivemessageinfo.aspx?M_ID=" + mid, Form("messageinfotitle", "回复", "rcontent", "好的")));
            // No message was stored from the signed-in member.
            Assert.Equal(0L, Number("select count(*) from u_Message where U_ID=@u", "@u", uid));
        }
    }
}
