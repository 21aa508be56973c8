using System;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 供应信息（i_Supply）。
    /// </summary>
    public class Supply
    {
        const string Cols = "PT_ID,P_ID,SD_Title,SD_Description,SD_Flag,SD_Price,SD_Unit,SD_SmallNum,SD_CountNum,SD_IsPayMent,SD_Date,SD_EndDate";

        /// <summary>
        /// 发布供应信息，id 为新信息的编号；同一会员已发布过同标题的信息时返回 -1 。
        /// </summary>
        public int Add(ESupply model, out long id)
        {
            id = 0;
            if (DbEntity.Exists("i_Supply", model, "U_ID,SD_Title"))
                return -1;
            model.SD_PublishDate = DateTime.Now;
            id = DbEntity.Insert("i_Supply", model, "U_ID,SD_PublishDate," + Cols);
            return 1;
        }

        /// <summary>
        /// 会员修改自己的供应信息（按 SD_ID 与 U_ID）。
        /// </summary>
        public int Update(ESupply model)
        {
            return DbEntity.Update("i_Supply", model, Cols, "SD_ID,U_ID");
        }

        /// <summary>
        /// 一条供应信息（带产品类别名称）；没有时为 null 。
        /// </summary>
        public ESupply GetDataReader(long SD_ID)
        {
            return DbEntity.Get<ESupply>("select s.*, p.PT_Name from i_Supply s left join b_ProductType p on p.PT_ID=s.PT_ID where s.SD_ID=@id", "@id", SD_ID);
        }

        /// <summary>
        /// 删除多条供应信息，ids 如 "1,2,3" 。
        /// </summary>
        public int Deletes(string ids)
        {
            return DbPublic.ExecuteSqlNoneQuery("delete from i_Supply where find_in_set(SD_ID, @ids)", "@ids", ids.Replace(" ", ""));
        }

        /// <summary>
        /// 设置是否推荐。
        /// </summary>
        public int UpdateSD_Vouch(ESupply model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update i_Supply set SD_Vouch=@vouch where SD_ID=@id", "@vouch", model.SD_Vouch, "@id", model.SD_ID);
        }
    }
}
