/*
 * One grade's rights row. UGP_IsLinkMathod is a single contact-details switch here, where EUser
 * carries one flag per module.
 */
namespace draleviaFactory
{
    /// <summary>
    /// 会员等级的权限（b_UserGradePopedom）：开商铺、留言、联系方式，刷新间隔（分钟）、每条的刷新次数与一次可刷新的条数。
    /// </summary>
    public class EUserGradePopedomFactory
    {
        public int UGP_ID { get; set; }
        public int UG_ID { get; set; }
        public bool UGP_IsShop { get; set; }
        public bool UGP_IsMessage { get; set; }
        public bool UGP_IsLinkMathod { get; set; }
        /// <summary>
        /// In minutes, per the summary; the next two fields count refreshes per listing and
        /// listings per refresh.
        /// </summary>
        public int UGP_RefurbishTime { get; set; }
        public int UGP_RefubishTimes { get; set; }
        public int UGP_RefubishNum { get; set; }
    }
}
