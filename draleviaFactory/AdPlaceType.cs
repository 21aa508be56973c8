/*
 * A data holder for one advertisement place type, nested through AT_PID.
 */
namespace draleviaFactory
{
    /// <summary>
    /// 广告位类别（b_AdPlaceType），AT_PID 为 0 时是根类别。
    /// </summary>
    public class AdPlaceType
    {
        public int AT_ID { get; set; }
        public string AT_Name { get; set; } = "";
        public int AT_PID { get; set; }
        public string AT_Alt { get; set; } = "";
    }
}
