namespace IDAL
{
    /// <summary>
    /// Data access for Certificate, created by DALFactory.DataAccess.
    /// </summary>
    public interface ICertificate
    {
    }
}
