/*
 * Records a searched keyword by forwarding a KeywordInfo to the data-access insert.
 */
namespace BLL
{
    /// <summary>
    /// 搜索过的关键词。
    /// </summary>
    public class Keyword
    {
        private readonly IDAL.IKeyword dal = DALFactory.DataAccess.CreateKeyword();

        public int Insert(Model.KeywordInfo model)
        {
            return dal.Insert(model);
        }
    }
}
