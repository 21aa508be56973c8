namespace draleviaFactory
{
    /// <summary>
    /// 企业类型（u_UserType），UT_PID 为上级类型，0 为顶级。
    /// </summary>
    public class EUserType
    {
        public long UT_ID { get; set; }
        public string UT_Type { get; set; } = "";
    }
}
