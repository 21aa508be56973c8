/*
 * Reads member company types from u_UserType, either one type by id or the children of a parent.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 企业类型（u_UserType）。
    /// </summary>
    public class UserType
    {
        /// <summary>该类型；没有时为 null 。</summary>
        public EUserType GetDataReader(long UT_ID)
        {
            return DbEntity.Get<EUserType>("select * from u_UserType where UT_ID=@id", "@id", UT_ID);
        }

        /// <summary>UT_PID 的下级类型（0 为顶级类型）；-1 为全部类型。</summary>
        public DataTable GetDataTable(long UT_PID)
        {
            // -1 makes the first test true for every row, and 0 gives the top-level types.
            return DbPublic.ExecuteSqlQuery("select * from u_UserType where @pid=-1 or UT_PID=@pid order by UT_ID", "@pid", UT_PID);
        }
    }
}
