using System;
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 招聘信息（i_engageinfo）。带地区、岗位与审核信息的读视图 uv_engage_city_post 。
    /// </summary>
    public class Engageinfo
    {
        const string Fields = "P_ID=@pid, Province_ID=@province, C_ID=@city, Area_ID=@area, EI_Job=@job, EI_Branch=@branch, EI_Type=@type, "
            + "EI_Request=@request, EI_Pay=@pay, EI_Eb=@eb, EI_Age=@age, EI_Sex=@sex, EI_Experience=@experience, "
            + "EI_Nationality=@nationality, EI_Number=@number, EI_EndDate=@end";

        static object[] Parms(Eengageinfo m)
        {
            return new object[] { "@id", m.EI_ID, "@uid", m.U_ID, "@pid", m.P_ID, "@province", m.Province_ID, "@city", m.C_ID,
                "@area", m.Area_ID, "@job", m.EI_Job, "@branch", m.EI_Branch, "@type", m.EI_Type, "@request", m.EI_Request,
                "@pay", m.EI_Pay, "@eb", m.EI_Eb, "@age", m.EI_Age, "@sex", m.EI_Sex, "@experience", m.EI_Experience,
                "@nationality", m.EI_Nationality, "@number", m.EI_Number, "@end", m.EI_EndDate };
        }

        /// <summary>
        /// 该会员已发布过同职位名的招聘信息时返回 -1 ，否则新增并返回 1 。
        /// </summary>
        public int Add(Eengageinfo model, ref long EI_ID)
        {
            if (DbPublic.ExecuteScalar("select EI_ID from i_engageinfo where U_ID=@uid and EI_Job=@job",
                "@uid", model.U_ID, "@job", model.EI_Job) != null)
                return -1;
            EI_ID = DbPublic.Insert("insert into i_engageinfo set U_ID=@uid, " + Fields, Parms(model));
            return 1;
        }

        /// <summary>
        /// 修改会员自己的招聘信息。
        /// </summary>
        public int Update(Eengageinfo model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update i_engageinfo set " + Fields + " where EI_ID=@id and U_ID=@uid", Parms(model));
        }

        public int Deletes(string ids)
        {
            int n = 0;
            foreach (string id in ids.Split(','))
                n += DbPublic.ExecuteSqlNoneQuery("delete from i_engageinfo where EI_ID=@id", "@id", long.Parse(id));
            return n;
        }

        /// <summary>
        /// 从 tableName（表或视图，如 uv_engage_city_post）读出一条招聘信息；没有时返回 null 。
        /// </summary>
        public Eengageinfo GetDataReaderInfo(long EI_ID, string tableName)
        {
            DataTable dt = DbPublic.ExecuteSqlQuery("select * from " + tableName + " where EI_ID=@id", "@id", EI_ID);
            if (dt.Rows.Count == 0)
                return null;
            DataRow r = dt.Rows[0];
            Eengageinfo m = new Eengageinfo();
            m.EI_ID = Convert.ToInt64(r["EI_ID"]);
            m.U_ID = Convert.ToInt64(r["U_ID"]);
            m.P_ID = Convert.ToInt32(r["P_ID"]);
            m.P_Name = r["P_Name"].ToString();
            m.Province_ID = Convert.ToInt32(r["Province_ID"]);
            m.C_ID = Convert.ToInt32(r["C_ID"]);
            m.C_Name = r["C_Name"].ToString();
            m.Area_ID = Convert.ToInt32(r["Area_ID"]);
            m.EI_Job = r["EI_Job"].ToString();
            m.EI_Branch = r["EI_Branch"].ToString();
            m.EI_Type = r["EI_Type"].ToString();
            m.EI_Request = r["EI_Request"].ToString();
            m.EI_Pay = r["EI_Pay"].ToString();
            m.EI_Eb = r["EI_Eb"].ToString();
            m.EI_Age = r["EI_Age"].ToString();
            m.EI_Sex = r["EI_Sex"].ToString();
            m.EI_Experience = r["EI_Experience"].ToString();
            m.EI_Nationality = r["EI_Nationality"].ToString();
            m.EI_Number = Convert.ToInt32(r["EI_Number"]);
            m.EI_EndDate = Convert.ToDateTime(r["EI_EndDate"]);
            m.EI_AddDate = Convert.ToDateTime(r["EI_AddDate"]);
            m.EI_ClickNum = Convert.ToInt32(r["EI_ClickNum"]);
            m.EI_Puach = Convert.ToBoolean(r["EI_Puach"]);
            return m;
        }

        /// <summary>
        /// 一条招聘信息连同省、市、区与岗位的编号和名称。
        /// </summary>
        public DataTable GetDatatable(long EI_ID)
        {
            return DbPublic.ExecuteSqlQuery("select * from uv_engage_city_post where EI_ID=@id", "@id", EI_ID);
        }

        public static DataTable GetDatatable(string strWhere)
        {
            return DbPublic.ExecuteSqlQuery("select * from uv_engage_city_post " + strWhere);
        }
    }
}
