/*
 * Adds, edits, deletes and reads finance records. Reads join the category name from b_FinanceType.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 财务记录（b_Finance）。
    /// </summary>
    public class Finance
    {
        public int add(EFinance model)
        {
            // F_ID isn't in the list, so the record's own id isn't written here.
            DbEntity.Insert("b_Finance", model, "FT_ID,UM_ID,M_Money,U_Name,F_Remark");
            // Returns 1 whatever the insert reports.
            return 1;
        }

        public int update(int F_ID, int FT_ID, decimal M_Money, string U_Name, string F_Remark)
        {
            // Returns the rows changed; 0 when F_ID doesn't exist.
            return DbPublic.ExecuteSqlNoneQuery("update b_Finance set FT_ID=@ft, M_Money=@money, U_Name=@name, F_Remark=@remark where F_ID=@id",
                "@ft", FT_ID, "@money", M_Money, "@name", U_Name, "@remark", F_Remark, "@id", F_ID);
        }

        public int delete(int F_ID)
        {
            return DbPublic.ExecuteSqlNoneQuery("delete from b_Finance where F_ID=@id", "@id", F_ID);
        }

        /// <summary>
        /// 一条财务记录，带类别名 FT_Type 。
        /// </summary>
        public IDataReader getdatareder(int F_ID)
        {
            // The left join keeps a record whose category is gone, with FT_Type null. The caller
            // must close the reader.
            return DbPublic.ExecuteReader("select f.*, t.FT_Type from b_Finance f left join b_FinanceType t on t.FT_ID=f.FT_ID where f.F_ID=@id", "@id", F_ID);
        }
    }
}
