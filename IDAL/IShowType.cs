namespace IDAL
{
    /// <summary>
    /// Data access for ShowType, created by DALFactory.DataAccess.
    /// </summary>
    public interface IShowType
    {
    }
}
