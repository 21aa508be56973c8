namespace IDAL
{
    /// <summary>
    /// Data access for ShowType, created by DALFactory.DataAccess.
    /// </summary>
    public interface IShowType : ITypeTable<Model.ShowTypeInfo>
    {
        Model.ShowTypeInfo GetShowType(long SHT_ID);
        string GetShowTypeName(long SHT_ID);
    }
}
