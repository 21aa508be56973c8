/*
 * One member's resume, keyed by U_ID alone. Coded fields hold small integers, and the text fields
 * start empty.
 */
namespace Model
{
    /// <summary>
    /// 个人会员的简历（u_Resume），每个会员一份。
    /// </summary>
    public class Resume
    {
        public long U_ID { get; set; }
        public string RE_School { get; set; } = "";
        public string RE_Speciality { get; set; } = "";
        /// <summary>学历：1 初中 … 7 博士。</summary>
        public int RE_Schoolage { get; set; }
        /// <summary>毕业日期的年、月、日。</summary>
        public string RE_Gyear { get; set; } = "";
        /// <summary>
        /// The month and day are ints, while the year is a string.
        /// </summary>
        public int RE_Gmonth { get; set; }
        public int RE_gradate { get; set; }
        /// <summary>工作年限：0 没有工作 … 5 五年以上。</summary>
        public int RE_JobYear { get; set; }
        /// <summary>
        /// Free-text fields hold whatever the member typed.
        /// </summary>
        public string RE_Experience { get; set; } = "";
        public string RE_Intentjob { get; set; } = "";
        public string RE_Intentpay { get; set; } = "";
        /// <summary>意向工作地区。</summary>
        public string RE_Intentadd { get; set; } = "";
        public string RE_Resume { get; set; } = "";
    }
}
