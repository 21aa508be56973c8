using System;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 求购信息（i_Demand）。
    /// </summary>
    public class Demand
    {
        /// <summary>
        /// 发布求购信息，id 为新信息的编号；同一会员已发布过同标题的信息时返回 -1 。
        /// </summary>
        public int Add(EDemand model, out long id)
        {
            id = 0;
            if (Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from i_Demand where U_ID=@uid and SD_Title=@title",
                "@uid", model.U_ID, "@title", model.SD_Title)) > 0)
                return -1;
            id = DbPublic.Insert("insert into i_Demand (U_ID, MT_ID, P_ID, SD_Title, SD_Description, SD_Flag, SD_Price, SD_Unit, SD_SmallNum, SD_CountNum, SD_IsPayMent, SD_Date, SD_EndDate, SD_PublishDate)"
                + " values (@uid, @mtid, @pid, @title, @desc, @flag, @price, @unit, @small, @count, @pay, @date, @end, now())",
                "@uid", model.U_ID, "@mtid", model.MT_ID, "@pid", model.P_ID, "@title", model.SD_Title, "@desc", model.SD_Description,
                "@flag", model.SD_Flag, "@price", model.SD_Price, "@unit", model.SD_Unit, "@small", model.SD_SmallNum,
                "@count", model.SD_CountNum, "@pay", model.SD_IsPayMent, "@date", model.SD_Date, "@end", model.SD_EndDate);
            return 1;
        }

        /// <summary>
        /// 会员修改自己的求购信息（按 SD_ID 与 U_ID）。
        /// </summary>
        public int Update(EDemand model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update i_Demand set MT_ID=@mtid, P_ID=@pid, SD_Title=@title, SD_Description=@desc, SD_Flag=@flag,"
                + " SD_Price=@price, SD_Unit=@unit, SD_SmallNum=@small, SD_CountNum=@count, SD_IsPayMent=@pay, SD_Date=@date, SD_EndDate=@end"
                + " where SD_ID=@id and U_ID=@uid",
                "@mtid", model.MT_ID, "@pid", model.P_ID, "@title", model.SD_Title, "@desc", model.SD_Description,
                "@flag", model.SD_Flag, "@price", model.SD_Price, "@unit", model.SD_Unit, "@small", model.SD_SmallNum,
                "@count", model.SD_CountNum, "@pay", model.SD_IsPayMent, "@date", model.SD_Date, "@end", model.SD_EndDate,
                "@id", model.SD_ID, "@uid", model.U_ID);
        }

        /// <summary>
        /// 一条求购信息（带加工类别名称）；没有时为 null 。
        /// </summary>
        public EDemand GetDataReader(long SD_ID)
        {
            return DbEntity.First<EDemand>(DbPublic.ExecuteSqlQuery(
                "select d.*, m.MT_Name from i_Demand d left join i_MachiningType m on m.MT_ID=d.MT_ID where d.SD_ID=@id", "@id", SD_ID));
        }

        /// <summary>
        /// 删除多条求购信息，ids 如 "1,2,3" 。
        /// </summary>
        public int Deletes(string ids)
        {
            return DbPublic.ExecuteSqlNoneQuery("delete from i_Demand where find_in_set(SD_ID, @ids)", "@ids", ids.Replace(" ", ""));
        }
    }
}
