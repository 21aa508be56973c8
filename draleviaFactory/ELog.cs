/*
 * A data holder for one admin log entry; unlike the other entities, its strings default to null.
 */
namespace draleviaFactory
{
    /// <summary>
    /// 管理员操作日志。
    /// </summary>
    public class ELog
    {
        public string L_Title { get; set; }
        /// <summary>模块功能。</summary>
        public string L_MF { get; set; }
        public string L_Content { get; set; }
        public int UM_ID { get; set; }
    }
}
