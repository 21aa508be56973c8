/*
 * Fields of a news article. Only NS_NewsNote defaults to ""; the other strings stay null until
 * set.
 */
using System;

namespace draleviaFactory
{
    /// <summary>
    /// 新闻（n_News）。
    /// </summary>
    public class News
    {
        /// <summary>新闻栏目。</summary>
        public int NT_ID { get; set; }
        public string NS_NewsName { get; set; }
        public string NS_NewsAuthor { get; set; }
        public string NS_NewsOrigin { get; set; }
        /// <summary>摘要。</summary>
        public string NS_NewsLess { get; set; }
        /// <summary>关键字，以逗号分开。</summary>
        public string NS_KeyWord { get; set; }
        /// <summary>正文，分页处用分页标记隔开。</summary>
        public string NS_NewsNote { get; set; } = "";
        public DateTime NS_AddTime { get; set; }
    }
}
