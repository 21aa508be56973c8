/*
 * A supply listing: the shared supply/demand columns plus the category it belongs to.
 */
namespace draleviaFactory
{
    /// <summary>
    /// 供应信息（i_Supply）；PT_Name 为所属产品类别的名称。
    /// </summary>
    public class ESupply : ESupplyDemand
    {
        public long PT_ID { get; set; }
        /// <summary>
        /// Holds the category name for PT_ID, filled on read.
        /// </summary>
        public string PT_Name { get; set; } = "";
    }
}
