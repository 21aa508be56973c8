/*
 * One category node. IT_ParentID links it to its parent, and TypeTable.Insert gives -1 for a
 * duplicate name under the same parent.
 */
namespace Model
{
    /// <summary>
    /// 招商代理类别（i_InviteBusinessType）。IT_BID 是所在顶级类别的编号，顶级类别为 0 。
    /// </summary>
    public class InviteBusinessTypeInfo
    {
        public long IT_ID { get; set; }
        public string IT_Name { get; set; } = "";
        public long IT_ParentID { get; set; }
        public long IT_BID { get; set; }
        /// <summary>所属模块。</summary>
        public int M_ID { get; set; }
    }
}
