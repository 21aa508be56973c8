/*
 * A data holder for a finance category.
 */
namespace draleviaFactory
{
    /// <summary>
    /// 财务类别（b_FinanceType）。
    /// </summary>
    public class EFinanceType
    {
        public int FT_ID { get; set; }
        public string FT_Type { get; set; } = "";
    }
}
