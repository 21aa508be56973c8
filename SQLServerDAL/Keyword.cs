/*
 * Counts keyword searches in b_Keyword. It tries an increment first and inserts a new row only
 * when nothing was updated.
 */
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 搜索过的关键词（b_Keyword）。
    /// </summary>
    public class Keyword : IDAL.IKeyword
    {
        /// <summary>
        /// 记下一次对关键词的搜索：已有时搜索次数加一，否则新增。
        /// </summary>
        public int Insert(Model.KeywordInfo model)
        {
            int n = DbPublic.ExecuteSqlNoneQuery("update b_Keyword set KI_SearchNum=KI_SearchNum+1 where KI_Name=@name", "@name", model.KI_Name);
            // n is 0 when no row has this KI_Name. For example, the first search for a word
            // inserts KI_SearchNum 1, and a second search raises it to 2.
            if (n == 0)
                n = DbPublic.ExecuteSqlNoneQuery("insert into b_Keyword (KI_Name, KI_SearchNum, KI_Sign) values (@name, 1, @sign)",
                    "@name", model.KI_Name, "@sign", model.KI_Sign);
            return n;
        }
    }
}
