namespace IDAL
{
    /// <summary>
    /// Data access for WebConfig, created by DALFactory.DataAccess.
    /// </summary>
    public interface IWebConfig
    {
    }
}
