using System;
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 招商代理信息（i_InviteBusinessmanInfo）。带会员、图片与审核信息的读视图 uv_BusinessListInfo ；
    /// 审核记录在 b_Auditing（DescTabName 为 i_InviteBusinessmanInfo）。
    /// </summary>
    public class InviteBusinessmanInfo
    {
        const string Fields = "IT_ID=@it, P_ID=@pid, IBI_Title=@title, IBI_Content=@content, IBI_Description=@description, S_Name=@sname, "
            + "IBI_Support=@support, IBI_Demand=@demand, IBI_URL=@url, IBI_Sign=@sign, A_Area=@area, IBI_EndTime=@end, IBI_EndDate=@enddate";

        static object[] Parms(EInviteBusinessmanInfo m)
        {
            return new object[] { "@id", m.IBI_ID, "@uid", m.U_ID, "@it", m.IT_ID, "@pid", m.P_ID, "@title", m.IBI_Title,
                "@content", m.IBI_Content, "@description", m.IBI_Description, "@sname", m.S_Name, "@support", m.IBI_Support,
                "@demand", m.IBI_Demand, "@url", m.IBI_URL, "@sign", m.IBI_Sign, "@area", m.A_Area, "@end", m.IBI_EndTime,
                "@enddate", m.IBI_EndDate };
        }

        /// <summary>
        /// 该会员已发布过同标题的招商信息时返回 -1 ，否则新增并返回 1 。
        /// </summary>
        public int Add(EInviteBusinessmanInfo model, out long IBI_ID)
        {
            IBI_ID = 0;
            if (DbPublic.ExecuteScalar("select IBI_ID from i_InviteBusinessmanInfo where U_ID=@uid and IBI_Title=@title",
                "@uid", model.U_ID, "@title", model.IBI_Title) != null)
                return -1;
            IBI_ID = DbPublic.Insert("insert into i_InviteBusinessmanInfo set U_ID=@uid, " + Fields, Parms(model));
            return 1;
        }

        /// <summary>
        /// 没有该信息时返回 null 。
        /// </summary>
        public static EInviteBusinessmanInfo GetEntity(long IBI_ID)
        {
            DataTable dt = DbPublic.ExecuteSqlQuery("select i.*, t.IT_Name from i_InviteBusinessmanInfo i left join i_InviteBusinessType t on t.IT_ID=i.IT_ID where i.IBI_ID=@id", "@id", IBI_ID);
            if (dt.Rows.Count == 0)
                return null;
            DataRow r = dt.Rows[0];
            EInviteBusinessmanInfo m = new EInviteBusinessmanInfo();
            m.IBI_ID = Convert.ToInt64(r["IBI_ID"]);
            m.U_ID = Convert.ToInt64(r["U_ID"]);
            m.IT_ID = Convert.ToInt64(r["IT_ID"]);
            m.IT_Name = r["IT_Name"].ToString();
            m.P_ID = Convert.ToInt64(r["P_ID"]);
            m.IBI_Title = r["IBI_Title"].ToString();
            m.IBI_Content = r["IBI_Content"].ToString();
            m.IBI_Description = r["IBI_Description"].ToString();
            m.S_Name = r["S_Name"].ToString();
            m.IBI_Support = r["IBI_Support"].ToString();
            m.IBI_Demand = r["IBI_Demand"].ToString();
            m.IBI_URL = r["IBI_URL"].ToString();
            m.IBI_Sign = Convert.ToInt32(r["IBI_Sign"]);
            m.A_Area = r["A_Area"].ToString();
            m.IBI_EndTime = Convert.ToDateTime(r["IBI_EndTime"]);
            m.IBI_EndDate = Convert.ToInt32(r["IBI_EndDate"]);
            m.IBI_PublishDate = Convert.ToDateTime(r["IBI_PublishDate"]);
            m.IBI_ClickNum = Convert.ToInt32(r["IBI_ClickNum"]);
            m.IBI_MessageNum = Convert.ToInt32(r["IBI_MessageNum"]);
            m.IBI_Pause = Convert.ToBoolean(r["IBI_Pause"]);
            return m;
        }

        /// <summary>
        /// 招商信息连同会员、类别、图片与审核信息；读完须关闭。
        /// </summary>
        public static IDataReader GetDataReader(long IBI_ID)
        {
            return DbPublic.ExecuteReader("select * from uv_BusinessListInfo where IBI_ID=@id", "@id", IBI_ID);
        }

        /// <summary>
        /// 修改会员自己的招商信息。
        /// </summary>
        public static int Update(EInviteBusinessmanInfo model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update i_InviteBusinessmanInfo set " + Fields + " where IBI_ID=@id and U_ID=@uid", Parms(model));
        }

        public static int Delete(string ids)
        {
            int n = 0;
            foreach (string id in ids.Split(','))
                n += DbPublic.ExecuteSqlNoneQuery("delete from i_InviteBusinessmanInfo where IBI_ID=@id", "@id", long.Parse(id));
            return n;
        }

        /// <summary>
        /// 启用（true）或暂停（false）"1,2,3" 中的各条信息。
        /// </summary>
        public static int UpdateEntityState(bool pause, string ids)
        {
            int n = 0;
            foreach (string id in ids.Split(','))
                n += DbPublic.ExecuteSqlNoneQuery("update i_InviteBusinessmanInfo set IBI_Pause=@p where IBI_ID=@id", "@p", pause, "@id", long.Parse(id));
            return n;
        }

        /// <summary>
        /// 设置是否推荐。
        /// </summary>
        public static int UpdateVouch(long IBI_ID, bool vouch)
        {
            return DbPublic.ExecuteSqlNoneQuery("update i_InviteBusinessmanInfo set IBI_Vouch=@v where IBI_ID=@id", "@v", vouch, "@id", IBI_ID);
        }

        /// <summary>
        /// 为还没有审核记录的招商信息添加审核结果。
        /// </summary>
        public static int AddAuditState(long IBI_ID, bool isAudited, string advice, string reason)
        {
            return DbPublic.ExecuteSqlNoneQuery("insert into b_Auditing (DescTabName, DescTabID, A_IsAudited, A_Advice, A_Reason) values ('i_InviteBusinessmanInfo', @id, @a, @advice, @reason)",
                "@id", IBI_ID, "@a", isAudited, "@advice", advice, "@reason", reason);
        }

        /// <summary>
        /// 修改招商信息已有的审核记录 A_ID 。
        /// </summary>
        public static int UpdateAuditState(long A_ID, long IBI_ID, bool isAudited, string advice, string reason)
        {
            return DbPublic.ExecuteSqlNoneQuery("update b_Auditing set A_IsAudited=@a, A_Advice=@advice, A_Reason=@reason where A_ID=@aid and DescTabID=@id",
                "@a", isAudited, "@advice", advice, "@reason", reason, "@aid", A_ID, "@id", IBI_ID);
        }
    }
}
