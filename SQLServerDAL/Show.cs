/*
 * Handles exhibition listings in i_ShowInfo. Lists are read from the view, while single reads and
 * writes go to the table. Audit rows live in b_Auditing and link back through DescTabName
 * 'i_ShowInfo' and DescTabID. Insert checks for a duplicate title by the same member before
 * writing, and Update only changes the owner's own row. AddIsAditing creates the first audit row
 * and SetIsAuditing changes an existing one.
 */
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
        /// <summary>
        /// Writable columns. U_ID is added only on insert, so the owner of a listing never changes.
        /// </summary>
        const string Cols = "SHT_ID,P_ID,SHI_Title,SHI_Content,SHI_Begintime,SHI_Endtime,SHI_Place,SHI_Stadiums,SHI_Sponsor,SHI_Undertake,SHI_Coorganizor,"
            + "SHI_Sustain,SHI_ShowSycle,SHI_ShowURL,SHI_Landmeasure,SHI_Unitprice,SHI_Minration,SHI_TotalArea,SHI_ShowCharacter,SHI_IsCommend,SHI_Pause,SHI_InfoEndTime,SHI_EndDate";

        public DataTable GetDataTable(string strWhere, string strOrder)
        {
            // Callers pass the where and order text complete with their keywords.
            return DbPublic.ExecuteSqlQuery("select * from uv_i_Show_UserInfo " + strWhere + " " + strOrder);
        }

        /// <summary>
        /// 编号为 SHI_ID 的展会信息；没有该信息时返回 null 。
        /// </summary>
        public Model.ShowInfo GetCooperateInfo(long SHI_ID)
        {
            return DbEntity.Get<Model.ShowInfo>("select * from i_ShowInfo where SHI_ID=@id", "@id", SHI_ID);
        }

        /// <summary>
        /// 该会员已发布过同标题的展会信息时返回 -1 ，否则新增并返回 1 。
        /// </summary>
        public int Insert(Model.ShowInfo model, out long SHI_ID)
        {
            // The out value must be set on every path, so a duplicate returns -1 with SHI_ID 0.
            SHI_ID = 0;
            // The duplicate test uses only U_ID and SHI_Title, so two members may post the same
            // title.
            if (DbEntity.Exists("i_ShowInfo", model, "U_ID,SHI_Title"))
                return -1;
            SHI_ID = DbEntity.Insert("i_ShowInfo", model, "U_ID," + Cols);
            return 1;
        }

        /// <summary>
        /// 修改会员自己的展会信息。
        /// </summary>
        public int Update(Model.ShowInfo model)
        {
            // Both SHI_ID and U_ID must match. An id that belongs to another member updates 0
            // rows.
            return DbEntity.Update("i_ShowInfo", model, Cols, "SHI_ID,U_ID");
        }

        public int Delete(string ids)
        {
            // ids go through DbEntity.IdList; the result is the number of rows removed.
            return DbPublic.ExecuteSqlNoneQuery("delete from i_ShowInfo where SHI_ID in (" + DbEntity.IdList(ids) + ")");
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
            // No check for an existing audit row is made here; the caller chooses between this
            // method and SetIsAuditing.
            return DbPublic.ExecuteSqlNoneQuery("insert into b_Auditing (DescTabName, DescTabID, A_IsAudited, A_Reason, A_Advice) values ('i_ShowInfo', @id, @a, @reason, @advice)",
                "@id", SHI_ID, "@a", isAudited, "@reason", reason, "@advice", advice);
        }

        /// <summary>
        /// 修改展会信息已有的审核记录 A_ID 。
        /// </summary>
        public int SetIsAuditing(long A_ID, long SHI_ID, bool isAudited, string reason, string advice)
        {
            // Matching DescTabID as well means an A_ID for another record updates nothing.
            return DbPublic.ExecuteSqlNoneQuery("update b_Auditing set A_IsAudited=@a, A_Reason=@reason, A_Advice=@advice where A_ID=@aid and DescTabID=@id",
                "@a", isAudited, "@reason", reason, "@advice", advice, "@aid", A_ID, "@id", SHI_ID);
        }
    }
}
