using System;
using System.Data;
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 展会信息（i_ShowInfo）。列表带会员与审核信息，读视图 uv_i_Show_UserInfo ；
    /// 审核记录在 b_Auditing（DescTabName 为 i_ShowInfo）。
    /// </summary>
    public class Show : IDAL.IShow
    {
        const string Fields = "SHT_ID=@sht, P_ID=@pid, SHI_Title=@title, SHI_Content=@content, SHI_BeginTime=@begin, SHI_EndTime=@end, "
            + "SHI_Place=@place, SHI_Stadiums=@stadiums, SHI_Sponsor=@sponsor, SHI_Undertake=@undertake, SHI_Coorganizor=@coorganizor, "
            + "SHI_Sustain=@sustain, SHI_ShowSycle=@sycle, SHI_ShowURL=@url, SHI_Landmeasure=@landmeasure, SHI_Unitprice=@unitprice, "
            + "SHI_Minration=@minration, SHI_TotalArea=@totalarea, SHI_ShowCharacter=@character, SHI_IsCommend=@commend, SHI_Pause=@pause, "
            + "SHI_InfoEndTime=@infoend, SHI_EndDate=@enddate";

        static object[] Parms(Model.ShowInfo m)
        {
            return new object[] { "@id", m.SHI_ID, "@uid", m.U_ID, "@sht", m.SHT_ID, "@pid", m.P_ID, "@title", m.SHI_Title,
                "@content", m.SHI_Content, "@begin", m.SHI_Begintime, "@end", m.SHI_Endtime, "@place", m.SHI_Place,
                "@stadiums", m.SHI_Stadiums, "@sponsor", m.SHI_Sponsor, "@undertake", m.SHI_Undertake, "@coorganizor", m.SHI_Coorganizor,
                "@sustain", m.SHI_Sustain, "@sycle", m.SHI_ShowSycle, "@url", m.SHI_ShowURL, "@landmeasure", m.SHI_Landmeasure,
                "@unitprice", m.SHI_Unitprice, "@minration", m.SHI_Minration, "@totalarea", m.SHI_TotalArea,
                "@character", m.SHI_ShowCharacter, "@commend", m.SHI_IsCommend, "@pause", m.SHI_Pause,
                "@infoend", m.SHI_InfoEndTime, "@enddate", m.SHI_EndDate };
        }

        public DataTable GetDataTable(string strWhere, string strOrder)
        {
            return DbPublic.ExecuteSqlQuery("select * from uv_i_Show_UserInfo " + strWhere + " " + strOrder);
        }

        /// <summary>
        /// 编号为 SHI_ID 的展会信息；没有该信息时返回 null 。
        /// </summary>
        public Model.ShowInfo GetCooperateInfo(long SHI_ID)
        {
            return DbEntity.First<Model.ShowInfo>(DbPublic.ExecuteSqlQuery("select * from i_ShowInfo where SHI_ID=@id", "@id", SHI_ID));
        }

        /// <summary>
        /// 该会员已发布过同标题的展会信息时返回 -1 ，否则新增并返回 1 。
        /// </summary>
        public int Insert(Model.ShowInfo model, out long SHI_ID)
        {
            SHI_ID = 0;
            if (DbPublic.ExecuteScalar("select SHI_ID from i_ShowInfo where U_ID=@uid and SHI_Title=@title",
                "@uid", model.U_ID, "@title", model.SHI_Title) != null)
                return -1;
            SHI_ID = DbPublic.Insert("insert into i_ShowInfo set U_ID=@uid, " + Fields, Parms(model));
            return 1;
        }

        /// <summary>
        /// 修改会员自己的展会信息。
        /// </summary>
        public int Update(Model.ShowInfo model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update i_ShowInfo set " + Fields + " where SHI_ID=@id and U_ID=@uid", Parms(model));
        }

        public int Delete(string ids)
        {
            int n = 0;
            foreach (string id in ids.Split(','))
                n += DbPublic.ExecuteSqlNoneQuery("delete from i_ShowInfo where SHI_ID=@id", "@id", long.Parse(id));
            return n;
        }

        public int SetIsCommend(long SHI_ID, bool isCommend)
        {
            return DbPublic.ExecuteSqlNoneQuery("update i_ShowInfo set SHI_IsCommend=@c where SHI_ID=@id", "@c", isCommend, "@id", SHI_ID);
        }

        /// <summary>
        /// 为还没有审核记录的展会信息添加审核结果。
        /// </summary>
        public int AddIsAditing(long SHI_ID, bool isAudited, string reason, string advice)
        {
            return DbPublic.ExecuteSqlNoneQuery("insert into b_Auditing (DescTabName, DescTabID, A_IsAudited, A_Reason, A_Advice) values ('i_ShowInfo', @id, @a, @reason, @advice)",
                "@id", SHI_ID, "@a", isAudited, "@reason", reason, "@advice", advice);
        }

        /// <summary>
        /// 修改展会信息已有的审核记录 A_ID 。
        /// </summary>
        public int SetIsAuditing(long A_ID, long SHI_ID, bool isAudited, string reason, string advice)
        {
            return DbPublic.ExecuteSqlNoneQuery("update b_Auditing set A_IsAudited=@a, A_Reason=@reason, A_Advice=@advice where A_ID=@aid and DescTabID=@id",
                "@a", isAudited, "@reason", reason, "@advice", advice, "@aid", A_ID, "@id", SHI_ID);
        }
    }
}
