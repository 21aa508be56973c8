namespace BLL
{
    /// <summary>
    /// 模块列表页与信息页的 SEO 模板（b_SEOInfo），每个 M_ID 一行：1 供求、2 加工、3 招商、4 服务、5 展会、6 人才列表，
    /// -1 人才、-3 企业、-4 品牌。
    /// </summary>
    public class SEOInfo
    {
        private readonly IDAL.ISEOInfo dal = DALFactory.DataAccess.CreateSEOInfo();

        /// <summary>
        /// M_ID 的 SEO 模板；没有时为 null 。
        /// </summary>
        public Model.SEOInfoInfo GetSEOInfoInfo(int M_ID)
        {
            return dal.GetSEOInfoInfo(M_ID);
        }
    }
}
