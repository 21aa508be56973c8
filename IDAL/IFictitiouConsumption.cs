namespace IDAL
{
    /// <summary>
    /// Data access for FictitiouConsumption, created by DALFactory.DataAccess.
    /// </summary>
    public interface IFictitiouConsumption
    {
    }
}
