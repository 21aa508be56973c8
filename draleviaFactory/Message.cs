using System;
using System.Data;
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
            id = (int)DbPublic.Insert("insert into u_Message (U_ID, UR_ID, M_Title, M_Content, M_UserName, M_CompanyName, M_Sex, M_Email, "
                + "M_Phone, M_PQHao, M_PHMa, M_PFHao, M_FGH, M_FQH, M_FHM, M_FFHM, M_Moblie, M_Adress, Province_ID, C_ID, Area_ID, "
                + "M_SenderType, M_RecverType, M_UserType, M_HasReply, M_Restore, ClickNum, M_RTitle, M_RContent, M_AddTime) values "
                + "(@uid, @urid, @title, @content, @username, @company, @sex, @email, @phone, @pqh, @phm, @pfh, @fgh, @fqh, @fhm, @ffhm, "
                + "@mobile, @adress, @province, @city, @area, @sender, @recver, @usertype, @hasreply, @restore, @click, @rtitle, @rcontent, now())",
                "@uid", model.U_ID, "@urid", model.UR_ID, "@title", model.M_Title, "@content", model.M_Content,
                "@username", model.M_UserName, "@company", model.M_CompanyName, "@sex", model.M_Sex, "@email", model.M_Email,
                "@phone", model.M_Phone, "@pqh", model.M_PQHao, "@phm", model.M_PHMa, "@pfh", model.M_PFHao,
                "@fgh", model.M_FGH, "@fqh", model.M_FQH, "@fhm", model.M_FHM, "@ffhm", model.M_FFHM,
                "@mobile", model.M_Moblie, "@adress", model.M_Adress, "@province", model.Province_ID, "@city", model.C_ID,
                "@area", model.Area_ID, "@sender", model.M_SenderType, "@recver", model.M_RecverType, "@usertype", model.M_UserType,
                "@hasreply", model.M_HasReply, "@restore", model.M_Restore, "@click", model.ClickNum,
                "@rtitle", model.M_RTitle, "@rcontent", model.M_RContent);
            return 1;
        }

        /// <summary>
        /// 一条留言；没有时为 null 。
        /// </summary>
        public static EMessage GetDataReader(long M_ID)
        {
            DataTable dt = DbPublic.ExecuteSqlQuery("select * from u_Message where M_ID=@id", "@id", M_ID);
            if (dt.Rows.Count == 0)
                return null;
            DataRow r = dt.Rows[0];
            EMessage m = new EMessage();
            m.U_ID = Convert.ToInt64(r["U_ID"]);
            m.UR_ID = Convert.ToInt64(r["UR_ID"]);
            m.M_Title = r["M_Title"].ToString();
            m.M_Content = r["M_Content"].ToString();
            m.M_UserName = r["M_UserName"].ToString();
            m.M_CompanyName = r["M_CompanyName"].ToString();
            m.M_Sex = Convert.ToBoolean(r["M_Sex"]);
            m.M_Email = r["M_Email"].ToString();
            m.M_Phone = r["M_Phone"].ToString();
            m.M_PQHao = r["M_PQHao"].ToString();
            m.M_PHMa = r["M_PHMa"].ToString();
            m.M_PFHao = r["M_PFHao"].ToString();
            m.M_FGH = r["M_FGH"].ToString();
            m.M_FQH = r["M_FQH"].ToString();
            m.M_FHM = r["M_FHM"].ToString();
            m.M_FFHM = r["M_FFHM"].ToString();
            m.M_Moblie = r["M_Moblie"].ToString();
            m.M_Adress = r["M_Adress"].ToString();
            m.Province_ID = Convert.ToInt32(r["Province_ID"]);
            m.C_ID = Convert.ToInt32(r["C_ID"]);
            m.Area_ID = Convert.ToInt32(r["Area_ID"]);
            m.M_SenderType = r["M_SenderType"].ToString();
            m.M_RecverType = r["M_RecverType"].ToString();
            m.M_UserType = Convert.ToBoolean(r["M_UserType"]);
            m.M_HasReply = Convert.ToBoolean(r["M_HasReply"]);
            m.M_Restore = Convert.ToBoolean(r["M_Restore"]);
            m.ClickNum = Convert.ToInt32(r["ClickNum"]);
            m.M_RTitle = r["M_RTitle"].ToString();
            m.M_RContent = r["M_RContent"].ToString();
            m.M_AddTime = Convert.ToDateTime(r["M_AddTime"]);
            return m;
        }

        /// <summary>
        /// 接收者查看了留言。
        /// </summary>
        public int Update(long M_ID)
        {
            return DbPublic.ExecuteSqlNoneQuery("update u_Message set M_HasReply=1 where M_ID=@id", "@id", M_ID);
        }

        /// <summary>
        /// 留言已回复。
        /// </summary>
        public static int updatemess(long M_ID)
        {
            return DbPublic.ExecuteSqlNoneQuery("update u_Message set M_Restore=1 where M_ID=@id", "@id", M_ID);
        }

        /// <summary>
        /// 删除编号列表（1,2,3）中的留言，返回删除的条数。
        /// </summary>
        public static int deletes(string ids)
        {
            int n = 0;
            foreach (string id in ids.Split(','))
            {
                if (id.Trim() != "")
                    n += DbPublic.ExecuteSqlNoneQuery("delete from u_Message where M_ID=@id", "@id", Convert.ToInt64(id));
            }
            return n;
        }
    }
}
