/*
 * Fetches the suggested search words for one module through the data-access object.
 */
using System.Data;

namespace BLL
{
    /// <summary>
    /// 搜索框下提供的搜索词。
    /// </summary>
    public class SearchKey
    {
        private readonly IDAL.ISearchKey dal = DALFactory.DataAccess.CreateSearchKey();

        public DataTable GetTopDataTable(string module)
        {
            // module chooses which set of words is returned.
            return dal.GetTopDataTable(module);
        }
    }
}
