/*
 * Creates the data-access object for site messages and exposes no methods.
 */
namespace BLL
{
    /// <summary>
    /// 网站提示信息（u_sysmessage）。
    /// </summary>
    public class SysMessage
    {
        private readonly IDAL.ISysMessage dal = DALFactory.DataAccess.CreateSysMessage();
    }
}
