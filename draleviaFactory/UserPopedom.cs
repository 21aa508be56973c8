/*
 * Decides whether a manager may handle a table: the manager's role UR_ID in b_UserManager must
 * have a b_RolePopedom row naming that table.
 */
using System;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 管理员权限：管理员的角色是否可以管理某张表的信息。
    /// </summary>
    public class UserPopedom
    {
        public static bool isuser(string tableName, long UM_ID)
        {
            // count(*) always yields a number, and any count above 0 means the manager is allowed.
            return Convert.ToInt32(DbPublic.ExecuteScalar(
                "select count(*) from b_UserManager m join b_RolePopedom p on p.UR_ID=m.UR_ID where m.UM_ID=@id and p.RP_Table=@table",
                "@id", UM_ID, "@table", tableName)) > 0;
        }
    }
}
