namespace IDAL
{
    /// <summary>
    /// Data access for Resume, created by DALFactory.DataAccess.
    /// </summary>
    public interface IResume
    {
    }
}
