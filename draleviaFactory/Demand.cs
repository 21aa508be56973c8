using System;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 求购信息（i_Demand）。
    /// </summary>
    public class Demand
    {
        const string Cols = "MT_ID,P_ID,SD_Title,SD_Description,SD_Flag,SD_Price,SD_Unit,SD_SmallNum,SD_CountNum,SD_IsPayMent,SD_Date,SD_EndDate";

        /// <summary>
        /// 发布求购信息，id 为新信息的编号；同一会员已发布过同标题的信息时返回 -1 。
        /// </summary>
        public int Add(EDemand model, out long id)
        {
            id = 0;
            if (DbEntity.Exists("i_Demand", model, "U_ID,SD_Title"))
                return -1;
            model.SD_PublishDate = DateTime.Now;
            id = DbEntity.Insert("i_Demand", model, "U_ID,SD_PublishDate," + Cols);
            return 1;
        }

        /// <summary>
        /// 会员修改自己的求购信息（按 SD_ID 与 U_ID）。
        /// </summary>
        public int Update(EDemand model)
        {
            return DbEntity.Update("i_Demand", model, Cols, "SD_ID,U_ID");
        }

        /// <summary>
        /// 一条求购信息（带加工类别名称）；没有时为 null 。
        /// </summary>
        public EDemand GetDataReader(long SD_ID)
        {
            return DbEntity.Get<EDemand>("select d.*, m.MT_Name from i_Demand d left join i_MachiningType m on m.MT_ID=d.MT_ID where d.SD_ID=@id", "@id", SD_ID);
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
