/*
 * Handles u_User: registration with a check that the name is unique, lookups that join the
 * member's grade and permission row, count checks for name, email and password, and a set of
 * one-field updates. Most writes go through Set, which builds an update from a fixed SQL fragment
 * and binds the value as @n, so each public writer is a single fragment.
 */
using System;
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 会员（u_User）：注册、登录、用户名与邮箱检查、激活码、密码，以及诚信值、积分、资料完整度等计数。
    /// </summary>
    public class UserReg
    {
        /// <summary>
        /// Ends with a space so that a where clause can follow directly. p.* brings every
        /// permission column, and the left joins keep a member whose grade or permission row is
        /// missing.
        /// </summary>
        const string Select = "select u.*, g.UG_Name, p.* from u_User u left join b_UserGrade g on g.UG_ID=u.UG_ID left join b_UserGradePopedom p on p.UG_ID=u.UG_ID ";

        /// <summary>注册：userID 为新会员的编号，成功时返回 1 ；用户名已被使用时返回 -1 。</summary>
        public int Add(EUser model, ref long userID)
        {
            // The name is checked first; returning -1 leaves userID unchanged.
            if (isExistTheUserName(model.U_Name) > 0)
                return -1;
            // Only these columns are written, so U_Flag and UG_ID must already be set on the
            // model.
            userID = DbEntity.Insert("u_User", model, "U_Name,U_PassWord,U_Question,U_Answer,U_Email,U_Flag,U_RegDate,UG_ID");
            return 1;
        }

        /// <summary>会员与其等级、等级权限；没有时为 null 。</summary>
        public EUser Getuser(long U_ID)
        {
            return DbEntity.Get<EUser>(Select + "where u.U_ID=@id", "@id", U_ID);
        }

        public EUser Getuser(string U_Name)
        {
            return DbEntity.Get<EUser>(Select + "where u.U_Name=@name", "@name", U_Name);
        }

        public EUser GetEUser(long U_ID)
        {
            // Runs the same lookup as Getuser(long).
            return Getuser(U_ID);
        }

        /// <summary>按用户名取会员（登录用）；没有时为 null 。</summary>
        public EUser userLogin(string U_Name)
        {
            return Getuser(U_Name);
        }

        /// <summary>u_User 中该会员的行。</summary>
        public DataTable getdatatable(long U_ID)
        {
            return DbPublic.ExecuteSqlQuery("select * from u_User where U_ID=@id", "@id", U_ID);
        }

        public int isExistTheUserName(string U_Name)
        {
            // Returns a count; callers test it with > 0, as Add does.
            return Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from u_User where U_Name=@name", "@name", U_Name));
        }

        public int isExistTheEmail(string U_Email)
        {
            return Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from u_User where U_Email=@email", "@email", U_Email));
        }

        /// <summary>用户名与 MD5 后的密码对上的会员数。</summary>
        public int isMyUser(string U_Name, string U_PassWord)
        {
            // The password is compared as stored text, so the caller must hash it the same way it
            // was stored.
            return Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from u_User where U_Name=@name and U_PassWord=@pwd", "@name", U_Name, "@pwd", U_PassWord));
        }

        /// <summary>记下邮箱激活码。</summary>
        public void addactivation(string code, long U_ID)
        {
            Set(U_ID, "U_Activation=@n", code);
        }

        /// <summary>设置新密码（已 MD5），返回改动的行数。</summary>
        public int UpdatePassword(long U_ID, string U_PassWord)
        {
            return Set(U_ID, "U_PassWord=@n", U_PassWord);
        }

        static int Set(long U_ID, string set, object n)
        {
            // set is SQL text that comes only from the fixed fragments in this class, and the
            // value always goes in as @n. Returns the number of rows changed.
            return DbPublic.ExecuteSqlNoneQuery("update u_User set " + set + " where U_ID=@id", "@id", U_ID, "@n", n);
        }

        /// <summary>诚信值扣除 faith 。</summary>
        public static void deductfaithmongy(long U_ID, int faith)
        {
            // The subtraction runs inside the database, so it changes the currently stored value,
            // not one read earlier.
            Set(U_ID, "U_Cred=U_Cred-@n", faith);
        }

        /// <summary>诚信值增加 cred 。</summary>
        public static void AddUserCred(long U_ID, int cred)
        {
            Set(U_ID, "U_Cred=U_Cred+@n", cred);
        }

        /// <summary>一般错误次数增加 n 。</summary>
        public static void AddUserCommonErr(long U_ID, int n)
        {
            Set(U_ID, "U_CommonErr=U_CommonErr+@n", n);
        }

        /// <summary>恶意错误次数增加 n 。</summary>
        public static void AddUserMaliceErr(long U_ID, int n)
        {
            Set(U_ID, "U_MaliceErr=U_MaliceErr+@n", n);
        }

        /// <summary>资料完整度设为 n 。</summary>
        public static void editConsumate(long U_ID, int n)
        {
            // Unlike the counters around it, this overwrites the value.
            Set(U_ID, "U_InFormation=@n", n);
        }

        /// <summary>积分增加 mark 。</summary>
        public static void updatemark(long U_ID, long mark)
        {
            Set(U_ID, "U_Mark=U_Mark+@n", mark);
        }

        /// <summary>选用网店模板；没有改到会员时为 -2 。</summary>
        public static int updatetmepname(long U_ID, string tempname)
        {
            // A count of 0 (no such U_ID) maps to -2, and any change maps to 1.
            return Set(U_ID, "U_TempName=@n", tempname) > 0 ? 1 : -2;
        }
    }
}
