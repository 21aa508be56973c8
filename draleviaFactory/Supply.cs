using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 供应信息（i_Supply），类别为产品类别。
    /// </summary>
    public class Supply : SupplyDemand<ESupply>
    {
        public Supply() : base("i_Supply", "PT_ID", "select s.*, p.PT_Name from i_Supply s left join b_ProductType p on p.PT_ID=s.PT_ID") { }

        /// <summary>
        /// 设置是否推荐。
        /// </summary>
        public int UpdateSD_Vouch(ESupply model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update i_Supply set SD_Vouch=@vouch where SD_ID=@id", "@vouch", model.SD_Vouch, "@id", model.SD_ID);
        }
    }
}
