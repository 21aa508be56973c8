/*
 * Lets an administrator be added to b_UserManager and checks a login by name and MD5 password.
 * Both calls go through the shared DbEntity helper with SQL and column lists written inline.
 */
using draleviaCommon;

namespace BLL
{
    /// <summary>
    /// 管理员（b_UserManager）。
    /// </summary>
    public class Admin
    {
        public long Add(EAdmin model)
        {
            // Only UM_Name, UM_Pwd and UR_ID are listed, so UM_ID is never written here.
            return DbEntity.Insert("b_UserManager", model, "UM_Name,UM_Pwd,UR_ID");
        }

        /// <summary>
        /// 用户名和 MD5 后的密码都对上时返回该管理员，否则为 null 。
        /// </summary>
        public EAdmin Login(string name, string md5Pwd)
        {
            // Both conditions are checked in one query, so a wrong name and a wrong password give
            // the same result.
            return DbEntity.Get<EAdmin>("select UM_ID, UM_Name, UM_Pwd, UR_ID from b_UserManager where UM_Name=@name and UM_Pwd=@pwd", "@name", name, "@pwd", md5Pwd);
        }
    }
}
