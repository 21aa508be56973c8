/*
 * Reads the whole penalty settings table through the data-access object. It takes no filter or
 * sort argument.
 */
using System.Data;

namespace BLL
{
    /// <summary>
    /// 诚信（违规扣分）设置，审核判为违规时按它扣会员的虚拟货币和诚信值。
    /// </summary>
    public class FaithSet
    {
        private readonly IDAL.IFaithSet dal = DALFactory.DataAccess.CreateFaithSet();

        public DataTable getdatatable()
        {
            return dal.getdatatable();
        }
    }
}
