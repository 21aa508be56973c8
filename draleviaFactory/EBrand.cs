/*
 * A data holder for a member's brand row, keyed by B_ID and tied to a member and a product type.
 */
namespace draleviaFactory
{
    /// <summary>
    /// 品牌（u_Barnd）。
    /// </summary>
    public class EBrand
    {
        public long B_ID { get; set; }
        public long U_ID { get; set; }
        public long PT_ID { get; set; }
        /// <summary>品牌名称。</summary>
        public string B_Type { get; set; } = "";
        public string B_Remark { get; set; } = "";
        public int B_ClickNum { get; set; }
    }
}
