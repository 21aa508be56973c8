/*
 * Reads job posts from i_Post: either the rows under one parent or the name of a single post. Both
 * calls go through DbPublic with bound parameters, and the shared @pid=-1 test lets one query
 * serve both one category and the whole table.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 招聘岗位（i_Post），两级：P_ParentID 为 0 的是岗位类别，其下是岗位。
    /// </summary>
    public class Post
    {
        /// <summary>
        /// P_ParentID 下的岗位；-1 为全部。
        /// </summary>
        public DataTable GetDataTable(int P_ParentID)
        {
            // When P_ParentID is -1 the first test is true for every row, so the whole table is
            // returned; passing 0 returns only the categories.
            return DbPublic.ExecuteSqlQuery("select * from i_Post where @pid=-1 or P_ParentID=@pid order by P_ID", "@pid", P_ParentID);
        }

        /// <summary>
        /// 没有该岗位时返回空的实体。
        /// </summary>
        public static ENPost GetInfo(int P_ID)
        {
            ENPost model = new ENPost();
            object o = DbPublic.ExecuteScalar("select P_Name from i_Post where P_ID=@id", "@id", P_ID);
            if (o != null)
                model.P_Name = o.ToString();
            return model;
        }
    }
}
