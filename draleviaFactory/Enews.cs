/*
 * A company news item shown in the member's shop.
 */
using System;

namespace draleviaFactory
{
    /// <summary>
    /// 会员公司的动态（u_News），在商铺里显示。
    /// </summary>
    public class Enews
    {
        public int N_ID { get; set; }
        public long U_ID { get; set; }
        public string N_title { get; set; } = "";
        public string N_content { get; set; } = "";
        public DateTime N_AddTime { get; set; }
    }
}
