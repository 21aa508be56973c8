namespace IDAL
{
    /// <summary>
    /// Data access for InviteBusinessType, created by DALFactory.DataAccess.
    /// </summary>
    public interface IInviteBusinessType
    {
    }
}
