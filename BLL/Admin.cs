using System.Data;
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
            return DbPublic.Insert("insert into b_UserManager (UM_Name, UM_Pwd, UR_ID) values (@name, @pwd, @role)",
                "@name", model.UM_Name, "@pwd", model.UM_Pwd, "@role", model.UR_ID);
        }

        /// <summary>
        /// 用户名和 MD5 后的密码都对上时返回该管理员，否则为 null 。
        /// </summary>
        public EAdmin Login(string name, string md5Pwd)
        {
            DataTable dt = DbPublic.ExecuteSqlQuery("select UM_ID, UM_Name, UM_Pwd, UR_ID from b_UserManager where UM_Name=@name and UM_Pwd=@pwd",
                "@name", name, "@pwd", md5Pwd);
            if (dt.Rows.Count == 0)
                return null;
            EAdmin model = new EAdmin();
            model.UM_ID = System.Convert.ToInt64(dt.Rows[0]["UM_ID"]);
            model.UM_Name = dt.Rows[0]["UM_Name"].ToString();
            model.UM_Pwd = dt.Rows[0]["UM_Pwd"].ToString();
            model.UR_ID = System.Convert.ToInt32(dt.Rows[0]["UR_ID"]);
            return model;
        }
    }
}
