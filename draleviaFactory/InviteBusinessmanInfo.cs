/*
 * Manages investment/agency listings. Add and Update share Cols, so both touch the same columns,
 * and U_ID is only written on insert. The other methods switch listings on or off, mark them
 * recommended and record audit results. An audit result has two paths: AddAuditState creates the
 * b_Auditing row the first time, and UpdateAuditState changes it afterwards using its A_ID.
 */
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
        /// <summary>
        /// U_ID, IBI_Pause and IBI_Vouch are left out; the on/off state and the recommendation
        /// change only through their own methods.
        /// </summary>
        const string Cols = "IT_ID,P_ID,IBI_Title,IBI_Content,IBI_Description,S_Name,IBI_Support,IBI_Demand,IBI_URL,IBI_Sign,A_Area,IBI_EndTime,IBI_EndDate";

        /// <summary>
        /// 该会员已发布过同标题的招商信息时返回 -1 ，否则新增并返回 1 。
        /// </summary>
        public int Add(EInviteBusinessmanInfo model, out long IBI_ID)
        {
            // An out parameter must be set on every path, so the -1 case reports 0.
            IBI_ID = 0;
            if (DbEntity.Exists("i_InviteBusinessmanInfo", model, "U_ID,IBI_Title"))
                return -1;
            IBI_ID = DbEntity.Insert("i_InviteBusinessmanInfo", model, "U_ID," + Cols);
            return 1;
        }

        /// <summary>
        /// 没有该信息时返回 null 。
        /// </summary>
        public static EInviteBusinessmanInfo GetEntity(long IBI_ID)
        {
            // The left join keeps a listing whose type is gone, with IT_Name null.
            return DbEntity.Get<EInviteBusinessmanInfo>("select i.*, t.IT_Name from i_InviteBusinessmanInfo i left join i_InviteBusinessType t on t.IT_ID=i.IT_ID where i.IBI_ID=@id", "@id", IBI_ID);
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
            // Matching on both IBI_ID and U_ID means one member can't edit another's listing.
            return DbEntity.Update("i_InviteBusinessmanInfo", model, Cols, "IBI_ID,U_ID");
        }

        /// <summary>
        /// Deletes every listing in the comma list passed through DbEntity.IdList; returns the rows
        /// affected.
        /// </summary>
        public static int Delete(string ids)
        {
            return DbPublic.ExecuteSqlNoneQuery("delete from i_InviteBusinessmanInfo where IBI_ID in (" + DbEntity.IdList(ids) + ")");
        }

        /// <summary>
        /// 启用（true）或暂停（false）"1,2,3" 中的各条信息。
        /// </summary>
        public static int UpdateEntityState(bool pause, string ids)
        {
            // Only the state is a parameter; the id list is joined into the SQL after
            // DbEntity.IdList.
            return DbPublic.ExecuteSqlNoneQuery("update i_InviteBusinessmanInfo set IBI_Pause=@p where IBI_ID in (" + DbEntity.IdList(ids) + ")", "@p", pause);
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
            // The DescTabName set here must match the name used when audits are looked up for
            // these listings.
            return new Auditing().Add(new EAuditing { DescTabName = "i_InviteBusinessmanInfo", DescTabID = IBI_ID, A_IsAudited = isAudited, A_Advice = advice, A_Reason = reason });
        }

        /// <summary>
        /// 修改招商信息已有的审核记录 A_ID 。
        /// </summary>
        public static int UpdateAuditState(long A_ID, long IBI_ID, bool isAudited, string advice, string reason)
        {
            // Also requiring DescTabID means an A_ID belonging to another listing changes nothing
            // and returns 0.
            return DbPublic.ExecuteSqlNoneQuery("update b_Auditing set A_IsAudited=@a, A_Advice=@advice, A_Reason=@reason where A_ID=@aid and DescTabID=@id",
                "@a", isAudited, "@advice", advice, "@reason", reason, "@aid", A_ID, "@id", IBI_ID);
        }
    }
}
