/*
 * Reads the site settings, and changes one setting at a time by node name through the data-access
 * object.
 */
namespace BLL
{
    /// <summary>
    /// 网站配置。
    /// </summary>
    public class WebConfig
    {
        private readonly IDAL.IWebConfig dal = DALFactory.DataAccess.CreateWebConfig();

        public Model.WebConfigInfo GetWebConfigInfo()
        {
            return dal.GetWebConfigInfo();
        }

        /// <summary>
        /// Overwrites the setting named nodeName with value. Nothing is returned.
        /// </summary>
        public void UpdateNode(string nodeName, string value)
        {
            dal.UpdateNode(nodeName, value);
        }
    }
}
