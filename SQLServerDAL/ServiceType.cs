using System;
using System.Data;
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 服务信息类别（i_ServiceType），树形：ST_ParentID 为 0 的是顶级类别。
    /// </summary>
    public class ServiceType : IDAL.IServiceType
    {
        public DataTable GetDataTable(string strWhere, string strOrder)
        {
            return DbPublic.ExecuteSqlQuery("select * from i_ServiceType " + strWhere + " " + strOrder);
        }

        /// <summary>
        /// 没有该类别时返回空的实体。
        /// </summary>
        public Model.ServiceTypeInfo GetServiceType(long ST_ID)
        {
            Model.ServiceTypeInfo model = new Model.ServiceTypeInfo();
            DataTable dt = DbPublic.ExecuteSqlQuery("select * from i_ServiceType where ST_ID=@id", "@id", ST_ID);
            if (dt.Rows.Count > 0)
            {
                DataRow r = dt.Rows[0];
                model.ST_ID = Convert.ToInt64(r["ST_ID"]);
                model.ST_Name = r["ST_Name"].ToString();
                model.ST_ParentID = Convert.ToInt64(r["ST_ParentID"]);
                model.ST_BID = Convert.ToInt64(r["ST_BID"]);
                model.M_ID = Convert.ToInt32(r["M_ID"]);
            }
            return model;
        }

        public string GetServiceTypeName(long ST_ID)
        {
            object o = DbPublic.ExecuteScalar("select ST_Name from i_ServiceType where ST_ID=@id", "@id", ST_ID);
            return o == null ? "" : o.ToString();
        }

        /// <summary>
        /// 同一父类别下已有同名类别时返回 -1 。
        /// </summary>
        public int Insert(Model.ServiceTypeInfo model)
        {
            if (DbPublic.ExecuteScalar("select ST_ID from i_ServiceType where ST_ParentID=@pid and ST_Name=@name",
                "@pid", model.ST_ParentID, "@name", model.ST_Name) != null)
                return -1;
            return DbPublic.ExecuteSqlNoneQuery("insert into i_ServiceType (ST_Name, ST_ParentID, ST_BID, M_ID) values (@name, @pid, @bid, @mid)",
                "@name", model.ST_Name, "@pid", model.ST_ParentID, "@bid", model.ST_BID, "@mid", model.M_ID);
        }

        public int Update(Model.ServiceTypeInfo model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update i_ServiceType set ST_Name=@name, ST_ParentID=@pid, ST_BID=@bid, M_ID=@mid where ST_ID=@id",
                "@name", model.ST_Name, "@pid", model.ST_ParentID, "@bid", model.ST_BID, "@mid", model.M_ID, "@id", model.ST_ID);
        }

        /// <summary>
        /// 删除 "1,2,3" 中的各个类别，返回删除的行数。
        /// </summary>
        public int Delete(string ids)
        {
            int n = 0;
            foreach (string id in ids.Split(','))
                n += DbPublic.ExecuteSqlNoneQuery("delete from i_ServiceType where ST_ID=@id", "@id", long.Parse(id));
            return n;
        }

        /// <summary>
        /// "1,2,3" 中各个类别的子类别总数。
        /// </summary>
        public int IsHaveSonType(string ids)
        {
            int n = 0;
            foreach (string id in ids.Split(','))
                n += Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from i_ServiceType where ST_ParentID=@id", "@id", long.Parse(id)));
            return n;
        }
    }
}
