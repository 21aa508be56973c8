/*
 * Demand posts in i_Demand with their machining type name, using the shared SupplyDemand logic
 * with this table, key and select.
 */
namespace draleviaFactory
{
    /// <summary>
    /// 求购信息（i_Demand），类别为加工类别。
    /// </summary>
    public class Demand : SupplyDemand<EDemand>
    {
        public Demand() : base("i_Demand", "MT_ID", "select s.*, m.MT_Name from i_Demand s left join i_MachiningType m on m.MT_ID=s.MT_ID") { }
    }
}
