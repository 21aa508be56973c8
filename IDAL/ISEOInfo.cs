namespace IDAL
{
    /// <summary>
    /// Data access for SEOInfo, created by DALFactory.DataAccess.
    /// </summary>
    public interface ISEOInfo
    {
        Model.SEOInfoInfo GetSEOInfoInfo(int M_ID);
    }
}
