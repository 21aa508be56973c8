/*
 * Keeps one resume per member in u_Resume. It is saved by trying an update and inserting when
 * nothing matched, so the first save creates it. Job applications live in u_JobResume: AddResume
 * refuses a second application by the same member to the same job, and the other methods read,
 * mark or delete applications by ER_ID.
 */
using System;
using System.Data;
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 简历（u_Resume，每个会员一份）与投递的职位申请（u_JobResume：ER_ID，申请人 U_ID，职位 EI_ID，
    /// 处理状态 RE_Estate，查看状态 RE_LookType：1 未查看，2 已查看）。
    /// </summary>
    public class Resume : IDAL.IResume
    {
        /// <summary>
        /// U_ID is the key on update and is added in front of these columns on insert.
        /// </summary>
        const string Cols = "RE_School,RE_Speciality,RE_Schoolage,RE_Gyear,RE_Gmonth,RE_gradate,RE_JobYear,RE_Experience,RE_Intentjob,RE_Intentpay,RE_Intentadd,RE_Resume";

        /// <summary>该会员的简历；没有时为 null 。</summary>
        public Model.Resume GetDataReader(long U_ID)
        {
            return DbEntity.Get<Model.Resume>("select * from u_Resume where U_ID=@id", "@id", U_ID);
        }

        /// <summary>保存简历，还没有简历时新建。</summary>
        public int Update(Model.Resume model)
        {
            // n is 0 when the member has no resume row yet.
            int n = DbEntity.Update("u_Resume", model, Cols, "U_ID");
            if (n == 0)
            {
                DbEntity.Insert("u_Resume", model, "U_ID," + Cols);
                // The insert's own result is ignored, and the save is reported as 1.
                n = 1;
            }
            return n;
        }

        /// <summary>向职位投递简历；已投递过该职位时为 -1 。</summary>
        public int AddResume(long U_ID, long EI_ID)
        {
            // A count check comes before the insert. Returning -1 lets callers tell an existing
            // application apart from an insert that wrote nothing (0).
            if (Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from u_JobResume where U_ID=@uid and EI_ID=@eid", "@uid", U_ID, "@eid", EI_ID)) > 0)
                return -1;
            return DbPublic.ExecuteSqlNoneQuery("insert into u_JobResume (U_ID, EI_ID) values (@uid, @eid)", "@uid", U_ID, "@eid", EI_ID);
        }

        public DataTable GetDatalist(long ER_ID)
        {
            return DbPublic.ExecuteSqlQuery("select * from u_JobResume where ER_ID=@id", "@id", ER_ID);
        }

        public int UpdateLookTyep(long ER_ID, int lookType)
        {
            // Returns the number of rows changed, which is 0 for an unknown ER_ID; the value is
            // stored as given.
            return DbPublic.ExecuteSqlNoneQuery("update u_JobResume set RE_LookType=@n where ER_ID=@id", "@n", lookType, "@id", ER_ID);
        }

        public int UpdateType(long ER_ID, int type)
        {
            // Stores RE_Estate as given and returns the number of rows changed.
            return DbPublic.ExecuteSqlNoneQuery("update u_JobResume set RE_Estate=@n where ER_ID=@id", "@n", type, "@id", ER_ID);
        }

        /// <summary>删除编号（ER_ID）为 "1,2,3" 的申请。</summary>
        public int Deletes(string ids)
        {
            // ids go through DbEntity.IdList before being placed in the in (...) list; the result
            // is the number of applications removed.
            return DbPublic.ExecuteSqlNoneQuery("delete from u_JobResume where ER_ID in (" + DbEntity.IdList(ids) + ")");
        }
    }
}
