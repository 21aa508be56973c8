/*
 * Writes audit records that tie a review result to any record through DescTabName and DescTabID.
 * The update methods differ only in which columns they write, always matched by A_ID.
 * updateAuditing deletes by owner instead of by id.
 */
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 审核记录（b_Auditing）。
    /// </summary>
    public class Auditing
    {
        public int Add(EAuditing model)
        {
            // The result is always 1, and the new id is not returned.
            DbEntity.Insert("b_Auditing", model, "DescTabName,DescTabID,A_IsAudited,A_Reason,A_Advice");
            return 1;
        }

        /// <summary>
        /// 改写整条审核记录。
        /// </summary>
        public int Update(EAuditing model)
        {
            return DbEntity.Update("b_Auditing", model, "DescTabName,DescTabID,A_IsAudited,A_Reason,A_Advice", "A_ID");
        }

        /// <summary>
        /// 审核结论（是否通过，连同原因与建议）。
        /// </summary>
        public int UpdateIsAuditing(EAuditing model)
        {
            // The owner columns DescTabName and DescTabID are left out, so an audit cannot be
            // moved to another record here.
            return DbEntity.Update("b_Auditing", model, "A_IsAudited,A_Reason,A_Advice", "A_ID");
        }

        /// <summary>
        /// 未通过的原因与建议。
        /// </summary>
        public int UpdateReason(EAuditing model)
        {
            return DbEntity.Update("b_Auditing", model, "A_Reason,A_Advice", "A_ID");
        }

        /// <summary>
        /// 会员修改了信息：去掉它的审核记录，信息回到未审核。
        /// </summary>
        public static int updateAuditing(long DescTabID, string DescTabName)
        {
            // All audit rows for this owner are removed, even if there are several.
            return DbPublic.ExecuteSqlNoneQuery("delete from b_Auditing where DescTabID=@tabid and DescTabName=@tab",
                "@tabid", DescTabID, "@tab", DescTabName);
        }
    }
}
