/*
 * Drives the administrator pages through a signed-in browser and checks both the returned HTML and
 * the database rows behind it. Each test first creates its own member and items with unique
 * titles, then searches for exactly those items so that other rows do not disturb the counts. Grid
 * commands are sent as postbacks that carry the grid's event target and a "command$rowIndex"
 * argument, and the command links' texts are read back with Cmd. Review, recommendation, deletion,
 * penalties, the machining type tree and access without a session or right are covered page by
 * page.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using draleviaCommon;
using draleviaFactory;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// The administrator reviews members' supply, demand and brand items and keeps the machining types
    /// (fenvatia/Supply, Demand, BrandManage). Items are stored through the program's own classes for a
    /// member signed up through the site.
    /// </summary>
    public class ReviewSupply
    {
        /// <summary>The text of a grid's command link, such as "shenhe$0".</summary>
        static string Cmd(string html, string arg) { return Regex.Match(html, Regex.Escape(arg) + "&#39;\\)\">([^<]*)<").Groups[1].Value; }

        /// <summary>
        /// Eleven items make two pages at ten rows each, so both paging and the one-row last page
        /// are exercised.
        /// </summary>
        [Fact]
        public void SupplyListSearchesPagesAuditsRecommendsAndDeletes()
        {
            Browser.Member("rvs", out long uid, out _);
            string tag = Unique("供审");
            // All items start unaudited, so the grid's audit link begins at "未审核" and the first
            // click creates the audit record.
            var ids = Enumerable.Range(0, 11).Select(i => Offer(uid, tag + "-" + i, audited: false)).ToList();
            var b = Browser.Admin();
            var search = Form("txtname", tag, "ddlType", "-1", "DropDownList1", "1");
            b.Get("fenvatia/Supply/list.aspx");
            // Search fields are resent with every postback so the grid keeps the same filter while
            // the test pages, audits and deletes.
            string html = b.PostBack(With(search, "Button4", "查询"));
            Assert.Contains("共11条 第1/2页", html);
            // The newest item, index 10, is expected on page 1 because the list is ordered newest
            // first; page 2 then holds only ids[0].
            Assert.Contains("<td>[供应]" + tag + "-10</td>", html);
            html = b.PostBack(With(search, "Page1$btnnext", "下一页"));
            Assert.Contains("共11条 第2/2页", html);
            Assert.Contains("<td>[供应]" + tag + "-0</td>", html);

            // Row 0 of page 2 is ids[0]; each click moves it one step through the cycle unaudited
            // → passed → failed.
            Assert.Equal("未审核", Cmd(html, "shenhe$0"));
            html = b.PostBack(With(search, "__EVENTTARGET", "GV1", "__EVENTARGUMENT", "shenhe$0"));
            Assert.Equal("通过审核", Cmd(html, "shenhe$0"));
            Assert.Equal("1", AuditState("i_Supply", ids[0]));
            html = b.PostBack(With(search, "__EVENTTARGET", "GV1", "__EVENTARGUMENT", "shenhe$0"));
            Assert.Equal("审核未通过", Cmd(html, "shenhe$0"));
            Assert.Equal("0", AuditState("i_Supply", ids[0]));
            html = b.PostBack(With(search, "__EVENTTARGET", "GV1", "__EVENTARGUMENT", "tj$0"));
            Assert.Equal("推荐", Cmd(html, "tj$0"));
            // The link text is expected to read "推荐" once SD_Vouch has been set to 1.
            Assert.Equal(1, Number("select SD_Vouch from i_Supply where SD_ID=@id", "@id", ids[0]));

            // The A_IsAudited=0 filter finds only ids[0], the one item now failed, so the checkbox
            // of the first row (ctl02) selects it for deletion.
            html = b.PostBack(With(search, "ddlType", "A_IsAudited=0", "Button4", "查询"));
            Assert.Contains("共1条", html);
            html = b.PostBack(With(search, "ddlType", "A_IsAudited=0", "GV1$ctl02$chkExport", "on", "Btndel", "删除所选"));
            Assert.Equal("删除成功！", Alert(html));
            Assert.Equal(0, Number("select count(*) from i_Supply where SD_ID=@id", "@id", ids[0]));
            // The search runs again after the delete to show that ten of the eleven items remain.
            Assert.Contains("共10条", b.PostBack(With(search, "Button4", "查询")));
        }

        /// <summary>
        /// The page is first passed with no error and then failed with a common error, which should
        /// bring a penalty and a site message.
        /// </summary>
        [Fact]
        public void LookSupplyPassesThenFailsWithPenaltyAndMessage()
        {
            // Site messages are switched on for the whole site so that failing an item can send
            // one.
            DbPublic.ExecuteSqlNoneQuery("update b_WebInfo set WI_IsNote=1");
            Browser.Member("rvl", out long uid, out _);
            string title = Unique("供看");
            long id = Offer(uid, title, audited: false);
            var b = Browser.Admin();
            string html = b.Get("fenvatia/Supply/LookSupply.aspx?SD_ID=" + id);
            Assert.Contains(title, html);
            Assert.Contains("<span id=\"lblMessage\">未审核</span>", html);
            Assert.Equal("审核成功！", Alert(b.PostBack(Form("err", "rbnoerror", "btnAuditing", "通过审核"))));
            Assert.Equal("1", AuditState("i_Supply", id));

            // Standing is read just before the failing review so the penalty can be measured
            // against it.
            decimal[] before = Standing(uid);
            b.Get("fenvatia/Supply/LookSupply.aspx?SD_ID=" + id);
            html = b.PostBack(Form("err", "rbcommonerror", "tbA_Reason", "图片不清", "tbA_Advice", "换一张图", "Button1", "审核不通过"));
            Assert.Equal("审核成功！", Alert(html));
            // The expected audit state joins the flag 0 with the reason that was entered.
            Assert.Equal("0图片不清", AuditState("i_Supply", id));
            AssertPenalty(before, true, uid);
            // The fifth Standing value is expected to rise by exactly one after the failure.
            Assert.Equal(before[4] + 1, Standing(uid)[4]);
            html = b.Get("fenvatia/Supply/LookSupply.aspx?SD_ID=" + id);
            Assert.Contains("<span id=\"lblMessage\">未通过审核</span>", html);
            Assert.Contains("<span id=\"lbrea\">图片不清</span>", html);
        }

        /// <summary>
        /// A demand fails with a grave error and is then passed, and the penalty is expected to
        /// stay in place.
        /// </summary>
        [Fact]
        public void LookDemandFailsAGraveErrorThenPasses()
        {
            Browser.Member("rvd", out long uid, out _);
            string title = Unique("求看");
            long id;
            new Demand().Add(new EDemand { U_ID = uid, SD_Title = title, SD_Flag = 2, SD_Description = "说明" }, out id);
            decimal[] before = Standing(uid);
            var b = Browser.Admin();
            string html = b.Get("fenvatia/Demand/LookDemand.aspx?SD_ID=" + id);
            Assert.Contains("<span id=\"lbSD_Title\">" + title + "</span>", html);
            Assert.Contains("<span id=\"lblMessage\">未审核</span>", html);
            // The advice field is posted empty to show that a reason alone is enough to fail the
            // item.
            html = b.PostBack(Form("err", "rbgravenesserror", "tbA_Reason", "虚假信息", "tbA_Advice", "", "Button1", "审核不通过"));
            Assert.Equal("审核成功！", Alert(html));
            Assert.Equal("0虚假信息", AuditState("i_Demand", id));
            // The second argument of AssertPenalty is false here and true for common errors, so
            // the two kinds of error are checked separately.
            AssertPenalty(before, false, uid);
            decimal[] after = Standing(uid);

            html = b.Get("fenvatia/Demand/LookDemand.aspx?SD_ID=" + id);
            Assert.Contains("<span id=\"LBread\">虚假信息</span>", html);
            Assert.Equal("审核成功！", Alert(b.PostBack(Form("err", "rbnoerror", "Button2", "通过审核"))));
            Assert.Equal("1", AuditState("i_Demand", id));
            // Passing the item afterwards is expected to leave the first four Standing values just
            // as the failure left them.
            Assert.Equal(after.Take(4), Standing(uid).Take(4));
        }

        /// <summary>
        /// The same cycle as for supply runs on the demand list, whose rows are addressed by
        /// control name (GV1$ctl02$...) as well as by command argument.
        /// </summary>
        [Fact]
        public void DemandListSearchesPagesAuditsRecommendsLooksAndDeletes()
        {
            Browser.Member("rvm", out long uid, out _);
            string tag = Unique("求审");
            // A fresh machining type under module 2 is created, so the list filter DropDownList1=2
            // matches the new demands.
            DbPublic.ExecuteSqlNoneQuery("insert into i_MachiningType (MT_Name, M_ID) values (@n, 2)", "@n", tag);
            long mt = Number("select MT_ID from i_MachiningType where MT_Name=@n", "@n", tag);
            var ids = Enumerable.Range(0, 11).Select(i => { long id; new Demand().Add(new EDemand { U_ID = uid, MT_ID = mt, SD_Title = tag + "-" + i, SD_Flag = 5 }, out id); return id; }).ToList();
            var b = Browser.Admin();
            var search = Form("txtname", tag, "ddlType", "-1", "DropDownList1", "2");
            b.Get("fenvatia/Demand/list.aspx");
            string html = b.PostBack(With(search, "Button4", "查询"));
            Assert.Contains("共11条 第1/2页", html);
            Assert.Contains("<td>[寻求加工]" + tag + "-10</td>", html);
            html = b.PostBack(With(search, "Page1$btnnext", "下一页"));
            Assert.Contains("<td>[寻求加工]" + tag + "-0</td>", html);

            // Row picks out the table row that ends with title "-0", so only ids[0]'s audit link
            // is checked.
            Assert.Contains(">未审核</a>", Row(html, tag + "-0<"));
            // The event target ctl02 names the first data row, which on page 2 is ids[0].
            b.PostBack(With(search, "__EVENTTARGET", "GV1$ctl02$lbshenhe"));
            Assert.Equal("1", AuditState("i_Demand", ids[0]));
            html = b.PostBack(With(search, "__EVENTTARGET", "GV1$ctl02$lbshenhe"));
            Assert.Contains(">审核未通过</a>", Row(html, tag + "-0<"));
            Assert.Equal("0", AuditState("i_Demand", ids[0]));
            Assert.Contains(">推荐</a>", Row(b.PostBack(With(search, "__EVENTTARGET", "GV1$ctl02$lbtj")), tag + "-0<"));
            Assert.Equal(1, Number("select SD_Vouch from i_Demand where SD_ID=@id", "@id", ids[0]));

            // From here on the search also carries the unaudited filter, so every later postback
            // keeps to the one failed row.
            search = With(search, "ddlType", "A_IsAudited=0");
            Assert.Contains("共1条", b.PostBack(With(search, "Button4", "查询")));
            Assert.Contains("lbSD_Title\">" + tag + "-0<", b.PostBack(With(search, "__EVENTTARGET", "GV1", "__EVENTARGUMENT", "look$0")));
            // Btnexit on the look page is expected to lead back to the demand list.
            b.PostBack(Form("err", "rbnoerror", "Btnexit", "返回"));
            Assert.EndsWith("/fenvatia/Demand/list.aspx", b.Url.AbsolutePath);
            // The list is searched again so the grid is bound before the delete postback ticks its
            // first row.
            b.PostBack(With(search, "Button4", "查询"));
            Assert.Equal("删除成功！", Alert(b.PostBack(With(search, "GV1$ctl02$chkExport", "on", "Btndel", "删除所选"))));
            Assert.Equal(0, Number("select count(*) from i_Demand where SD_ID=@id", "@id", ids[0]));
        }

        /// <summary>
        /// A top-level type and a child are built, a duplicate and the deletion of a parent that
        /// still has a child are refused, and the tree is then removed child first.
        /// </summary>
        [Fact]
        public void MachiningTypesAreAddedEditedAndDeletedAsATree()
        {
            string top = Unique("加工"), child = Unique("子类");
            var b = Browser.Admin();
            b.Get("fenvatia/Demand/MachiningTypeList.aspx");
            b.PostBack(Form("__EVENTTARGET", "lnkAdd"));
            Assert.EndsWith("/fenvatia/Demand/MachiningTypeInfo.aspx", b.Url.AbsolutePath);
            Assert.Equal("添加加工信息类别成功.", Alert(b.PostBack(Form("tbpmtname", "根目录", "tbmtname", top, "ddlmodul", "2", "btadd", "保存"))));
            // Saving the same name again under the root is expected to be refused.
            Assert.Equal("该类别下已有雷同加工类别,请重新添加.", Alert(b.PostBack(Form("tbpmtname", "根目录", "tbmtname", top, "ddlmodul", "2", "btadd", "保存"))));
            long topId = Number("select MT_ID from i_MachiningType where MT_Name=@n and MT_ParentID=0", "@n", top);

            string html = b.Get("fenvatia/Demand/MachiningTypeList.aspx?MT_ParentID=" + topId);
            Assert.Contains(top + "加工类别列表", html);
            // lnkA on a child list is expected to lead to the edit page of the parent (Type=0),
            // whose name field is read-only.
            Assert.Contains("MachiningTypeInfo.aspx?MT_ID=" + topId + "&Type=0", b.PostBack(Form("__EVENTTARGET", "lnkA")));
            Assert.Contains("value=\"" + top + "\" readonly", b.Get("fenvatia/Demand/MachiningTypeInfo.aspx?MT_ID=" + topId + "&Type=0"));
            Assert.Equal("添加加工子类别成功.", Alert(b.PostBack(Form("tbpmtname", top, "tbmtname", child, "ddlmodul", "2", "btadd", "保存"))));
            long childId = Number("select MT_ID from i_MachiningType where MT_ParentID=@p", "@p", topId);
            // The new child is expected to record the parent's id in MT_BID as well as in
            // MT_ParentID.
            Assert.Equal(topId, Number("select MT_BID from i_MachiningType where MT_ID=@id", "@id", childId));

            Assert.Contains("value=\"" + child + "\"", b.Get("fenvatia/Demand/MachiningTypeInfo.aspx?MT_ID=" + childId + "&Type=1"));
            Assert.Equal("编辑加工信息类别成功.", Alert(b.PostBack(Form("tbpmtname", top, "tbmtname", child + "改", "btadd", "保存"))));
            Assert.Contains(">" + child + "改</a>", b.Get("fenvatia/Demand/MachiningTypeList.aspx?MT_ParentID=" + topId));

            // The root list is scraped each time because the parent's row position can change; its
            // index among the MT_ParentID links becomes the del$ argument, and a missing id yields
            // del$-1.
            Func<string> delTop = () => "del$" + Regex.Matches(b.Get("fenvatia/Demand/MachiningTypeList.aspx"), "MT_ParentID=(\\d+)\">").Cast<Match>()
                .Select(m => m.Groups[1].Value).ToList().IndexOf(topId.ToString());
            Assert.Equal("你选择的类别下还有子类别,请先删除子类别.", Alert(b.PostBack(Form("__EVENTTARGET", "gvlist", "__EVENTARGUMENT", delTop()))));
            b.Get("fenvatia/Demand/MachiningTypeList.aspx?MT_ParentID=" + topId);
            // The first checkbox on the parent's child list selects the only child for deletion.
            Assert.Equal("删除加工类别信息成功.", Alert(b.PostBack(Form("gvlist$ctl02$chkExport", "on", "__EVENTTARGET", "lnkDel"))));
            Assert.Equal("删除加工类别信息成功.", Alert(b.PostBack(Form("__EVENTTARGET", "gvlist", "__EVENTARGUMENT", delTop()))));
            Assert.Equal(0, Number("select count(*) from i_MachiningType where MT_ID in (@a, @b)", "@a", topId, "@b", childId));
        }

        /// <summary>
        /// A brand is audited and recommended from the list, then failed and passed again on its
        /// info page, and finally deleted.
        /// </summary>
        [Fact]
        public void BrandsAreAuditedRecommendedShownFailedAndDeleted()
        {
            Browser.Member("rvb", out long uid, out _);
            string name = Unique("品牌");
            long id = 0;
            new Brand().add(new EBrand { U_ID = uid, PT_ID = 1, B_Type = name, B_Remark = "备注" }, ref id);
            var b = Browser.Admin();
            var search = Form("brandtype", name, "ddlType", "-1");
            b.Get("fenvatia/BrandManage/BranList.aspx");
            string html = b.PostBack(With(search, "Button4", "查询"));
            Assert.Contains("<td>" + name + "</td>", html);
            Assert.Equal("未审核", Cmd(html, "shenhe$0"));
            // A fresh brand has no audit record, so one click on "未审核" is expected to show "通过审核".
            Assert.Equal("通过审核", Cmd(b.PostBack(With(search, "__EVENTTARGET", "GV1", "__EVENTARGUMENT", "shenhe$0")), "shenhe$0"));
            Assert.Equal("推荐", Cmd(b.PostBack(With(search, "__EVENTTARGET", "GV1", "__EVENTARGUMENT", "tuijian$0")), "tuijian$0"));
            Assert.Equal(1, Number("select B_Vouch from u_Barnd where B_ID=@id", "@id", id));

            // Standing is read after the list actions so that only the later failure counts toward
            // the penalty.
            decimal[] before = Standing(uid);
            html = b.Get("fenvatia/BrandManage/BarndInfo.aspx?B_ID=" + id);
            Assert.Contains("<span id=\"LbB_Type\">" + name + "</span>", html);
            Assert.Contains("<span id=\"lblMessage\">通过审核</span>", html);
            Assert.Equal("审核成功！", Alert(b.PostBack(Form("err", "rbcommonerror", "tbA_Reason", "商标不符", "tbA_Advice", "", "Button1", "审核不通过"))));
            Assert.Equal("0商标不符", AuditState("u_Barnd", id));
            AssertPenalty(before, true, uid);
            b.Get("fenvatia/BrandManage/BarndInfo.aspx?B_ID=" + id);
            Assert.Equal("审核成功！", Alert(b.PostBack(Form("err", "rbnoerror", "Button2", "通过审核"))));
            Assert.Equal("1", AuditState("u_Barnd", id));

            b.Get("fenvatia/BrandManage/BranList.aspx");
            b.PostBack(With(search, "Button4", "查询"));
            Assert.Equal("删除成功！", Alert(b.PostBack(With(search, "GV1$ctl02$chkExport", "on", "Btndel", "删除所选"))));
            Assert.Equal(0, Number("select count(*) from u_Barnd where B_ID=@id", "@id", id));
        }

        [Fact]
        public void LookSupplyShowsAMarkedUpTitleAsTextAndNothingToAVisitor()
        {
            Browser.Member("rvlt", out long uid, out _);
            string title = Unique("供<b>新</b>");
            long id = Offer(uid, title, audited: false);
            // A new Browser has no admin session, so the page must not contain the title at all.
            Assert.DoesNotContain(title, new Browser().Get("fenvatia/Supply/LookSupply.aspx?SD_ID=" + id));
            string html = Browser.Admin().Get("fenvatia/Supply/LookSupply.aspx?SD_ID=" + id);
            // Only < and > are replaced, matching how the title label is expected to encode the
            // markup.
            Assert.Contains("<span id=\"lbSD_Title\">" + title.Replace("<", "&lt;").Replace(">", "&gt;") + "</span>", html);
            // The description is expected to hold "说明" followed by the raw title.
            Assert.Contains("<span id=\"lbdescription\">说明" + title + "</span>", html);
        }

        /// <summary>
        /// Visitors with no session see none of the test's data; an admin whose role is allowed
        /// only i_Demand can see the data, but loses the power to change it once that right is
        /// removed.
        /// </summary>
        [Fact]
        public void DemandAndBrandPagesShowAndChangeNothingWithoutASessionOrRight()
        {
            Browser.Member("rvnos", out long uid, out _);
            string tag = Unique("无会话");
            long sd, brand = 0, mt = DbPublic.Insert("insert into i_MachiningType (MT_Name, M_ID) values (@n, 2)", "@n", tag);
            new Demand().Add(new EDemand { U_ID = uid, MT_ID = mt, SD_Title = tag + "<i>求</i>", SD_Flag = 5, SD_Description = "<b>说明</b>" }, out sd);
            new Brand().add(new EBrand { U_ID = uid, PT_ID = 1, B_Type = tag + "牌", B_Remark = "备注" }, ref brand);
            var visitor = new Browser();
            // All four pages are fetched by the same visitor, and none may show the tag.
            foreach (string page in new[] { "Demand/list.aspx", "Demand/LookDemand.aspx?SD_ID=" + sd, "BrandManage/BranList.aspx", "BrandManage/BarndInfo.aspx?B_ID=" + brand })
                Assert.DoesNotContain(tag, visitor.Get("fenvatia/" + page));

            var b = Browser.Admin();
            string html = b.Get("fenvatia/Demand/LookDemand.aspx?SD_ID=" + sd);
            Assert.Contains("<span id=\"lbSD_Title\">" + tag + "&lt;i&gt;求&lt;/i&gt;</span>", html);
            Assert.Contains("<b>说明</b>", html);
            string name = Unique("asdemand");
            // The role is given a single right on i_Demand and nothing for brands.
            long role = DbPublic.Insert("insert into b_UserRole (UR_Name) values (@n)", "@n", name);
            long right = DbPublic.Insert("insert into b_RolePopedom (UR_ID, RP_Table) values (@r, 'i_Demand')", "@r", role);
            // The password is stored as Utils.MD5 of the plain text, and the sign-in below uses
            // the plain text.
            new BLL.Admin().Add(new BLL.EAdmin { UM_Name = name, UM_Pwd = Utils.MD5("pass123"), UR_ID = (int)role });
            b = Browser.Admin(name, "pass123");
            var search = Form("txtname", tag, "ddlType", "-1", "DropDownList1", "2");
            b.Get("fenvatia/Demand/list.aspx");
            Assert.Contains("[寻求加工]" + tag, b.PostBack(With(search, "Button4", "查询")));
            var brandPage = Browser.Admin(name, "pass123");
            // The brand info page is expected to show the brand to this admin even though the role
            // has no brand right.
            Assert.Contains(tag + "牌", brandPage.Get("fenvatia/BrandManage/BarndInfo.aspx?B_ID=" + brand));
            // Removing the right between loading the pages and posting back checks the postback
            // branch of the right check.
            DbPublic.ExecuteSqlNoneQuery("delete from b_RolePopedom where RP_ID=@id", "@id", right);
            // The delete postback is expected to change nothing because the page now fails the
            // i_Demand right check before Btndel_Click runs.
            b.PostBack(With(search, "GV1$ctl02$chkExport", "on", "Btndel", "删除所选"));
            Assert.Equal(1, Number("select count(*) from i_Demand where SD_ID=@id", "@id", sd));
            brandPage.PostBack(Form("err", "rbnoerror", "Button2", "通过审核"));
            // Passing the brand without the right is expected to add no audit record.
            Assert.Equal(0, Number("select count(*) from b_Auditing where DescTabName='u_Barnd' and DescTabID=@id", "@id", brand));
        }
    }
}
