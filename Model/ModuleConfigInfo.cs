namespace Model
{
    /// <summary>
    /// 模块的设置（config/module.config 的一项）。
    /// </summary>
    public class ModuleConfigInfo
    {
        /// <summary>模块编号（b_Module 的 M_ID）。</summary>
        public int ID { get; set; }
        /// <summary>模块页面所在的目录。</summary>
        public string SEName { get; set; }
        /// <summary>
        /// 信息的种类，以 &amp; 分开，每种为 标识$标题前缀$标题后缀$sell或buy ，如 1$[供应]$$sell&amp;2$[求购]$$buy 。
        /// </summary>
        public string Items { get; set; }
    }
}
