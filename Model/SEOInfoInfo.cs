/*
 * SEO templates for a module. There are six text fields: title, keywords and description, for both
 * list and info pages. Each is paired with an IsMaching flag, and all start as null and false.
 */
namespace Model
{
    /// <summary>
    /// 模块列表页（List）与信息页（Info）的 SEO 模板（b_SEOInfo）。{keyword} 由页面换成关键字或标题；
    /// IsMaching 为 true 时页面在后面再接上分类名。
    /// </summary>
    public class SEOInfoInfo
    {
        public string SO_ListTitle { get; set; }
        public bool SO_ListTitleIsMaching { get; set; }
        public string SO_ListKW { get; set; }
        public bool SO_ListKWIsMaching { get; set; }
        public string SO_ListDSP { get; set; }
        public bool SO_ListDSPIsMaching { get; set; }
        public string SO_InfoTitle { get; set; }
        public bool SO_InfoTitleIsMaching { get; set; }
        public string SO_InfoKW { get; set; }
        public bool SO_InfoKWIsMaching { get; set; }
        public string SO_InfoDSP { get; set; }
        public bool SO_InfoDSPIsMaching { get; set; }
    }
}
