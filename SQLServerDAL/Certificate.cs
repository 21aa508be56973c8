using System;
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
            return DbPublic.ExecuteSqlQuery("select * from uv_Certificate " + strWhere + " " + strOrder);
        }

        /// <summary>
        /// 没有该证书时返回 null 。
        /// </summary>
        public Model.CertificateInfo GetCartificate(long CE_ID)
        {
            DataTable dt = DbPublic.ExecuteSqlQuery("select * from u_Certificate where CE_ID=@id", "@id", CE_ID);
            if (dt.Rows.Count == 0)
                return null;
            DataRow r = dt.Rows[0];
            Model.CertificateInfo m = new Model.CertificateInfo();
            m.CE_ID = Convert.ToInt64(r["CE_ID"]);
            m.U_ID = Convert.ToInt64(r["U_ID"]);
            m.CE_Name = r["CE_Name"].ToString();
            m.CE_Organ = r["CE_Organ"].ToString();
            m.CE_Type = Convert.ToInt32(r["CE_Type"]);
            m.CE_Begin = Convert.ToDateTime(r["CE_Begin"]);
            m.CE_Upto = Convert.ToDateTime(r["CE_Upto"]);
            m.CE_Isopen = Convert.ToBoolean(r["CE_Isopen"]);
            m.CE_Addtime = Convert.ToDateTime(r["CE_Addtime"]);
            return m;
        }

        /// <summary>
        /// 证书连同图片（S_URL、At_Path）与审核结果（A_IsAudited、A_Reason、A_Advice）。
        /// </summary>
        public IDataReader GetDReader(long CE_ID)
        {
            return DbPublic.ExecuteReader("select * from uv_Certificate where CE_ID=@id", "@id", CE_ID);
        }

        /// <summary>
        /// 修改会员自己的证书。
        /// </summary>
        public int Update(Model.CertificateInfo model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update u_Certificate set CE_Name=@name, CE_Organ=@organ, CE_Type=@type, CE_Begin=@begin, CE_Upto=@upto, CE_Isopen=@open where CE_ID=@id and U_ID=@uid",
                "@name", model.CE_Name, "@organ", model.CE_Organ, "@type", model.CE_Type, "@begin", model.CE_Begin,
                "@upto", model.CE_Upto, "@open", model.CE_Isopen, "@id", model.CE_ID, "@uid", model.U_ID);
        }

        public int Deletes(string ids)
        {
            int n = 0;
            foreach (string id in ids.Split(','))
                n += DbPublic.ExecuteSqlNoneQuery("delete from u_Certificate where CE_ID=@id", "@id", long.Parse(id));
            return n;
        }
    }
}
