/*
 * One module row. Both names start null, unlike most models here, which start with empty strings.
 */
namespace Model
{
    /// <summary>
    /// 模块（b_Module）。
    /// </summary>
    public class ModuleInfo
    {
        public int M_ID { get; set; }
        /// <summary>中文名。</summary>
        public string M_CName { get; set; }
        /// <summary>英文名，也是模块模板与页面所在的目录名。</summary>
        public string M_EName { get; set; }
    }
}
