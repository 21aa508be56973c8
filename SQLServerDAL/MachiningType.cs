/*
 * Handles processing categories in i_MachiningType on top of TypeTable with prefix MT, but hides
 * three base methods. Update writes only the name. Delete and IsHaveSonType match ids with
 * find_in_set on one parameter instead of building an in-list.
 */
using System;
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 加工类别（i_MachiningType）。
    /// </summary>
    public class MachiningType : TypeTable<Model.MachiningTypeInfo>, IDAL.IMachiningType
    {
        public MachiningType() : base("i_MachiningType", "MT") { }

        public Model.MachiningTypeInfo GetMachiningType(long MT_ID)
        {
            return Get(MT_ID);
        }

        public string GetMachiningTypeName(long MT_ID)
        {
            return Name(MT_ID);
        }

        /// <summary>
        /// 改名（编辑页只改名称）。
        /// </summary>
        public new int Update(Model.MachiningTypeInfo model)
        {
            // Only MT_Name changes, keyed on MT_ID; the parent, MT_BID and M_ID stay as stored.
            return DbEntity.Update("i_MachiningType", model, "MT_Name", "MT_ID");
        }

        /// <summary>
        /// 删除类别，ids 如 "1,2,3" 。
        /// </summary>
        public new int Delete(string ids)
        {
            // Spaces are stripped because find_in_set compares the exact comma-separated items: in
            // "1, 2" the second item is " 2" and would not match 2.
            return DbPublic.ExecuteSqlNoneQuery("delete from i_MachiningType where find_in_set(MT_ID, @ids)", "@ids", ids.Replace(" ", ""));
        }

        /// <summary>
        /// 类别 ids（如 "1,2,3"）的子类别数。
        /// </summary>
        public new int IsHaveSonType(string ids)
        {
            // Counts rows whose parent is any listed id. For example, "3,4" with two children
            // under 3 and one under 4 gives 3. Because these methods are declared new, a call
            // through a TypeTable reference still reaches the base versions.
            return Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from i_MachiningType where find_in_set(MT_ParentID, @ids)", "@ids", ids.Replace(" ", "")));
        }
    }
}
