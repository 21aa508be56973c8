/*
 * Wraps TypeTable for service categories with prefix ST, so the inherited queries use ST_ID,
 * ST_Name and ST_ParentID.
 */
namespace SQLServerDAL
{
    /// <summary>
    /// 服务信息类别（i_ServiceType），树形：ST_ParentID 为 0 的是顶级类别。
    /// </summary>
    public class ServiceType : TypeTable<Model.ServiceTypeInfo>, IDAL.IServiceType
    {
        public ServiceType() : base("i_ServiceType", "ST") { }

        public Model.ServiceTypeInfo GetServiceType(long ST_ID)
        {
            // An unknown id gives an empty entity rather than null.
            return Get(ST_ID);
        }

        public string GetServiceTypeName(long ST_ID)
        {
            return Name(ST_ID);
        }
    }
}
