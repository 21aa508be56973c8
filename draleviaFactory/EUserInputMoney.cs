/*
 * One top-up that an administrator records for a member.
 */
namespace draleviaFactory
{
    /// <summary>
    /// 管理员给会员的充值记录（u_InputMoney）。
    /// </summary>
    public class EUserInputMoney
    {
        public long U_ID { get; set; }
        public decimal IM_Count { get; set; }
        /// <summary>
        /// PM_ID matches the key of b_PayMathod; FT_ID and UM_ID use the same names as in
        /// b_Finance.
        /// </summary>
        public int PM_ID { get; set; }
        public long FT_ID { get; set; }
        public long UM_ID { get; set; }
    }
}
