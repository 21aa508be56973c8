/*
 * Manages the advertisement place type tree in b_AdPlaceType. Besides the usual list, add, update
 * and delete, it looks up names by type id, or by place id through a join to b_AdPlaceInfo.
 * GetSonType counts the children of given types. Delete removes only the listed rows, so children
 * of a deleted type keep their AT_PID unless the caller checks GetSonType first.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 广告位类别（b_AdPlaceType）。
    /// </summary>
    public class AdPlaceTypeFactory
    {
        const string Cols = "AT_Name,AT_PID,AT_Alt";

        public static DataTable GetDataTable(string strWhere, string strOrder)
        {
            return Function.GetDataTable(strWhere, strOrder, "b_AdPlaceType");
        }

        /// <summary>
        /// 类别名称；没有这个类别时为空串。
        /// </summary>
        public static string GetAdPlaceTypeName(int AT_ID)
        {
            object o = DbPublic.ExecuteScalar("select AT_Name from b_AdPlaceType where AT_ID=@id", "@id", AT_ID);
            // A null scalar, meaning no matching row, becomes an empty string.
            return o == null ? "" : o.ToString();
        }

        /// <summary>
        /// 广告位 AP_ID 所属类别的名称；没有时为空串。
        /// </summary>
        public static string GetAdPlaceTypeNames(int AP_ID)
        {
            // The inner join means that a place whose AT_ID has no type row also gives an empty
            // name.
            object o = DbPublic.ExecuteScalar("select t.AT_Name from b_AdPlaceInfo p join b_AdPlaceType t on t.AT_ID=p.AT_ID where p.AP_ID=@id", "@id", AP_ID);
            return o == null ? "" : o.ToString();
        }

        /// <summary>
        /// 已有同名类别时返回 -1，否则返回新类别的编号（也放在 id 里）。
        /// </summary>
        public static int Add(AdPlaceType model, out int id)
        {
            id = 0;
            // Names must be unique within the table, and the check ignores AT_PID. The same name
            // under two different parents is still rejected with -1.
            if (DbEntity.Exists("b_AdPlaceType", model, "AT_Name"))
                return -1;
            id = (int)DbEntity.Insert("b_AdPlaceType", model, Cols);
            return id;
        }

        public static int Update(AdPlaceType model)
        {
            return DbEntity.Update("b_AdPlaceType", model, Cols, "AT_ID");
        }

        /// <summary>
        /// 删除类别，ids 如 "1,2,3"。
        /// </summary>
        public static int Delete(string ids)
        {
            return DbPublic.ExecuteSqlNoneQuery("delete from b_AdPlaceType where AT_ID in (" + DbEntity.IdList(ids) + ")");
        }

        /// <summary>
        /// 这些类别（ids 如 "1,2,3"）共有几个子类别。
        /// </summary>
        public static int GetSonType(string ids)
        {
            // This counts rows whose AT_PID is one of the listed ids. For "1,2", it counts direct
            // children of types 1 and 2, but not grandchildren.
            return Function.GetRows("b_AdPlaceType", "AT_ID", "where AT_PID in (" + DbEntity.IdList(ids) + ")");
        }
    }
}
