/*
 * One district with its city and province, each given as an id and a name. The names start as
 * empty strings.
 */
namespace Model
{
    /// <summary>
    /// 一个区与其所在的城市（C_）、省份（P_）。
    /// </summary>
    public class AreaInfo
    {
        public int A_ID { get; set; }
        public string A_Name { get; set; } = "";
        public int C_ID { get; set; }
        public string C_Name { get; set; } = "";
        public int P_ID { get; set; }
        public string P_Name { get; set; } = "";
    }
}
