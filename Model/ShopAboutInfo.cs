/*
 * The descriptive fields of a shop template. All are strings that start empty, so a date or
 * version is kept exactly as written.
 */
namespace Model
{
    /// <summary>
    /// 网店模板的说明（模板目录下 about.xml 的 cname、author、createdate、ver、copyright）。
    /// </summary>
    public class ShopAboutInfo
    {
        public string CName { get; set; } = "";
        public string Author { get; set; } = "";
        public string CreateDate { get; set; } = "";
        public string Ver { get; set; } = "";
        public string Copyright { get; set; } = "";
    }
}
