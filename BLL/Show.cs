/*
 * Handles exhibition listings. The list, read, insert, update, delete, recommend and audit calls
 * all forward to the IShow data-access object, and this class adds no checks of its own.
 */
using System.Data;

namespace BLL
{
    /// <summary>
    /// 展会信息。
    /// </summary>
    public class Show
    {
        private readonly IDAL.IShow dal = DALFactory.DataAccess.CreateShow();

        /// <summary>
        /// 带会员与审核信息的展会信息列表。
        /// </summary>
        public DataTable GetDataTable(string strWhere, string strOrder)
        {
            return dal.GetDataTable(strWhere, strOrder);
        }

        /// <summary>
        /// Reads one exhibition listing by SHI_ID.
        /// </summary>
        public Model.ShowInfo GetCooperateInfo(long SHI_ID)
        {
            return dal.GetCooperateInfo(SHI_ID);
        }

        /// <summary>
        /// 该会员已发布过同标题的展会信息时返回 -1 。
        /// </summary>
        public int Insert(Model.ShowInfo model, out long SHI_ID)
        {
            // SHI_ID carries the new id. Test the result for -1 before using it.
            return dal.Insert(model, out SHI_ID);
        }

        public int Update(Model.ShowInfo model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// ids is one string holding the listing ids to remove.
        /// </summary>
        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }

        /// <summary>
        /// isCommend is handed down unchanged for the listing SHI_ID.
        /// </summary>
        public int SetIsCommend(long SHI_ID, bool isCommend)
        {
            return dal.SetIsCommend(SHI_ID, isCommend);
        }

        /// <summary>
        /// Records an audit decision for SHI_ID without an administrator id.
        /// </summary>
        public int AddIsAditing(long SHI_ID, bool isAudited, string reason, string advice)
        {
            return dal.AddIsAditing(SHI_ID, isAudited, reason, advice);
        }

        /// <summary>
        /// Records the same decision as AddIsAditing, but also passes the administrator id A_ID.
        /// </summary>
        public int SetIsAuditing(long A_ID, long SHI_ID, bool isAudited, string reason, string advice)
        {
            return dal.SetIsAuditing(A_ID, SHI_ID, isAudited, reason, advice);
        }
    }
}
