/*
 * Holds one administrator row. Admin.Login fills it, and Admin.Add takes it.
 */
namespace BLL
{
    /// <summary>
    /// 管理员。
    /// </summary>
    public class EAdmin
    {
        /// <summary>
        /// UM_ID is not written by Admin.Add.
        /// </summary>
        public long UM_ID { get; set; }
        public string UM_Name { get; set; }
        /// <summary>MD5 后的密码。</summary>
        public string UM_Pwd { get; set; }
        /// <summary>角色。</summary>
        public int UR_ID { get; set; }
    }
}
