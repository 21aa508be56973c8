namespace BLL
{
    /// <summary>
    /// 网店模板的说明。
    /// </summary>
    public class ShopAbout
    {
        private readonly IDAL.IShopAbout dal = DALFactory.DataAccess.CreateShopAbout();

        /// <summary>模板 templatepath 下网店模板 name 的说明。</summary>
        public Model.ShopAboutInfo GetInfo(string templatepath, string name)
        {
            return dal.GetInfo(templatepath, name);
        }
    }
}
