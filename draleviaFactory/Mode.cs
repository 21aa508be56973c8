/*
 * Reads the business-mode list that company profiles pick U_Mode from.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 经营模式（b_Mode），企业资料 U_Mode 从中选取。
    /// </summary>
    public class Mode
    {
        public static DataTable GetDataTable()
        {
            // Ordered by M_ID so the choices keep a stable order.
            return DbPublic.ExecuteSqlQuery("select * from b_Mode order by M_ID");
        }
    }
}
