namespace IDAL
{
    /// <summary>
    /// Data access for MOduleConfig, created by DALFactory.DataAccess.
    /// </summary>
    public interface IMOduleConfig
    {
        System.Data.DataTable GetDataTable();
        Model.ModuleConfigInfo GetInfo(string name);
        Model.ModuleConfigInfo GetInfo(int id);
        int Delete(int id);
    }
}
