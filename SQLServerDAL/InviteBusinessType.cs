/*
 * Wraps TypeTable for investment-agency categories. The prefix IT makes the inherited queries use
 * IT_ID, IT_Name and IT_ParentID, and the two getters forward to Get and Name.
 */
namespace SQLServerDAL
{
    /// <summary>
    /// 招商代理类别（i_InviteBusinessType），树形：IT_ParentID 为 0 的是顶级类别。
    /// </summary>
    public class InviteBusinessType : TypeTable<Model.InviteBusinessTypeInfo>, IDAL.IInviteBusinessType
    {
        public InviteBusinessType() : base("i_InviteBusinessType", "IT") { }

        public Model.InviteBusinessTypeInfo GetInviteBusinessType(long IT_ID)
        {
            // An unknown id gives an empty entity rather than null.
            return Get(IT_ID);
        }

        public string GetInviteBusinessTypeName(long IT_ID)
        {
            return Name(IT_ID);
        }
    }
}
