/*
 * Reads and writes member company news rows in u_News through the shared DbEntity and DbPublic
 * helpers. Edits are matched on both N_ID and U_ID.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 会员公司的动态（u_News）。
    /// </summary>
    public class UserNews
    {
        /// <summary>
        /// 该会员已发布过同标题的动态时返回 -1 ，否则新增并返回 1 。
        /// </summary>
        public static int Addnews(Enews model)
        {
            // The duplicate check matches U_ID and N_title together, so different members may
            // reuse a title.
            if (DbEntity.Exists("u_News", model, "U_ID,N_title"))
                return -1;
            DbEntity.Insert("u_News", model, "U_ID,N_title,N_content");
            return 1;
        }

        /// <summary>
        /// 修改会员自己的动态（N_ID 与 U_ID 都相符），返回修改的条数。
        /// </summary>
        public static int editnew(Enews model)
        {
            return DbEntity.Update("u_News", model, "N_title,N_content", "N_ID,U_ID");
        }

        /// <summary>
        /// 一条动态（N_ID、U_ID、N_title、N_content、Addtime）；读完须关闭。
        /// </summary>
        public IDataReader getreader(int N_ID)
        {
            return DbPublic.ExecuteReader("select * from u_News where N_ID=@id", "@id", N_ID);
        }
    }
}
