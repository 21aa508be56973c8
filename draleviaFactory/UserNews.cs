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
            if (DbPublic.ExecuteScalar("select N_ID from u_News where U_ID=@uid and N_title=@title", "@uid", model.U_ID, "@title", model.N_title) != null)
                return -1;
            return DbPublic.ExecuteSqlNoneQuery("insert into u_News (U_ID, N_title, N_content) values (@uid, @title, @content)",
                "@uid", model.U_ID, "@title", model.N_title, "@content", model.N_content);
        }

        public static int editnew(Enews model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update u_News set N_title=@title, N_content=@content where N_ID=@id",
                "@title", model.N_title, "@content", model.N_content, "@id", model.N_ID);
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
