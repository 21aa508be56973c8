namespace IDAL
{
    /// <summary>
    /// Data access for ChargeNewsSet, created by DALFactory.DataAccess.
    /// </summary>
    public interface IChargeNewsSet
    {
    }
}
