/*
 * Reads the SEO template row for one module from b_SEOInfo, matched on M_ID.
 */
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 模块列表页与信息页的 SEO 模板（b_SEOInfo）。
    /// </summary>
    public class SEOInfo : IDAL.ISEOInfo
    {
        public Model.SEOInfoInfo GetSEOInfoInfo(int M_ID)
        {
            return DbEntity.Get<Model.SEOInfoInfo>("select * from b_SEOInfo where M_ID=@id", "@id", M_ID);
        }
    }
}
