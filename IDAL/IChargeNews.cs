namespace IDAL
{
    /// <summary>
    /// Data access for ChargeNews, created by DALFactory.DataAccess.
    /// </summary>
    public interface IChargeNews
    {
    }
}
