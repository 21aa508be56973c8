/*
 * Gives the hot search words for one module, at most ten, with the earliest added first (ordered
 * by SK_ID).
 */
using System.Data;
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 搜索框下提供的热门搜索词（b_SearchKey），按模块（offer、buy ...）分。
    /// </summary>
    public class SearchKey : IDAL.ISearchKey
    {
        public DataTable GetTopDataTable(string module)
        {
            return DbPublic.ExecuteSqlQuery("select SK_Name from b_SearchKey where SK_Module=@module order by SK_ID limit 10", "@module", module);
        }
    }
}
