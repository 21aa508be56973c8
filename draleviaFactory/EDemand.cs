namespace draleviaFactory
{
    /// <summary>
    /// 求购信息（i_Demand）；MT_ID 为加工类别，MT_Name 为其名称。
    /// </summary>
    public class EDemand : ESupplyDemand
    {
        public long MT_ID { get; set; }
        public string MT_Name { get; set; } = "";
    }
}
