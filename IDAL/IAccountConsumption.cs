namespace IDAL
{
    /// <summary>
    /// Data access for AccountConsumption, created by DALFactory.DataAccess.
    /// </summary>
    public interface IAccountConsumption
    {
    }
}
