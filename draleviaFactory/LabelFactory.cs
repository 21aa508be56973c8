/*
 * Looks up a template label's content by name.
 */
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 模板标签（b_Label）。
    /// </summary>
    public class LabelFactory
    {
        /// <summary>
        /// 名为 name（不带前缀 XY_）的标签；没有时为 null 。
        /// </summary>
        public static ELabel GetLabel(string name)
        {
            // The name is compared as given, so the caller strips the XY_ prefix first.
            object o = DbPublic.ExecuteScalar("select L_Content from b_Label where L_Name=@name", "@name", name);
            // Null only when no row matches.
            if (o == null)
                return null;
            ELabel model = new ELabel();
            // A NULL column arrives as DBNull, whose ToString is "", so that case gives empty
            // content rather than null.
            model.L_Content = o.ToString();
            return model;
        }
    }
}
