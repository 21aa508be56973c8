/*
 * Site-wide settings read by BLL.WebConfig. The strings start null, and both flags start false.
 */
namespace Model
{
    /// <summary>
    /// 网站配置（config/common.config）。
    /// </summary>
    public class WebConfigInfo
    {
        /// <summary>
        /// Any of these can be changed one at a time through BLL.WebConfig.UpdateNode.
        /// </summary>
        public string WebName { get; set; }
        public string WebURL { get; set; }
        public string Templatepath { get; set; }
        /// <summary>页面后缀，不带点，如 aspx 。</summary>
        public string Suffix { get; set; }
        /// <summary>是否使用伪静态地址。</summary>
        public bool BogusStatic { get; set; }
        /// <summary>发布信息时选有效天数（true）还是填截止日期（false）。</summary>
        public bool DateType { get; set; }
    }
}
