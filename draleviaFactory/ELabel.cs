namespace draleviaFactory
{
    /// <summary>
    /// 模板标签（b_Label）。模板里写作 {XY_名称}；L_Content 形如 [名$值┆名$值...]，第一项的值是标签的种类。
    /// </summary>
    public class ELabel
    {
        public string L_Content { get; set; }
    }
}
