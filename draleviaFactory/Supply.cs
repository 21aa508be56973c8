/*
 * Binds the shared supply and demand code to i_Supply, with PT_ID as the category column and a
 * select that joins b_ProductType for PT_Name.
 */
namespace draleviaFactory
{
    /// <summary>
    /// 供应信息（i_Supply），类别为产品类别。
    /// </summary>
    public class Supply : SupplyDemand<ESupply>
    {
        public Supply() : base("i_Supply", "PT_ID", "select s.*, p.PT_Name from i_Supply s left join b_ProductType p on p.PT_ID=s.PT_ID") { }
    }
}
