using System.Data;

namespace IDAL
{
    /// <summary>
    /// Data access for Resume, created by DALFactory.DataAccess.
    /// </summary>
    public interface IResume
    {
        Model.Resume GetDataReader(long U_ID);
        int Update(Model.Resume model);
        int AddResume(long U_ID, long EI_ID);
        DataTable GetDatalist(long ER_ID);
        int UpdateLookTyep(long ER_ID, int lookType);
        int UpdateType(long ER_ID, int type);
        int Deletes(string ids);
    }
}
