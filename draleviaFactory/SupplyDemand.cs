/*
 * Shared data access for supply and demand listings: each subclass passes a table, a category
 * column and a joined select, and every method builds its SQL from those three strings. Add
 * rejects a title the same member already used, stamps the publish time and inserts. Update and
 * UpdateSD_Vouch write by id, GetDataReader appends a where clause to the subclass select, and
 * Deletes takes a comma list.
 */
using System;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 供应信息（Supply）与求购信息（Demand）共有的读写：表 table 的类别列 type 不同，其余的列相同。
    /// </summary>
    public abstract class SupplyDemand<T> where T : ESupplyDemand, new()
    {
        /// <summary>
        /// Set once in the constructor. cols lists the columns that both Add and Update write, with
        /// the category column first.
        /// </summary>
        readonly string table, cols, select;

        /// <summary>select 读出一条信息连同类别名称，信息表的别名为 s 。</summary>
        protected SupplyDemand(string table, string type, string select)
        {
            this.table = table;
            // For Supply, type is PT_ID, so cols begins with "PT_ID,P_ID,SD_Title".
            cols = type + ",P_ID,SD_Title,SD_Description,SD_Flag,SD_Price,SD_Unit,SD_SmallNum,SD_CountNum,SD_IsPayMent,SD_Date,SD_EndDate";
            this.select = select;
        }

        /// <summary>
        /// 发布信息，id 为新信息的编号；同一会员已发布过同标题的信息时返回 -1 。
        /// </summary>
        public int Add(T model, out long id)
        {
            id = 0;
            if (DbEntity.Exists(table, model, "U_ID,SD_Title"))
                return -1;
            // SD_PublishDate is set only here and is not in cols, so Update keeps the original
            // publish time.
            model.SD_PublishDate = DateTime.Now;
            id = DbEntity.Insert(table, model, "U_ID,SD_PublishDate," + cols);
            return 1;
        }

        /// <summary>
        /// 会员修改自己的信息（按 SD_ID 与 U_ID）。
        /// </summary>
        public int Update(T model)
        {
            return DbEntity.Update(table, model, cols, "SD_ID,U_ID");
        }

        /// <summary>
        /// 一条信息（带类别名称）；没有时为 null 。
        /// </summary>
        public T GetDataReader(long SD_ID)
        {
            // The subclass select must alias the listing table as s and must end where a where
            // clause can follow, because " where s.SD_ID=@id" is appended here.
            return DbEntity.Get<T>(select + " where s.SD_ID=@id", "@id", SD_ID);
        }

        /// <summary>
        /// 设置是否推荐。
        /// </summary>
        public int UpdateSD_Vouch(T model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update " + table + " set SD_Vouch=@vouch where SD_ID=@id", "@vouch", model.SD_Vouch, "@id", model.SD_ID);
        }

        /// <summary>
        /// 删除多条信息，ids 如 "1,2,3" 。
        /// </summary>
        public int Deletes(string ids)
        {
            // Spaces are stripped because find_in_set splits only on commas: "1, 2" would
            // otherwise hold the item " 2", which never matches SD_ID 2.
            return DbPublic.ExecuteSqlNoneQuery("delete from " + table + " where find_in_set(SD_ID, @ids)", "@ids", ids.Replace(" ", ""));
        }
    }
}
