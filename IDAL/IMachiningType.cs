namespace IDAL
{
    /// <summary>
    /// Data access for MachiningType, created by DALFactory.DataAccess.
    /// </summary>
    public interface IMachiningType
    {
    }
}
