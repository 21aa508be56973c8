/*
 * Fills the brand detail page from the b_id query value. It reads the brand row, then the owner's
 * profile and account records, the membership years, the grade badge URL and the brand's
 * attachment paths. All lookups run in the constructor and publish their results through public
 * fields. An exception stops the remaining steps and is written to the error log.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using draleviaFactory;
using BLL;

using Model;
using draleviaCommon;

namespace talveTro.shop
{
    /// <summary>
    /// MBrand 的摘要说明
    /// </summary>
    public class brandinfo : draleviaFactory.BasePage
    {
        public draleviaFactory.EUserInfo eui = new draleviaFactory.EUserInfo();
        public draleviaFactory.EUser eu = new draleviaFactory.EUser();
        public string year = "";
        public string isshop = "";
        public string linktype = "";
        public string B_Type = "";
        public string B_Remark = "";
        public string B_HtmlPage = "";
        public string At_ID = "";
        public string At_IDs = "";
        public string PT_Name = "";
        public string gradeimgurl = "";
        public long B_ID = -1;
        public brandinfo()
		    {
            try
            {
                if (XYRequest.GetQueryString("b_id") != "")
                {
                    B_ID = Convert.ToInt64(XYRequest.GetQueryString("b_id"));
                    IDataReader dr = null;
                    draleviaFactory.Brand brand = new draleviaFactory.Brand();
                    // The reader must be closed before the next queries. Only the first row is
                    // read.
                    dr = brand.getreder(B_ID);
                    if (dr.Read())
                    {
                        // If the reader returns no row, U_ID keeps whatever value it already held,
                        // and the owner lookups below use that value.
                        U_ID = Convert.ToInt64(dr["U_ID"].ToString());
                        B_Type = dr["B_Type"].ToString();
                        B_Remark = dr["B_Remark"].ToString();
                        PT_Name = dr["PT_Name"].ToString();
                    }
                    dr.Close();
                    draleviaFactory.UserInfo uinfo = new draleviaFactory.UserInfo();
                    eui = uinfo.GetEUserInfo(U_ID);
                    draleviaFactory.UserReg user = new draleviaFactory.UserReg();
                    eu = user.Getuser(U_ID);
                    // Text from Utils.GetYear for the span from the owner's registration date to
                    // now.
                    year = draleviaCommon.Utils.GetYear(eu.U_RegDate, DateTime.Now);
                    System.Data.DataTable dtgrade = UserGreadFactory.GetDataTable(" where UG_ID=" + eu.UG_ID, "");
                    if (dtgrade.Rows.Count > 0)
                    {
                        // The badge URL joins the first matching grade row's server URL and file
                        // path.
                        gradeimgurl = dtgrade.Rows[0]["S_URL"].ToString() + dtgrade.Rows[0]["At_Path"].ToString();
                    }
                    draleviaFactory.Attachment attach = new draleviaFactory.Attachment();
                    System.Data.DataTable dtatt = attach.GetDatalist(B_ID, "u_Barnd");
                    // An At_Index of 1 goes to At_ID. Every other row overwrites At_IDs, so the
                    // last one wins: for indexes 1, 2, 3, At_ID gets the path of index 1 and
                    // At_IDs gets the path of index 3.
                    for (int i = 0; i < dtatt.Rows.Count; i++)
                    {
                        if (Convert.ToInt32(dtatt.Rows[i]["At_Index"].ToString()) == 1)
                        {
                            At_ID = dtatt.Rows[i]["At_Path"].ToString();
                        }
                        else
                        {
                            At_IDs = dtatt.Rows[i]["At_Path"].ToString();
                        }
                    }
                    // Set only after every lookup succeeds, so a failure earlier leaves the click
                    // counter script off.
                    this.Onloadevents = "GetClickNum();";   
                }
            }
            catch (Exception Exp)
            {
                ErrMessage.WriteErrFile(Exp, "index");
            }
        }
    }
}
