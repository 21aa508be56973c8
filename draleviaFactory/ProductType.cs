using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 产品类别（b_ProductType），按 PT_ParentID 成树，顶级为 0；M_ID 为所属模块。
    /// </summary>
    public class ProductType
    {
        /// <summary>
        /// 一个类别；没有时为空的实体。
        /// </summary>
        public EProductType GetDataReader(long PT_ID)
        {
            return DbEntity.Get<EProductType>("select * from b_ProductType where PT_ID=@id", "@id", PT_ID)
                ?? new EProductType();
        }

        /// <summary>
        /// PT_ParentID 的子类别；-1 时为全部类别。
        /// </summary>
        public DataTable GetDataTable(long PT_ParentID)
        {
            return DbPublic.ExecuteSqlQuery("select * from b_ProductType where @pid=-1 or PT_ParentID=@pid order by PT_ID", "@pid", PT_ParentID);
        }

        /// <summary>
        /// 模块 M_ID 中 PT_ParentID 的子类别。
        /// </summary>
        public DataTable GetDataTable(long PT_ParentID, int M_ID)
        {
            return DbPublic.ExecuteSqlQuery("select * from b_ProductType where PT_ParentID=@pid and M_ID=@mid order by PT_ID", "@pid", PT_ParentID, "@mid", M_ID);
        }
    }
}
