/*
 * Shows the signed-in user's personal profile, using the user id read from the U_ID cookie. The
 * constructor first loads the account name from the registration table. On a non-post request it
 * also loads the individual record and flattens it into public string fields. The phone parts are
 * joined with hyphens, and the sex flag becomes both a salutation and a "1"/"2" code. The region
 * names are joined as province-city-area. Any failure is written to the "person" error log and
 * does not reach the caller.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using BLL;
using Model;
using draleviaCommon;
using draleviaFactory;

namespace talveTro.person
{
    /// <summary>
    /// individuallist 的摘要说明
    /// </summary>
    public class individuallist : BasePage
    {
        /// <summary>
        /// Holds the individual record. It is overwritten by the lookup result, so it can be null
        /// after a failed lookup.
        /// </summary>
        protected Model.Individual Ind = new Model.Individual();
        public string name = "";//姓名
        public string sex = "";//性别
        public string phone = "";//电话
        public string mobil = "";//手机
        public string address = "";//地址
        public string code = "";//地区
        public string postcode = "";
        public string ui_name = "";
        public string area = "";
        public string uemail = "";
        public individuallist()
        {
           
            try
            {
                this.pagetitle = "查看个人信息";
                TabName = "u_Individual";
                Onloadevents = " setuiname();";
                // With no U_ID cookie nothing is loaded, and every string field keeps its empty
                // default.
                if (Utils.GetCookie("U_ID") != "")
                {
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    UserReg bll = new UserReg();
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    DataTable dt = bll.getdatatable(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // The account name is taken only when exactly one row matches. Zero or several
                    // rows leave username unchanged.
                    if (dt.Rows.Count == 1)
                    {
                        username = dt.Rows[0]["U_Name"].ToString();
                    }
                    if (!XYRequest.IsPost())
                    {
                        BLL.Individual Individual = new BLL.Individual();
                        Int64 iduid = Convert.ToInt64(Utils.GetCookie("U_ID"));
                        Ind = Individual.GetIndividual(iduid);
                        if (Ind != null)
                        {
                            uname = Ind.UI_Name.ToString();
                            // True gives the salutation for men and code "1". False gives the one
                            // for women and code "2".
                            if (Ind.UI_Sex)
                            {
                                usex = "先生";
                            }
                            else
                            {
                                usex = "女士";
                            }
                            name = Ind.UI_Name;
                            if (Ind.UI_Sex)
                            {
                                sex = "1";
                            }
                            else
                            {
                                sex = "2";
                            }
                            // Each non-empty part adds its own hyphen. For example, 86, 10,
                            // 12345678 and extension 8 give "86-10-12345678-8". An empty number
                            // with 86 and 10 and no extension gives "86-10-".
                            if (Ind.UI_Guohao != "")
                            {
                                phone = Ind.UI_Guohao + "-";
                            }
                            if (Ind.UI_Quhao != "")
                            {
                                phone += Ind.UI_Quhao + "-";
                            }
                            
                            if (Ind.UI_LinkTelephone != "")
                            {
                                phone += Ind.UI_LinkTelephone;
                            
                            }
                           if (Ind.UI_Fenjihao != "")
                            {
                              phone += "-" + Ind.UI_Fenjihao;
                            }
                            
                            address = Ind.UI_Address;
                            code = Ind.UI_Code;
                            postcode = Ind.UI_Postcode;
                            mobil = Ind.UI_Mobil;
                            uemail = Ind.U_Email;
                            // The three names are always joined with hyphens, even when one of
                            // them is empty.
                            area = Ind.P_Name + "-" + Ind.C_Name + "-" + Ind.A_Name;
                        }
                    }
                }
            }
            catch(Exception err)
            {
                BLL.ErrMessage.WriteErrFile(err, "person");
            }
        }
    }
}
