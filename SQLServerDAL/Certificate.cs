/*
 * SQL Server access to member certificates. Lists and full reads come from uv_Certificate, while
 * the typed read, update and delete work on u_Certificate.
 */
using System.Data;
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 会员的证书（u_Certificate）。带图片与审核信息的读视图 uv_Certificate 。
    /// </summary>
    public class Certificate : IDAL.ICertificate
    {
        public DataTable GetDataTable(string strWhere, string strOrder)
        {
            // strWhere and strOrder are pasted in as given, so each must bring its own where or
            // order by keyword, or be empty.
            return DbPublic.ExecuteSqlQuery("select * from uv_Certificate " + strWhere + " " + strOrder);
        }

        /// <summary>
        /// 没有该证书时返回 null 。
        /// </summary>
        public Model.CertificateInfo GetCartificate(long CE_ID)
        {
            return DbEntity.Get<Model.CertificateInfo>("select * from u_Certificate where CE_ID=@id", "@id", CE_ID);
        }

        /// <summary>
        /// 证书连同图片（S_URL、At_Path）与审核结果（A_IsAudited、A_Reason、A_Advice）。
        /// </summary>
        public IDataReader GetDReader(long CE_ID)
        {
            // Only this read goes through the view by id. GetCartificate reads the base table, so
            // it has no image or audit columns.
            return DbPublic.ExecuteReader("select * from uv_Certificate where CE_ID=@id", "@id", CE_ID);
        }

        /// <summary>
        /// 修改会员自己的证书。
        /// </summary>
        public int Update(Model.CertificateInfo model)
        {
            // The last argument names CE_ID and U_ID, which ties the update to the owner's
            // certificate. U_ID and CE_Addtime are not in the column list, so they never change
            // here.
            return DbEntity.Update("u_Certificate", model, "CE_Name,CE_Organ,CE_Type,CE_Begin,CE_Upto,CE_Isopen", "CE_ID,U_ID");
        }

        public int Deletes(string ids)
        {
            // ids goes through DbEntity.IdList before it is placed inside the in (...) list.
            return DbPublic.ExecuteSqlNoneQuery("delete from u_Certificate where CE_ID in (" + DbEntity.IdList(ids) + ")");
        }
    }
}
