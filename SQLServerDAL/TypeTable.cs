/*
 * Shared base for tree-shaped category tables. A subclass passes a table name and a column prefix,
 * and every query builds its column names as prefix plus _ID, _Name, _ParentID or _BID. Get and
 * Name are protected so subclasses can wrap them under their own names. Insert refuses a duplicate
 * name under one parent.
 */
using System.Data;
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 树形的信息类别表：列 前缀_ID、前缀_Name、前缀_ParentID（顶级类别为 0）、前缀_BID 与 M_ID 。
    /// </summary>
    public abstract class TypeTable<T> where T : class, new()
    {
        /// <summary>
        /// Both values are set once in the constructor and spliced into every SQL statement.
        /// </summary>
        readonly string table, p;

        protected TypeTable(string table, string prefix)
        {
            this.table = table;
            p = prefix;
        }

        public DataTable GetDataTable(string strWhere, string strOrder)
        {
            return DbPublic.ExecuteSqlQuery("select * from " + table + " " + strWhere + " " + strOrder);
        }

        /// <summary>
        /// 没有该类别时返回空的实体。
        /// </summary>
        protected T Get(long id)
        {
            // For example, prefix "ST" gives "where ST_ID=@id".
            return DbEntity.Get<T>("select * from " + table + " where " + p + "_ID=@id", "@id", id) ?? new T();
        }

        protected string Name(long id)
        {
            // A null scalar for a missing id converts to an empty string.
            return System.Convert.ToString(DbPublic.ExecuteScalar("select " + p + "_Name from " + table + " where " + p + "_ID=@id", "@id", id));
        }

        /// <summary>
        /// 同一父类别下已有同名类别时返回 -1 。
        /// </summary>
        public int Insert(T model)
        {
            // Adding "Steel" under parent 5 when parent 5 already has a "Steel" gives -1; the same
            // name under another parent is allowed.
            if (DbEntity.Exists(table, model, p + "_ParentID," + p + "_Name"))
                return -1;
            // The id column is not written.
            DbEntity.Insert(table, model, p + "_Name," + p + "_ParentID," + p + "_BID,M_ID");
            return 1;
        }

        public int Update(T model)
        {
            // Keyed on prefix_ID; the parent column is among the written columns, so an update can
            // also move a category.
            return DbEntity.Update(table, model, p + "_Name," + p + "_ParentID," + p + "_BID,M_ID", p + "_ID");
        }

        /// <summary>
        /// 删除 "1,2,3" 中的各个类别，返回删除的行数。
        /// </summary>
        public int Delete(string ids)
        {
            // ids go through DbEntity.IdList before being placed in the in (...) list.
            return DbPublic.ExecuteSqlNoneQuery("delete from " + table + " where " + p + "_ID in (" + DbEntity.IdList(ids) + ")");
        }

        /// <summary>
        /// "1,2,3" 中各个类别的子类别总数。
        /// </summary>
        public int IsHaveSonType(string ids)
        {
            // This is one total over all listed parents, not a per-id count; for example, "3,4"
            // counts the children of both.
            return System.Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from " + table + " where " + p + "_ParentID in (" + DbEntity.IdList(ids) + ")"));
        }
    }
}
