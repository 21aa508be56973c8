namespace IDAL
{
    /// <summary>
    /// Data access for SysMessage, created by DALFactory.DataAccess.
    /// </summary>
    public interface ISysMessage
    {
    }
}
