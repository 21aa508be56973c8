namespace IDAL
{
    /// <summary>
    /// Data access for Module, created by DALFactory.DataAccess.
    /// </summary>
    public interface IModule
    {
        System.Data.DataTable GetDataTable(int M_PID);
        Model.ModuleInfo GetInfo(int M_ID);
        int Delete(int M_ID);
        int UpdateState(int M_ID, bool state);
    }
}
