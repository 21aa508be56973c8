/*
 * Drives the admin back office end to end over HTTP. The Browser helper signs in as admin or as a
 * new member, fetches pages, posts forms and row commands, and the tests check returned HTML,
 * alert text and database rows. Setup data is written directly through DbPublic and the
 * draleviaFactory classes, mostly under names made by Unique. The covered areas are static page
 * generation, module switching, home page SEO and image upload with the text mark on and off. They
 * also include finance types, payment methods and records, invoices, remittances and grade rights.
 * Two upload tests rewrite the shared b_WebInfo watermark settings.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using draleviaCommon;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>Admin static pages, modules, SEO, image upload and finance (fenvatia/HtmlPageManage, ModuleManage, SEO, UploadImage, basic, FinanceManage).</summary>
    public class AdminSite
    {
        /// <summary>
        /// Returns the HTML-decoded value attribute of the first input tag with the given id. For
        /// example, &lt;input id="tbtitle" value="a&amp;amp;b"&gt; gives a&amp;b. A missing tag or
        /// value attribute makes the [1] index throw.
        /// </summary>
        static string Field(string html, string id)
        {
            return WebUtility.HtmlDecode(Regex.Match(html, "<input[^>]*id=\"" + id + "\"[^>]*>").Value.Split(new[] { "value=\"" }, StringSplitOptions.None)[1].Split('"')[0]);
        }

        [Fact]
        public void StaticHomePageIsMadeAndReadBack()
        {
            var b = Browser.Admin();
            Assert.Contains("生成网站首页", b.Get("fenvatia/HtmlPageManage/Default.aspx"));
            // An anonymous visitor's dynamic home page title is captured first so the generated
            // index.html can be compared with it.
            string title = Regex.Match(new Browser().Get("index.aspx"), "<title>.*</title>").Value;
            // Building the index writes one file, and the reply starts with the counts.
            Assert.StartsWith("总共要生成1个文件，生成成功1个文件！", b.Get("fenvatia/HtmlPageManage/CreateHtmlPage.aspx?type=index"));
            Assert.Contains(title, new Browser().Get("index.html"));
            string page = b.Get("fenvatia/HtmlPageManage/Default.aspx");
            // After generation the list page offers regeneration and links to the static
            // index.html.
            Assert.Contains("value=\"重新生成网站首页\"", page);
            Assert.Contains("href=\"" + Browser.Site + "index.html\"", page);

            // An unknown type gives a failure message instead of counts.
            Assert.StartsWith("生成失败！", b.Get("fenvatia/HtmlPageManage/CreateHtmlPage.aspx?type=nosuchmodule"));
            // Without an admin session the generator returns a script that sends the parent window
            // to outlogin.
            Assert.Contains("<script>window.parent.location.href='../outlogin.aspx'</script>", new Browser().Get("fenvatia/HtmlPageManage/CreateHtmlPage.aspx?type=index"));
        }

        [Fact]
        public void InvestmentOffersAgenciesAndBrandsGetTheirStaticPages()
        {
            // The member's id and name feed every row created below.
            Browser.Member("ash", out long uid, out string name);
            // A fresh business type limits the batch to the two offers added next.
            long type = DbPublic.Insert("insert into i_InviteBusinessType set IT_Name=@n, M_ID=3", "@n", name);
            var ids = new long[2];
            // The two offers differ in IBI_Sign, 7 and 1, and both are expected to get a page.
            new draleviaFactory.InviteBusinessmanInfo().Add(new draleviaFactory.EInviteBusinessmanInfo { U_ID = uid, IT_ID = type, IBI_Title = name + "招商", IBI_Sign = 7 }, out ids[0]);
            new draleviaFactory.InviteBusinessmanInfo().Add(new draleviaFactory.EInviteBusinessmanInfo { U_ID = uid, IT_ID = type, IBI_Title = name + "代理", IBI_Sign = 1 }, out ids[1]);
            // The \1 backreference requires the success count to equal the total, whatever it is;
            // strWhere is "$" followed by the new type id.
            Assert.Matches("^总共要生成(\\d+)个文件，生成成功\\1个文件！<form", Browser.Admin().Get("fenvatia/HtmlPageManage/CreateHtmlPage.aspx?type=investment&strWhere=$" + type));
            foreach (long id in ids)
            {
                // Each offer's stored IBI_HTMLPage must lie under investment/ and, fetched by a
                // visitor, show the offer title in an h1.
                string page = Text("select IBI_HTMLPage from i_InviteBusinessmanInfo where IBI_ID=@id", "@id", id);
                Assert.StartsWith("investment/", page);
                Assert.Contains("<h1>" + Text("select IBI_Title from i_InviteBusinessmanInfo where IBI_ID=@id", "@id", id) + "</h1>", new Browser().Get(page));
            }
            long brand = 0;
            // add returns the new B_ID through ref brand.
            new draleviaFactory.Brand().add(new draleviaFactory.EBrand { U_ID = uid, PT_ID = 1, B_Type = name + "牌" }, ref brand);
            // The condition is URL-encoded: B_ID%3D<id>%24 is B_ID=<id>$, which should make
            // exactly one file.
            Assert.StartsWith("总共要生成1个文件，生成成功1个文件！", Browser.Admin().Get("fenvatia/HtmlPageManage/CreateHtmlPage.aspx?type=brand&strWhere=B_ID%3D" + brand + "%24"));
            Assert.Contains("<h2>" + name + "牌</h2>", new Browser().Get(Text("select B_HTMLPage from u_Barnd where B_ID=@id", "@id", brand)));
        }

        [Fact]
        public void BatchConditionTakesADateAndANameWithAnApostrophe()
        {
            Browser.Member("asq", out long uid, out string name);
            long type = DbPublic.Insert("insert into i_InviteBusinessType set IT_Name=@n, M_ID=3", "@n", name);
            new draleviaFactory.InviteBusinessmanInfo().Add(new draleviaFactory.EInviteBusinessmanInfo { U_ID = uid, IT_ID = type, IBI_Title = name + "招商" }, out long id);
            var admin = Browser.Admin();
            // Encoded example: ">=|2000-01-01|$" plus the type id combines a date bound with the
            // type, and one file is expected.
            Assert.StartsWith("总共要生成1个文件，生成成功1个文件！", admin.Get("fenvatia/HtmlPageManage/CreateHtmlPage.aspx?type=investment&strWhere=" + Uri.EscapeDataString(">=|2000-01-01|$" + type)));
            Assert.StartsWith("investment/", Text("select IBI_HTMLPage from i_InviteBusinessmanInfo where IBI_ID=@id", "@id", id));
            long brand = 0;
            // The brand name holds an apostrophe, which must survive the B_Type=|...|$ condition
            // for the page to be built and show the name.
            new draleviaFactory.Brand().add(new draleviaFactory.EBrand { U_ID = uid, PT_ID = 1, B_Type = name + " O'Neil" }, ref brand);
            Assert.StartsWith("总共要生成1个文件，生成成功1个文件！", admin.Get("fenvatia/HtmlPageManage/CreateHtmlPage.aspx?type=brand&strWhere=" + Uri.EscapeDataString("B_Type=|" + name + " O'Neil|$")));
            Assert.Contains("<h2>" + name + " O'Neil</h2>", new Browser().Get(Text("select B_HTMLPage from u_Barnd where B_ID=@id", "@id", brand)));
        }

        [Fact]
        public void ModuleIsSwitchedOffAndOn()
        {
            string name = Unique("asm");
            // A throwaway child of module 1 is inserted directly and deleted in finally, even when
            // an assertion fails.
            long id = DbPublic.Insert("insert into b_Module (M_PID, M_CName, M_EName, M_Order) values (1, @n, @n, 0)", "@n", name);
            try
            {
                var b = Browser.Admin();
                string html = b.Get("fenvatia/ModuleManage/ModuleList.aspx");
                // Row returns the list row holding the text; the offer row should read as a basic
                // module, the new one as supply and demand.
                Assert.Contains("基本模块", Row(html, ">offer<"));
                Assert.Contains("供求信息", Row(html, name));
                // Each state command flips M_State, which is checked in the table after each
                // click.
                b.Command(name, "state");
                Assert.False(Convert.ToBoolean(Scalar("select M_State from b_Module where M_ID=@id", "@id", id)));
                html = b.Get("fenvatia/ModuleManage/ModuleList.aspx");
                Assert.Contains("停止", Row(html, name));
                b.Command(name, "state");
                Assert.True(Convert.ToBoolean(Scalar("select M_State from b_Module where M_ID=@id", "@id", id)));
            }
            finally
            {
                DbPublic.ExecuteSqlNoneQuery("delete from b_Module where M_ID=@id", "@id", id);
            }
        }

        [Fact]
        public void HomePageSeoIsSetAndShown()
        {
            var b = Browser.Admin();
            string html = b.Get("fenvatia/SEO/Default.aspx");
            // The module selector opens on -5.
            Assert.Contains("<option selected=\"selected\" value=\"-5\">", html);
            string dsp = Unique("asd"), kw = Unique("ask"), tags = Unique("ast");
            // The current title is posted back unchanged while description, keywords and
            // navigation tags get fresh values; choosing rbisuse must yield the index,follow
            // robots meta.
            html = b.PostBack(Form("ddlmodel", "-5", "tbtitle", Field(html, "tbtitle"), "tbdsp", dsp, "tbkw", kw,
                "robots", "rbisuse", "NavValue", tags, "btnset", "设置"));
            Assert.Equal("设置成功！", Alert(html));
            string home = new Browser().Get("index.aspx");
            Assert.Contains("<meta name=\"description\" content=\"" + dsp + "\" />", home);
            Assert.Contains("<meta name=\"keywords\" content=\"" + kw + "\" />", home);
            Assert.Contains("<meta name=\"robots\" content=\"index,follow\" />", home);
            Assert.Contains(tags, home);

            // Posting __EVENTTARGET ddlmodel imitates the drop-down's postback; switching to -4
            // loads that entry, whose title field should read 品牌.
            html = b.PostBack(Form("__EVENTTARGET", "ddlmodel", "ddlmodel", "-4", "robots", "rbisuse"));
            Assert.Equal("品牌", Field(html, "tbtitle"));
        }

        /// <summary>
        /// Builds a 200x120 all-white JPEG in memory, so red pixels found after upload come from
        /// the text mark.
        /// </summary>
        static byte[] WhiteJpeg()
        {
            using (var bmp = new Bitmap(200, 120))
            using (var ms = new MemoryStream())
            {
                using (var g = Graphics.FromImage(bmp)) g.Clear(Color.White);
                bmp.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        [Fact]
        public void UploadedImageGetsItsTextMarkOnTheFileServer()
        {
            // Turns on a red "XY" text mark at 左上 in size 20; this shared b_WebInfo row is
            // rewritten again by the next test.
            DbPublic.ExecuteSqlNoneQuery("update b_WebInfo set WI_IsWaterMark=1, WI_WatermarkType=0, WI_WatermarkChar='XY', WI_CharPlace='左上', WI_CharColor='Red', WI_CharFont='DejaVu Sans', WI_CharSize=20");
            var b = new Browser();
            b.Get("fenvatia/UploadImage.aspx?TabName=i_Supply&photo=one");
            // The page answers returnValue="path,id": the web path first, then the attachment id.
            string answer = Regex.Match(b.PostBack(Form("Button1", "上传"), "file1", "white.jpg", WhiteJpeg()), "returnValue=\"([^\"]*)\"").Groups[1].Value;
            string[] parts = answer.Split(',');
            // Expected shape: /Upload/i_Supply/<yyyy-mm-dd>/<digits>.jpg.
            Assert.Matches("^/Upload/i_Supply/\\d{4}-\\d{2}-\\d{2}/\\d+\\.jpg$", parts[0]);
            // b_Attachment keeps the path without its leading slash, on the server that
            // GetCurrentServerID names.
            Assert.Equal(parts[0].Substring(1), Scalar("select At_Path from b_Attachment where At_ID=@id and S_ID=@s", "@id", parts[1], "@s", draleviaFactory.Server.GetCurrentServerID()));
            int red = 0;
            // Counts strongly red pixels (R above 150, G and B under 100) in the downloaded file;
            // more than 20 means the mark was drawn.
            using (var img = new Bitmap(new MemoryStream(new WebClient().DownloadData(Browser.Site + parts[0].Substring(1)))))
                for (int x = 0; x < img.Width; x++)
                    for (int y = 0; y < img.Height; y++)
                    {
                        Color c = img.GetPixel(x, y);
                        if (c.R > 150 && c.G < 100 && c.B < 100) red++;
                    }
            Assert.True(red > 20, "red pixels of the mark: " + red);

            b.Get("fenvatia/UploadImage.aspx?TabName=i_Supply&photo=one");
            // A one-byte text file is refused, and the reply begins with err,jpg;.
            Assert.Contains("returnValue=\"err,jpg;", b.PostBack(Form("Button1", "上传"), "file1", "notes.txt", new byte[] { 65 }));
        }

        [Fact]
        public void UploadedImageIsKeptAsItIsWithTheMarkOff()
        {
            // Same settings with WI_IsWaterMark 0, so the served file must equal the uploaded
            // bytes.
            DbPublic.ExecuteSqlNoneQuery("update b_WebInfo set WI_IsWaterMark=0, WI_WatermarkType=0, WI_WatermarkChar='XY', WI_CharPlace='左上', WI_CharColor='Red', WI_CharFont='DejaVu Sans', WI_CharSize=20");
            var b = new Browser();
            b.Get("fenvatia/UploadImage.aspx?TabName=i_Supply&photo=one");
            byte[] jpeg = WhiteJpeg();
            // Captures the path without its leading slash, up to the comma.
            string url = Regex.Match(b.PostBack(Form("Button1", "上传"), "file1", "white.jpg", jpeg), "returnValue=\"/([^\",]*),").Groups[1].Value;
            Assert.Equal(jpeg, new WebClient().DownloadData(Browser.Site + url));
        }

        [Fact]
        public void FinanceTypesAndPaymentMethodsAreAddedEditedAndDeleted()
        {
            var b = Browser.Admin();
            string type = Unique("asft");
            b.Get("fenvatia/basic/FinanceType.aspx");
            // Adding the same name twice is refused with an already-exists alert.
            Assert.Equal("添加成功！", Alert(b.PostBack(Form("txtName", type, "Button1", "添加"))));
            Assert.Equal("该类别已经存在，请重新输入！", Alert(b.PostBack(Form("txtName", type, "Button1", "添加"))));
            string html = b.Get("fenvatia/basic/FinanceType.aspx");
            // The up command opens the row for editing, with its name in the name field.
            html = b.Command(type, "up");
            Assert.Equal(type, Field(html, "name"));
            Assert.Equal("修改成功！", Alert(b.PostBack(Form("name", type + "x", "Button3", "修改"))));
            b.Get("fenvatia/basic/FinanceType.aspx");
            // The like pattern on type plus % checks that neither the original nor the renamed
            // entry remains.
            Assert.Equal("删除成功！", Alert(b.Command(type + "x", "del")));
            Assert.Equal(0L, Number("select count(*) from b_FinanceType where FT_Type like @t", "@t", type + "%"));

            string pay = Unique("aspm");
            b.Get("fenvatia/basic/PayMathod.aspx");
            Assert.Equal("添加成功！", Alert(b.PostBack(Form("txtName", pay, "remark", "r", "Button1", "添加"))));
            Assert.Equal("该记录已存在！请重新输入信息！", Alert(b.PostBack(Form("txtName", pay, "remark", "r", "Button1", "添加"))));
            b.Get("fenvatia/basic/PayMathod.aspx");
            html = b.Command(pay, "up");
            Assert.Equal(pay, Field(html, "txtUpdate"));
            // The edit sets the remark to 在线支付, which is then read back from b_PayMathod.
            Assert.Equal("修改成功！", Alert(b.PostBack(Form("txtUpdate", pay, "remark1", "在线支付", "Button2", "修改"))));
            Assert.Equal("在线支付", Scalar("select PM_Remark from b_PayMathod where PM_Name=@n", "@n", pay));
            html = b.Get("fenvatia/basic/PayMathod.aspx");
            // CheckBox finds the row's check box name; posting it as on with Button3 deletes the
            // selection.
            Assert.Equal("删除成功！", Alert(b.PostBack(Form(CheckBox(html, pay), "on", "Button3", "删除所选"))));
            Assert.DoesNotContain(pay, b.Html);
        }

        [Fact]
        public void FinanceRecordIsAddedEditedAndDeleted()
        {
            var b = Browser.Admin();
            string user = Unique("asu");
            b.Get("fenvatia/basic/FinanceList.aspx");
            // Role 1 with amount 12.5 adds one record that uv_Finance lists under type 充值.
            Assert.Equal("添加成功！", Alert(b.PostBack(Form("ddlRose", "1", "txtname", "12.5", "txtuser", user, "txtbeizhu", "备注", "Button1", "添加"))));
            // A non-numeric amount gets no alert, and the count below still finds only one record.
            Assert.Equal("", Alert(b.PostBack(Form("ddlRose", "1", "txtname", "abc", "txtuser", user, "txtbeizhu", "bad", "Button1", "添加"))));
            Assert.Equal(1L, Number("select count(*) from uv_Finance where U_Name=@u and M_Money=12.5 and FT_Type='充值'", "@u", user));
            string html = b.Get("fenvatia/basic/FinanceList.aspx");
            html = b.Command(user, "up");
            // The edit form shows the amount with two decimals, 12.5 as 12.50, in the field named
            // txtNewPwd.
            Assert.Equal("12.50", Field(html, "txtNewPwd"));
            Assert.Equal("修改成功！", Alert(b.PostBack(Form("ddlUpdate", "1", "txtNewPwd", "20", "txtuser1", user, "txtbeizhu1", "改", "Button2", "修改"))));
            Assert.Equal(20m, Convert.ToDecimal(Scalar("select M_Money from b_Finance where U_Name=@u", "@u", user)));
            b.Get("fenvatia/basic/FinanceList.aspx");
            Assert.Equal("删除成功！", Alert(b.Command(user, "del")));
            Assert.Equal(0L, Number("select count(*) from b_Finance where U_Name=@u", "@u", user));
        }

        [Fact]
        public void InvoiceIsFoundShownAndDeleted()
        {
            string title = Unique("asi");
            // Inserted directly; the money 88.5 should be shown as 88.50 on the detail page.
            long id = DbPublic.Insert("insert into u_Invoice (I_Name, I_Address, I_Card, I_Money, I_Title, I_Product, I_Content) values ('张三', '北京路1号', '100000', 88.5, @t, '广告', '发票内容')", "@t", title);
            var b = Browser.Admin();
            b.Get("fenvatia/FinanceManage/InvoiceList.aspx");
            string html = b.PostBack(Form("txtTitle", title, "btnFind", "查询"));
            Assert.Contains("InvoiceInfo.aspx?I_ID=" + id, html);
            Assert.DoesNotContain("没有相关记录", html);
            html = b.Get("fenvatia/FinanceManage/InvoiceInfo.aspx?I_ID=" + id);
            foreach (string s in new[] { "北京路1号", "100000", "88.50", title, "发票内容" })
                Assert.Contains(s, html);
            b.Get("fenvatia/FinanceManage/InvoiceList.aspx");
            Assert.Equal("删除成功！", Alert(b.Command(title, "del")));
            Assert.Equal(0L, Number("select count(*) from u_Invoice where I_ID=@id", "@id", id));
        }

        [Fact]
        public void RemittanceIsApprovedAndCreditedOrRefused()
        {
            Browser.Member("asmb", out long uid, out _);
            string payer = Unique("asr");
            // One remittance of 150 is to be approved and credited, the other of 20 refused.
            long rid = DbPublic.Insert("insert into u_Remit (U_ID, R_Name, R_RName, R_Bank, R_Money, R_Time) values (@u, @n, '网站', '工商银行', 150, now())", "@u", uid, "@n", payer);
            long refused = DbPublic.Insert("insert into u_Remit (U_ID, R_Name, R_Money, R_Time) values (@u, @n, 20, now())", "@u", uid, "@n", payer + "b");

            var b = Browser.Admin();
            Assert.Contains("未审核", b.Get("fenvatia/FinanceManage/RemitInfo.aspx?R_ID=" + rid));
            // Approval alone credits nothing; the alert asks for a separate top-up.
            Assert.Equal("审核成功！同时需要给用户充值", Alert(b.PostBack(Form("Button2", "审核通过"))));
            string html = b.Get("fenvatia/FinanceManage/InputMoney.aspx?R_ID=" + rid);
            Assert.Equal("150.00", Field(html, "txtmoney"));
            // The top-up sets the account balance and the u_InputMoney count to 150.
            Assert.Equal("充值成功！", Alert(b.PostBack(Form("ddlRose", "1", "dfinance", "1", "txtmoney", "150.00", "button1", "充值"))));
            Assert.Equal(150m, Convert.ToDecimal(Scalar("select UGR_LeftMoney from u_UserAccount where U_ID=@u", "@u", uid)));
            Assert.Equal(150m, Convert.ToDecimal(Scalar("select IM_Count from u_InputMoney where U_ID=@u", "@u", uid)));
            b.Get("fenvatia/FinanceManage/RemitList.aspx");
            html = b.PostBack(Form("txtTitle", payer, "btnFind", "查询"));
            // Row finds the list line by its detail link, which must show both credited and
            // approved.
            string row = Row(html, "RemitInfo.aspx?R_ID=" + rid + "\"");
            Assert.Contains("已充值", row);
            Assert.Contains("审核通过", row);

            b.Get("fenvatia/FinanceManage/RemitInfo.aspx?R_ID=" + refused);
            // Refusing stores reason and advice; the approve button then renders disabled, and the
            // balance stays at 150.
            Assert.Equal("审核成功！", Alert(b.PostBack(Form("tbA_Reason", "金额不符", "tbA_Advice", "重汇", "Button1", "审核不通过"))));
            html = b.Get("fenvatia/FinanceManage/RemitInfo.aspx?R_ID=" + refused);
            Assert.Contains("审核未通过", html);
            Assert.Contains("disabled=\"disabled\"", Regex.Match(html, "<input[^>]*id=\"Button2\"[^>]*>").Value);
            Assert.Equal(150m, Convert.ToDecimal(Scalar("select UGR_LeftMoney from u_UserAccount where U_ID=@u", "@u", uid)));
        }

        [Fact]
        public void GradeRightsAreAddedThenUpdated()
        {
            string grade = Unique("asg");
            long id = DbPublic.Insert("insert into b_UserGrade (UG_Name) values (@n)", "@n", grade);
            var b = Browser.Admin();
            string page = "fenvatia/basic/UserGradePopedom.aspx?UG_ID=" + id;
            b.Get(page);
            // The form dictionary is reused, so the second post changes only refashnum, from 7 to
            // 9.
            var form = Form("shop", "rbshopno", "message", "rbmessageyes", "linkmathod", "rblinkmathodyes",
                "refashtime", "30", "refashtimes", "5", "refashnum", "7", "Button1", "保存");
            Assert.Equal("设置成功！", Alert(b.PostBack(form)));
            string html = b.Get(page);
            Assert.Contains(grade, html);
            Assert.Contains("value=\"rbshopno\" checked=\"checked\"", html);
            Assert.Equal("30", Field(html, "refashtime"));
            form["refashnum"] = "9";
            Assert.Equal("设置成功！", Alert(b.PostBack(form)));
            // Two saves leave a single b_UserGradePopedom row, updated in place to UGP_RefubishNum
            // 9.
            Assert.Equal(1L, Number("select count(*) from b_UserGradePopedom where UG_ID=@id", "@id", id));
            Assert.Equal(9, Convert.ToInt32(Scalar("select UGP_RefubishNum from b_UserGradePopedom where UG_ID=@id", "@id", id)));
        }

        [Fact]
        public void GradeContactRightIsStoredAsChosen()
        {
            long id = DbPublic.Insert("insert into b_UserGrade (UG_Name) values (@n)", "@n", Unique("asgl"));
            var b = Browser.Admin();
            b.Get("fenvatia/basic/UserGradePopedom.aspx?UG_ID=" + id);
            var form = Form("shop", "rbshopyes", "message", "rbmessageyes", "linkmathod", "rblinkmathodno", "refashtime", "30", "refashtimes", "5", "refashnum", "7", "Button1", "保存");
            Assert.Equal("设置成功！", Alert(b.PostBack(form)));
            // rblinkmathodno stores 0 and rblinkmathodyes stores 1 in UGP_IsLinkMathod.
            Assert.Equal(0, Convert.ToInt32(Scalar("select UGP_IsLinkMathod from b_UserGradePopedom where UG_ID=@id", "@id", id)));
            form["linkmathod"] = "rblinkmathodyes";
            Assert.Equal("设置成功！", Alert(b.PostBack(form)));
            Assert.Equal(1, Convert.ToInt32(Scalar("select UGP_IsLinkMathod from b_UserGradePopedom where UG_ID=@id", "@id", id)));
        }

        [Fact]
        public void FinancePagesShowAVisitorOnlyTheWayToSignIn()
        {
            // An invoice row gives the detail page a real id; each page must answer a visitor with
            // exactly the outlogin script.
            long id = DbPublic.Insert("insert into u_Invoice (I_Name, I_Title) values ('张三', @t)", "@t", Unique("asvi"));
            foreach (string page in new[] { "basic/FinanceList.aspx", "basic/FinanceType.aspx", "FinanceManage/InvoiceList.aspx", "FinanceManage/InvoiceInfo.aspx?I_ID=" + id })
                Assert.Equal("<script>window.parent.location.href='../outlogin.aspx'</script>", new Browser().Get("fenvatia/" + page));
        }
    }
}
