/*
 * A data holder for one finance entry, with the amount in M_Money.
 */
namespace draleviaFactory
{
    /// <summary>
    /// 财务记录（b_Finance）：UM_ID 为记账的管理员，U_Name 为相关会员名。
    /// </summary>
    public class EFinance
    {
        public int FT_ID { get; set; }
        public int UM_ID { get; set; }
        public decimal M_Money { get; set; }
        public string U_Name { get; set; } = "";
        public string F_Remark { get; set; } = "";
    }
}
