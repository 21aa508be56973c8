namespace IDAL
{
    /// <summary>
    /// Data access for MachiningType, created by DALFactory.DataAccess.
    /// </summary>
    public interface IMachiningType : ITypeTable<Model.MachiningTypeInfo>
    {
        Model.MachiningTypeInfo GetMachiningType(long MT_ID);
        string GetMachiningTypeName(long MT_ID);
    }
}
