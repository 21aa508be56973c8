/*
 * One news comment, tied to a news item by NS_ID. U_Name is stored with the comment, and ND_IsShow
 * starts false.
 */
namespace Model
{
    /// <summary>
    /// 新闻评论（n_NewsDiscuss）。游客的评论 U_ID 为 0 。
    /// </summary>
    public class NewsDiscussInfo
    {
        public long ND_ID { get; set; }
        public long NS_ID { get; set; }
        public long U_ID { get; set; }
        public string U_Name { get; set; } = "";
        public string ND_Content { get; set; } = "";
        /// <summary>是否显示。</summary>
        public bool ND_IsShow { get; set; }
    }
}
