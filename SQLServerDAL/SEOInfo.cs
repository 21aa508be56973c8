using System;
using System.Data;
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 模块列表页与信息页的 SEO 模板（b_SEOInfo）。
    /// </summary>
    public class SEOInfo : IDAL.ISEOInfo
    {
        public Model.SEOInfoInfo GetSEOInfoInfo(int M_ID)
        {
            DataTable dt = DbPublic.ExecuteSqlQuery("select * from b_SEOInfo where M_ID=@id", "@id", M_ID);
            if (dt.Rows.Count == 0)
                return null;
            DataRow r = dt.Rows[0];
            Model.SEOInfoInfo info = new Model.SEOInfoInfo();
            info.SO_ListTitle = r["SO_ListTitle"].ToString();
            info.SO_ListTitleIsMaching = Convert.ToBoolean(r["SO_ListTitleIsMaching"]);
            info.SO_ListKW = r["SO_ListKW"].ToString();
            info.SO_ListKWIsMaching = Convert.ToBoolean(r["SO_ListKWIsMaching"]);
            info.SO_ListDSP = r["SO_ListDSP"].ToString();
            info.SO_ListDSPIsMaching = Convert.ToBoolean(r["SO_ListDSPIsMaching"]);
            info.SO_InfoTitle = r["SO_InfoTitle"].ToString();
            info.SO_InfoTitleIsMaching = Convert.ToBoolean(r["SO_InfoTitleIsMaching"]);
            info.SO_InfoKW = r["SO_InfoKW"].ToString();
            info.SO_InfoKWIsMaching = Convert.ToBoolean(r["SO_InfoKWIsMaching"]);
            info.SO_InfoDSP = r["SO_InfoDSP"].ToString();
            info.SO_InfoDSPIsMaching = Convert.ToBoolean(r["SO_InfoDSPIsMaching"]);
            return info;
        }
    }
}
