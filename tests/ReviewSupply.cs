using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using draleviaCommon;
using draleviaFactory;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The administrator reviews members' supply, demand and brand items and keeps the machining types
    /// (fenvatia/Supply, Demand, BrandManage). Items are stored through the program's own classes for a
    /// member signed up through the site.
    /// </summary>
    public class ReviewSupply
    {
        static object One(string sql, params object[] p) { return DbPublic.ExecuteScalar(sql, p); }
        static long N(string sql, params object[] p) { return Convert.ToInt64(One(sql, p)); }
        static string Unique(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 8); }
        static string Alert(string html) { return Regex.Match(html, "alertmsg\\(\"([^\"]*)\"").Groups[1].Value; }
        /// <summary>The text of a grid's command link, such as "shenhe$0".</summary>
        static string Cmd(string html, string arg) { return Regex.Match(html, Regex.Escape(arg) + "&#39;\\)\">([^<]*)<").Groups[1].Value; }
        static Dictionary<string, string> F(params string[] kv)
        {
            var d = new Dictionary<string, string>();
            for (int i = 0; i + 1 < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
            return d;
        }
        static Dictionary<string, string> With(Dictionary<string, string> a, params string[] kv)
        {
            var d = new Dictionary<string, string>(a);
            foreach (var f in F(kv)) d[f.Key] = f.Value;
            return d;
        }

        static Browser Admin() { var b = new Browser(); b.AdminSignIn(); return b; }

        static long Member(string name)
        {
            new Browser().MemberSignUp(name);
            return N("select U_ID from u_User where U_Name=@n", "@n", name);
        }

        static long NewSupply(long uid, string title)
        {
            long id;
            new Supply().Add(new ESupply { U_ID = uid, PT_ID = 1, SD_Title = title, SD_Flag = 1, SD_Description = "说明" }, out id);
            return id;
        }

        static long Audited(string table, long id)
        {
            return N("select coalesce(max(A_IsAudited+0), -1) from b_Auditing where DescTabName=@t and DescTabID=@id", "@t", table, "@id", id);
        }

        /// <summary>Credit, virtual money, common and malice error counts, messages received.</summary>
        static decimal[] Account(long uid)
        {
            DataRow r = DbPublic.ExecuteSqlQuery("select U_Cred, U_CommonErr, U_MaliceErr, (select coalesce(sum(C_LeftMoney),0) from u_FictitiouCount c where c.U_ID=u.U_ID) money,"
                + " (select count(*) from u_Message m where m.UR_ID=u.U_ID) msgs from u_User u where U_ID=@u", "@u", uid).Rows[0];
            return new[] { "U_Cred", "money", "U_CommonErr", "U_MaliceErr", "msgs" }.Select(c => Convert.ToDecimal(r[c])).ToArray();
        }

        static DataRow FaithSet() { return DbPublic.ExecuteSqlQuery("select * from b_FaithSet order by BF_ID").Rows[0]; }

        [Fact]
        public void SupplyListSearchesPagesAuditsRecommendsAndDeletes()
        {
            long uid = Member(Unique("rvs"));
            string tag = Unique("供审");
            var ids = Enumerable.Range(0, 11).Select(i => NewSupply(uid, tag + "-" + i)).ToList();
            var b = Admin();
            var search = F("txtname", tag, "ddlType", "-1", "DropDownList1", "1");
            b.Get("fenvatia/Supply/list.aspx");
            string html = b.PostBack(With(search, "Button4", "查询"));
            Assert.Contains("共11条 第1/2页", html);
            Assert.Contains("<td>[供应]" + tag + "-10</td>", html);
            html = b.PostBack(With(search, "Page1$btnnext", "下一页"));
            Assert.Contains("共11条 第2/2页", html);
            Assert.Contains("<td>[供应]" + tag + "-0</td>", html);

            Assert.Equal("未审核", Cmd(html, "shenhe$0"));
            html = b.PostBack(With(search, "__EVENTTARGET", "GV1", "__EVENTARGUMENT", "shenhe$0"));
            Assert.Equal("通过审核", Cmd(html, "shenhe$0"));
            Assert.Equal(1, Audited("i_Supply", ids[0]));
            html = b.PostBack(With(search, "__EVENTTARGET", "GV1", "__EVENTARGUMENT", "shenhe$0"));
            Assert.Equal("审核未通过", Cmd(html, "shenhe$0"));
            Assert.Equal(0, Audited("i_Supply", ids[0]));
            html = b.PostBack(With(search, "__EVENTTARGET", "GV1", "__EVENTARGUMENT", "tj$0"));
            Assert.Equal("推荐", Cmd(html, "tj$0"));
            Assert.Equal(1, N("select SD_Vouch from i_Supply where SD_ID=@id", "@id", ids[0]));

            html = b.PostBack(With(search, "ddlType", "A_IsAudited=0", "Button4", "查询"));
            Assert.Contains("共1条", html);
            html = b.PostBack(With(search, "ddlType", "A_IsAudited=0", "GV1$ctl02$chkExport", "on", "Btndel", "删除所选"));
            Assert.Equal("删除成功！", Alert(html));
            Assert.Equal(0, N("select count(*) from i_Supply where SD_ID=@id", "@id", ids[0]));
            Assert.Contains("共10条", b.PostBack(With(search, "Button4", "查询")));
        }

        [Fact]
        public void LookSupplyPassesThenFailsWithPenaltyAndMessage()
        {
            DbPublic.ExecuteSqlNoneQuery("update b_WebInfo set WI_IsNote=1");
            long uid = Member(Unique("rvl"));
            string title = Unique("供看");
            long id = NewSupply(uid, title);
            DataRow faith = FaithSet();
            var b = Admin();
            string html = b.Get("fenvatia/Supply/LookSupply.aspx?SD_ID=" + id);
            Assert.Contains(title, html);
            Assert.Contains("<span id=\"lblMessage\">未审核</span>", html);
            Assert.Equal("审核成功！", Alert(b.PostBack(F("err", "rbnoerror", "btnAuditing", "通过审核"))));
            Assert.Equal(1, Audited("i_Supply", id));

            decimal[] before = Account(uid);
            b.Get("fenvatia/Supply/LookSupply.aspx?SD_ID=" + id);
            html = b.PostBack(F("err", "rbcommonerror", "tbA_Reason", "图片不清", "tbA_Advice", "换一张图", "Button1", "审核不通过"));
            Assert.Equal("审核成功！", Alert(html));
            Assert.Equal(0, Audited("i_Supply", id));
            Assert.Equal(new[] { before[0] - Convert.ToDecimal(faith["BF_ErrFath"]), before[1] - Convert.ToDecimal(faith["BF_ErrMoney"]), before[2] + 1, before[3], before[4] + 1 }, Account(uid));
            html = b.Get("fenvatia/Supply/LookSupply.aspx?SD_ID=" + id);
            Assert.Contains("<span id=\"lblMessage\">未通过审核</span>", html);
            Assert.Contains("<span id=\"lbrea\">图片不清</span>", html);
        }

        [Fact]
        public void LookDemandFailsAGraveErrorThenPasses()
        {
            long uid = Member(Unique("rvd"));
            string title = Unique("求看");
            long id;
            new Demand().Add(new EDemand { U_ID = uid, SD_Title = title, SD_Flag = 2, SD_Description = "说明" }, out id);
            DataRow faith = FaithSet();
            decimal[] before = Account(uid);
            var b = Admin();
            string html = b.Get("fenvatia/Demand/LookDemand.aspx?SD_ID=" + id);
            Assert.Contains("<span id=\"lbSD_Title\">" + title + "</span>", html);
            Assert.Contains("<span id=\"lblMessage\">未审核</span>", html);
            html = b.PostBack(F("err", "rbgravenesserror", "tbA_Reason", "虚假信息", "tbA_Advice", "", "Button1", "审核不通过"));
            Assert.Equal("审核成功！", Alert(html));
            Assert.Equal(0, Audited("i_Demand", id));
            decimal[] after = Account(uid);
            Assert.Equal(new[] { before[0] - Convert.ToDecimal(faith["BF_Fath"]), before[1] - Convert.ToDecimal(faith["BF_Money"]), before[2], before[3] + 1 }, after.Take(4));

            html = b.Get("fenvatia/Demand/LookDemand.aspx?SD_ID=" + id);
            Assert.Contains("<span id=\"LBread\">虚假信息</span>", html);
            Assert.Equal("审核成功！", Alert(b.PostBack(F("err", "rbnoerror", "Button2", "通过审核"))));
            Assert.Equal(1, Audited("i_Demand", id));
            Assert.Equal(after.Take(4), Account(uid).Take(4));
        }

        [Fact]
        public void MachiningTypesAreAddedEditedAndDeletedAsATree()
        {
            string top = Unique("加工"), child = Unique("子类");
            var b = Admin();
            b.Get("fenvatia/Demand/MachiningTypeList.aspx");
            b.PostBack(F("__EVENTTARGET", "lnkAdd"));
            Assert.EndsWith("/fenvatia/Demand/MachiningTypeInfo.aspx", b.Url.AbsolutePath);
            Assert.Equal("添加加工信息类别成功.", Alert(b.PostBack(F("tbpmtname", "根目录", "tbmtname", top, "ddlmodul", "2", "btadd", "保存"))));
            Assert.Equal("该类别下已有雷同加工类别,请重新添加.", Alert(b.PostBack(F("tbpmtname", "根目录", "tbmtname", top, "ddlmodul", "2", "btadd", "保存"))));
            long topId = N("select MT_ID from i_MachiningType where MT_Name=@n and MT_ParentID=0", "@n", top);

            string html = b.Get("fenvatia/Demand/MachiningTypeList.aspx?MT_ParentID=" + topId);
            Assert.Contains(top + "加工类别列表", html);
            Assert.Contains("MachiningTypeInfo.aspx?MT_ID=" + topId + "&Type=0", b.PostBack(F("__EVENTTARGET", "lnkA")));
            Assert.Contains("value=\"" + top + "\" readonly", b.Get("fenvatia/Demand/MachiningTypeInfo.aspx?MT_ID=" + topId + "&Type=0"));
            Assert.Equal("添加加工子类别成功.", Alert(b.PostBack(F("tbpmtname", top, "tbmtname", child, "ddlmodul", "2", "btadd", "保存"))));
            long childId = N("select MT_ID from i_MachiningType where MT_ParentID=@p", "@p", topId);
            Assert.Equal(topId, N("select MT_BID from i_MachiningType where MT_ID=@id", "@id", childId));

            Assert.Contains("value=\"" + child + "\"", b.Get("fenvatia/Demand/MachiningTypeInfo.aspx?MT_ID=" + childId + "&Type=1"));
            Assert.Equal("编辑加工信息类别成功.", Alert(b.PostBack(F("tbpmtname", top, "tbmtname", child + "改", "btadd", "保存"))));
            Assert.Contains(">" + child + "改</a>", b.Get("fenvatia/Demand/MachiningTypeList.aspx?MT_ParentID=" + topId));

            Func<string> delTop = () => "del$" + Regex.Matches(b.Get("fenvatia/Demand/MachiningTypeList.aspx"), "MT_ParentID=(\\d+)\">").Cast<Match>()
                .Select(m => m.Groups[1].Value).ToList().IndexOf(topId.ToString());
            Assert.Equal("你选择的类别下还有子类别,请先删除子类别.", Alert(b.PostBack(F("__EVENTTARGET", "gvlist", "__EVENTARGUMENT", delTop()))));
            b.Get("fenvatia/Demand/MachiningTypeList.aspx?MT_ParentID=" + topId);
            Assert.Equal("删除加工类别信息成功.", Alert(b.PostBack(F("gvlist$ctl02$chkExport", "on", "__EVENTTARGET", "lnkDel"))));
            Assert.Equal("删除加工类别信息成功.", Alert(b.PostBack(F("__EVENTTARGET", "gvlist", "__EVENTARGUMENT", delTop()))));
            Assert.Equal(0, N("select count(*) from i_MachiningType where MT_ID in (@a, @b)", "@a", topId, "@b", childId));
        }

        [Fact]
        public void BrandsAreAuditedRecommendedShownFailedAndDeleted()
        {
            long uid = Member(Unique("rvb"));
            string name = Unique("品牌");
            long id = 0;
            new Brand().add(new EBrand { U_ID = uid, PT_ID = 1, B_Type = name, B_Remark = "备注" }, ref id);
            DataRow faith = FaithSet();
            var b = Admin();
            var search = F("brandtype", name, "ddlType", "-1");
            b.Get("fenvatia/BrandManage/BranList.aspx");
            string html = b.PostBack(With(search, "Button4", "查询"));
            Assert.Contains("<td>" + name + "</td>", html);
            Assert.Equal("未审核", Cmd(html, "shenhe$0"));
            Assert.Equal("通过审核", Cmd(b.PostBack(With(search, "__EVENTTARGET", "GV1", "__EVENTARGUMENT", "shenhe$0")), "shenhe$0"));
            Assert.Equal("推荐", Cmd(b.PostBack(With(search, "__EVENTTARGET", "GV1", "__EVENTARGUMENT", "tuijian$0")), "tuijian$0"));
            Assert.Equal(1, N("select B_Vouch from u_Barnd where B_ID=@id", "@id", id));

            decimal[] before = Account(uid);
            html = b.Get("fenvatia/BrandManage/BarndInfo.aspx?B_ID=" + id);
            Assert.Contains("<span id=\"LbB_Type\">" + name + "</span>", html);
            Assert.Contains("<span id=\"lblMessage\">通过审核</span>", html);
            Assert.Equal("审核成功！", Alert(b.PostBack(F("err", "rbcommonerror", "tbA_Reason", "商标不符", "tbA_Advice", "", "Button1", "审核不通过"))));
            Assert.Equal(0, Audited("u_Barnd", id));
            Assert.Equal(new[] { before[0] - Convert.ToDecimal(faith["BF_ErrFath"]), before[1] - Convert.ToDecimal(faith["BF_ErrMoney"]), before[2] + 1, before[3] }, Account(uid).Take(4));
            b.Get("fenvatia/BrandManage/BarndInfo.aspx?B_ID=" + id);
            Assert.Equal("审核成功！", Alert(b.PostBack(F("err", "rbnoerror", "Button2", "通过审核"))));
            Assert.Equal(1, Audited("u_Barnd", id));

            b.Get("fenvatia/BrandManage/BranList.aspx");
            b.PostBack(With(search, "Button4", "查询"));
            Assert.Equal("删除成功！", Alert(b.PostBack(With(search, "GV1$ctl02$chkExport", "on", "Btndel", "删除所选"))));
            Assert.Equal(0, N("select count(*) from u_Barnd where B_ID=@id", "@id", id));
        }

        [Fact]
        public void PagesSendVisitorsToSignInAndRefuseAnAdministratorWithoutTheTables()
        {
            string[] pages = { "Supply/list.aspx", "Supply/LookSupply.aspx?SD_ID=0", "Demand/LookDemand.aspx?SD_ID=0", "Demand/MachiningTypeList.aspx",
                "Demand/MachiningTypeInfo.aspx", "BrandManage/BranList.aspx", "BrandManage/BarndInfo.aspx?B_ID=0" };
            var visitor = new Browser();
            foreach (string p in pages)
                Assert.Contains("window.parent.location.href='../outlogin.aspx'", visitor.Get("fenvatia/" + p));

            string name = Unique("rvadm");
            long role = DbPublic.Insert("insert into b_UserRole (UR_Name) values (@n)", "@n", name);
            new BLL.Admin().Add(new BLL.EAdmin { UM_Name = name, UM_Pwd = Utils.MD5("pw123456"), UR_ID = (int)role });
            var b = new Browser();
            b.AdminSignIn(name, "pw123456");
            foreach (string p in pages)
            {
                b.Get("fenvatia/" + p);
                Assert.EndsWith("/fenvatia/err.aspx", b.Url.AbsolutePath);
                Assert.StartsWith("?key=001", b.Url.Query);
            }
        }
    }
}
