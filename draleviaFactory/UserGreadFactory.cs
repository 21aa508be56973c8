/*
 * Hands the caller's where and order text to Function.GetDataTable over the uv_UserGrade view.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 会员等级，带等级图片（视图 uv_UserGrade：b_UserGrade 与其图片附件的 At_Path、文件服务器的 S_URL）。
    /// </summary>
    public class UserGreadFactory
    {
        public static DataTable GetDataTable(string strWhere, string strOrder)
        {
            return Function.GetDataTable(strWhere, strOrder, "uv_UserGrade");
        }
    }
}
