/*
 * A row of i_Post, carrying only the post name.
 */
namespace draleviaFactory
{
    /// <summary>
    /// 招聘岗位或岗位类别（i_Post）。
    /// </summary>
    public class ENPost
    {
        public string P_Name { get; set; } = "";
    }
}
