/*
 * Writes one administrator log entry.
 */
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 管理员操作日志（b_Log）。
    /// </summary>
    public class Log
    {
        public int add(ELog model)
        {
            // The time comes from the database clock through now(), not from the model. Returns
            // the rows inserted.
            return DbPublic.ExecuteSqlNoneQuery(
                "insert into b_Log (L_Title, L_MF, L_Content, UM_ID, L_AddTime) values (@title, @mf, @content, @um, now())",
                "@title", model.L_Title, "@mf", model.L_MF, "@content", model.L_Content, "@um", model.UM_ID);
        }
    }
}
