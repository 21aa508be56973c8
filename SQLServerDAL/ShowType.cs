using System;
using System.Data;
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 展会信息类别（i_ShowType），树形：SHT_ParentID 为 0 的是顶级类别。
    /// </summary>
    public class ShowType : IDAL.IShowType
    {
        public DataTable GetDataTable(string strWhere, string strOrder)
        {
            return DbPublic.ExecuteSqlQuery("select * from i_ShowType " + strWhere + " " + strOrder);
        }

        /// <summary>
        /// 没有该类别时返回空的实体。
        /// </summary>
        public Model.ShowTypeInfo GetShowType(long SHT_ID)
        {
            Model.ShowTypeInfo model = new Model.ShowTypeInfo();
            DataTable dt = DbPublic.ExecuteSqlQuery("select * from i_ShowType where SHT_ID=@id", "@id", SHT_ID);
            if (dt.Rows.Count > 0)
            {
                DataRow r = dt.Rows[0];
                model.SHT_ID = Convert.ToInt64(r["SHT_ID"]);
                model.SHT_Name = r["SHT_Name"].ToString();
                model.SHT_ParentID = Convert.ToInt64(r["SHT_ParentID"]);
                model.SHT_BID = Convert.ToInt64(r["SHT_BID"]);
                model.M_ID = Convert.ToInt32(r["M_ID"]);
            }
            return model;
        }

        public string GetShowTypeName(long SHT_ID)
        {
            object o = DbPublic.ExecuteScalar("select SHT_Name from i_ShowType where SHT_ID=@id", "@id", SHT_ID);
            return o == null ? "" : o.ToString();
        }

        /// <summary>
        /// 同一父类别下已有同名类别时返回 -1 。
        /// </summary>
        public int Insert(Model.ShowTypeInfo model)
        {
            if (DbPublic.ExecuteScalar("select SHT_ID from i_ShowType where SHT_ParentID=@pid and SHT_Name=@name",
                "@pid", model.SHT_ParentID, "@name", model.SHT_Name) != null)
                return -1;
            return DbPublic.ExecuteSqlNoneQuery("insert into i_ShowType (SHT_Name, SHT_ParentID, SHT_BID, M_ID) values (@name, @pid, @bid, @mid)",
                "@name", model.SHT_Name, "@pid", model.SHT_ParentID, "@bid", model.SHT_BID, "@mid", model.M_ID);
        }

        public int Update(Model.ShowTypeInfo model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update i_ShowType set SHT_Name=@name, SHT_ParentID=@pid, SHT_BID=@bid, M_ID=@mid where SHT_ID=@id",
                "@name", model.SHT_Name, "@pid", model.SHT_ParentID, "@bid", model.SHT_BID, "@mid", model.M_ID, "@id", model.SHT_ID);
        }

        /// <summary>
        /// 删除 "1,2,3" 中的各个类别，返回删除的行数。
        /// </summary>
        public int Delete(string ids)
        {
            int n = 0;
            foreach (string id in ids.Split(','))
                n += DbPublic.ExecuteSqlNoneQuery("delete from i_ShowType where SHT_ID=@id", "@id", long.Parse(id));
            return n;
        }

        /// <summary>
        /// "1,2,3" 中各个类别的子类别总数。
        /// </summary>
        public int IsHaveSonType(string ids)
        {
            int n = 0;
            foreach (string id in ids.Split(','))
                n += Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from i_ShowType where SHT_ParentID=@id", "@id", long.Parse(id)));
            return n;
        }
    }
}
