/*
 * Records the span of time a member holds a grade in u_UserGradeRelation and reads back the
 * member's newest span.
 */
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 会员所在等级的期限（u_UserGradeRelation）。
    /// </summary>
    public class UserGradeRelationFactory
    {
        /// <summary>新的期限；UGR_ID 是表的自增编号，不写入。</summary>
        public int add(EUserGradeRelationFactory model)
        {
            // An empty U_EndTime is stored as null. The amount comes from _U_Money, the field that
            // the read below fills through its alias.
            return DbPublic.ExecuteSqlNoneQuery("insert into u_UserGradeRelation (U_ID, U_BeginTime, U_EndTime, U_Money) values (@uid, @begin, @end, @money)",
                "@uid", model.U_ID, "@begin", model.U_BeginTime, "@end", model.U_EndTime == "" ? null : model.U_EndTime, "@money", model._U_Money);
        }

        /// <summary>该会员最近开通的等级期限；没有时为 null 。</summary>
        public static EUserGradeRelationFactory GetUserGradeRelationFactory(long U_ID)
        {
            // U_Money is read a second time under the alias _U_Money so that the entity field used
            // by add is filled; sorting by U_BeginTime descending puts the newest span first.
            return DbEntity.Get<EUserGradeRelationFactory>("select *, U_Money _U_Money from u_UserGradeRelation where U_ID=@id order by U_BeginTime desc", "@id", U_ID);
        }
    }
}
