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
            return DbPublic.ExecuteSqlNoneQuery("insert into u_InputMoney (U_ID, IM_Count, PM_ID, FT_ID, UM_ID) values (@uid, @count, @pm, @ft, @um)",
                "@uid", model.U_ID, "@count", model.IM_Count, "@pm", model.PM_ID, "@ft", model.FT_ID, "@um", model.UM_ID);
        }
    }
}
