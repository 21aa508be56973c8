using System;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 供应信息（i_Supply）。
    /// </summary>
    public class Supply
    {
        /// <summary>
        /// 发布供应信息，id 为新信息的编号；同一会员已发布过同标题的信息时返回 -1 。
        /// </summary>
        public int Add(ESupply model, out long id)
        {
            id = 0;
            if (Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from i_Supply where U_ID=@uid and SD_Title=@title",
                "@uid", model.U_ID, "@title", model.SD_Title)) > 0)
                return -1;
            id = DbPublic.Insert("insert into i_Supply (U_ID, PT_ID, P_ID, SD_Title, SD_Description, SD_Flag, SD_Price, SD_Unit, SD_SmallNum, SD_CountNum, SD_IsPayMent, SD_Date, SD_EndDate, SD_PublishDate)"
                + " values (@uid, @ptid, @pid, @title, @desc, @flag, @price, @unit, @small, @count, @pay, @date, @end, now())",
                "@uid", model.U_ID, "@ptid", model.PT_ID, "@pid", model.P_ID, "@title", model.SD_Title, "@desc", model.SD_Description,
                "@flag", model.SD_Flag, "@price", model.SD_Price, "@unit", model.SD_Unit, "@small", model.SD_SmallNum,
                "@count", model.SD_CountNum, "@pay", model.SD_IsPayMent, "@date", model.SD_Date, "@end", model.SD_EndDate);
            return 1;
        }

        /// <summary>
        /// 会员修改自己的供应信息（按 SD_ID 与 U_ID）。
        /// </summary>
        public int Update(ESupply model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update i_Supply set PT_ID=@ptid, P_ID=@pid, SD_Title=@title, SD_Description=@desc, SD_Flag=@flag,"
                + " SD_Price=@price, SD_Unit=@unit, SD_SmallNum=@small, SD_CountNum=@count, SD_IsPayMent=@pay, SD_Date=@date, SD_EndDate=@end"
                + " where SD_ID=@id and U_ID=@uid",
                "@ptid", model.PT_ID, "@pid", model.P_ID, "@title", model.SD_Title, "@desc", model.SD_Description,
                "@flag", model.SD_Flag, "@price", model.SD_Price, "@unit", model.SD_Unit, "@small", model.SD_SmallNum,
                "@count", model.SD_CountNum, "@pay", model.SD_IsPayMent, "@date", model.SD_Date, "@end", model.SD_EndDate,
                "@id", model.SD_ID, "@uid", model.U_ID);
        }

        /// <summary>
        /// 一条供应信息（带产品类别名称）；没有时为 null 。
        /// </summary>
        public ESupply GetDataReader(long SD_ID)
        {
            return DbEntity.First<ESupply>(DbPublic.ExecuteSqlQuery(
                "select s.*, p.PT_Name from i_Supply s left join b_ProductType p on p.PT_ID=s.PT_ID where s.SD_ID=@id", "@id", SD_ID));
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
