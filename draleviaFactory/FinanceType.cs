using System;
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
            if (Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from b_FinanceType where FT_Type=@type", "@type", model.FT_Type)) > 0)
                return -1;
            return DbPublic.ExecuteSqlNoneQuery("insert into b_FinanceType (FT_Type) values (@type)", "@type", model.FT_Type);
        }

        public int update(EFinanceType model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update b_FinanceType set FT_Type=@type where FT_ID=@id", "@type", model.FT_Type, "@id", model.FT_ID);
        }

        public int delete(int FT_ID)
        {
            return DbPublic.ExecuteSqlNoneQuery("delete from b_FinanceType where FT_ID=@id", "@id", FT_ID);
        }

        public IDataReader getreder(int FT_ID)
        {
            return DbPublic.ExecuteReader("select * from b_FinanceType where FT_ID=@id", "@id", FT_ID);
        }

        public DataTable gettable()
        {
            return DbPublic.ExecuteSqlQuery("select * from b_FinanceType order by FT_ID");
        }
    }
}
