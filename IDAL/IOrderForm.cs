namespace IDAL
{
    /// <summary>
    /// Data access for OrderForm, created by DALFactory.DataAccess.
    /// </summary>
    public interface IOrderForm
    {
    }
}
