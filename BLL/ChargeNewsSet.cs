/*
 * Creates the data-access object for paid-news settings and exposes no methods.
 */
namespace BLL
{
    /// <summary>
    /// 收费新闻设置。
    /// </summary>
    public class ChargeNewsSet
    {
        private readonly IDAL.IChargeNewsSet dal = DALFactory.DataAccess.CreateChargeNewsSet();
    }
}
