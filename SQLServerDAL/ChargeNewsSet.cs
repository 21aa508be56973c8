namespace SQLServerDAL
{
    /// <summary>
    /// 收费新闻设置（n_ChargeNewsSet）；ChargeNews 读它。
    /// </summary>
    public class ChargeNewsSet : IDAL.IChargeNewsSet
    {
    }
}
