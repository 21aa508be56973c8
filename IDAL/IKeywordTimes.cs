namespace IDAL
{
    /// <summary>
    /// Data access for KeywordTimes, created by DALFactory.DataAccess.
    /// </summary>
    public interface IKeywordTimes
    {
    }
}
