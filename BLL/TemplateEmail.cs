/*
 * Builds mail bodies from HTML template files by plain text substitution.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Text;
using draleviaCommon;

namespace BLL
{
    /// <summary>
    /// 邮件模板（templateEmail/*.htm）。
    /// </summary>
    public class TemplateEmail
    {
        /// <summary>
        /// 读取站点路径 path 的模板，把其中的 fields[i] 换成 values[i]；调用者没有给出的 {$...$} 留空。
        /// </summary>
        public static string GetContent(string[] values, string[] fields, string path)
        {
            // Reads the file as UTF-8 from the mapped physical path. A missing file throws.
            string content = File.ReadAllText(Utils.GetMapPath(path), Encoding.UTF8);
            // values must be at least as long as fields, or an index error is thrown. Replacements
            // run in order, so a value that contains a later field's text is replaced as well.
            for (int i = 0; i < fields.Length; i++)
                content = content.Replace(fields[i], values[i]);
            // Only placeholders made of letters, digits or underscores between {$ and $} are
            // cleared; any other text stays.
            return Regex.Replace(content, @"\{\$\w+\$\}", "");
        }
    }
}
