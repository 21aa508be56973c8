/*
 * Reads keyword bidding periods. It returns either every matching row, or only the first top rows
 * with a chosen list of columns.
 */
using System.Data;

namespace BLL
{
    /// <summary>
    /// 关键词竞价期。
    /// </summary>
    public class KeywordTimes
    {
        private readonly IDAL.IKeywordTimes dal = DALFactory.DataAccess.CreateKeywordTimes();

        public DataTable GetDataTable(string strWhere, string strOrder)
        {
            return dal.GetDataTable(strWhere, strOrder);
        }

        /// <summary>
        /// fields names the columns to return, and top caps how many rows come back.
        /// </summary>
        public DataTable GetTopDataTable(string strWhere, string strOrder, string fields, int top)
        {
            return dal.GetTopDataTable(strWhere, strOrder, fields, top);
        }
    }
}
