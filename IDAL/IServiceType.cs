namespace IDAL
{
    /// <summary>
    /// Data access for ServiceType, created by DALFactory.DataAccess.
    /// </summary>
    public interface IServiceType
    {
    }
}
