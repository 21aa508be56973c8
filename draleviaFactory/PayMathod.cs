using System;
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 支付方式（b_PayMathod）。
    /// </summary>
    public class PayMathod
    {
        /// <summary>
        /// 同名的支付方式已有时返回 -1 。
        /// </summary>
        public int Add(EPayMonth model)
        {
            if (Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from b_PayMathod where PM_Name=@name", "@name", model.PM_Name)) > 0)
                return -1;
            return DbPublic.ExecuteSqlNoneQuery("insert into b_PayMathod (PM_Name, PM_Remark) values (@name, @remark)",
                "@name", model.PM_Name, "@remark", model.PM_Remark);
        }

        public int Update(EPayMonth model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update b_PayMathod set PM_Name=@name, PM_Remark=@remark where PM_ID=@id",
                "@name", model.PM_Name, "@remark", model.PM_Remark, "@id", model.PM_ID);
        }

        /// <summary>
        /// 一条支付方式；没有时为空的实体。
        /// </summary>
        public EPayMonth datareader(int PM_ID)
        {
            EPayMonth model = new EPayMonth();
            DataTable dt = DbPublic.ExecuteSqlQuery("select * from b_PayMathod where PM_ID=@id", "@id", PM_ID);
            if (dt.Rows.Count > 0)
            {
                model.PM_ID = Convert.ToInt32(dt.Rows[0]["PM_ID"]);
                model.PM_Name = dt.Rows[0]["PM_Name"].ToString();
                model.PM_Remark = dt.Rows[0]["PM_Remark"].ToString();
            }
            return model;
        }

        public DataTable getdatatable()
        {
            return DbPublic.ExecuteSqlQuery("select * from b_PayMathod order by PM_ID");
        }

        public static int delete(int PM_ID)
        {
            return DbPublic.ExecuteSqlNoneQuery("delete from b_PayMathod where PM_ID=@id", "@id", PM_ID);
        }

        /// <summary>
        /// 删除 "1,2,3" 这样的一串编号。
        /// </summary>
        public static int Deletes(string ids)
        {
            return DbPublic.ExecuteSqlNoneQuery("delete from b_PayMathod where PM_ID in (" + string.Join(",", Array.ConvertAll(ids.Split(','), long.Parse)) + ")");
        }
    }
}
