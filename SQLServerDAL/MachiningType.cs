using System;
using System.Data;
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 加工类别（i_MachiningType）。
    /// </summary>
    public class MachiningType : IDAL.IMachiningType
    {
        public DataTable GetDataTable(string strWhere, string strOrder)
        {
            return DbPublic.ExecuteSqlQuery("select * from i_MachiningType " + strWhere + " " + strOrder);
        }

        /// <summary>
        /// 一个类别；没有时为空的实体。
        /// </summary>
        public Model.MachiningTypeInfo GetMachiningType(long MT_ID)
        {
            Model.MachiningTypeInfo model = new Model.MachiningTypeInfo();
            DataTable dt = DbPublic.ExecuteSqlQuery("select * from i_MachiningType where MT_ID=@id", "@id", MT_ID);
            if (dt.Rows.Count > 0)
            {
                DataRow r = dt.Rows[0];
                model.MT_ID = Convert.ToInt64(r["MT_ID"]);
                model.MT_Name = r["MT_Name"].ToString();
                model.MT_ParentID = Convert.ToInt64(r["MT_ParentID"]);
                model.MT_BID = Convert.ToInt64(r["MT_BID"]);
                model.M_ID = Convert.ToInt32(r["M_ID"]);
            }
            return model;
        }

        public string GetMachiningTypeName(long MT_ID)
        {
            return Convert.ToString(DbPublic.ExecuteScalar("select MT_Name from i_MachiningType where MT_ID=@id", "@id", MT_ID));
        }

        /// <summary>
        /// 添加类别；同一上级下已有同名类别时返回 -1 。
        /// </summary>
        public int Insert(Model.MachiningTypeInfo model)
        {
            if (Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from i_MachiningType where MT_ParentID=@pid and MT_Name=@name",
                "@pid", model.MT_ParentID, "@name", model.MT_Name)) > 0)
                return -1;
            return DbPublic.ExecuteSqlNoneQuery("insert into i_MachiningType (MT_Name, MT_ParentID, MT_BID, M_ID) values (@name, @pid, @bid, @mid)",
                "@name", model.MT_Name, "@pid", model.MT_ParentID, "@bid", model.MT_BID, "@mid", model.M_ID);
        }

        /// <summary>
        /// 改名（编辑页只改名称）。
        /// </summary>
        public int Update(Model.MachiningTypeInfo model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update i_MachiningType set MT_Name=@name where MT_ID=@id", "@name", model.MT_Name, "@id", model.MT_ID);
        }

        /// <summary>
        /// 删除类别，ids 如 "1,2,3" 。
        /// </summary>
        public int Delete(string ids)
        {
            return DbPublic.ExecuteSqlNoneQuery("delete from i_MachiningType where find_in_set(MT_ID, @ids)", "@ids", ids.Replace(" ", ""));
        }

        /// <summary>
        /// 类别 ids（如 "1,2,3"）的子类别数。
        /// </summary>
        public int IsHaveSonType(string ids)
        {
            return Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from i_MachiningType where find_in_set(MT_ParentID, @ids)", "@ids", ids.Replace(" ", "")));
        }
    }
}
