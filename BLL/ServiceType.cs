/*
 * Service category tree. TypeTable supplies the shared list and edit calls, and this class adds
 * lookups by ST_ID.
 */
namespace BLL
{
    /// <summary>
    /// 服务信息类别。
    /// </summary>
    public class ServiceType : TypeTable<Model.ServiceTypeInfo, IDAL.IServiceType>
    {
        /// <summary>
        /// Passes the DALFactory object up to TypeTable's dal field.
        /// </summary>
        public ServiceType() : base(DALFactory.DataAccess.CreateServiceType()) { }

        public Model.ServiceTypeInfo GetServiceType(long ST_ID)
        {
            return dal.GetServiceType(ST_ID);
        }

        public string GetServiceTypeName(long ST_ID)
        {
            return dal.GetServiceTypeName(ST_ID);
        }
    }
}
