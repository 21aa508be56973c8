namespace IDAL
{
    /// <summary>
    /// Data access for NewsDiscuss, created by DALFactory.DataAccess.
    /// </summary>
    public interface INewsDiscuss
    {
        System.Data.DataTable GetTopDataTable(string NS_ID, string strWhere, string fields, int top);
        int Insert(Model.NewsDiscussInfo model);
    }
}
