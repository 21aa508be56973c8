namespace IDAL
{
    /// <summary>
    /// Data access for Individual, created by DALFactory.DataAccess.
    /// </summary>
    public interface IIndividual
    {
    }
}
