/*
 * Shows one news item from a member's shop, chosen by the n_id query value. It reads the item
 * through a data reader, then looks up its author's account by the U_ID on that row. From the
 * account it derives the grade icon, profile, membership years and shop flag, the same way the
 * showroom page does. Nothing loads without n_id, and errors are logged under "index".
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draleviaFactory;
using draleviaCommon;
using BLL;
using Model;
namespace talveTro.shop
{
    /// <summary>
    /// newsinfo 的摘要说明
    /// </summary>
    public class newsinfo : draleviaFactory.BasePage
    {
        public EUserInfo eui = new EUserInfo();
        public EUser eu = new EUser();
        public Enews en = new Enews();
        public string year = "";
        public string isshop = "";
        public string linktype = "";
        public string gradeimgurl = "";
        public newsinfo()
        {
            try
            {
                if (XYRequest.GetQueryString("n_id") != "")
                {
                    this.Onloadevents = "GetClickNum();";
                    UserNews news = new UserNews();
                    // n_id is parsed as Int32, so a non-numeric value throws and is logged.
                    IDataReader dr = news.getreader(Convert.ToInt32(XYRequest.GetQueryString("n_id")));
                    // Only the first row is read, and the reader is closed before the author
                    // lookups run.
                    if (dr.Read())
                    {
                        en.N_content = dr["N_content"].ToString();
                        en.N_title = dr["N_Title"].ToString();
                        en.U_ID = Convert.ToInt64(dr["U_ID"].ToString());
                        // The Addtime column is converted through its string form into N_AddTime.
                        en.N_AddTime = Convert.ToDateTime(dr["Addtime"].ToString());
                    }
                    dr.Close();
                    UserReg reg = new UserReg();
                    // The author is found by the U_ID read from the news row; if no row was read,
                    // en.U_ID keeps the value from new Enews().
                    eu = reg.Getuser(en.U_ID);
                    year = Utils.GetYear(eu.U_RegDate, System.DateTime.Now);
                    DataTable dtgrade = UserGreadFactory.GetDataTable(" where UG_ID=" + eu.UG_ID, "");
                    if (dtgrade.Rows.Count > 0)
                    {
                        gradeimgurl = dtgrade.Rows[0]["S_URL"].ToString() + dtgrade.Rows[0]["At_Path"].ToString();
                    }
                    UserInfo ui = new UserInfo();
                    eui = ui.GetEUserInfo(eu.U_ID);
                    // UGP_IsShop counts as true in any letter case and gives "1"; anything else
                    // gives "0".
                    if (eu.UGP_IsShop.ToString().ToLower() == "true")
                    {
                        isshop = "1";
                    }
                    else
                    {
                        isshop = "0";
                    }
                }

            }
            catch (Exception e)
            {
                ErrMessage.WriteErrFile(e, "index");
            }
        }
    }
}
