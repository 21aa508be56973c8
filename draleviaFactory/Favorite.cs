using System;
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
            if (Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from u_Favorite where U_ID=@uid and DescTabID=@id and DescTabName=@tab",
                "@uid", model.U_ID, "@id", model.DescTabID, "@tab", model.DescTabName)) > 0)
                return -1;
            DbEntity.Insert("u_Favorite", model, "U_ID,DescTabID,DescTabName");
            return 1;
        }

        /// <summary>删除编号（Fa_ID）为 "1,2,3" 的收藏，返回删除的条数。</summary>
        public int Deletes(string ids)
        {
            return DbPublic.ExecuteSqlNoneQuery("delete from u_Favorite where Fa_ID in (" + DbEntity.IdList(ids) + ")");
        }
    }
}
