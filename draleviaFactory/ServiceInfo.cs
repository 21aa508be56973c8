using System;
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 服务信息（i_ServiceInfo）。带类别、会员、图片与审核信息的读视图 uv_Surrogateinfo 。
    /// </summary>
    public class ServiceInfo
    {
        const string Fields = "ST_ID=@st, P_ID=@pid, S_Title=@title, S_Content=@content, S_Flag=@flag, S_EndTime=@end, S_EndDate=@enddate";

        static object[] Parms(EsrviecInfo m)
        {
            return new object[] { "@id", m.S_ID, "@uid", m.U_ID, "@st", m.ST_ID, "@pid", m.P_ID, "@title", m.S_Title,
                "@content", m.S_Content, "@flag", m.S_Flag, "@end", m.S_EndTime, "@enddate", m.S_EndDate };
        }

        /// <summary>
        /// 没有该信息时返回 null 。
        /// </summary>
        public static EsrviecInfo getdatareader(long S_ID)
        {
            DataTable dt = DbPublic.ExecuteSqlQuery("select * from uv_Surrogateinfo where S_ID=@id", "@id", S_ID);
            if (dt.Rows.Count == 0)
                return null;
            DataRow r = dt.Rows[0];
            EsrviecInfo m = new EsrviecInfo();
            m.S_ID = Convert.ToInt64(r["S_ID"]);
            m.U_ID = Convert.ToInt64(r["U_ID"]);
            m.ST_ID = Convert.ToInt64(r["ST_ID"]);
            m.P_ID = Convert.ToInt64(r["P_ID"]);
            m.S_Title = r["S_Title"].ToString();
            m.S_Content = r["S_Content"].ToString();
            m.S_Flag = Convert.ToInt32(r["S_Flag"]);
            m.S_Addtime = Convert.ToDateTime(r["S_AddTime"]);
            m.S_EndTime = Convert.ToDateTime(r["S_EndTime"]);
            m.S_EndDate = Convert.ToInt32(r["S_EndDate"]);
            m.S_ClickNum = Convert.ToInt32(r["S_ClickNum"]);
            m.S_MessageNum = Convert.ToInt32(r["S_MessageNum"]);
            m.S_Pause = Convert.ToBoolean(r["S_Pause"]);
            m.ST_Name = r["ST_Name"].ToString();
            m.U_Name = r["U_Name"].ToString();
            m.UI_Name = r["UI_Name"].ToString();
            m.At_Path = r["At_Path"].ToString();
            m.S_URL = r["S_URL"].ToString();
            m.A_ID = r["A_ID"].ToString();
            string a = r["A_IsAudited"].ToString();
            m.A_IsAudited = a == "True" ? "审核已经通过" : a == "False" ? "审核没有通过" : "";
            m.A_Reason = r["A_Reason"].ToString();
            m.A_Advice = r["A_Advice"].ToString();
            return m;
        }

        /// <summary>
        /// 该会员已发布过同标题的服务信息时返回 -1 ，否则新增并返回 1 。
        /// </summary>
        public static int Insert(EsrviecInfo model, out long S_ID)
        {
            S_ID = 0;
            if (DbPublic.ExecuteScalar("select S_ID from i_ServiceInfo where U_ID=@uid and S_Title=@title",
                "@uid", model.U_ID, "@title", model.S_Title) != null)
                return -1;
            S_ID = DbPublic.Insert("insert into i_ServiceInfo set U_ID=@uid, " + Fields, Parms(model));
            return 1;
        }

        /// <summary>
        /// 修改会员自己的服务信息。
        /// </summary>
        public static int Update(EsrviecInfo model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update i_ServiceInfo set " + Fields + " where S_ID=@id and U_ID=@uid", Parms(model));
        }

        public static int Deletes(string ids)
        {
            int n = 0;
            foreach (string id in ids.Split(','))
                n += DbPublic.ExecuteSqlNoneQuery("delete from i_ServiceInfo where S_ID=@id", "@id", long.Parse(id));
            return n;
        }

        /// <summary>
        /// 设置是否推荐。
        /// </summary>
        public static int UpdateS_Vouch(EsrviecInfo model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update i_ServiceInfo set S_Vouch=@v where S_ID=@id", "@v", model.S_Vouch, "@id", model.S_ID);
        }
    }
}
