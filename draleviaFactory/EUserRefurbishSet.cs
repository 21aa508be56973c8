/*
 * Holds one member's refresh record for a posted item: who refreshed which item of which type, the
 * first and latest dates, and the counters. Both dates default to construction time.
 */
using System;

namespace draleviaFactory
{
    /// <summary>
    /// 会员刷新信息的记录（u_UserRefurbishSet）：会员 U_ID 对 S_Type 类信息 S_ID 的刷新。
    /// </summary>
    public class EUserRefurbishSet
    {
        public int R_ID { get; set; }
        public long U_ID { get; set; }
        public long S_ID { get; set; }
        public string S_Type { get; set; } = "";
        /// <summary>刷新前信息的发布时间。</summary>
        public DateTime S_Bdate { get; set; } = DateTime.Now;
        /// <summary>最近一次刷新的时间。</summary>
        public DateTime S_Edate { get; set; } = DateTime.Now;
        /// <summary>对这条信息已刷新的次数。</summary>
        public int S_Cnum { get; set; }
        /// <summary>一次刷新的信息条数。</summary>
        public int S_Tnum { get; set; }
    }
}
