/*
 * Writes and reads job postings. Add and Update share the Cols list, so both touch the same
 * columns. U_ID is only written on insert and is part of the key on update. Single reads come from
 * a table or view the caller names, or from uv_engage_city_post.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 招聘信息（i_engageinfo）。带地区、岗位与审核信息的读视图 uv_engage_city_post 。
    /// </summary>
    public class Engageinfo
    {
        /// <summary>
        /// U_ID, EI_Puach, EI_ClickNum and EI_AddDate are left out, so edits can't change the
        /// owner, on/off state, clicks or date.
        /// </summary>
        const string Cols = "P_ID,Province_ID,C_ID,Area_ID,EI_Job,EI_Branch,EI_Type,EI_Request,EI_Pay,EI_Eb,EI_Age,EI_Sex,EI_Experience,EI_Nationality,EI_Number,EI_EndDate";

        /// <summary>
        /// 该会员已发布过同职位名的招聘信息时返回 -1 ，否则新增并返回 1 。
        /// </summary>
        public int Add(Eengageinfo model, ref long EI_ID)
        {
            // The check and the insert are two separate calls.
            if (DbEntity.Exists("i_engageinfo", model, "U_ID,EI_Job"))
                return -1;
            EI_ID = DbEntity.Insert("i_engageinfo", model, "U_ID," + Cols);
            return 1;
        }

        /// <summary>
        /// 修改会员自己的招聘信息。
        /// </summary>
        public int Update(Eengageinfo model)
        {
            // Matching on both EI_ID and U_ID means a posting id owned by another member updates
            // nothing.
            return DbEntity.Update("i_engageinfo", model, Cols, "EI_ID,U_ID");
        }

        /// <summary>
        /// Deletes every posting whose EI_ID is in the comma list "1,2,3", with the list passed
        /// through DbEntity.IdList first; returns the rows affected.
        /// </summary>
        public int Deletes(string ids)
        {
            return DbPublic.ExecuteSqlNoneQuery("delete from i_engageinfo where EI_ID in (" + DbEntity.IdList(ids) + ")");
        }

        /// <summary>
        /// 从 tableName（表或视图，如 uv_engage_city_post）读出一条招聘信息；没有时返回 null 。
        /// </summary>
        public Eengageinfo GetDataReaderInfo(long EI_ID, string tableName)
        {
            // tableName is joined into the SQL text as given; only the id is a parameter.
            return DbEntity.Get<Eengageinfo>("select * from " + tableName + " where EI_ID=@id", "@id", EI_ID);
        }

        /// <summary>
        /// 一条招聘信息连同省、市、区与岗位的编号和名称。
        /// </summary>
        public DataTable GetDatatable(long EI_ID)
        {
            return DbPublic.ExecuteSqlQuery("select * from uv_engage_city_post where EI_ID=@id", "@id", EI_ID);
        }

        /// <summary>
        /// strWhere goes straight after the view name, so it must start with "where" or be empty.
        /// </summary>
        public static DataTable GetDatatable(string strWhere)
        {
            return DbPublic.ExecuteSqlQuery("select * from uv_engage_city_post " + strWhere);
        }
    }
}
