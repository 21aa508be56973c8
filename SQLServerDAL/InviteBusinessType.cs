using System;
using System.Data;
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 招商代理类别（i_InviteBusinessType），树形：IT_ParentID 为 0 的是顶级类别。
    /// </summary>
    public class InviteBusinessType : IDAL.IInviteBusinessType
    {
        public DataTable GetDataTable(string strWhere, string strOrder)
        {
            return DbPublic.ExecuteSqlQuery("select * from i_InviteBusinessType " + strWhere + " " + strOrder);
        }

        /// <summary>
        /// 没有该类别时返回空的实体。
        /// </summary>
        public Model.InviteBusinessTypeInfo GetInviteBusinessType(long IT_ID)
        {
            Model.InviteBusinessTypeInfo model = new Model.InviteBusinessTypeInfo();
            DataTable dt = DbPublic.ExecuteSqlQuery("select * from i_InviteBusinessType where IT_ID=@id", "@id", IT_ID);
            if (dt.Rows.Count > 0)
            {
                DataRow r = dt.Rows[0];
                model.IT_ID = Convert.ToInt64(r["IT_ID"]);
                model.IT_Name = r["IT_Name"].ToString();
                model.IT_ParentID = Convert.ToInt64(r["IT_ParentID"]);
                model.IT_BID = Convert.ToInt64(r["IT_BID"]);
                model.M_ID = Convert.ToInt32(r["M_ID"]);
            }
            return model;
        }

        public string GetInviteBusinessTypeName(long IT_ID)
        {
            object o = DbPublic.ExecuteScalar("select IT_Name from i_InviteBusinessType where IT_ID=@id", "@id", IT_ID);
            return o == null ? "" : o.ToString();
        }

        /// <summary>
        /// 同一父类别下已有同名类别时返回 -1 。
        /// </summary>
        public int Insert(Model.InviteBusinessTypeInfo model)
        {
            if (DbPublic.ExecuteScalar("select IT_ID from i_InviteBusinessType where IT_ParentID=@pid and IT_Name=@name",
                "@pid", model.IT_ParentID, "@name", model.IT_Name) != null)
                return -1;
            return DbPublic.ExecuteSqlNoneQuery("insert into i_InviteBusinessType (IT_Name, IT_ParentID, IT_BID, M_ID) values (@name, @pid, @bid, @mid)",
                "@name", model.IT_Name, "@pid", model.IT_ParentID, "@bid", model.IT_BID, "@mid", model.M_ID);
        }

        public int Update(Model.InviteBusinessTypeInfo model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update i_InviteBusinessType set IT_Name=@name, IT_ParentID=@pid, IT_BID=@bid, M_ID=@mid where IT_ID=@id",
                "@name", model.IT_Name, "@pid", model.IT_ParentID, "@bid", model.IT_BID, "@mid", model.M_ID, "@id", model.IT_ID);
        }

        /// <summary>
        /// 删除 "1,2,3" 中的各个类别，返回删除的行数。
        /// </summary>
        public int Delete(string ids)
        {
            int n = 0;
            foreach (string id in ids.Split(','))
                n += DbPublic.ExecuteSqlNoneQuery("delete from i_InviteBusinessType where IT_ID=@id", "@id", long.Parse(id));
            return n;
        }

        /// <summary>
        /// "1,2,3" 中各个类别的子类别总数。
        /// </summary>
        public int IsHaveSonType(string ids)
        {
            int n = 0;
            foreach (string id in ids.Split(','))
                n += Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from i_InviteBusinessType where IT_ParentID=@id", "@id", long.Parse(id)));
            return n;
        }
    }
}
