/*
 * One searched keyword with its KI_Sign flag, written by Keyword.Insert.
 */
namespace Model
{
    /// <summary>
    /// 搜索过的关键词（b_Keyword）。
    /// </summary>
    public class KeywordInfo
    {
        public string KI_Name { get; set; } = "";
        public bool KI_Sign { get; set; }
    }
}
