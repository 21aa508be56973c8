/*
 * One invoice request from a member.
 */
namespace draleviaFactory
{
    /// <summary>
    /// 发票申请（u_Invoice）；邮编存在 I_Card 列。
    /// </summary>
    public class EUserInvoice
    {
        public string I_Name { get; set; } = "";
        public string I_Address { get; set; } = "";
        /// <summary>
        /// Kept under a different column name in the table, so the mapping must translate it.
        /// </summary>
        public string I_PostCode { get; set; } = "";
        public decimal I_Money { get; set; }
        public string I_Title { get; set; } = "";
        public string I_Product { get; set; } = "";
        public string I_Content { get; set; } = "";
    }
}
