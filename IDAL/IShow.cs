namespace IDAL
{
    /// <summary>
    /// Data access for Show, created by DALFactory.DataAccess.
    /// </summary>
    public interface IShow
    {
    }
}
