namespace IDAL
{
    /// <summary>
    /// Data access for InviteBusinessType, created by DALFactory.DataAccess.
    /// </summary>
    public interface IInviteBusinessType : ITypeTable<Model.InviteBusinessTypeInfo>
    {
        Model.InviteBusinessTypeInfo GetInviteBusinessType(long IT_ID);
        string GetInviteBusinessTypeName(long IT_ID);
    }
}
