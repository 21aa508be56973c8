/*
 * One service category node. ST_ParentID links it to its parent, and TypeTable.Insert gives -1 for
 * a duplicate name under the same parent.
 */
namespace Model
{
    /// <summary>
    /// 服务信息类别（i_ServiceType）。ST_BID 是所在顶级类别的编号，顶级类别为 0 。
    /// </summary>
    public class ServiceTypeInfo
    {
        public long ST_ID { get; set; }
        public string ST_Name { get; set; } = "";
        public long ST_ParentID { get; set; }
        public long ST_BID { get; set; }
        /// <summary>所属模块。</summary>
        public int M_ID { get; set; }
    }
}
