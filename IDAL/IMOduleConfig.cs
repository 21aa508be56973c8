namespace IDAL
{
    /// <summary>
    /// Data access for MOduleConfig, created by DALFactory.DataAccess.
    /// </summary>
    public interface IMOduleConfig
    {
    }
}
