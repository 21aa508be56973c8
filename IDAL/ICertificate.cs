using System.Data;

namespace IDAL
{
    /// <summary>
    /// Data access for Certificate, created by DALFactory.DataAccess.
    /// </summary>
    public interface ICertificate
    {
        DataTable GetDataTable(string strWhere, string strOrder);
        Model.CertificateInfo GetCartificate(long CE_ID);
        IDataReader GetDReader(long CE_ID);
        int Update(Model.CertificateInfo model);
        int Deletes(string ids);
    }
}
