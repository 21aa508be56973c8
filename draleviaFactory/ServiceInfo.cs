/*
 * Stores member service listings in i_ServiceInfo and reads them back through the uv_Surrogateinfo
 * view, turning the audit flag into display text. Insert refuses a title the same member already
 * used, Update and UpdateS_Vouch write by id, and Deletes removes a comma list of ids.
 */
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 服务信息（i_ServiceInfo）。带类别、会员、图片与审核信息的读视图 uv_Surrogateinfo 。
    /// </summary>
    public class ServiceInfo
    {
        /// <summary>
        /// These columns are written by both Insert and Update; U_ID is added only on insert, so an
        /// update never moves a listing to another member.
        /// </summary>
        const string Cols = "ST_ID,P_ID,S_Title,S_Content,S_Flag,S_EndTime,S_EndDate";

        /// <summary>
        /// 没有该信息时返回 null 。
        /// </summary>
        public static EsrviecInfo getdatareader(long S_ID)
        {
            EsrviecInfo m = DbEntity.Get<EsrviecInfo>("select * from uv_Surrogateinfo where S_ID=@id", "@id", S_ID);
            if (m != null)
                m.A_IsAudited = m.A_IsAudited == "True" ? "审核已经通过" : m.A_IsAudited == "False" ? "审核没有通过" : "";
            return m;
        }

        /// <summary>
        /// 该会员已发布过同标题的服务信息时返回 -1 ，否则新增并返回 1 。
        /// </summary>
        public static int Insert(EsrviecInfo model, out long S_ID)
        {
            // S_ID is set first so that it is 0 whenever -1 is returned.
            S_ID = 0;
            if (DbEntity.Exists("i_ServiceInfo", model, "U_ID,S_Title"))
                return -1;
            S_ID = DbEntity.Insert("i_ServiceInfo", model, "U_ID," + Cols);
            return 1;
        }

        /// <summary>
        /// 修改会员自己的服务信息。
        /// </summary>
        public static int Update(EsrviecInfo model)
        {
            // Both S_ID and U_ID must match, so a member can change only their own listing.
            return DbEntity.Update("i_ServiceInfo", model, Cols, "S_ID,U_ID");
        }

        public static int Deletes(string ids)
        {
            // ids, such as "1,2,3", goes through DbEntity.IdList before it is placed inside the in
            // list.
            return DbPublic.ExecuteSqlNoneQuery("delete from i_ServiceInfo where S_ID in (" + DbEntity.IdList(ids) + ")");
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
