namespace draleviaFactory
{
    /// <summary>
    /// 频道首页的 SEO 设置（b_IndexSEO）。M_ID 是模块编号，或 -5 网站首页、-4 品牌、-3 企业、-2 资讯、-1 人才。
    /// </summary>
    public class EIndexSEO
    {
        public int IS_ID { get; set; }
        public int M_ID { get; set; }
        public string IS_Title { get; set; } = "";
        public string IS_KW { get; set; } = "";
        public string IS_DSP { get; set; } = "";
        /// <summary>导航（页面的 SEO_tags）。</summary>
        public string IS_Nav { get; set; } = "";
        /// <summary>是否允许搜索引擎收录。</summary>
        public bool IS_Robots { get; set; }
    }
}
