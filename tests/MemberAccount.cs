using System;
using System.Collections.Generic;
using draleviaCommon;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The company member centre: account, orders, messages and favourites, money, keyword bidding, résumés received.
    /// </summary>
    public class MemberAccount
    {
        /// <summary>A new company member signed in on its own browser; its name starts with "ma".</summary>
        static Browser Member(out long uid, out string name)
        {
            var b = new Browser();
            name = "ma" + Guid.NewGuid().ToString("N").Substring(0, 12);
            b.MemberSignUp(name);
            uid = Convert.ToInt64(b.Cookies.GetCookies(new Uri(Browser.Site))["U_ID"].Value);
            return b;
        }

        static object Scalar(string sql, params object[] parms)
        {
            return DbPublic.ExecuteScalar(sql, parms);
        }

        static Dictionary<string, string> Form(params string[] kv)
        {
            var d = new Dictionary<string, string>();
            for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
            return d;
        }

        /// <summary>An order of buyer for a supply of seller, as search/orderadd stores it, at state type.</summary>
        static long Order(long seller, long buyer, string code, int type)
        {
            long sd;
            new draleviaFactory.Supply().Add(new draleviaFactory.ESupply { U_ID = seller, SD_Title = "bolts " + code, SD_Price = 2.5m, SD_Unit = "box", SD_EndDate = DateTime.Now.AddDays(30) }, out sd);
            long of;
            new BLL.OrderForm().Insert(out of, new Model.o_OrderForm { OF_Code = code, SD_ID = sd, OF_UID = seller, Customer_ID = buyer, OF_Price = 2.5m, OF_Number = 4,
                OF_Money = 10, OF_Type = type, OF_Achieye = true, OF_BeginTime = DateTime.Now, OF_AdateTime = DateTime.Now.AddDays(30), LinkMan = "Li" });
            return of;
        }

        static int OrderType(long of)
        {
            return Convert.ToInt32(Scalar("select OF_Type from o_OrderForm where OF_ID=@id", "@id", of));
        }

        [Fact]
        public void CentrePagesAskAVisitorToSignIn()
        {
            var b = new Browser();
            foreach (string page in new[] { "index", "edituserinfo", "receivemessagelist", "cashacount", "searchkeyword", "resume" })
                Assert.Contains("您还没有登录", b.Get("user/" + page + ".aspx"));
            Assert.Contains("您没有登录", b.Get("user/orderbuylist.aspx"));
        }

        [Fact]
        public void AccountDetailsPasswordAndShopTemplate()
        {
            long uid; string name;
            var b = Member(out uid, out name);
            Assert.Contains("欢迎您，" + name, b.Get("user/index.aspx"));
            b.Get("user/edituserinfo.aspx");
            Assert.Contains("资料完善成功", b.Post("user/edituserinfo.aspx", Form("companyname", "Acme " + name, "linkman", "Li Lei", "sext", "1", "email", name + "@example.com",
                "guohao", "86", "quhao", "10", "haoma", "5550000", "lbMobile", "13900000000", "txtarea", "1 Road", "txtpostcard", "100000")));
            Assert.Contains("资料完善成功", b.Post("user/edituserinfomore.aspx", Form("companyname", "Acme " + name, "pt", "bolts", "pt1", "nuts", "companynian", "1999", "renshu", "50")));
            string info = b.Get("user/registerinfo.aspx");
            Assert.Contains("Acme " + name, info);
            Assert.Contains("bolts,nuts", info);
            Assert.Contains("86-10-5550000", info);

            Assert.Contains("修改成功", b.Post("user/individualinfo.aspx", Form("type", "insert", "txtname", "Li Lei", "sext", "1", "provinceid", "0", "citytypeid", "0", "areatypeid", "0", "txtMobile", "139")));
            Assert.Contains("value=\"Li Lei\"", b.Get("user/individualinfo.aspx"));
            Assert.Equal(name + "@example.com", Scalar("select U_Email from u_User where U_ID=@id", "@id", uid));

            Assert.Contains("原密码不正确", b.Post("user/edituserpassword.aspx", Form("oldpad", "wrong", "pwd", "new456")));
            Assert.Contains("修改成功", b.Post("user/edituserpassword.aspx", Form("oldpad", "pass123", "pwd", "new456")));
            Assert.Equal(Utils.MD5("new456"), Scalar("select U_PassWord from u_User where U_ID=@id", "@id", uid));

            Assert.Contains("value=\"default\"", b.Get("user/selectshoptemp.aspx"));
            Assert.Contains("选择网店模板成功", b.Post("user/selectshoptemp.aspx", Form("tempname", "default")));
            Assert.Equal("default", Scalar("select U_TempName from u_User where U_ID=@id", "@id", uid));
        }

        [Fact]
        public void BuyerPaysReceivesAndCompletesAnOrder()
        {
            long seller, buyer; string sname, bname;
            var s = Member(out seller, out sname);
            var b = Member(out buyer, out bname);
            string code = "MA" + bname.Substring(2, 8);
            long of = Order(seller, buyer, code, 2);
            Assert.Contains(code, b.Get("user/orderbuylist.aspx"));
            Assert.Contains(code, s.Get("user/ordersalelist.aspx"));
            Assert.Contains("等待您确认运费", b.Get("user/orderlist.aspx?OF_ID=" + of));

            Assert.Contains("成功确认已经付款", b.Post("user/orderbuyinfo.aspx?OF_ID=" + of + "&type=2", Form("pay", "1")));
            Assert.Equal(3, OrderType(of));
            Assert.Contains("等待您确认收款", s.Get("user/orderlist.aspx?OF_ID=" + of));
            // the seller confirms the money and ships
            new BLL.OrderForm().UpdateType(" where OF_ID=" + of, "o_OrderForm", " OF_Type=5, OF_AmoneyTime=getdate(), OF_BgoodsTime=getdate()");
            Assert.Contains("成功确认已经收货", b.Post("user/orderbuyinfo.aspx?OF_ID=" + of + "&type=5", Form("receive", "1")));
            Assert.Equal(6, OrderType(of));
            Assert.Contains("交易完成", b.Post("user/orderbuyinfo.aspx?OF_ID=" + of + "&type=6", Form("finish", "1")));
            Assert.Equal(10, OrderType(of));
            Assert.Contains(code, b.Get("user/orderbuythrulist.aspx"));
            Assert.DoesNotContain(code, b.Get("user/orderbuylist.aspx"));
            Assert.Contains(code, s.Get("user/ordersalethrulist.aspx"));

            Assert.Contains("订货数量修改成功", b.Post("user/orderbuyinfo.aspx?OF_ID=" + of, Form("txtNumber", "8", "txtLinkMan", "Wang")));
            Assert.Equal(20m, Convert.ToDecimal(Scalar("select OF_Money from o_OrderForm where OF_ID=@id", "@id", of)));
        }

        [Fact]
        public void AnOrderCannotSkipAStateNorBeMovedByAnother()
        {
            long seller, buyer, other; string n;
            Member(out seller, out n);
            var b = Member(out buyer, out n);
            var o = Member(out other, out n);
            long of = Order(seller, buyer, "MB" + n.Substring(2, 8), 1);
            // not paid before the seller adds the carriage, not received before it is shipped
            Assert.Contains("修改失败", b.Post("user/orderbuyinfo.aspx?OF_ID=" + of + "&type=2", Form("pay", "1")));
            Assert.Contains("修改失败", b.Post("user/orderbuyinfo.aspx?OF_ID=" + of + "&type=5", Form("receive", "1")));
            Assert.Equal(1, OrderType(of));
            new BLL.OrderForm().UpdateType(" where OF_ID=" + of, "o_OrderForm", " OF_Type=2");
            Assert.DoesNotContain("成功确认已经付款", o.Post("user/orderbuyinfo.aspx?OF_ID=" + of + "&type=2", Form("pay", "1")));
            Assert.Contains("没有权限修改此订单", o.Post("user/orderbuyinfo.aspx?OF_ID=" + of, Form("txtNumber", "99")));
            Assert.Equal(2, OrderType(of));
            Assert.Contains("您不能查看此订单", o.Get("user/orderlist.aspx?OF_ID=" + of));
        }
    }
}
