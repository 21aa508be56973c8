/*
 * How long a member holds a grade and what it cost.
 */
using System;

namespace draleviaFactory
{
    /// <summary>
    /// 会员所在等级的期限（u_UserGradeRelation）：开通日期、到期日期（空为不到期）与费用。
    /// </summary>
    public class EUserGradeRelationFactory
    {
        public short UGR_ID { get; set; }
        public long U_ID { get; set; }
        /// <summary>
        /// Defaults to the moment the object is built.
        /// </summary>
        public DateTime U_BeginTime { get; set; } = DateTime.Now;
        /// <summary>
        /// A string, not a DateTime, so that an empty value can stand for no expiry.
        /// </summary>
        public string U_EndTime { get; set; } = "";
        public decimal _U_Money { get; set; }
    }
}
