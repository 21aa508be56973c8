/*
 * One machining category node. M_ID starts at 2 rather than 0, so a new node belongs to module 2
 * unless it is set otherwise.
 */
namespace Model
{
    /// <summary>
    /// 加工类别（i_MachiningType），按 MT_ParentID 成树，顶级为 0 。
    /// </summary>
    public class MachiningTypeInfo
    {
        public long MT_ID { get; set; }
        public string MT_Name { get; set; } = "";
        public long MT_ParentID { get; set; }
        /// <summary>所属顶级类别的编号；顶级类别为 0 。</summary>
        public long MT_BID { get; set; }
        /// <summary>所属模块。</summary>
        public int M_ID { get; set; } = 2;
    }
}
