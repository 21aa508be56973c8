namespace IDAL
{
    /// <summary>
    /// Data access for HtmlSetURL, created by DALFactory.DataAccess.
    /// </summary>
    public interface IHtmlSetURL
    {
    }
}
