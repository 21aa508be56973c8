/*
 * Reads and writes the permission row of a member grade in b_UserGradePopedom, and joins
 * b_UserGrade to add the grade name.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 会员等级的权限（b_UserGradePopedom）。
    /// </summary>
    public class UserGradePopedomFactory
    {
        /// <summary>
        /// These columns are written on both insert and update; UG_ID is added only on insert, so
        /// an update cannot move permissions to another grade.
        /// </summary>
        const string Cols = "UGP_IsShop,UGP_IsMessage,UGP_IsLinkMathod,UGP_RefurbishTime,UGP_RefubishTimes,UGP_RefubishNum";

        /// <summary>该等级的权限与等级名称 UG_Name 。</summary>
        public DataTable getdatatable(int UG_ID)
        {
            // Because the join is inner, a permission row whose grade is missing from b_UserGrade
            // is not returned.
            return DbPublic.ExecuteSqlQuery("select p.*, g.UG_Name from b_UserGradePopedom p join b_UserGrade g on g.UG_ID=p.UG_ID where p.UG_ID=@id", "@id", UG_ID);
        }

        public int AddUserGradePopedom(EUserGradePopedomFactory model)
        {
            DbEntity.Insert("b_UserGradePopedom", model, "UG_ID," + Cols);
            // Always returns 1.
            return 1;
        }

        public int UpdateUserGradePopedom(EUserGradePopedomFactory model)
        {
            return DbEntity.Update("b_UserGradePopedom", model, Cols, "UGP_ID");
        }
    }
}
