/*
 * Shared base for the category-tree business classes. Each derived class passes its DALFactory
 * object to the constructor. The list, insert, update, delete and child-count calls then forward
 * to it through the ITypeTable<T> constraint.
 */
using System.Data;

namespace BLL
{
    /// <summary>
    /// 树形信息类别（展会、服务、招商代理、加工类别）的业务类共有的成员。
    /// </summary>
    public abstract class TypeTable<T, I> where I : IDAL.ITypeTable<T>
    {
        /// <summary>
        /// Set once in the constructor. Derived classes also call their own lookups on it.
        /// </summary>
        protected readonly I dal;

        protected TypeTable(I dal)
        {
            this.dal = dal;
        }

        /// <summary>
        /// strWhere and strOrder are handed down unchanged.
        /// </summary>
        public DataTable GetDataTable(string strWhere, string strOrder)
        {
            return dal.GetDataTable(strWhere, strOrder);
        }

        /// <summary>
        /// 同一父类别下已有同名类别时返回 -1 。
        /// </summary>
        public int Insert(T model)
        {
            return dal.Insert(model);
        }

        public int Update(T model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// Delete makes no child check here. IsHaveSonType gives the count for callers that need it
        /// first.
        /// </summary>
        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }

        /// <summary>
        /// ids（"1,2,3"）下子类别的个数。
        /// </summary>
        public int IsHaveSonType(string ids)
        {
            return dal.IsHaveSonType(ids);
        }
    }
}
