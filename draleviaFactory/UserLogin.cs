/*
 * Appends login records to u_UserLogin and lists one member's records, newest first.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 会员登录记录（u_UserLogin）。
    /// </summary>
    public class UserLogin
    {
        public int Add(EUserLogin model)
        {
            // Always returns 1; the result of the insert is dropped.
            DbEntity.Insert("u_UserLogin", model, "U_ID,UL_IP,UL_AddDate");
            return 1;
        }

        /// <summary>该会员的登录记录，最近的一次在前。</summary>
        public DataTable GetDataTable(long U_ID)
        {
            return DbPublic.ExecuteSqlQuery("select * from u_UserLogin where U_ID=@id order by UL_AddDate desc", "@id", U_ID);
        }
    }
}
