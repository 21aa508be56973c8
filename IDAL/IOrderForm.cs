namespace IDAL
{
    /// <summary>
    /// Data access for OrderForm, created by DALFactory.DataAccess.
    /// </summary>
    public interface IOrderForm
    {
        int Insert(out long OF_ID, Model.o_OrderForm model);
        Model.o_OrderForm GetDataReader(long OF_ID);
        int Update(Model.o_OrderForm model);
        int Refresh(long U_ID);
    }
}
