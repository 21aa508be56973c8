/*
 * Manages payment methods: add with a duplicate-name check, update, read one or all, and delete
 * one or many.
 */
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
            // The check and the insert are separate calls.
            if (DbEntity.Exists("b_PayMathod", model, "PM_Name"))
                return -1;
            DbEntity.Insert("b_PayMathod", model, "PM_Name,PM_Remark");
            return 1;
        }

        public int Update(EPayMonth model)
        {
            // Matched on PM_ID; both the name and the remark are overwritten.
            return DbEntity.Update("b_PayMathod", model, "PM_Name,PM_Remark", "PM_ID");
        }

        /// <summary>
        /// 一条支付方式；没有时为空的实体。
        /// </summary>
        public EPayMonth datareader(int PM_ID)
        {
            // Never returns null: an unknown id gives an object with PM_ID 0 and empty strings.
            return DbEntity.Get<EPayMonth>("select * from b_PayMathod where PM_ID=@id", "@id", PM_ID) ?? new EPayMonth();
        }

        public DataTable getdatatable()
        {
            return DbPublic.ExecuteSqlQuery("select * from b_PayMathod order by PM_ID");
        }

        /// <summary>
        /// Returns 0 when PM_ID doesn't exist.
        /// </summary>
        public static int delete(int PM_ID)
        {
            return DbPublic.ExecuteSqlNoneQuery("delete from b_PayMathod where PM_ID=@id", "@id", PM_ID);
        }

        /// <summary>
        /// 删除 "1,2,3" 这样的一串编号。
        /// </summary>
        public static int Deletes(string ids)
        {
            // The list is passed through DbEntity.IdList before it joins the SQL.
            return DbPublic.ExecuteSqlNoneQuery("delete from b_PayMathod where PM_ID in (" + DbEntity.IdList(ids) + ")");
        }
    }
}
