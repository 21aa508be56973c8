namespace IDAL
{
    /// <summary>
    /// Data access for NewsDiscuss, created by DALFactory.DataAccess.
    /// </summary>
    public interface INewsDiscuss
    {
    }
}
