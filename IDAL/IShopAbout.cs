namespace IDAL
{
    /// <summary>
    /// Data access for ShopAbout, created by DALFactory.DataAccess.
    /// </summary>
    public interface IShopAbout
    {
        Model.ShopAboutInfo GetInfo(string templatepath, string name);
    }
}
