/*
 * A service listing row plus its category, member, company, picture and audit details, filled on
 * read.
 */
using System;

namespace draleviaFactory
{
    /// <summary>
    /// 服务信息（i_ServiceInfo），读出时带类别、会员、图片与审核信息。S_Pause 为 true 时信息启用。
    /// </summary>
    public class EsrviecInfo
    {
        public long S_ID { get; set; }
        public long U_ID { get; set; }
        /// <summary>
        /// Key of the category; ST_Name holds its name.
        /// </summary>
        public long ST_ID { get; set; }
        /// <summary>扩展属性记录的编号。</summary>
        public long P_ID { get; set; }
        public string S_Title { get; set; } = "";
        public string S_Content { get; set; } = "";
        /// <summary>信息类型（模块配置中的标记）。</summary>
        public int S_Flag { get; set; }
        public DateTime S_Addtime { get; set; }
        /// <summary>截止时间。</summary>
        public DateTime S_EndTime { get; set; } = DateTime.Now;
        /// <summary>有效天数，0 为指定了截止日期。</summary>
        public int S_EndDate { get; set; }
        public int S_ClickNum { get; set; }
        public int S_MessageNum { get; set; }
        public bool S_Pause { get; set; }
        public bool S_Vouch { get; set; }
        public string ST_Name { get; set; } = "";
        public string U_Name { get; set; } = "";
        public string UI_Name { get; set; } = "";
        /// <summary>图片路径，与文件服务器地址 S_URL 相接。</summary>
        public string At_Path { get; set; } = "";
        public string S_URL { get; set; } = "";
        /// <summary>审核记录编号，没有审核记录时为空串。</summary>
        public string A_ID { get; set; } = "";
        /// <summary>"审核已经通过"、"审核没有通过"，没有审核记录时为空串。</summary>
        public string A_IsAudited { get; set; } = "";
        public string A_Reason { get; set; } = "";
        public string A_Advice { get; set; } = "";
    }
}
