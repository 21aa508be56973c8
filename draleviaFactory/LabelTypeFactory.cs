/*
 * Reads label categories, as a list or one by id.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 标签类别（b_LabelType）。
    /// </summary>
    public class LabelTypeFactory
    {
        public static DataTable GetDataTable(string strWhere)
        {
            // No order is passed, so rows come in whatever order the helper or database gives.
            return Function.GetDataTable(strWhere, "", "b_LabelType");
        }

        /// <summary>
        /// 类别；没有时为 null 。
        /// </summary>
        public static ELabelType GetInfo(int LT_ID)
        {
            // Returns null when LT_ID doesn't exist.
            return DbEntity.Get<ELabelType>("select * from b_LabelType where LT_ID=@id", "@id", LT_ID);
        }
    }
}
