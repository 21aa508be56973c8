/*
 * A data holder for an agency post. IT_Name is filled from the joined type name, and P_ID links to
 * the extended fields. The end of a post is given either as a number of days in IBI_EndDate or as
 * a date in IBI_EndTime.
 */
using System;

namespace draleviaFactory
{
    /// <summary>
    /// 招商代理信息（i_InviteBusinessmanInfo），读出时带类别名 IT_Name 。IBI_Pause 为 true 时信息启用。
    /// </summary>
    public class EInviteBusinessmanInfo
    {
        public long IBI_ID { get; set; }
        public long U_ID { get; set; }
        public long IT_ID { get; set; }
        public string IT_Name { get; set; } = "";
        /// <summary>扩展属性记录的编号。</summary>
        public long P_ID { get; set; }
        public string IBI_Title { get; set; } = "";
        public string IBI_Content { get; set; } = "";
        /// <summary>产品说明。</summary>
        public string IBI_Description { get; set; } = "";
        /// <summary>品牌名。</summary>
        public string S_Name { get; set; } = "";
        public string IBI_Support { get; set; } = "";
        public string IBI_Demand { get; set; } = "";
        public string IBI_URL { get; set; } = "";
        /// <summary>招商或代理（模块配置中的标记）。</summary>
        public int IBI_Sign { get; set; }
        /// <summary>招商地区。</summary>
        public string A_Area { get; set; } = "";
        /// <summary>截止时间。</summary>
        public DateTime IBI_EndTime { get; set; } = DateTime.Now;
        /// <summary>有效天数，0 为指定了截止日期。</summary>
        public int IBI_EndDate { get; set; }
        public DateTime IBI_PublishDate { get; set; }
        public int IBI_ClickNum { get; set; }
        public int IBI_MessageNum { get; set; }
        /// <summary>
        /// The name reads backwards: true means the post is active.
        /// </summary>
        public bool IBI_Pause { get; set; }
    }
}
