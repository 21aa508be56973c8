namespace IDAL
{
    /// <summary>
    /// Data access for WebConfig, created by DALFactory.DataAccess.
    /// </summary>
    public interface IWebConfig
    {
        Model.WebConfigInfo GetWebConfigInfo();
        void UpdateNode(string nodeName, string value);
    }
}
