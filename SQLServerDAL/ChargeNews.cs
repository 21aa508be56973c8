/*
 * SQL Server side of paid news. GetIsCharged runs a fixed order of checks for one member and item.
 * ConsumeUpdateMoney checks both balances, deducts each non-zero price and writes a consumption
 * record for it, then records the purchase through Insert. Balances are read through Left, which
 * treats a missing account as zero.
 */
using System;
using System.Data;
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 收费新闻：n_ChargeNewsSet 定出哪条新闻收费、收多少（CN_ConsumeWebMoney 虚拟货币，CN_ConsumeMoney 现金）
    /// 和哪级会员可看（CN_VisitPopedom，会员等级 UG_ID 不小于它；0 为所有会员）；n_ChargeNews 记下会员买过的新闻。
    /// </summary>
    public class ChargeNews : IDAL.IChargeNews
    {
        /// <summary>
        /// 不收费 -1；不是会员 -3；等级不够 -2；已买过 1；要付费 0，并给出两种价钱。
        /// </summary>
        public int GetIsCharged(long U_ID, long NS_ID, ref int webMoney, ref int money)
        {
            DataTable set = DbPublic.ExecuteSqlQuery("select * from n_ChargeNewsSet where NS_ID=@ns", "@ns", NS_ID);
            // No settings row means the item is free, and the checks after it are skipped.
            if (set.Rows.Count == 0)
                return -1;
            object grade = DbPublic.ExecuteScalar("select UG_ID from u_User where U_ID=@uid", "@uid", U_ID);
            // A null grade is taken to mean there is no u_User row for U_ID.
            if (grade == null)
                return -3;
            // Only the first settings row is used. For example, grade 2 against CN_VisitPopedom 3
            // gives -2, while CN_VisitPopedom 0 lets any grade of 0 or more through.
            if (Convert.ToInt32(grade) < Convert.ToInt32(set.Rows[0]["CN_VisitPopedom"]))
                return -2;
            // An earlier purchase returns 1 before the prices are read, so webMoney and money keep
            // the caller's values.
            if (Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from n_ChargeNews where U_ID=@uid and NS_ID=@ns", "@uid", U_ID, "@ns", NS_ID)) > 0)
                return 1;
            // Both prices are truncated to int even though the consume call takes decimals.
            webMoney = Convert.ToInt32(set.Rows[0]["CN_ConsumeWebMoney"]);
            money = Convert.ToInt32(set.Rows[0]["CN_ConsumeMoney"]);
            return 0;
        }

        public int Insert(Model.ChargeNewsInfo model)
        {
            return DbPublic.ExecuteSqlNoneQuery("insert into n_ChargeNews (U_ID, NS_ID) values (@uid, @ns)", "@uid", model.U_ID, "@ns", model.NS_ID);
        }

        /// <summary>
        /// 从虚拟货币账户和现金账户扣钱、记消费记录并记下买了这条新闻；余额不够时 -1 。
        /// </summary>
        public int ConsumeUpdateMoney(long U_ID, long NS_ID, decimal webMoney, decimal money)
        {
            // Both balances are checked before anything is deducted, so a shortfall in either
            // leaves both accounts unchanged. For example, webMoney 5 against C_LeftMoney 3
            // returns -1.
            if (webMoney > Left("select C_LeftMoney from u_FictitiouCount where U_ID=@uid", U_ID)
                || money > Left("select UGR_LeftMoney from u_UserAccount where U_ID=@uid", U_ID))
                return -1;
            // The same text labels the row in whichever consumption tables are written.
            string content = "阅读收费新闻 " + NS_ID;
            // A zero price skips its account entirely, so no zero-amount consumption row is
            // written.
            if (webMoney > 0)
                DbPublic.ExecuteSqlNoneQuery("update u_FictitiouCount set C_LeftMoney=C_LeftMoney-@m where U_ID=@uid;"
                    + " insert into u_FictitiouConsumption (U_ID, FC_Money, FC_Content) values (@uid, @m, @c)", "@uid", U_ID, "@m", webMoney, "@c", content);
            if (money > 0)
                DbPublic.ExecuteSqlNoneQuery("update u_UserAccount set UGR_LeftMoney=UGR_LeftMoney-@m where U_ID=@uid;"
                    + " insert into u_AccountConsumption (U_ID, AC_Money, AC_Content) values (@uid, @m, @c)", "@uid", U_ID, "@m", money, "@c", content);
            Model.ChargeNewsInfo model = new Model.ChargeNewsInfo();
            model.U_ID = U_ID;
            model.NS_ID = NS_ID;
            // The purchase row is written last, and Insert's result is returned.
            return Insert(model);
        }

        static decimal Left(string sql, long U_ID)
        {
            object o = DbPublic.ExecuteScalar(sql, "@uid", U_ID);
            // A missing account row reads as a balance of 0, so any positive price against it
            // gives -1.
            return o == null ? 0 : Convert.ToDecimal(o);
        }
    }
}
