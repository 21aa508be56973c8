using System.Data;

namespace BLL
{
    /// <summary>
    /// 加工类别。
    /// </summary>
    public class MachiningType
    {
        private readonly IDAL.IMachiningType dal = DALFactory.DataAccess.CreateMachiningType();

        public DataTable GetDataTable(string strWhere, string strOrder)
        {
            return dal.GetDataTable(strWhere, strOrder);
        }

        public Model.MachiningTypeInfo GetMachiningType(long MT_ID)
        {
            return dal.GetMachiningType(MT_ID);
        }

        public string GetMachiningTypeName(long MT_ID)
        {
            return dal.GetMachiningTypeName(MT_ID);
        }

        public int Insert(Model.MachiningTypeInfo model)
        {
            return dal.Insert(model);
        }

        public int Update(Model.MachiningTypeInfo model)
        {
            return dal.Update(model);
        }

        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }

        public int IsHaveSonType(string ids)
        {
            return dal.IsHaveSonType(ids);
        }
    }
}
