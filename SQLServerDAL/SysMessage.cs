namespace SQLServerDAL
{
    /// <summary>
    /// 网站提示信息（u_sysmessage），页面直接按 SM_Type 读取。
    /// </summary>
    public class SysMessage : IDAL.ISysMessage
    {
    }
}
