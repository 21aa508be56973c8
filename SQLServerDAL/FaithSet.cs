using System.Data;
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 诚信（违规扣分）设置（b_FaithSet，一行）：一般违规扣虚拟货币 BF_ErrMoney、诚信值 BF_ErrFath，
    /// 严重违规扣诚信值 BF_Fath、虚拟货币 BF_Money 。
    /// </summary>
    public class FaithSet : IDAL.IFaithSet
    {
        public DataTable getdatatable()
        {
            return DbPublic.ExecuteSqlQuery("select * from b_FaithSet order by BF_ID");
        }
    }
}
