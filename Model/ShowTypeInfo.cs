/*
 * One exhibition category node. SHT_ParentID links it to its parent, and TypeTable.Insert gives -1
 * for a duplicate name under the same parent.
 */
namespace Model
{
    /// <summary>
    /// 展会信息类别（i_ShowType）。SHT_BID 是所在顶级类别的编号，顶级类别为 0 。
    /// </summary>
    public class ShowTypeInfo
    {
        public long SHT_ID { get; set; }
        public string SHT_Name { get; set; } = "";
        public long SHT_ParentID { get; set; }
        public long SHT_BID { get; set; }
        /// <summary>所属模块。</summary>
        public int M_ID { get; set; }
    }
}
