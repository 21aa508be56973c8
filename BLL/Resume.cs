/*
 * Handles personal member resumes and job applications. Each member's single resume is read and
 * saved by U_ID. Applications are added, listed, marked and deleted by ER_ID, and paged lists go
 * through Function.GetPages.
 */
using System.Data;
using draleviaCommon;

namespace BLL
{
    /// <summary>
    /// 简历与职位申请。
    /// </summary>
    public class Resume
    {
        private readonly IDAL.IResume dal = DALFactory.DataAccess.CreateResume();

        /// <summary>
        /// Reads the one resume belonging to member U_ID.
        /// </summary>
        public Model.Resume GetDataReader(long U_ID)
        {
            return dal.GetDataReader(U_ID);
        }

        public int Update(Model.Resume model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// Adds an application from member U_ID against EI_ID.
        /// </summary>
        public int AddResume(long U_ID, long EI_ID)
        {
            return dal.AddResume(U_ID, EI_ID);
        }

        /// <summary>职位申请的分页列表（如视图 uv_JobResume）。</summary>
        public DataTable GetDataTable(int pageSize, int pageIndex, string strWhere, string strOrder, string tableName, string fields, string key)
        {
            // Does not use dal, so tableName, fields and key decide which view and columns are
            // paged.
            return Function.GetPages(pageSize, pageIndex, strWhere, strOrder, tableName, fields, key);
        }

        /// <summary>该职位申请（u_JobResume）的行。</summary>
        public DataTable GetDatalist(long ER_ID)
        {
            return dal.GetDatalist(ER_ID);
        }

        /// <summary>
        /// lookType and type are passed down unchanged, and no range check is made at this layer.
        /// </summary>
        public int UpdateLookTyep(long ER_ID, int lookType)
        {
            return dal.UpdateLookTyep(ER_ID, lookType);
        }

        public int UpdateType(long ER_ID, int type)
        {
            return dal.UpdateType(ER_ID, type);
        }

        /// <summary>
        /// ids is one string holding several application ids.
        /// </summary>
        public int Deletes(string ids)
        {
            return dal.Deletes(ids);
        }
    }
}
