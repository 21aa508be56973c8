namespace IDAL
{
    /// <summary>
    /// Data access for Keyword, created by DALFactory.DataAccess.
    /// </summary>
    public interface IKeyword
    {
        int Insert(Model.KeywordInfo model);
    }
}
