/*
 * Member brand records in u_Barnd. Writes go through DbPublic and DbEntity, reads join the product
 * type name, and multi-delete uses find_in_set over a comma-separated list.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 品牌（u_Barnd）。
    /// </summary>
    public class Brand
    {
        /// <summary>
        /// 添加品牌，id 为新品牌的编号。
        /// </summary>
        public int add(EBrand model, ref long id)
        {
            // addtime is set by the database's now(), not by the caller.
            id = DbPublic.Insert("insert into u_Barnd (U_ID, PT_ID, B_Type, B_Remark, addtime) values (@uid, @ptid, @type, @remark, now())",
                "@uid", model.U_ID, "@ptid", model.PT_ID, "@type", model.B_Type, "@remark", model.B_Remark);
            return 1;
        }

        /// <summary>
        /// 会员修改自己的品牌（按 B_ID 与 U_ID）。
        /// </summary>
        public int update(EBrand model)
        {
            // The key is both B_ID and U_ID, so a row only changes when it belongs to model.U_ID.
            // Otherwise 0 rows are reported.
            return DbEntity.Update("u_Barnd", model, "PT_ID,B_Type,B_Remark", "B_ID,U_ID");
        }

        /// <summary>
        /// 一个品牌的记录（带产品类别名称 PT_Name）。
        /// </summary>
        public IDataReader getreder(long B_ID)
        {
            return DbPublic.ExecuteReader("select b.*, p.PT_Name from u_Barnd b left join b_ProductType p on p.PT_ID=b.PT_ID where b.B_ID=@id", "@id", B_ID);
        }

        /// <summary>
        /// 一个品牌；没有时为 null 。
        /// </summary>
        public EBrand getBrandInfo(long B_ID)
        {
            return DbEntity.Get<EBrand>("select * from u_Barnd where B_ID=@id", "@id", B_ID);
        }

        /// <summary>
        /// 删除多个品牌，ids 如 "1,2,3" 。
        /// </summary>
        public int Deletes(string ids)
        {
            // Spaces are removed because find_in_set matches only exact list items. A null ids
            // throws.
            return DbPublic.ExecuteSqlNoneQuery("delete from u_Barnd where find_in_set(B_ID, @ids)", "@ids", ids.Replace(" ", ""));
        }

        /// <summary>
        /// 设置是否推荐。
        /// </summary>
        public int UpdateVouch(long B_ID, bool vouch)
        {
            return DbPublic.ExecuteSqlNoneQuery("update u_Barnd set B_Vouch=@vouch where B_ID=@id", "@vouch", vouch, "@id", B_ID);
        }
    }
}
