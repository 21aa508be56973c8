/*
 * Stores and reads messages. Add inserts a message, GetDataReader reads one and replaces UR_ID
 * with the listing owner, Update marks it viewed, updatemess marks it replied, and deletes removes
 * it.
 */
using System;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 会员之间、访客对信息、会员与管理员之间的留言（u_Message）。
    /// </summary>
    public class Message
    {
        /// <summary>
        /// 添加留言，id 为新留言的编号；成功时返回 1 。
        /// </summary>
        public int Add(EMessage model, ref int id)
        {
            // M_AddTime isn't in the list, so the model's time is not what gets written.
            id = (int)DbEntity.Insert("u_Message", model, "U_ID,UR_ID,M_Title,M_Content,M_UserName,M_CompanyName,M_Sex,M_Email,M_Phone,M_PQHao,M_PHMa,M_PFHao,"
                + "M_FGH,M_FQH,M_FHM,M_FFHM,M_Moblie,M_Adress,Province_ID,C_ID,Area_ID,M_SenderType,M_RecverType,M_UserType,M_HasReply,M_Restore,ClickNum,M_RTitle,M_RContent");
            return 1;
        }

        /// <summary>
        /// 一条留言；没有时为 null 。对信息的留言，UR_ID 为信息的发布会员（同 uv_RecverManage 的 R_ID），信息已不在时为 0 。
        /// </summary>
        public static EMessage GetDataReader(long M_ID)
        {
            EMessage e = DbEntity.Get<EMessage>("select * from u_Message where M_ID=@id", "@id", M_ID);
            if (e != null)
                e.UR_ID = Convert.ToInt64(DbPublic.ExecuteScalar("select ifnull(R_ID, 0) from uv_RecverManage where M_ID=@id", "@id", M_ID));
            return e;
        }

        /// <summary>
        /// 接收者查看了留言。
        /// </summary>
        public int Update(long M_ID)
        {
            // Sets M_HasReply, which the code treats as viewed; the replied flag is set by
            // updatemess.
            return DbPublic.ExecuteSqlNoneQuery("update u_Message set M_HasReply=1 where M_ID=@id", "@id", M_ID);
        }

        /// <summary>
        /// 留言已回复。
        /// </summary>
        public static int updatemess(long M_ID)
        {
            // Sets M_Restore, the replied flag.
            return DbPublic.ExecuteSqlNoneQuery("update u_Message set M_Restore=1 where M_ID=@id", "@id", M_ID);
        }

        /// <summary>
        /// 删除编号列表（1,2,3）中的留言，返回删除的条数。
        /// </summary>
        public static int deletes(string ids)
        {
            int n = 0;
            // Example: "3,,5" deletes 3 and 5, one statement each. A non-number such as "x" throws
            // FormatException, and rows deleted before it stay deleted.
            foreach (string id in ids.Split(','))
            {
                if (id.Trim() != "")
                    n += DbPublic.ExecuteSqlNoneQuery("delete from u_Message where M_ID=@id", "@id", Convert.ToInt64(id));
            }
            return n;
        }
    }
}
