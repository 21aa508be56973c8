using System;
using System.Data;
using System.Reflection;

namespace draleviaFactory
{
    /// <summary>
    /// 把查询结果的第一行按同名属性填进实体。
    /// </summary>
    internal static class RowFill
    {
        /// <summary>没有行时为 null；值为 NULL 的列不填。</summary>
        internal static T First<T>(DataTable dt) where T : class, new()
        {
            if (dt.Rows.Count == 0)
                return null;
            T model = new T();
            foreach (PropertyInfo p in typeof(T).GetProperties())
                if (dt.Columns.Contains(p.Name) && dt.Rows[0][p.Name] != DBNull.Value)
                    p.SetValue(model, Convert.ChangeType(dt.Rows[0][p.Name], p.PropertyType), null);
            return model;
        }
    }
}
