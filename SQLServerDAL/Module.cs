/*
 * Reads module rows from b_Module by parent or id, and deletes them or switches their M_State.
 */
using System.Data;
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 模块（b_Module）。
    /// </summary>
    public class Module : IDAL.IModule
    {
        public DataTable GetDataTable(int M_PID)
        {
            // Passing -1 returns every module; any other value returns only the children of that
            // M_PID. Rows are sorted by M_Order, then M_ID.
            return DbPublic.ExecuteSqlQuery("select * from b_Module where @pid=-1 or M_PID=@pid order by M_Order, M_ID", "@pid", M_PID);
        }

        public Model.ModuleInfo GetInfo(int M_ID)
        {
            return DbEntity.Get<Model.ModuleInfo>("select * from b_Module where M_ID=@id", "@id", M_ID);
        }

        public int Delete(int M_ID)
        {
            return DbPublic.ExecuteSqlNoneQuery("delete from b_Module where M_ID=@id", "@id", M_ID);
        }

        public int UpdateState(int M_ID, bool state)
        {
            // Returns the number of rows changed, which is 0 for an unknown M_ID.
            return DbPublic.ExecuteSqlNoneQuery("update b_Module set M_State=@state where M_ID=@id", "@state", state, "@id", M_ID);
        }
    }
}
