using System.Data;

namespace BLL
{
    /// <summary>
    /// 模块的设置（config/module.config）：每个模块一项，有编号 id（b_Module 的 M_ID）、英文名 name（M_EName）、
    /// 页面目录 sename 与信息种类 items 。
    /// </summary>
    public class ModuleConfig
    {
        private readonly IDAL.IMOduleConfig dal = DALFactory.DataAccess.CreateModuleConfig();

        /// <summary>
        /// 全部设置，列为 id、name、sename、items 。
        /// </summary>
        public DataTable GetDataTable()
        {
            return dal.GetDataTable();
        }

        /// <summary>
        /// 英文名为 name 的模块的设置；没有时为 null 。
        /// </summary>
        public Model.ModuleConfigInfo GetInfo(string name)
        {
            return dal.GetInfo(name);
        }

        /// <summary>
        /// 编号为 id 的模块的设置；没有时为 null 。
        /// </summary>
        public Model.ModuleConfigInfo GetInfo(int id)
        {
            return dal.GetInfo(id);
        }

        public int Delete(int id)
        {
            return dal.Delete(id);
        }
    }
}
