/*
 * A personal member profile. Province_ID, C_ID and A_ID are the ids used by BLL.Area's lookups.
 * P_Name, C_Name, A_Name and U_Email come from joined tables when the profile is read.
 */
namespace Model
{
    /// <summary>
    /// 个人会员的资料（u_Individual），读取时带上 u_User 的 U_Email 与省、市、区的名称。
    /// </summary>
    public class Individual
    {
        public long U_ID { get; set; }
        public string UI_Name { get; set; } = "";
        /// <summary>true 为男。</summary>
        public bool UI_Sex { get; set; }
        public string UI_Address { get; set; } = "";
        /// <summary>身份证号。</summary>
        public string UI_Code { get; set; } = "";
        /// <summary>
        /// These match the keys of the province, city and district lists.
        /// </summary>
        public int Province_ID { get; set; }
        public int C_ID { get; set; }
        public int A_ID { get; set; }
        /// <summary>
        /// The phone parts are strings, so leading zeros are kept.
        /// </summary>
        public string UI_Guohao { get; set; } = "";
        public string UI_Quhao { get; set; } = "";
        public string UI_Fenjihao { get; set; } = "";
        public string UI_LinkTelephone { get; set; } = "";
        public string UI_Mobil { get; set; } = "";
        public string UI_Postcode { get; set; } = "";
        /// <summary>注册时为 1，会员自己保存资料后为 0 。</summary>
        public int UI_Flag { get; set; }
        /// <summary>会员的邮箱（u_User）。</summary>
        public string U_Email { get; set; } = "";
        /// <summary>
        /// The three names start empty and are filled by the read.
        /// </summary>
        public string P_Name { get; set; } = "";
        public string C_Name { get; set; } = "";
        public string A_Name { get; set; } = "";
    }
}
