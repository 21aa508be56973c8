/*
 * Reads friend-link categories through the shared Function.GetDataTable helper.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 友情链接类别（b_FriendLinkSort），FS_PID 为 0 时是根类别。
    /// </summary>
    public class FriendLinkSortFactory
    {
        /// <summary>
        /// strWhere and strOrder are passed unchanged to the helper, with the table name fixed.
        /// </summary>
        public static DataTable GetDataTable(string strWhere, string strOrder)
        {
            return Function.GetDataTable(strWhere, strOrder, "b_FriendLinkSort");
        }
    }
}
