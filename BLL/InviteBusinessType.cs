using System.Data;

namespace BLL
{
    /// <summary>
    /// 招商代理类别。
    /// </summary>
    public class InviteBusinessType
    {
        private readonly IDAL.IInviteBusinessType dal = DALFactory.DataAccess.CreateInviteBusinessType();

        public DataTable GetDataTable(string strWhere, string strOrder)
        {
            return dal.GetDataTable(strWhere, strOrder);
        }

        public Model.InviteBusinessTypeInfo GetInviteBusinessType(long IT_ID)
        {
            return dal.GetInviteBusinessType(IT_ID);
        }

        public string GetInviteBusinessTypeName(long IT_ID)
        {
            return dal.GetInviteBusinessTypeName(IT_ID);
        }

        /// <summary>
        /// 同一父类别下已有同名类别时返回 -1 。
        /// </summary>
        public int Insert(Model.InviteBusinessTypeInfo model)
        {
            return dal.Insert(model);
        }

        public int Update(Model.InviteBusinessTypeInfo model)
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
