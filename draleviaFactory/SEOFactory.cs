using System;
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 频道首页的 SEO 设置（b_IndexSEO），每个 M_ID 一行。
    /// </summary>
    public class SEOFactory
    {
        /// <summary>
        /// M_ID 的设置；没有时为 null 。
        /// </summary>
        public static EIndexSEO GetInfo(int M_ID)
        {
            DataTable dt = DbPublic.ExecuteSqlQuery("select * from b_IndexSEO where M_ID=@id", "@id", M_ID);
            if (dt.Rows.Count == 0)
                return null;
            DataRow r = dt.Rows[0];
            EIndexSEO model = new EIndexSEO();
            model.IS_ID = Convert.ToInt32(r["IS_ID"]);
            model.M_ID = Convert.ToInt32(r["M_ID"]);
            model.IS_Title = r["IS_Title"].ToString();
            model.IS_KW = r["IS_KW"].ToString();
            model.IS_DSP = r["IS_DSP"].ToString();
            model.IS_Nav = r["IS_Nav"].ToString();
            model.IS_Robots = Convert.ToBoolean(r["IS_Robots"]);
            return model;
        }

        public static int Add(EIndexSEO model)
        {
            return DbPublic.ExecuteSqlNoneQuery("insert into b_IndexSEO (M_ID, IS_Title, IS_KW, IS_DSP, IS_Nav, IS_Robots) values (@mid, @title, @kw, @dsp, @nav, @robots)",
                "@mid", model.M_ID, "@title", model.IS_Title, "@kw", model.IS_KW, "@dsp", model.IS_DSP, "@nav", model.IS_Nav, "@robots", model.IS_Robots);
        }

        public static int update(EIndexSEO model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update b_IndexSEO set M_ID=@mid, IS_Title=@title, IS_KW=@kw, IS_DSP=@dsp, IS_Nav=@nav, IS_Robots=@robots where IS_ID=@id",
                "@mid", model.M_ID, "@title", model.IS_Title, "@kw", model.IS_KW, "@dsp", model.IS_DSP, "@nav", model.IS_Nav, "@robots", model.IS_Robots, "@id", model.IS_ID);
        }
    }
}
