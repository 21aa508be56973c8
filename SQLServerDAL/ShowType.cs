/*
 * Wraps TypeTable for exhibition categories with prefix SHT, so the inherited queries use SHT_ID,
 * SHT_Name and SHT_ParentID.
 */
namespace SQLServerDAL
{
    /// <summary>
    /// 展会信息类别（i_ShowType），树形：SHT_ParentID 为 0 的是顶级类别。
    /// </summary>
    public class ShowType : TypeTable<Model.ShowTypeInfo>, IDAL.IShowType
    {
        public ShowType() : base("i_ShowType", "SHT") { }

        public Model.ShowTypeInfo GetShowType(long SHT_ID)
        {
            // An unknown id gives an empty entity rather than null.
            return Get(SHT_ID);
        }

        public string GetShowTypeName(long SHT_ID)
        {
            return Name(SHT_ID);
        }
    }
}
