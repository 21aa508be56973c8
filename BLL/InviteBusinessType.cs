/*
 * Invite-business category tree. The list, insert, update, delete and child-count calls come from
 * TypeTable, and this class adds lookups of one category, or just its name, by IT_ID.
 */
namespace BLL
{
    /// <summary>
    /// 招商代理类别。
    /// </summary>
    public class InviteBusinessType : TypeTable<Model.InviteBusinessTypeInfo, IDAL.IInviteBusinessType>
    {
        /// <summary>
        /// Hands the DALFactory object to TypeTable, which keeps it in the protected dal field.
        /// </summary>
        public InviteBusinessType() : base(DALFactory.DataAccess.CreateInviteBusinessType()) { }

        public Model.InviteBusinessTypeInfo GetInviteBusinessType(long IT_ID)
        {
            return dal.GetInviteBusinessType(IT_ID);
        }

        public string GetInviteBusinessTypeName(long IT_ID)
        {
            return dal.GetInviteBusinessTypeName(IT_ID);
        }
    }
}
