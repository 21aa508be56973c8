namespace draleviaFactory
{
    /// <summary>
    /// 标签类别（b_LabelType），LT_ParentID 为 0 时是根类别。
    /// </summary>
    public class ELabelType
    {
        public int LT_ID { get; set; }
        public string LT_Name { get; set; }
    }
}
