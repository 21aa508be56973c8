namespace IDAL
{
    /// <summary>
    /// Data access for Module, created by DALFactory.DataAccess.
    /// </summary>
    public interface IModule
    {
    }
}
