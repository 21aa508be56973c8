/*
 * The member and news ids written when a paid news item is bought.
 */
namespace Model
{
    /// <summary>
    /// 会员买下的一条收费新闻（n_ChargeNews）。
    /// </summary>
    public class ChargeNewsInfo
    {
        public long U_ID { get; set; }
        public long NS_ID { get; set; }
    }
}
