/*
 * Drives the member shop pages under shop/ with plain HTTP gets and checks the returned HTML for
 * what each page must and must not show. Each test makes a new company member with Company and
 * stores items for it through the program's business classes. Audited then passes an item's audit
 * and attaches a picture to it. The test then fetches a shop page by u_name or by the item's id.
 * Items left unaudited, or of another kind (flag), are the rows a page must hide. Every title
 * starts with the member's unique name, so the asserts match only this test's rows.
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
    /// A company member's shop pages (shop/*.aspx with u_name or the item's id), for members whose items are
    /// stored through the program's classes.
    /// </summary>
    public class MemberShops
    {
        /// <summary>Passes the item's audit and gives it a picture; returns the picture's path.</summary>
        static string Audited(string tab, long id)
        {
            Audit(tab, id);
            // at is only the ref slot that Attachment.Add fills; its value is never read here.
            long at = 0;
            // The path is built from table and id so that tests can assert the exact img src; for
            // example, tab i_Supply and id 42 give Upload/i_Supply/42.jpg, shown as
            // src="/Upload/i_Supply/42.jpg".
            string path = "Upload/" + tab + "/" + id + ".jpg";
            // DescTabName and DescTabID tie the attachment to the item's row, and At_Index 1 marks
            // it as the first picture; the img asserts on the list pages depend on this link.
            new Attachment().Add(new EAttachment { At_Path = path, At_Index = 1, DescTabName = tab, DescTabID = id, S_ID = 1 }, ref at);
            return path;
        }

        /// <summary>
        /// Stores an offer through Offer with the given flag and, only when audited is true, passes
        /// its audit and gives it a picture. In the tests flag 1 shows under the supply label and
        /// flag 2 under the buying label. Unaudited offers are kept as rows the pages must leave
        /// out.
        /// </summary>
        static long Supply(long uid, string title, int flag, bool audited)
        {
            long id = Offer(uid, title, flag, false);
            if (audited) Audited("i_Supply", id);
            return id;
        }

        /// <summary>
        /// Uses a fresh Browser for each call, so no member is signed in; page is appended to
        /// "shop/" and may carry its own query string.
        /// </summary>
        static string Shop(string page)
        {
            return new Browser().Get("shop/" + page);
        }

        /// <summary>
        /// Both offers are audited, but only the first is vouched (SD_Vouch), so the home page must
        /// list it and must not list the second one.
        /// </summary>
        [Fact]
        public void ShopHomeShowsTheCompanyAndItsRecommendedSupply()
        {
            Company("ms", out long uid, out string name);
            long id = Supply(uid, name + "推荐", 1, true);
            new Supply().UpdateSD_Vouch(new ESupply { SD_ID = id, SD_Vouch = true });
            Supply(uid, name + "普通", 1, true);
            string html = Shop("index.aspx?u_name=" + name);
            // The company title and synopsis are the forms Company stores for the member's name;
            // the page must also link to the member's product page.
            Assert.Contains(name + "公司", html);
            Assert.Contains("专业生产" + name, html);
            Assert.Contains("product.aspx?u_name=" + name, html);
            Assert.Contains("<img src=\"/Upload/i_Supply/" + id + ".jpg\"", html);
            Assert.Contains("[供应] <a", html);
            Assert.DoesNotContain(name + "普通", html);
        }

        /// <summary>
        /// Besides the title and synopsis, the introduction shows the member's grade, which is the
        /// ordinary grade for a member that Company has just made.
        /// </summary>
        [Fact]
        public void IntroductionShowsTheCompanySynopsis()
        {
            Company("ms", out long uid, out string name);
            string html = Shop("introduction.aspx?u_name=" + name);
            Assert.Contains(name + "公司", html);
            Assert.Contains("<div>专业生产" + name + "</div>", html);
            Assert.Contains("普通会员", html);
        }

        /// <summary>
        /// Three offers separate the two filters: the audited supply (flag 1) shows with its
        /// picture, the audited buying offer (flag 2) is left out by kind, and the unaudited supply
        /// is left out by audit.
        /// </summary>
        [Fact]
        public void ProductListsTheAuditedSupplyOffersOnly()
        {
            Company("ms", out long uid, out string name);
            long id = Supply(uid, name + "甲", 1, true);
            Supply(uid, name + "求购", 2, true);
            Supply(uid, name + "待审", 1, false);
            string html = Shop("product.aspx?u_name=" + name);
            Assert.Contains("<img src=\"/Upload/i_Supply/" + id + ".jpg\"", html);
            Assert.Contains(name + "甲", html);
            Assert.DoesNotContain(name + "求购", html);
            Assert.DoesNotContain(name + "待审", html);
        }

        /// <summary>
        /// The offer page lists both kinds, each under its bracketed label. [^&gt;]* lets the
        /// anchor carry any attributes between &lt;a and the title, and the description that Offer
        /// stored also appears.
        /// </summary>
        [Fact]
        public void OfferListsSupplyAndBuyingWithTheirKinds()
        {
            Company("ms", out long uid, out string name);
            Supply(uid, name + "卖", 1, true);
            Supply(uid, name + "买", 2, true);
            string html = Shop("offer.aspx?u_name=" + name);
            Assert.Matches("\\[供应\\] <a[^>]*>" + name + "卖</a>", html);
            Assert.Matches("\\[求购\\] <a[^>]*>" + name + "买</a>", html);
            Assert.Contains("说明" + name + "卖", html);
        }

        /// <summary>
        /// A demand with SD_Flag 5 shows under the machining label once audited. The second demand
        /// is never audited, so its title must not appear.
        /// </summary>
        [Fact]
        public void MachiningListsTheAuditedMachiningOffers()
        {
            long id, id2;
            Company("ms", out long uid, out string name);
            new Demand().Add(new EDemand { U_ID = uid, SD_Title = name + "加工", SD_Flag = 5, SD_Description = "数控" }, out id);
            Audited("i_Demand", id);
            new Demand().Add(new EDemand { U_ID = uid, SD_Title = name + "待审", SD_Flag = 1 }, out id2);
            string html = Shop("machining.aspx?u_name=" + name);
            Assert.Matches("\\[寻求加工\\] <a[^>]*>" + name + "加工</a>", html);
            Assert.DoesNotContain(name + "待审", html);
        }

        /// <summary>
        /// An audited service with S_Flag 9 shows under the service label, together with its
        /// content text.
        /// </summary>
        [Fact]
        public void ServiceListsTheAuditedServices()
        {
            long id;
            Company("ms", out long uid, out string name);
            ServiceInfo.Insert(new EsrviecInfo { U_ID = uid, S_Title = name + "服务", S_Flag = 9, S_Content = "上门维修" }, out id);
            Audited("i_ServiceInfo", id);
            string html = Shop("service.aspx?u_name=" + name);
            Assert.Matches("\\[提供服务\\] <a[^>]*>" + name + "服务</a>", html);
            Assert.Contains("上门维修", html);
        }

        /// <summary>
        /// Eleven audited offers with a page size of ten: the first page holds 10 titles, reads
        /// page 1 of 2 and links to PageIndex=2, and that page holds the remaining 1. The regex
        /// counts titles by their numeric suffix, 0 to 10.
        /// </summary>
        [Fact]
        public void InvestmentListsTheAuditedOffersTenToAPage()
        {
            long id;
            Company("ms", out long uid, out string name);
            for (int i = 0; i < 11; i++)
            {
                new InviteBusinessmanInfo().Add(new EInviteBusinessmanInfo { U_ID = uid, IBI_Title = name + "招商" + i + "号", IBI_Sign = 7 }, out id);
                Audited("i_InviteBusinessmanInfo", id);
            }
            string html = Shop("investment.aspx?u_name=" + name);
            // The regex needs the digits and the closing character, so it counts each title once,
            // whatever markup surrounds it.
            Assert.Equal(10, new Regex(name + "招商\\d+号").Matches(html).Count);
            Assert.Contains("第1/2页", html);
            Assert.Contains("investment.aspx?u_name=" + name + "&PageIndex=2", html);
            html = Shop("investment.aspx?u_name=" + name + "&PageIndex=2");
            Assert.Equal(1, new Regex("\\[招商\\] <a[^>]*>" + name + "招商\\d+号").Matches(html).Count);
        }

        /// <summary>
        /// The show is stored through BLL.Show with Model.ShowInfo; the exhibition page must link
        /// its title and show the picture Audited attached.
        /// </summary>
        [Fact]
        public void ExhibitionListsTheAuditedShows()
        {
            long id;
            Company("ms", out long uid, out string name);
            new BLL.Show().Insert(new Model.ShowInfo { U_ID = uid, SHI_Title = name + "展会", SHI_Content = "国际会展中心" }, out id);
            Audited("i_ShowInfo", id);
            string html = Shop("exhibition.aspx?u_name=" + name);
            Assert.Contains(name + "展会</a>", html);
            Assert.Contains("<img src=\"/Upload/i_ShowInfo/" + id + ".jpg\"", html);
        }

        /// <summary>
        /// The brand list links to brandinfo.aspx by B_ID. The brand page shows the owning company,
        /// the category that PT_ID 1 renders as, the remark, and the picture path. The path is
        /// followed by a closing quote so that it matches the whole src value.
        /// </summary>
        [Fact]
        public void BrandListLinksToTheBrandWithItsPicture()
        {
            long id = 0;
            Company("ms", out long uid, out string name);
            new Brand().add(new EBrand { U_ID = uid, PT_ID = 1, B_Type = name + "牌", B_Remark = "百年品牌" }, ref id);
            string path = Audited("u_Barnd", id);
            Assert.Contains("brandinfo.aspx?b_id=" + id + "\">" + name + "牌</a>", Shop("brandlist.aspx?u_name=" + name));
            string html = Shop("brandinfo.aspx?b_id=" + id);
            Assert.Contains(name + "公司", html);
            Assert.Contains("类别：综合", html);
            Assert.Contains("百年品牌", html);
            Assert.Contains(path + "\"", html);
        }

        /// <summary>
        /// The job is fetched twice and the second view reads 2 views. Each view is counted before
        /// the page renders, including the current one. The job page also links to the company's
        /// other audited job.
        /// </summary>
        [Fact]
        public void JobListLinksToTheJobWhichCountsItsClicks()
        {
            long id = 0, other = 0;
            Company("ms", out long uid, out string name);
            new Engageinfo().Add(new Eengageinfo { U_ID = uid, P_ID = 1, EI_Job = name + "焊工", EI_Number = 3, EI_Request = "持证上岗" }, ref id);
            Audited("i_engageinfo", id);
            new Engageinfo().Add(new Eengageinfo { U_ID = uid, P_ID = 1, EI_Job = name + "电工" }, ref other);
            Audited("i_engageinfo", other);
            string html = Shop("joblist.aspx?u_name=" + name);
            Assert.Contains("job.aspx?ei_id=" + id + "\">" + name + "焊工</a>", html);
            Assert.Contains(name + "电工</a>", html);
            Shop("job.aspx?ei_id=" + id);
            html = Shop("job.aspx?ei_id=" + id);
            Assert.Contains("<h2>" + name + "焊工</h2>", html);
            Assert.Contains("持证上岗", html);
            Assert.Contains("浏览：2次", html);
            Assert.Contains("job.aspx?ei_id=" + other + "\">" + name + "电工</a>", html);
        }

        /// <summary>
        /// addjobre answers with bare tokens. It gives "resume" while the applicant has no resume,
        /// "ok3" for the first application once RE_Intentjob is set, and "not1" for a repeat. It
        /// gives "self" when the poster applies to its own job. Only one u_JobResume row is left.
        /// </summary>
        [Fact]
        public void AMemberWithAResumeAppliesForAJobOnce()
        {
            long id = 0;
            var poster = Company("ms", out long uid, out string name);
            new Engageinfo().Add(new Eengageinfo { U_ID = uid, P_ID = 1, EI_Job = name + "焊工" }, ref id);
            Audited("i_engageinfo", id);
            // The job page's form carries the hidden fields job=user and EI_ID, which make up the
            // apply query used below.
            Assert.Contains("name=\"job\" value=\"user\" /><input type=\"hidden\" name=\"EI_ID\" value=\"" + id + "\"", Shop("job.aspx?ei_id=" + id));
            string apply = "addjobre.aspx?job=user&EI_ID=" + id;
            var b = Browser.Member("ms", out long applicant, out _);
            Assert.Equal("resume", b.Get(apply));
            new BLL.Resume().Update(new Model.Resume { U_ID = applicant, RE_Intentjob = "welder" });
            Assert.Equal("ok3", b.Get(apply));
            Assert.Equal("not1", b.Get(apply));
            Assert.Equal("self", poster.Get(apply));
            Assert.Equal(1L, Number("select count(*) from u_JobResume where EI_ID=@e", "@e", id));
        }

        [Fact]
        public void ShopAndBrandVisitsAreCounted()
        {
            long id = 0;
            Company("ms", out long uid, out string name);
            new Brand().add(new EBrand { U_ID = uid, PT_ID = 1, B_Type = name + "牌" }, ref id);
            Audited("u_Barnd", id);
            var b = new Browser();
            // each visit: the page, then the count its onload GetClickNum asks UpDataNum for
            foreach (string page in new[] { "introduction.aspx?u_name=" + name, "brandinfo.aspx?b_id=" + id, "introduction.aspx?u_name=" + name, "brandinfo.aspx?b_id=" + id })
            {
                string html = Shop(page);
                Assert.Contains("onload=\"GetClickNum();\"", html);
                // The counter URL appears as a quoted absolute path. The capture drops the leading
                // slash so that the browser resolves it against the site; two visits to each page
                // give a count of 2.
                b.Get(Regex.Match(html, "\"/(UpDataNum.aspx\\?[^\"]*)\"").Groups[1].Value);
            }
            Assert.Equal(2L, Number("select U_ClickNum from u_User where U_ID=@u", "@u", uid));
            Assert.Equal(2L, Number("select B_ClickNum from u_Barnd where B_ID=@b", "@b", id));
            // The brand list shows the stored click count after the brand's link text.
            Assert.Contains(name + "牌</a> 点击2", Shop("brandlist.aspx?u_name=" + name));
        }

        [Fact]
        public void NewsListLinksToTheNews()
        {
            // Addnews returns no id, so the test reads the news id back from the list's link and
            // then opens that news page.
            Company("ms", out long uid, out string name);
            UserNews.Addnews(new Enews { U_ID = uid, N_title = name + "动态", N_content = "<p>新厂房落成</p>" });
            string html = Shop("newslist.aspx?u_name=" + name);
            var m = Regex.Match(html, "newsinfo.aspx\\?n_id=(\\d+)\">" + name + "动态</a>");
            Assert.True(m.Success);
            html = Shop("newsinfo.aspx?n_id=" + m.Groups[1].Value);
            Assert.Contains("<h2>" + name + "动态</h2>", html);
            Assert.Contains("<p>新厂房落成</p>", html);
        }

        [Fact]
        public void CertificateInfoShowsItsPicture()
        {
            Company("ms", out long uid, out _);
            // no class of the program adds a certificate: the row is stored as the member centre lists it
            long id = DbPublic.Insert("insert into u_Certificate (U_ID, CE_Name, CE_Organ) values (@u, 'ISO9001', '质检局')", "@u", uid);
            string path = Audited("u_Certificate", id);
            // The certificate page's img src is the path Audited built, with a leading slash.
            Assert.Contains("<img src=\"/" + path + "\"", Shop("certificateinfo.aspx?ce_id=" + id));
        }

        /// <summary>
        /// The member centre's shop link puts the member's name in the path, as
        /// shop/&lt;name&gt;/index.aspx. Pages under that folder still resolve, their relative
        /// links stay under the name, and an unknown name in the path gives the no-member message.
        /// </summary>
        [Fact]
        public void ShopAddressesWithTheMemberInThePathReachItsShop()
        {
            long id = 0;
            var b = Company("ms", out long uid, out string name);
            new Engageinfo().Add(new Eengageinfo { U_ID = uid, P_ID = 1, EI_Job = name + "焊工" }, ref id);
            var link = Regex.Match(b.Get("user/index.aspx"), "href=\"([^\"]*)\">我的商铺");
            Assert.Equal(Browser.Site + "shop/" + name + "/index.aspx", link.Groups[1].Value);
            Assert.Contains("<h1>" + name + "公司</h1>", b.Get(link.Groups[1].Value));
            // the shop's own links, relative to that address, name the member again
            Assert.Contains("<div>专业生产" + name + "</div>", Shop(name + "/introduction.aspx?u_name=" + name));
            Assert.Contains("<h2>" + name + "焊工</h2>", Shop(name + "/job.aspx?ei_id=" + id));
            Assert.Contains("没有这个会员。", Shop(Unique("nobody") + "/index.aspx"));
        }

        /// <summary>
        /// An unknown u_name gives the no-member message rather than an error page.
        /// </summary>
        [Fact]
        public void UnknownMemberIsSaidSo()
        {
            Assert.Contains("没有这个会员。", Shop("index.aspx?u_name=" + Unique("nobody")));
        }
    }
}
