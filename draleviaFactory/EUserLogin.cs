/*
 * One member login with the client IP and time.
 */
using System;

namespace draleviaFactory
{
    /// <summary>
    /// 会员的一次登录（u_UserLogin）。
    /// </summary>
    public class EUserLogin
    {
        public long U_ID { get; set; }
        public string UL_IP { get; set; } = "";
        /// <summary>
        /// Defaults to the moment the object is built.
        /// </summary>
        public DateTime UL_AddDate { get; set; } = DateTime.Now;
    }
}
