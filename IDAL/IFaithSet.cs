using System.Data;

namespace IDAL
{
    /// <summary>
    /// Data access for FaithSet, created by DALFactory.DataAccess.
    /// </summary>
    public interface IFaithSet
    {
        DataTable getdatatable();
    }
}
