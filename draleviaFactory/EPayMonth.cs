/*
 * A row of b_PayMathod, written and read by PayMathod; PM_ID is the key that PayMathod.Update
 * matches on.
 */
namespace draleviaFactory
{
    /// <summary>
    /// 支付方式（b_PayMathod）。
    /// </summary>
    public class EPayMonth
    {
        public int PM_ID { get; set; }
        public string PM_Name { get; set; } = "";
        public string PM_Remark { get; set; } = "";
    }
}
