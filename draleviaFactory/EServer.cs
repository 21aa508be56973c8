namespace draleviaFactory
{
    /// <summary>
    /// 文件服务器：上传的文件存在 S_Path 下，由 S_URL 访问。
    /// </summary>
    public class EServer
    {
        public int S_ID { get; set; }
        public string S_Name { get; set; }
        /// <summary>物理路径，以 / 结尾。</summary>
        public string S_Path { get; set; }
        /// <summary>访问地址，以 / 结尾。</summary>
        public string S_URL { get; set; }
    }
}
