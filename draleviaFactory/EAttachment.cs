using System;

namespace draleviaFactory
{
    /// <summary>
    /// 附件（b_Attachment）：存在文件服务器 S_ID 上的 At_Path，属于表 DescTabName 中编号为
    /// DescTabID 的信息；信息保存前上传的附件 DescTabID 为 -1 。At_Index 为 1 的是主图。
    /// </summary>
    public class EAttachment
    {
        public string At_Path { get; set; } = "";
        public string At_FileType { get; set; } = "";
        public string At_FileFormat { get; set; } = "";
        public int At_Index { get; set; }
        public string At_Remark { get; set; } = "";
        public DateTime At_PulishDate { get; set; } = DateTime.Now;
        public string DescTabName { get; set; } = "";
        public long DescTabID { get; set; }
        public int S_ID { get; set; }
    }
}
