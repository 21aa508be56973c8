namespace IDAL
{
    /// <summary>
    /// Data access for ChargeNews, created by DALFactory.DataAccess.
    /// </summary>
    public interface IChargeNews
    {
        int GetIsCharged(long U_ID, long NS_ID, ref int webMoney, ref int money);
        int Insert(Model.ChargeNewsInfo model);
        int ConsumeUpdateMoney(long U_ID, long NS_ID, decimal webMoney, decimal money);
    }
}
