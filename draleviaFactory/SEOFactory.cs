/*
 * Reads and writes the one SEO row per M_ID in b_IndexSEO through DbEntity, with Cols naming the
 * columns that inserts and updates write.
 */
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 频道首页的 SEO 设置（b_IndexSEO），每个 M_ID 一行。
    /// </summary>
    public class SEOFactory
    {
        /// <summary>
        /// IS_ID is not in this list; update passes it separately as the column that picks the row.
        /// </summary>
        const string Cols = "M_ID,IS_Title,IS_KW,IS_DSP,IS_Nav,IS_Robots";

        /// <summary>
        /// M_ID 的设置；没有时为 null 。
        /// </summary>
        public static EIndexSEO GetInfo(int M_ID)
        {
            return DbEntity.Get<EIndexSEO>("select * from b_IndexSEO where M_ID=@id", "@id", M_ID);
        }

        public static int Add(EIndexSEO model)
        {
            DbEntity.Insert("b_IndexSEO", model, Cols);
            // Always returns 1; whatever DbEntity.Insert returns is dropped.
            return 1;
        }

        public static int update(EIndexSEO model)
        {
            return DbEntity.Update("b_IndexSEO", model, Cols, "IS_ID");
        }
    }
}
