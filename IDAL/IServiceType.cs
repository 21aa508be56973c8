namespace IDAL
{
    /// <summary>
    /// Data access for ServiceType, created by DALFactory.DataAccess.
    /// </summary>
    public interface IServiceType : ITypeTable<Model.ServiceTypeInfo>
    {
        Model.ServiceTypeInfo GetServiceType(long ST_ID);
        string GetServiceTypeName(long ST_ID);
    }
}
