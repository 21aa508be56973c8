using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 新闻（n_News）。
    /// </summary>
    public class EFNewsFactory
    {
        /// <summary>
        /// 编号为 NS_ID 的新闻；没有时为 null 。
        /// </summary>
        public static News GetNews(long NS_ID)
        {
            return DbEntity.Get<News>("select * from n_News where NS_ID=@id", "@id", NS_ID);
        }
    }
}
