namespace IDAL
{
    /// <summary>
    /// Data access for UsercontestTimes, created by DALFactory.DataAccess.
    /// </summary>
    public interface IUsercontestTimes
    {
    }
}
