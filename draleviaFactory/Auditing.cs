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
            return DbPublic.ExecuteSqlNoneQuery(
                "insert into b_Auditing (DescTabName, DescTabID, A_IsAudited, A_Reason, A_Advice) values (@tab, @tabid, @audited, @reason, @advice)",
                "@tab", model.DescTabName, "@tabid", model.DescTabID, "@audited", model.A_IsAudited, "@reason", model.A_Reason, "@advice", model.A_Advice);
        }

        /// <summary>
        /// 改写整条审核记录。
        /// </summary>
        public int Update(EAuditing model)
        {
            return DbPublic.ExecuteSqlNoneQuery(
                "update b_Auditing set DescTabName=@tab, DescTabID=@tabid, A_IsAudited=@audited, A_Reason=@reason, A_Advice=@advice where A_ID=@id",
                "@tab", model.DescTabName, "@tabid", model.DescTabID, "@audited", model.A_IsAudited, "@reason", model.A_Reason, "@advice", model.A_Advice,
                "@id", model.A_ID);
        }

        /// <summary>
        /// 审核结论（是否通过，连同原因与建议）。
        /// </summary>
        public int UpdateIsAuditing(EAuditing model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update b_Auditing set A_IsAudited=@audited, A_Reason=@reason, A_Advice=@advice where A_ID=@id",
                "@audited", model.A_IsAudited, "@reason", model.A_Reason, "@advice", model.A_Advice, "@id", model.A_ID);
        }

        /// <summary>
        /// 未通过的原因与建议。
        /// </summary>
        public int UpdateReason(EAuditing model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update b_Auditing set A_Reason=@reason, A_Advice=@advice where A_ID=@id",
                "@reason", model.A_Reason, "@advice", model.A_Advice, "@id", model.A_ID);
        }

        /// <summary>
        /// 会员修改了信息：去掉它的审核记录，信息回到未审核。
        /// </summary>
        public static int updateAuditing(long DescTabID, string DescTabName)
        {
            return DbPublic.ExecuteSqlNoneQuery("delete from b_Auditing where DescTabID=@tabid and DescTabName=@tab",
                "@tabid", DescTabID, "@tab", DescTabName);
        }
    }
}
