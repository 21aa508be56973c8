using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using draleviaCommon;
using draleviaFactory;
using Xunit;

namespace Tests
{
    /// <summary>Helpers the test classes share (with <c>using static Tests.Shared;</c>).</summary>
    public static class Shared
    {
        /// <summary>A name no other test makes: the prefix (the test area's) and 8 hex digits of a new GUID.</summary>
        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>The first value the SQL selects (its values as @name, value pairs): as it is, as a number (Number), as text (Text).</summary>
        public static object Scalar(string sql, params object[] pairs)
        {
            return DbPublic.ExecuteScalar(sql, pairs);
        }

        public static long Number(string sql, params object[] pairs)
        {
            return Convert.ToInt64(Scalar(sql, pairs));
        }

        public static string Text(string sql, params object[] pairs)
        {
            return Convert.ToString(Scalar(sql, pairs));
        }

        /// <summary>Form fields from name, value pairs.</summary>
        public static Dictionary<string, string> Form(params object[] pairs)
        {
            return With(new Dictionary<string, string>(), pairs);
        }

        /// <summary>A copy of the fields with the name, value pairs set.</summary>
        public static Dictionary<string, string> With(IDictionary<string, string> fields, params object[] pairs)
        {
            var d = new Dictionary<string, string>(fields);
            for (int i = 0; i + 1 < pairs.Length; i += 2) d[pairs[i].ToString()] = Convert.ToString(pairs[i + 1]);
            return d;
        }

        /// <summary>An audit of the item, passed or failed for the reason, as the administrator's review stores it.</summary>
        public static void Audit(string table, object id, bool passed = true, string reason = "")
        {
            new Auditing().Add(new EAuditing { DescTabName = table, DescTabID = Convert.ToInt64(id), A_IsAudited = passed, A_Reason = reason });
        }

        /// <summary>A new browser signed in as a new company member (Browser.Member) whose company is name + "公司", its link man 张三 and its synopsis "专业生产" + name.</summary>
        public static Browser Company(string prefix, out long uid, out string name)
        {
            var b = Browser.Member(prefix, out uid, out name);
            DbPublic.ExecuteSqlNoneQuery("update u_UserInfo set UI_Name=@n, UI_LinkMan='张三', UI_Synopsis=@s where U_ID=@id", "@n", name + "公司", "@s", "专业生产" + name, "@id", uid);
            return b;
        }

        /// <summary>A supply offer of the member (flag 1, sell; 2, buy) in category 2, at 2.50 a box until days from now, passed unless audited is false; returns its SD_ID.</summary>
        public static long Offer(long uid, string title, int flag = 1, bool audited = true, int days = 30)
        {
            long id;
            new Supply().Add(new ESupply { U_ID = uid, PT_ID = 2, SD_Title = title, SD_Description = "说明" + title, SD_Flag = flag,
                SD_Price = 2.5m, SD_Unit = "box", SD_EndDate = DateTime.Now.AddDays(days) }, out id);
            if (audited) Audit("i_Supply", id);
            return id;
        }

        /// <summary>The newest audit of the item: "1" passed, "0" and its reason failed, "-1" none.</summary>
        public static string AuditState(string table, long id)
        {
            var t = DbPublic.ExecuteSqlQuery("select A_IsAudited, A_Reason from b_Auditing where DescTabName=@t and DescTabID=@id order by A_ID desc", "@t", table, "@id", id);
            return t.Rows.Count == 0 ? "-1" : Convert.ToInt32(t.Rows[0][0]) + t.Rows[0][1].ToString();
        }

        /// <summary>The member's credit, common and serious errors, virtual money, and the messages it received.</summary>
        public static decimal[] Standing(long uid)
        {
            var r = DbPublic.ExecuteSqlQuery("select U_Cred, U_CommonErr, U_MaliceErr, (select ifnull(sum(C_LeftMoney),0) from u_FictitiouCount c where c.U_ID=u.U_ID),"
                + " (select count(*) from u_Message m where m.UR_ID=u.U_ID) from u_User u where U_ID=@u", "@u", uid).Rows[0];
            return new[] { Convert.ToDecimal(r[0]), Convert.ToDecimal(r[1]), Convert.ToDecimal(r[2]), Convert.ToDecimal(r[3]), Convert.ToDecimal(r[4]) };
        }

        /// <summary>Asserts that the member's credit, errors and virtual money moved from before by what b_FaithSet takes for a common (or serious) error.</summary>
        public static void AssertPenalty(decimal[] before, bool common, long uid)
        {
            var f = DbPublic.ExecuteSqlQuery("select * from b_FaithSet order by BF_ID").Rows[0];
            decimal[] penalty = common ? new[] { -Convert.ToDecimal(f["BF_ErrFath"]), 1m, 0m, -Convert.ToDecimal(f["BF_ErrMoney"]) }
                : new[] { -Convert.ToDecimal(f["BF_Fath"]), 0m, 1m, -Convert.ToDecimal(f["BF_Money"]) };
            decimal[] after = Standing(uid);
            for (int i = 0; i < 4; i++) Assert.Equal(before[i] + penalty[i], after[i]);
        }

        /// <summary>The message of the page's alertmsg("...") script.</summary>
        public static string Alert(string html)
        {
            return Regex.Match(html, "alertmsg\\(\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>The first table row that holds text, or "".</summary>
        public static string Row(string html, string text)
        {
            foreach (Match tr in Regex.Matches(html, "<tr>.*?</tr>", RegexOptions.Singleline))
                if (tr.Value.Contains(text)) return tr.Value;
            return "";
        }

        /// <summary>The name of the grid's chkExport checkbox in the row that holds text.</summary>
        public static string CheckBox(string html, string text)
        {
            return Regex.Match(Row(html, text), "name=\"([^\"]*chkExport)\"").Groups[1].Value;
        }
    }
}
