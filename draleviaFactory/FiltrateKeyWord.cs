/*
 * Masks forbidden words from the site settings in a piece of text.
 */
namespace draleviaFactory
{
    /// <summary>
    /// 过滤会员发布的文字中的禁用词。
    /// </summary>
    public class FiltrateKeyWord
    {
        /// <summary>
        /// 把会员 U_ID 的文字中网站设置的禁用词（b_WebInfo.WI_ForbidName，逗号分隔）换成同样多的 * 。
        /// </summary>
        public static string IsLeachKeyWord(long U_ID, string text)
        {
            // Read on every call, so a change to the setting applies at once.
            object words = WebInfoFactory.GetField("WI_ForbidName");
            // With null text, null comes back; with no setting, the text comes back unchanged.
            if (text == null || words == null)
                return text;
            // Words are replaced in list order. Example: with "ab,abc" and text "abcd", "ab" runs
            // first to give "**cd", and then "abc" no longer matches.
            foreach (string word in words.ToString().Split(','))
            {
                // Skips empty entries such as those from ",,": String.Replace throws
                // ArgumentException for an empty search string.
                if (word.Trim() != "")
                    text = text.Replace(word.Trim(), new string('*', word.Trim().Length));
            }
            return text;
        }
    }
}
