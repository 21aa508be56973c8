/*
 * Machining category tree. TypeTable supplies the shared list and edit calls, and this class adds
 * lookups by MT_ID.
 */
namespace BLL
{
    /// <summary>
    /// 加工类别。
    /// </summary>
    public class MachiningType : TypeTable<Model.MachiningTypeInfo, IDAL.IMachiningType>
    {
        /// <summary>
        /// Passes the DALFactory object up to TypeTable's dal field.
        /// </summary>
        public MachiningType() : base(DALFactory.DataAccess.CreateMachiningType()) { }

        public Model.MachiningTypeInfo GetMachiningType(long MT_ID)
        {
            return dal.GetMachiningType(MT_ID);
        }

        public string GetMachiningTypeName(long MT_ID)
        {
            return dal.GetMachiningTypeName(MT_ID);
        }
    }
}
