namespace draleviaFactory
{
    /// <summary>
    /// 会员收藏的一条信息（u_Favorite）：DescTabName 表中编号为 DescTabID 的行。
    /// </summary>
    public class EFavorite
    {
        public long U_ID { get; set; }
        public long DescTabID { get; set; }
        public string DescTabName { get; set; } = "";
    }
}
