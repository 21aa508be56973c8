/*
 * A job posting. It is written by Engageinfo through the column list there and read back from
 * uv_engage_city_post, which adds the city and post names. The names aren't columns of
 * i_engageinfo.
 */
using System;

namespace draleviaFactory
{
    /// <summary>
    /// 招聘信息（i_engageinfo），读出时带城市名 C_Name 与岗位名 P_Name 。EI_Puach 为 true 时信息启用。
    /// </summary>
    public class Eengageinfo
    {
        public long EI_ID { get; set; }
        public long U_ID { get; set; }
        /// <summary>岗位。</summary>
        public int P_ID { get; set; }
        /// <summary>
        /// Read-only name for P_ID; not in Engageinfo's column list.
        /// </summary>
        public string P_Name { get; set; } = "";
        public int Province_ID { get; set; }
        public int C_ID { get; set; }
        /// <summary>
        /// Read-only name for C_ID.
        /// </summary>
        public string C_Name { get; set; } = "";
        public int Area_ID { get; set; }
        public string EI_Job { get; set; } = "";
        public string EI_Branch { get; set; } = "";
        public string EI_Type { get; set; } = "";
        public string EI_Request { get; set; } = "";
        public string EI_Pay { get; set; } = "";
        /// <summary>学历。</summary>
        public string EI_Eb { get; set; } = "";
        public string EI_Age { get; set; } = "";
        public string EI_Sex { get; set; } = "";
        public string EI_Experience { get; set; } = "";
        public string EI_Nationality { get; set; } = "";
        public int EI_Number { get; set; }
        /// <summary>
        /// The closing date is written by Add and Update; it defaults to the moment the object is
        /// built.
        /// </summary>
        public DateTime EI_EndDate { get; set; } = DateTime.Now;
        /// <summary>
        /// Not in Engageinfo's column list, so Add and Update never write it.
        /// </summary>
        public DateTime EI_AddDate { get; set; }
        public int EI_ClickNum { get; set; }
        /// <summary>
        /// Also outside the column list, so neither Add nor Update can switch a posting on or off.
        /// </summary>
        public bool EI_Puach { get; set; }
    }
}
