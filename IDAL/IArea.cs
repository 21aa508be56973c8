namespace IDAL
{
    /// <summary>
    /// Data access for Area, created by DALFactory.DataAccess.
    /// </summary>
    public interface IArea
    {
    }
}
