/*
 * Returns the member's cash account row from u_UserAccount; the table is empty when the member has
 * no account yet.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 会员的现金账户（u_UserAccount，每个会员一行）：UGR_Money 累计充值，UGR_LeftMoney 余额。
    /// </summary>
    public class userAccount
    {
        public static DataTable gettable(long U_ID)
        {
            return DbPublic.ExecuteSqlQuery("select * from u_UserAccount where U_ID=@uid", "@uid", U_ID);
        }
    }
}
