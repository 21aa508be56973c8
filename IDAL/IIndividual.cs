namespace IDAL
{
    /// <summary>
    /// Data access for Individual, created by DALFactory.DataAccess.
    /// </summary>
    public interface IIndividual
    {
        int Insert(Model.Individual model);
        int Update(Model.Individual model);
        Model.Individual GetIndividual(long U_ID);
    }
}
