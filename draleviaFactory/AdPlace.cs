/*
 * A data holder for one advertisement place row, tied to a place type through AT_ID.
 */
namespace draleviaFactory
{
    /// <summary>
    /// 广告位（b_AdPlaceInfo）。
    /// </summary>
    public class AdPlace
    {
        public long AP_ID { get; set; }
        public string AP_Name { get; set; } = "";
        /// <summary>广告位类别。</summary>
        public int AT_ID { get; set; }
        public string AP_Alt { get; set; } = "";
        /// <summary>
        /// New places start enabled.
        /// </summary>
        public bool AP_IsUse { get; set; } = true;
    }
}
