using System.Data;

namespace BLL
{
    /// <summary>
    /// 网站的模块（b_Module）：基本模块 M_PID 为 0，子模块的 M_PID 是它所属的基本模块；M_State 为模块是否启用。
    /// </summary>
    public class Module
    {
        private readonly IDAL.IModule dal = DALFactory.DataAccess.CreateModule();

        /// <summary>
        /// M_PID 下的子模块；M_PID 为 -1 时是全部模块。按 M_Order 排序。
        /// </summary>
        public DataTable GetDataTable(int M_PID)
        {
            return dal.GetDataTable(M_PID);
        }

        /// <summary>
        /// 模块；没有时为 null 。
        /// </summary>
        public Model.ModuleInfo GetInfo(int M_ID)
        {
            return dal.GetInfo(M_ID);
        }

        public int Delete(int M_ID)
        {
            return dal.Delete(M_ID);
        }

        /// <summary>
        /// 启用（true）或停止模块。
        /// </summary>
        public int UpdateState(int M_ID, bool state)
        {
            return dal.UpdateState(M_ID, state);
        }
    }
}
