/*
 * A data holder for one advertisement row, which AdFactory writes through its column list. The
 * AD_Type value decides which of the text, font and picture fields matter.
 */
namespace draleviaFactory
{
    /// <summary>
    /// 广告条（b_AdInfo）。AD_Type：1 文字，2 图片，3 动画。
    /// </summary>
    public class Ad
    {
        /// <summary>
        /// AD_ID is not in AdFactory's column list. It is only the key that Update matches on, and
        /// it is never written.
        /// </summary>
        public int AD_ID { get; set; }
        /// <summary>广告位。</summary>
        public long AP_ID { get; set; }
        /// <summary>
        /// Text fields start as empty strings rather than null, so a new object never carries null
        /// text.
        /// </summary>
        public string AD_Name { get; set; } = "";
        public string AD_LinkURL { get; set; } = "";
        /// <summary>是否在新窗口打开。</summary>
        public bool AD_OpenType { get; set; }
        public string AD_Alt { get; set; } = "";
        public int AD_Type { get; set; }
        /// <summary>文字广告的文字。</summary>
        public string AD_NoteText { get; set; } = "";
        public string AD_Font { get; set; } = "";
        public string AD_Color { get; set; } = "";
        public int AD_Size { get; set; }
        /// <summary>图片或动画的地址。</summary>
        public string AD_PicURL { get; set; } = "";
        public string AD_Letter { get; set; } = "";
        /// <summary>动画广告生成的 js 文件名。</summary>
        public string AD_JSname { get; set; } = "";
        public int AD_Width { get; set; }
        public int AD_High { get; set; }
    }
}
