/*
 * Handles members' remittance notices in u_Remit and the cash account they feed. Notices are
 * added, deleted, read through uv_Remit together with their audit result, and marked paid.
 * updatemoney credits u_UserAccount.
 */
using System;
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 会员的汇款确认（u_Remit）；管理员审核后给会员的现金账户充值。
    /// </summary>
    public class UserRemit
    {
        public int add(EUserRemit model)
        {
            DbEntity.Insert("u_Remit", model, "U_ID,R_Name,R_RName,R_Email,R_Bank,R_Account,R_CAccount,R_Money,R_Time,R_GB,R_QH,R_Tephone,R_FJH");
            // Always returns 1.
            return 1;
        }

        public int delete(int R_ID)
        {
            return DbPublic.ExecuteSqlNoneQuery("delete from u_Remit where R_ID=@id", "@id", R_ID);
        }

        /// <summary>
        /// 删除 "1,2,3" 这样的一串编号。
        /// </summary>
        public static int Deletes(string ids)
        {
            // ids, such as "1,2,3", goes through DbEntity.IdList before it is placed inside the in
            // list.
            return DbPublic.ExecuteSqlNoneQuery("delete from u_Remit where R_ID in (" + DbEntity.IdList(ids) + ")");
        }

        /// <summary>
        /// 一条汇款确认，带审核结果 A_ID、A_IsAudited（视图 uv_Remit）。
        /// </summary>
        public IDataReader getreader(int R_ID)
        {
            // The caller must close the reader after reading.
            return DbPublic.ExecuteReader("select * from uv_Remit where R_ID=@id", "@id", R_ID);
        }

        /// <summary>
        /// 记为已充值。
        /// </summary>
        public static int updateIsPay(long R_ID)
        {
            // Only sets the paid flag; the account is credited separately by updatemoney.
            return DbPublic.ExecuteSqlNoneQuery("update u_Remit set R_IsPay=1 where R_ID=@id", "@id", R_ID);
        }

        /// <summary>
        /// 给会员的现金账户（u_UserAccount）加钱；没有账户时开一个。
        /// </summary>
        public static int updatemoney(long U_ID, decimal money)
        {
            // This is an insert-or-update keyed on U_ID. A new account starts with both the total
            // and the balance equal to money. An existing account at 100 and 40 that is credited
            // 50 becomes 150 and 90.
            return DbPublic.ExecuteSqlNoneQuery("insert into u_UserAccount (U_ID, UGR_Money, UGR_LeftMoney) values (@uid, @money, @money)"
                + " on duplicate key update UGR_Money=UGR_Money+@money, UGR_LeftMoney=UGR_LeftMoney+@money", "@uid", U_ID, "@money", money);
        }
    }
}
