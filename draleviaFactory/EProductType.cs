/*
 * A product category row. PT_Name has no default, so it stays null until set.
 */
namespace draleviaFactory
{
    /// <summary>
    /// 产品类别（b_ProductType）。
    /// </summary>
    public class EProductType
    {
        public long PT_ID { get; set; }
        public string PT_Name { get; set; }
    }
}
