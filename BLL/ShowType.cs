/*
 * Exhibition category tree. TypeTable supplies the shared list and edit calls, and this class adds
 * lookups by SHT_ID.
 */
namespace BLL
{
    /// <summary>
    /// 展会信息类别。
    /// </summary>
    public class ShowType : TypeTable<Model.ShowTypeInfo, IDAL.IShowType>
    {
        /// <summary>
        /// Passes the DALFactory object up to TypeTable's dal field.
        /// </summary>
        public ShowType() : base(DALFactory.DataAccess.CreateShowType()) { }

        public Model.ShowTypeInfo GetShowType(long SHT_ID)
        {
            return dal.GetShowType(SHT_ID);
        }

        public string GetShowTypeName(long SHT_ID)
        {
            return dal.GetShowTypeName(SHT_ID);
        }
    }
}
