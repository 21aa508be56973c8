/*
 * Writes one top-up record to u_InputMoney and always returns 1; no balance is changed here.
 */
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 管理员给会员充值的记录（u_InputMoney）。账户的钱由 UserRemit.updatemoney 加。
    /// </summary>
    public class UserInputMoney
    {
        public static int add(EUserInputMoney model)
        {
            DbEntity.Insert("u_InputMoney", model, "U_ID,IM_Count,PM_ID,FT_ID,UM_ID");
            return 1;
        }
    }
}
