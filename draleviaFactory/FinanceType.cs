/*
 * Finance categories: add with a duplicate-name check, plus update, delete and reads by id or all.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 财务类别（b_FinanceType）。
    /// </summary>
    public class FinanceType
    {
        /// <summary>
        /// 同名的类别已有时返回 -1 。
        /// </summary>
        public int add(EFinanceType model)
        {
            // The check and the insert are separate calls.
            if (DbEntity.Exists("b_FinanceType", model, "FT_Type"))
                return -1;
            DbEntity.Insert("b_FinanceType", model, "FT_Type");
            return 1;
        }

        public int update(EFinanceType model)
        {
            // Only the name changes; rows are matched on FT_ID.
            return DbEntity.Update("b_FinanceType", model, "FT_Type", "FT_ID");
        }

        public int delete(int FT_ID)
        {
            // Returns 0 when FT_ID doesn't exist.
            return DbPublic.ExecuteSqlNoneQuery("delete from b_FinanceType where FT_ID=@id", "@id", FT_ID);
        }

        public IDataReader getreder(int FT_ID)
        {
            // The caller must close the reader.
            return DbPublic.ExecuteReader("select * from b_FinanceType where FT_ID=@id", "@id", FT_ID);
        }

        public DataTable gettable()
        {
            return DbPublic.ExecuteSqlQuery("select * from b_FinanceType order by FT_ID");
        }
    }
}
