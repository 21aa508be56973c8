/*
 * One exhibition listing. The three date fields start at the moment the object is built, and
 * SHI_Pause starts true. How long the listing stays valid comes from either SHI_EndDate days or
 * SHI_InfoEndTime.
 */
using System;

namespace Model
{
    /// <summary>
    /// 展会信息（i_ShowInfo）。SHI_Pause 为 true 时信息启用。
    /// </summary>
    public class ShowInfo
    {
        public long SHI_ID { get; set; }
        public long U_ID { get; set; }
        public long SHT_ID { get; set; }
        /// <summary>扩展属性记录的编号。</summary>
        public long P_ID { get; set; }
        public string SHI_Title { get; set; } = "";
        public string SHI_Content { get; set; } = "";
        /// <summary>
        /// Begin and end both default to the construction time, so an unset pair reads as a show of
        /// no length.
        /// </summary>
        public DateTime SHI_Begintime { get; set; } = DateTime.Now;
        public DateTime SHI_Endtime { get; set; } = DateTime.Now;
        public string SHI_Place { get; set; } = "";
        public string SHI_Stadiums { get; set; } = "";
        public string SHI_Sponsor { get; set; } = "";
        public string SHI_Undertake { get; set; } = "";
        public string SHI_Coorganizor { get; set; } = "";
        public string SHI_Sustain { get; set; } = "";
        public string SHI_ShowSycle { get; set; } = "";
        public string SHI_ShowURL { get; set; } = "";
        public string SHI_Landmeasure { get; set; } = "";
        /// <summary>
        /// Price, minimum and total area are whole numbers.
        /// </summary>
        public int SHI_Unitprice { get; set; }
        public int SHI_Minration { get; set; }
        public int SHI_TotalArea { get; set; }
        public string SHI_ShowCharacter { get; set; } = "";
        /// <summary>
        /// SHI_IsCommend starts false.
        /// </summary>
        public bool SHI_IsCommend { get; set; }
        public bool SHI_Pause { get; set; } = true;
        /// <summary>信息的截止时间。</summary>
        public DateTime SHI_InfoEndTime { get; set; } = DateTime.Now;
        /// <summary>有效天数，0 为指定了截止日期。</summary>
        public int SHI_EndDate { get; set; }
        /// <summary>
        /// SHI_ClickNum starts at 0.
        /// </summary>
        public int SHI_ClickNum { get; set; }
    }
}
