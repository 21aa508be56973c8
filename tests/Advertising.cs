/*
 * Exercises the admin advertising pages end to end: place types in a two-level tree, places under
 * a type, and ads under a place. Each is added, edited, listed, switched and deleted through
 * posted forms. Tests drive the pages with a signed-in Browser or seed rows through the factories,
 * then check the database with Number, Scalar and Text queries. Every name is built from Tag,
 * fixed once when the class is first used, so the duplicate-name checks only meet names this class
 * made. Some ad saves also write files, a script under ad/ and uploads under Upload/n_Ad, which
 * are read back from Install.SiteDir or downloaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using draleviaCommon;
using draleviaFactory;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>The admin's advertising pages (fenvatia/advertising): place types, places, ads.</summary>
    public class Advertising
    {
        const string Dir = "fenvatia/advertising/";
        static readonly string Tag = Unique("广告测试");

        /// <summary>The event target of the grid's on/off link in the row that holds text.</summary>
        static string Toggle(string html, string text)
        {
            // The link's href is a __doPostBack call with an HTML-encoded quote before the control
            // id, and the group takes that id up to its lbisuse ending. If the row has no such
            // link, the match fails and an empty string is returned.
            return Regex.Match(Row(html, text), "__doPostBack\\(&#39;([^&]*lbisuse)").Groups[1].Value;
        }

        /// <summary>A type with one place under it, made through the factories, for the ad tests.</summary>
        static long NewPlace(string name)
        {
            int type;
            AdPlaceTypeFactory.Add(new AdPlaceType { AT_Name = name + "类" }, out type);
            // The type id comes out through the out parameter and is dropped, so callers that need
            // the type read AT_ID back from b_AdPlaceInfo.
            return AdPlaceFactory.Add(new AdPlace { AP_Name = name, AT_ID = type });
        }

        static Dictionary<string, string> AdForm(long place, string name, string type, string source, string pic = "")
        {
            // Fills every AdAdd.aspx field. type picks rbnote, rbpic or rbswf; the queries below
            // expect rbpic stored as AD_Type 2 and rbswf as 3. source picks a typed link
            // (rburllink) or an upload (rbupload), and pic fills the typed address, empty by
            // default.
            return Form("tbadname", name, "ddladplace", place, "tbhladress", "http://example.com/" + name, "adtype", type, "opentype", "rboldwin",
                "picsource", source, "tbadnote", "欢迎", "txtfont", "宋体", "txtcolor", "#f00", "txtsize", "12", "tbpicaddress", pic, "txtwidth", "120",
                "txthigh", "60", "txtletter", "", "tbadalt", "说明", "btadadd", "保存");
        }

        [Fact]
        public void PlaceTypesAreAddedEditedListedAndDeletedChildrenFirst()
        {
            var b = Browser.Admin();
            string root = Tag + "根", child = Tag + "子";
            b.Get(Dir + "AdPlaceType.aspx");
            var form = Form("tbadtypename", root, "tbadtypeexp", "说明", "btadd", "保存");
            Assert.Contains("添加根广告类别成功", b.PostBack(form));
            // Posting the same form again must be refused as a duplicate name.
            Assert.Contains("该广告位类别名称已经存在", b.PostBack(form));
            // An AT_PID of 0 marks a root type.
            long rootId = Number("select AT_ID from b_AdPlaceType where AT_Name=@n and AT_PID=0", "@n", root);

            // Opening the root's id with Type=0 makes the next save add a child under it, while
            // Type=1 on a child's id edits that child.
            Assert.Contains("value=\"" + root + "\"", b.Get(Dir + "AdPlaceType.aspx?AT_ID=" + rootId + "&Type=0"));
            // The child first gets a 0 suffix, so the rename at the edit can be seen.
            Assert.Contains("添加子类别成功", b.PostBack(Form("tbadtypename", child + "0", "tbadtypeexp", "", "btadd", "保存")));
            long childId = Number("select AT_ID from b_AdPlaceType where AT_PID=@p", "@p", rootId);
            Assert.Contains("value=\"" + child + "0\"", b.Get(Dir + "AdPlaceType.aspx?AT_ID=" + childId + "&Type=1"));
            Assert.Contains("修改广告类别成功", b.PostBack(Form("tbadtypename", child, "tbadtypeexp", "改", "btadd", "保存")));
            // Renaming must keep the parent link, so the child's AT_PID still equals the root id.
            Assert.Equal(rootId, Number("select AT_PID from b_AdPlaceType where AT_ID=@id and AT_Name=@n", "@id", childId, "@n", child));

            string list = b.Get(Dir + "AdPlaceTypeList.aspx?AT_PID=" + rootId);
            Assert.Contains(root + "类别列表", list);
            // The cells run name, description, parent name, and the description is the one sent in
            // the edit.
            Assert.Matches("<td>" + child + "</td><td>改</td><td>" + root + "</td>", list);

            b.Get(Dir + "AdPlaceTypeList.aspx");
            Assert.Contains("有子类别", b.PostBack(Form(CheckBox(b.Html, root), "on", "lnkDel", "删除")));
            // A root with a child is refused and its row stays, so types have to be deleted child
            // first.
            Assert.Equal(1, Number("select count(*) from b_AdPlaceType where AT_ID=@id", "@id", rootId));
            b.Get(Dir + "AdPlaceTypeList.aspx?AT_PID=" + rootId);
            Assert.Contains("删除广告类别成功", b.PostBack(Form(CheckBox(b.Html, child), "on", "lnkDel", "删除")));
            b.Get(Dir + "AdPlaceTypeList.aspx");
            Assert.Contains("删除广告类别成功", b.PostBack(Form(CheckBox(b.Html, root), "on", "lnkDel", "删除")));
            Assert.Equal(0, Number("select count(*) from b_AdPlaceType where AT_ID in (@r, @c)", "@r", rootId, "@c", childId));
        }

        [Fact]
        public void PlacesAreAddedEditedSwitchedAndDeleted()
        {
            var b = Browser.Admin();
            string name = Tag + "位";
            int type;
            // The type is made through the factory so that the add page has one to choose.
            AdPlaceTypeFactory.Add(new AdPlaceType { AT_Name = name + "类" }, out type);
            b.Get(Dir + "AdPlaceList.aspx");
            // The list's add link posts back and redirects to advertisingadd.aspx.
            b.PostBack(Form("lnkAdd", "添加"));
            Assert.EndsWith("/advertisingadd.aspx", b.Url.AbsolutePath);
            var form = Form("tbadplacename", name, "adtypeid", type, "isuse", "rbusefalse", "tbadplacealt", "960x90", "Button1", "保存");
            Assert.Contains("添加广告位成功", b.PostBack(form));
            Assert.Contains("该广告位名称已经存在", b.PostBack(form));
            // rbusefalse saves the place switched off, with AP_IsUse 0.
            long id = Number("select AP_ID from b_AdPlaceInfo where AP_Name=@n and AT_ID=@t and AP_IsUse=0", "@n", name, "@t", type);

            string edit = b.Get(Dir + "advertisingadd.aspx?id=" + id);
            // In edit mode the type shows as a label, not as a choice.
            Assert.Contains(">" + name + "类</span>", edit);
            Assert.Contains("value=\"rbusefalse\" checked=\"checked\"", edit);
            // The same form is reposted to the edit page, so only the size text changes.
            form["tbadplacealt"] = "728x90";
            Assert.Contains("修改广告位成功", b.PostBack(form));

            string list = b.Get(Dir + "AdPlaceList.aspx");
            Assert.Matches("<td>" + name + "</td><td>" + name + "类</td><td>.*?</td><td>728x90</td><td><a[^>]*>不启用</a>", list);
            // The on/off link is a __doPostBack, so the test posts its control id as __EVENTTARGET
            // with an empty argument.
            b.PostBack(Form("__EVENTTARGET", Toggle(list, name), "__EVENTARGUMENT", ""));
            Assert.Equal(1, Number("select AP_IsUse from b_AdPlaceInfo where AP_ID=@id", "@id", id));
            // The flip from 0 to 1 also changes the row's link text.
            Assert.Matches("<td>728x90</td><td><a[^>]*>启用</a>", b.Html);

            b.Get(Dir + "AdPlaceList.aspx");
            Assert.Contains("删除广告位成功", b.PostBack(Form(CheckBox(b.Html, name), "on", "lnkDel", "删除")));
            Assert.Equal(0, Number("select count(*) from b_AdPlaceInfo where AP_ID=@id", "@id", id));
        }

        [Fact]
        public void TextAndLinkedAdsAreAddedEditedListedAndDeleted()
        {
            var b = Browser.Admin();
            string text = Tag + "文字", pic = Tag + "图片";
            long place = NewPlace(Tag + "条位");
            b.Get(Dir + "AdAdd.aspx");
            Assert.Contains("广告条成功", b.PostBack(AdForm(place, text, "rbnote", "rburllink")));
            Assert.Contains("该广告名称已经存在", b.PostBack(AdForm(place, text, "rbnote", "rburllink")));
            // The page is fetched again before each add, so the next post is a fresh add rather
            // than a repost of the last one.
            b.Get(Dir + "AdAdd.aspx");
            Assert.Contains("广告条成功", b.PostBack(AdForm(place, pic, "rbpic", "rburllink", "http://example.com/a.gif")));
            // The picture ad keeps its typed address and the width of 120 from AdForm.
            long id = Number("select AD_ID from b_AdInfo where AD_Name=@n and AD_Type=2 and AD_PicURL='http://example.com/a.gif' and AD_Width=120", "@n", pic);

            // the linked picture becomes a linked flash: the page writes its script into ad/
            string edit = b.Get(Dir + "AdAdd.aspx?id=" + id);
            Assert.Contains("value=\"rbpic\" checked=\"checked\"", edit);
            Assert.Contains("value=\"http://example.com/a.gif\"", edit);
            // Reposting as rbswf turns the ad into type 3.
            Assert.Contains("广告条修改成功", b.PostBack(AdForm(place, pic, "rbswf", "rburllink", "http://example.com/m.swf")));
            // AD_JSname names the file written into the site's ad folder, and that file must carry
            // the new address.
            string js = Scalar("select AD_JSname from b_AdInfo where AD_ID=@id and AD_Type=3", "@id", id).ToString();
            Assert.Contains("value=\"http://example.com/m.swf\"", File.ReadAllText(Path.Combine(Install.SiteDir, "ad", js)));

            b.Get(Dir + "AdList.aspx");
            Assert.Matches("<td>" + text + "</td><td>" + Tag + "条位</td>.*?<td>欢迎</td>", b.Html);
            // A non-text ad shows a fixed placeholder where the text would be, followed by its
            // address.
            Assert.Matches("<td>" + pic + "</td>.*?<td>非文字广告，无文字内容！</td><td>http://example.com/m.swf</td>", b.Html);
            Assert.Contains("删除成功", b.PostBack(Form(CheckBox(b.Html, text), "on", "lnkDel", "删除")));
            Assert.Equal(0, Number("select count(*) from b_AdInfo where AD_Name=@n", "@n", text));
        }

        [Fact]
        public void UploadedPicturesAndFlashKeepTheirAttachmentAndAreServed()
        {
            var b = Browser.Admin();
            long place = NewPlace(Tag + "传位");
            // Fixed bytes sent as the upload; the test only checks that the site serves back the
            // same bytes.
            byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");
            string name = Tag + "上传";
            b.Get(Dir + "AdAdd.aspx");
            Assert.Contains("广告条添加成功.", b.PostBack(AdForm(place, name, "rbpic", "rbupload"), "Fileload", "logo.png", png));
            // The view returns the ad with its attachment's path (At_Path) and a server URL
            // (S_URL).
            var ad = DbPublic.ExecuteSqlQuery("select AD_ID, AD_PicURL, At_Path, S_URL from uv_b_AdInfo where AD_Name=@n", "@n", name).Rows[0];
            Assert.StartsWith(Browser.Site + "Upload/n_Ad/", ad["AD_PicURL"].ToString());
            // AD_PicURL is the site address followed by the attachment path.
            Assert.Equal(ad["AD_PicURL"].ToString(), Browser.Site + ad["At_Path"]);
            using (var web = new WebClient())
            {
                Assert.Equal(png, web.DownloadData(ad["AD_PicURL"].ToString()));
                // The file must also come back through the server URL joined to the path.
                Assert.Equal(png, web.DownloadData(new Uri(new Uri(Browser.Site), ad["S_URL"].ToString() + ad["At_Path"])));
            }

            // a new upload on edit is linked to the ad as well
            b.Get(Dir + "AdAdd.aspx?id=" + ad["AD_ID"]);
            Assert.Contains("广告条修改成功.", b.PostBack(AdForm(place, name, "rbpic", "rbupload"), "Fileload", "logo2.gif", png));
            var edited = DbPublic.ExecuteSqlQuery("select AD_PicURL, At_Path from uv_b_AdInfo where AD_ID=@id", "@id", ad["AD_ID"]).Rows[0];
            // The stored path keeps the new file name's extension, and AD_PicURL follows it.
            Assert.EndsWith(".gif", edited["At_Path"].ToString());
            Assert.Equal(edited["AD_PicURL"].ToString(), Browser.Site + edited["At_Path"]);

            b.Get(Dir + "AdAdd.aspx");
            string html = b.PostBack(AdForm(place, name + "错", "rbpic", "rbupload"), "Fileload", "logo.txt", png);
            Assert.Contains("你输入图片格式错误", html);
            Assert.Contains("图片/动画添加失败", html);
            // A .txt upload is refused, and AD_PicURL for that name reads as an empty string.
            Assert.Equal("", Scalar("select AD_PicURL from b_AdInfo where AD_Name=@n", "@n", name + "错"));

            b.Get(Dir + "AdAdd.aspx");
            Assert.Contains("广告条添加成功.", b.PostBack(AdForm(place, name + "动画", "rbswf", "rbupload"), "Fileload", "m.swf", png));
            var swf = DbPublic.ExecuteSqlQuery("select AD_PicURL, AD_JSname, At_ID from uv_b_AdInfo where AD_Name=@n", "@n", name + "动画").Rows[0];
            string js = File.ReadAllText(Path.Combine(Install.SiteDir, "ad", swf["AD_JSname"].ToString()));
            // The flash script names the attachment id in a title and embeds the stored address.
            Assert.Contains("title=\"" + swf["At_ID"] + "\"", js);
            Assert.Contains("<embed src=\"" + swf["AD_PicURL"] + "\"", js);
        }

        [Fact]
        public void AdsOfAPlacePageAndAreSwitchedAndDeleted()
        {
            var b = Browser.Admin();
            string name = Tag + "分页";
            long place = NewPlace(name);
            long type = Number("select AT_ID from b_AdPlaceInfo where AP_ID=@id", "@id", place);
            // Eleven ads give two pages of ten.
            for (int i = 0; i < 11; i++)
            {
                int id;
                AdFactory.Add(new Ad { AP_ID = place, AD_Name = name + i, AD_Type = 1, AD_NoteText = "字" + i }, out id);
            }
            string html = b.Get(Dir + "AdPtList.aspx?AT_PID=" + type + "&AP_ID=" + place);
            Assert.Contains("共11条 第1/2页", html);
            // Ad 10 shows on the first page and ad 0 on the second.
            Assert.Contains(name + "10<", html);
            // The trailing < keeps the match to the cell's whole name, so name + "1<" does not
            // match name + "10".
            Assert.DoesNotContain(name + "0<", html);
            // The pager's next button is posted under its naming-container id page1$btnnext.
            html = b.PostBack(Form("page1$btnnext", "下一页"));
            Assert.Contains("共11条 第2/2页", html);
            Assert.Contains(name + "0<", html);
            Assert.DoesNotContain(name + "1<", html);

            b.PostBack(Form("__EVENTTARGET", Toggle(html, name + "0<"), "__EVENTARGUMENT", ""));
            // The row link switches the ad off, so AD_IsUse reads 0.
            Assert.Equal(0, Number("select AD_IsUse from b_AdInfo where AD_Name=@n", "@n", name + "0"));
            // The ticked-box bulk switch turns it back on.
            Assert.Contains("启用成功", b.PostBack(Form(CheckBox(b.Html, name + "0<"), "on", "lnkisuse", "启用")));
            Assert.Equal(1, Number("select AD_IsUse from b_AdInfo where AD_Name=@n", "@n", name + "0"));

            // the type's own page lists the ads of all its places
            html = b.Get(Dir + "AdPtList.aspx?AT_PID=" + type);
            // Without AP_ID the list covers the whole type, which still totals 11.
            Assert.Contains("共11条 第1/2页", html);
            Assert.Contains("删除成功", b.PostBack(Form(CheckBox(html, name + "10<"), "on", "lnkDel", "删除")));
            Assert.Equal(10, Number("select count(*) from b_AdInfo where AP_ID=@p", "@p", place));
        }

        [Fact]
        public void AVisitorWithoutASessionSeesNoAd()
        {
            int id;
            AdFactory.Add(new Ad { AP_ID = NewPlace(Tag + "访位"), AD_Name = Tag + "访客", AD_Type = 1, AD_NoteText = "字" }, out id);
            var visitor = new Browser();
            // A visitor with no sign-in sees the ad's name on neither the list nor the edit page.
            Assert.DoesNotContain(Tag + "访客", visitor.Get(Dir + "AdList.aspx"));
            Assert.DoesNotContain(Tag + "访客", visitor.Get(Dir + "AdAdd.aspx?id=" + id));
        }

        [Fact]
        public void SavingAnUploadedAdWithoutANewFileKeepsItsPicture()
        {
            long place = NewPlace(Tag + "留位"), at = 0;
            int id;
            AdFactory.Add(new Ad { AP_ID = place, AD_Name = Tag + "留图", AD_Type = 1, AD_PicURL = "Image" }, out id);
            // The attachment is tied to the ad through DescTabID and DescTabName, and its new id
            // comes back in at.
            new Attachment().Add(new EAttachment { DescTabID = id, DescTabName = "b_AdInfo", At_Path = "Upload/n_Ad/keep.png", S_ID = draleviaFactory.Server.GetCurrentServerID() }, ref at);
            var b = Browser.Admin();
            b.Get(Dir + "AdAdd.aspx?id=" + id);
            // The post sends the upload field with an empty file name and no bytes.
            Assert.Contains("广告条修改成功.", b.PostBack(AdForm(place, Tag + "留图", "rbpic", "rbupload"), "Fileload", "", new byte[0]));
            // The ad must still point at the same attachment, and its picture address still at
            // that path.
            Assert.Equal(at, Number("select At_ID from uv_b_AdInfo where AD_ID=@id", "@id", id));
            Assert.EndsWith("Upload/n_Ad/keep.png", Text("select AD_PicURL from b_AdInfo where AD_ID=@id", "@id", id));
        }
    }
}
