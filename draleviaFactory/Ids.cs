using System;

namespace draleviaFactory
{
    /// <summary>
    /// "1,2,3" 形式的编号串：每个编号按数字读过再拼回，供 in (...) 使用；有不是数字的编号时抛出 FormatException 。
    /// </summary>
    internal static class Ids
    {
        public static string Of(string ids)
        {
            return string.Join(",", Array.ConvertAll(ids.Split(','), s => long.Parse(s.Trim()).ToString()));
        }
    }
}
