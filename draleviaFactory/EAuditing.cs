namespace draleviaFactory
{
    /// <summary>
    /// 审核记录（b_Auditing）：表 DescTabName 中编号为 DescTabID 的信息是否通过审核。
    /// 没有审核记录的信息为未审核。
    /// </summary>
    public class EAuditing
    {
        public long A_ID { get; set; }
        public string DescTabName { get; set; } = "";
        public long DescTabID { get; set; }
        public bool A_IsAudited { get; set; }
        /// <summary>未通过的原因。</summary>
        public string A_Reason { get; set; } = "";
        /// <summary>修改建议。</summary>
        public string A_Advice { get; set; } = "";
    }
}
