namespace IDAL
{
    /// <summary>
    /// Data access for AnomulyNews, created by DALFactory.DataAccess.
    /// </summary>
    public interface IAnomulyNews
    {
    }
}
