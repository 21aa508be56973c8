/*
 * Inserts, updates and reads personal member profiles, keyed by member id U_ID. Each call goes
 * straight to the data-access object.
 */
namespace BLL
{
    /// <summary>
    /// 个人会员的资料。
    /// </summary>
    public class Individual
    {
        private readonly IDAL.IIndividual dal = DALFactory.DataAccess.CreateIndividual();

        public int Insert(Model.Individual model)
        {
            return dal.Insert(model);
        }

        public int Update(Model.Individual model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// Reads the profile together with the joined email address and the area names.
        /// </summary>
        public Model.Individual GetIndividual(long U_ID)
        {
            return dal.GetIndividual(U_ID);
        }
    }
}
