using System.Data;

namespace BLL
{
    /// <summary>
    /// 新闻评论（n_NewsDiscuss）。
    /// </summary>
    public class NewsDiscuss
    {
        private readonly IDAL.INewsDiscuss dal = DALFactory.DataAccess.CreateNewsDiscuss();

        /// <summary>
        /// 新闻 NS_ID 最新的 top 条显示中的评论，列为 fields；strWhere 是追加的条件（以 and 开头），可为空串。
        /// </summary>
        public DataTable GetTopDataTable(string NS_ID, string strWhere, string fields, int top)
        {
            return dal.GetTopDataTable(NS_ID, strWhere, fields, top);
        }

        /// <summary>
        /// 发表评论，返回评论的编号。
        /// </summary>
        public int Insert(Model.NewsDiscussInfo model)
        {
            return dal.Insert(model);
        }
    }
}
