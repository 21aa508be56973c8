using System.Data;

namespace BLL
{
    /// <summary>
    /// 展会信息类别。
    /// </summary>
    public class ShowType
    {
        private readonly IDAL.IShowType dal = DALFactory.DataAccess.CreateShowType();

        public DataTable GetDataTable(string strWhere, string strOrder)
        {
            return dal.GetDataTable(strWhere, strOrder);
        }

        public Model.ShowTypeInfo GetShowType(long SHT_ID)
        {
            return dal.GetShowType(SHT_ID);
        }

        public string GetShowTypeName(long SHT_ID)
        {
            return dal.GetShowTypeName(SHT_ID);
        }

        /// <summary>
        /// 同一父类别下已有同名类别时返回 -1 。
        /// </summary>
        public int Insert(Model.ShowTypeInfo model)
        {
            return dal.Insert(model);
        }

        public int Update(Model.ShowTypeInfo model)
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
