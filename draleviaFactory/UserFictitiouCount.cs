/*
 * Keeps each member's points account in u_FictitiouCount, one row per U_ID. Adding and deducting
 * both go through Change, a single insert-or-update statement, so neither needs the account to
 * exist first.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 会员的虚拟货币（积分）账户（u_FictitiouCount，每个会员一行）：C_SumMoney 累计所得，C_LeftMoney 余额。
    /// 注册、登录、发布和刷新信息时加，审核判为违规时扣。
    /// </summary>
    public class UserFictitiouCount
    {
        public static DataTable gettable(long U_ID)
        {
            return DbPublic.ExecuteSqlQuery("select * from u_FictitiouCount where U_ID=@uid", "@uid", U_ID);
        }

        /// <summary>
        /// 加 money ；没有账户时开一个。
        /// </summary>
        public static int updateUserFictitiouCount(long U_ID, decimal money)
        {
            // A credit raises the lifetime total and the balance by the same amount.
            return Change(U_ID, money, money);
        }

        /// <summary>
        /// 从余额扣 money （可扣成负数）。
        /// </summary>
        public static int deductUserUUFictitiouCount(long U_ID, decimal money)
        {
            // A deduction leaves C_SumMoney alone; for a member with no account, a row is created
            // with sum 0 and balance -money.
            return Change(U_ID, 0, -money);
        }

        static int Change(long U_ID, decimal sum, decimal left)
        {
            // The on duplicate key branch relies on U_ID being a unique key. For example, an
            // account at 10 and 4 becomes 10 and 1 after Change(u, 0, -3).
            return DbPublic.ExecuteSqlNoneQuery("insert into u_FictitiouCount (U_ID, C_SumMoney, C_LeftMoney) values (@uid, @sum, @left)"
                + " on duplicate key update C_SumMoney=C_SumMoney+@sum, C_LeftMoney=C_LeftMoney+@left", "@uid", U_ID, "@sum", sum, "@left", left);
        }
    }
}
