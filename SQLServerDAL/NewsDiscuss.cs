/*
 * Lists the visible comments on one news item, newest first, and inserts new comments into
 * n_NewsDiscuss.
 */
using System;
using System.Data;
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 新闻评论（n_NewsDiscuss）。
    /// </summary>
    public class NewsDiscuss : IDAL.INewsDiscuss
    {
        public DataTable GetTopDataTable(string NS_ID, string strWhere, string fields, int top)
        {
            // strWhere comes after the news-id condition, so it must begin with "and". A negative
            // top becomes limit 0.
            return DbPublic.ExecuteSqlQuery("select " + fields + " from n_NewsDiscuss where ND_IsShow=1 and NS_ID=@id " + strWhere
                + " order by ND_ID desc limit " + Math.Max(top, 0), "@id", NS_ID);
        }

        public int Insert(Model.NewsDiscussInfo model)
        {
            // The long id returned by the insert is cast to int.
            return (int)DbEntity.Insert("n_NewsDiscuss", model, "NS_ID,U_ID,U_Name,ND_Content,ND_IsShow");
        }
    }
}
