/*
 * Decides what a member owes to read a paid news item, then charges the member and records the
 * purchase. Both steps are handed to the data-access object.
 */
namespace BLL
{
    /// <summary>
    /// 收费新闻：会员看一条收费新闻要付多少，付款和记下已买。
    /// </summary>
    public class ChargeNews
    {
        private readonly IDAL.IChargeNews dal = DALFactory.DataAccess.CreateChargeNews();

        /// <summary>
        /// 不收费 -1；不是会员 -3；等级不够 -2；已买过大于 0；要付费 0，webMoney、money 为价钱。
        /// </summary>
        public int GetIsCharged(long U_ID, long NS_ID, ref int webMoney, ref int money)
        {
            // Call this first. Only a result of 0 fills webMoney and money, and those amounts are
            // what ConsumeUpdateMoney should be given.
            return dal.GetIsCharged(U_ID, NS_ID, ref webMoney, ref money);
        }

        public int Insert(Model.ChargeNewsInfo model)
        {
            return dal.Insert(model);
        }

        /// <summary>
        /// 扣钱并记下已买；余额不够 -1 。
        /// </summary>
        public int ConsumeUpdateMoney(long U_ID, long NS_ID, decimal webMoney, decimal money)
        {
            // The prices arrive here as decimals, while GetIsCharged reports them as ints.
            return dal.ConsumeUpdateMoney(U_ID, NS_ID, webMoney, money);
        }
    }
}
