/*
 * Thin static wrappers over the current request that never return null strings: missing form or
 * query values become empty strings. The integer readers are built on top of them, so a missing,
 * blank or malformed value all come out as the caller's default.
 */
using System.Web;

namespace draleviaCommon
{
    /// <summary>
    /// 读取当前请求的表单、查询字符串和地址。
    /// </summary>
    public class XYRequest
    {
        public static bool IsPost()
        {
            return HttpContext.Current.Request.HttpMethod == "POST";
        }

        public static string GetUrl()
        {
            return HttpContext.Current.Request.Url.ToString();
        }

        public static string GetQueryString(string strName)
        {
            return HttpContext.Current.Request.QueryString[strName] ?? "";
        }

        public static string GetFormString(string strName)
        {
            return HttpContext.Current.Request.Form[strName] ?? "";
        }

        /// <summary>
        /// 查询字符串里的整数，没有或不是整数时为 defValue 。
        /// </summary>
        public static int GetInt(string strName, int defValue)
        {
            int i;
            // int.TryParse rejects an empty string, "12a" and out-of-range text such as
            // "99999999999", so each of these returns defValue.
            return int.TryParse(GetQueryString(strName), out i) ? i : defValue;
        }

        public static int GetFormInt(string strName, int defValue)
        {
            int i;
            return int.TryParse(GetFormString(strName), out i) ? i : defValue;
        }
    }
}
