/*
 * Reads news columns: a filtered list, or one column's name by id.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 新闻栏目（n_NewsTitleInfo），NT_PID 为 0 时是根栏目。
    /// </summary>
    public class NewsTitlesFactory
    {
        public static DataTable GetDataTable(string strWhere, string strOrder)
        {
            // strWhere and strOrder are passed unchanged to the shared helper.
            return Function.GetDataTable(strWhere, strOrder, "n_NewsTitleInfo");
        }

        /// <summary>
        /// 栏目名称；没有这个栏目时为空串。
        /// </summary>
        public static string GetNewsTtiles(int NT_ID)
        {
            // With no row, ExecuteScalar gives null; a NULL name gives DBNull, whose ToString is
            // also "".
            object o = DbPublic.ExecuteScalar("select NT_Name from n_NewsTitleInfo where NT_ID=@id", "@id", NT_ID);
            return o == null ? "" : o.ToString();
        }
    }
}
