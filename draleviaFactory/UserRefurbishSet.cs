/*
 * Tracks refresh activity per member and listing in u_UserRefurbishSet. add opens a record and
 * update builds on it. The getters find a record either by member, listing and type or by R_ID.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 会员刷新信息的记录（u_UserRefurbishSet），用来限制一段时间内的刷新次数与条数。
    /// </summary>
    public class UserRefurbishSet
    {
        public static int add(EUserRefurbishSet model)
        {
            DbEntity.Insert("u_UserRefurbishSet", model, "U_ID,S_ID,S_Type,S_Bdate,S_Edate,S_Cnum,S_Tnum");
            return 1;
        }

        /// <summary>
        /// 又一次刷新：次数加上 S_Cnum，记下时间与这次的条数。
        /// </summary>
        public static int update(EUserRefurbishSet model)
        {
            // S_Cnum accumulates while S_Tnum and both dates are overwritten. For example, a
            // record at S_Cnum 3 updated with S_Cnum 1 ends at 4, and S_Tnum keeps only the latest
            // count.
            return DbPublic.ExecuteSqlNoneQuery(
                "update u_UserRefurbishSet set S_Bdate=@bdate, S_Edate=@edate, S_Cnum=S_Cnum+@cnum, S_Tnum=@tnum where R_ID=@id",
                "@bdate", model.S_Bdate, "@edate", model.S_Edate, "@cnum", model.S_Cnum, "@tnum", model.S_Tnum, "@id", model.R_ID);
        }

        /// <summary>
        /// 会员 U_ID 对 S_Type 类信息 S_ID 的刷新记录。
        /// </summary>
        public static DataTable getdatatable(long U_ID, long S_ID, string S_Type)
        {
            // All three keys must match; S_Type separates listings of different kinds that share
            // an S_ID.
            return DbPublic.ExecuteSqlQuery("select * from u_UserRefurbishSet where U_ID=@uid and S_ID=@sid and S_Type=@type",
                "@uid", U_ID, "@sid", S_ID, "@type", S_Type);
        }

        /// <summary>
        /// 一条刷新记录；没有时为 null 。
        /// </summary>
        public EUserRefurbishSet getbishSet(long R_ID)
        {
            return DbEntity.Get<EUserRefurbishSet>("select * from u_UserRefurbishSet where R_ID=@id", "@id", R_ID);
        }

        public static int Delete(string R_ID)
        {
            // R_ID arrives as a string and is bound as a parameter, so only the row whose id
            // equals it is removed.
            return DbPublic.ExecuteSqlNoneQuery("delete from u_UserRefurbishSet where R_ID=@id", "@id", R_ID);
        }
    }
}
