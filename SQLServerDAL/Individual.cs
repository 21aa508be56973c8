/*
 * Stores a member's personal profile in u_Individual and keeps the email on the matching u_User
 * row. Insert and Update both write the profile through DbEntity and then call SetEmail.
 * GetIndividual reads the profile back, joined with the member's email and with the province, city
 * and area names.
 */
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 个人会员的资料（u_Individual）；其中的邮箱存在会员（u_User）上。
    /// </summary>
    public class Individual : IDAL.IIndividual
    {
        /// <summary>
        /// These columns are written on both insert and update. Insert puts U_ID in front of them,
        /// while Update uses U_ID only as the key, so a profile's owner never changes.
        /// </summary>
        const string Cols = "UI_Name,UI_Sex,UI_Address,UI_Code,Province_ID,C_ID,A_ID,UI_Guohao,UI_Quhao,UI_Fenjihao,UI_LinkTelephone,UI_Mobil,UI_Postcode,UI_Flag";

        /// <summary>没有给出邮箱的调用者（企业会员的个人信息页）不改邮箱。</summary>
        static void SetEmail(Model.Individual model)
        {
            // Only an empty string skips the write; any other value replaces the email on the user
            // row with model.U_ID.
            if (model.U_Email != "")
                DbPublic.ExecuteSqlNoneQuery("update u_User set U_Email=@email where U_ID=@id", "@email", model.U_Email, "@id", model.U_ID);
        }

        public int Insert(Model.Individual model)
        {
            DbEntity.Insert("u_Individual", model, "U_ID," + Cols);
            SetEmail(model);
            // Always reports 1, whatever DbEntity.Insert returned.
            return 1;
        }

        public int Update(Model.Individual model)
        {
            // n is the row count from the update, and the email is written even when n is 0.
            int n = DbEntity.Update("u_Individual", model, Cols, "U_ID");
            SetEmail(model);
            return n;
        }

        /// <summary>资料与邮箱、省市区名称；没有资料时为 null 。</summary>
        public Model.Individual GetIndividual(long U_ID)
        {
            // The inner join to u_User drops profiles that have no user row. The left joins keep
            // the profile when a province, city or area id has no match, and leave that name
            // empty.
            return DbEntity.Get<Model.Individual>("select i.*, u.U_Email, p.Province_Name P_Name, c.C_Name, a.Area_Name A_Name from u_Individual i join u_User u on u.U_ID=i.U_ID"
                + " left join b_Province p on p.Province_ID=i.Province_ID left join b_City c on c.C_ID=i.C_ID left join b_Area a on a.Area_ID=i.A_ID where i.U_ID=@id", "@id", U_ID);
        }
    }
}
