using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 分类的自定义属性（b_Field）。模块 M_ID 的分类 PT_ID 的属性值存在 F_Table 表里，一条信息一行，
    /// 以 C_ID 为编号（信息的 P_ID），属性 F_EName 是该表的列。
    /// </summary>
    public class FieldFactory
    {
        /// <summary>
        /// 模块 m_id 的分类 pt_id 的属性，按 F_Order 排序。
        /// </summary>
        public static DataTable GetDataTable(long pt_id, int m_id)
        {
            return DbPublic.ExecuteSqlQuery("select * from b_Field where PT_ID=@pt and M_ID=@m order by F_Order, F_ID", "@pt", pt_id, "@m", m_id);
        }

        /// <summary>
        /// 存放属性值的表名；没有属性时为空串。
        /// </summary>
        public static string GetFieldTableName(long pt_id, int m_id)
        {
            object o = DbPublic.ExecuteScalar("select F_Table from b_Field where PT_ID=@pt and M_ID=@m limit 1", "@pt", pt_id, "@m", m_id);
            return o == null ? "" : o.ToString();
        }
    }
}
