/*
 * Lists, reads, updates and deletes member certificates by forwarding each call to the certificate
 * data-access object. Nothing is added or checked on the way.
 */
using System.Data;

namespace BLL
{
    /// <summary>
    /// 会员的证书。
    /// </summary>
    public class Certificate
    {
        private readonly IDAL.ICertificate dal = DALFactory.DataAccess.CreateCertificate();

        /// <summary>
        /// strWhere and strOrder are handed down unchanged as SQL fragments.
        /// </summary>
        public DataTable GetDataTable(string strWhere, string strOrder)
        {
            return dal.GetDataTable(strWhere, strOrder);
        }

        /// <summary>
        /// Gives a typed certificate row, without the image and audit columns that GetDReader also
        /// returns.
        /// </summary>
        public Model.CertificateInfo GetCartificate(long CE_ID)
        {
            return dal.GetCartificate(CE_ID);
        }

        /// <summary>
        /// 证书连同图片与审核结果；读完须关闭。
        /// </summary>
        public IDataReader GetDReader(long CE_ID)
        {
            return dal.GetDReader(CE_ID);
        }

        public int Update(Model.CertificateInfo model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// ids is passed down as one string holding several certificate ids.
        /// </summary>
        public int Deletes(string ids)
        {
            return dal.Deletes(ids);
        }
    }
}
