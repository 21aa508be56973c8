/*
 * The columns that supply and demand listings share; ESupply inherits them. Defaults make a new
 * object a live listing dated now.
 */
using System;

namespace draleviaFactory
{
    /// <summary>
    /// 供应信息（ESupply）与求购信息（EDemand）共有的列。
    /// </summary>
    public class ESupplyDemand
    {
        public long SD_ID { get; set; }
        public long U_ID { get; set; }
        /// <summary>扩展属性表中的记录编号。</summary>
        public long P_ID { get; set; }
        public string SD_Title { get; set; } = "";
        public string SD_Description { get; set; } = "";
        /// <summary>信息类型（模块配置 Items 中的编号）。</summary>
        public int SD_Flag { get; set; }
        public decimal SD_Price { get; set; }
        public string SD_Unit { get; set; } = "";
        public int SD_SmallNum { get; set; }
        public int SD_CountNum { get; set; }
        public bool SD_IsPayMent { get; set; }
        /// <summary>有效天数；0 表示按 SD_EndDate 。</summary>
        public int SD_Date { get; set; }
        /// <summary>
        /// Defaults to the moment the object is built, not to any stored value.
        /// </summary>
        public DateTime SD_EndDate { get; set; } = DateTime.Now;
        public DateTime SD_PublishDate { get; set; } = DateTime.Now;
        public int SD_ClickNum { get; set; }
        public int SD_MessageNum { get; set; }
        /// <summary>是否上架（暂停时为 false）。</summary>
        public bool SD_IsSupply { get; set; } = true;
        /// <summary>是否推荐。</summary>
        public bool SD_Vouch { get; set; }
    }
}
