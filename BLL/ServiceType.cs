using System.Data;

namespace BLL
{
    /// <summary>
    /// 服务信息类别。
    /// </summary>
    public class ServiceType
    {
        private readonly IDAL.IServiceType dal = DALFactory.DataAccess.CreateServiceType();

        public DataTable GetDataTable(string strWhere, string strOrder)
        {
            return dal.GetDataTable(strWhere, strOrder);
        }

        public Model.ServiceTypeInfo GetServiceType(long ST_ID)
        {
            return dal.GetServiceType(ST_ID);
        }

        public string GetServiceTypeName(long ST_ID)
        {
            return dal.GetServiceTypeName(ST_ID);
        }

        /// <summary>
        /// 同一父类别下已有同名类别时返回 -1 。
        /// </summary>
        public int Insert(Model.ServiceTypeInfo model)
        {
            return dal.Insert(model);
        }

        public int Update(Model.ServiceTypeInfo model)
        {
            return dal.Update(model);
        }

        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }

        /// <summary>
        /// ids（"1,2,3"）下子类别的个数。
        /// </summary>
        public int IsHaveSonType(string ids)
        {
            return dal.IsHaveSonType(ids);
        }
    }
}
