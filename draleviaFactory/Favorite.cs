/*
 * The member's favorites. Add refuses a second entry for the same member and target.
 */
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 收藏夹（u_Favorite）。
    /// </summary>
    public class Favorite
    {
        /// <summary>收藏；已收藏过时为 -1，否则为 1 。</summary>
        public int Add(EFavorite model)
        {
            if (DbEntity.Exists("u_Favorite", model, "U_ID,DescTabID,DescTabName"))
                return -1;
            // Only these three columns are written; Fa_ID isn't set here.
            DbEntity.Insert("u_Favorite", model, "U_ID,DescTabID,DescTabName");
            // Always 1 once the insert returns.
            return 1;
        }

        /// <summary>删除编号（Fa_ID）为 "1,2,3" 的收藏，返回删除的条数。</summary>
        public int Deletes(string ids)
        {
            // The comma list is passed through DbEntity.IdList before it joins the SQL.
            return DbPublic.ExecuteSqlNoneQuery("delete from u_Favorite where Fa_ID in (" + DbEntity.IdList(ids) + ")");
        }
    }
}
