/*
 * Builds a supplier's shop front page from the u_name query value on non-post requests. Before the
 * account is looked up, it fetches up to ten recommended, audited, flagged supply items with an
 * attachment as the newest products, and the two newest recommended supply items regardless of
 * flag. Both queries go by user name. The account then supplies the shop flag, grade image,
 * profile synopsis and years since registration, and exceptions are logged under "index".
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using BLL;
using draleviaFactory;
using draleviaCommon;
namespace talveTro.shop
{
    /// <summary>
    ///供应企业展示店铺页面
    /// </summary>
    public class index : BasePage
    {
        public DataTable dtnewproduct = new DataTable();//最新产品
        public EUserInfo eui = new EUserInfo(); //用户详细信息类
        public EUser eu = new EUser(); //用户详细信息类
        public DataTable dtsupply = new DataTable();//最新供应信息
        public string year = "";
        public string isshop = "";
        public string linktype = "";
        public string gradeimgurl = "";
        public string usynopsis = "";

        /// <summary>
        /// Items setting of the offer module configuration, read only when u_name is present.
        /// </summary>
        public string sItems = "";


        public index()
        {
            try
            {
                if (!ispost)
                {                   
                    Onloadevents = "IsShop();";
                    string u_name = "";
                    if (XYRequest.GetQueryString("u_name") != "")
                    {
                        ModuleConfig mc = new ModuleConfig();
                        sItems = mc.GetInfo("offer").Items;
                        u_name = XYRequest.GetQueryString("u_name");
                        // Single quotes in u_name are doubled before it goes into the quoted
                        // filter, so a name like O'Neil stays one string literal. Both product
                        // lists depend only on the name, so they fill even when no account is
                        // found.
                        dtnewproduct = Function.GetDataTableForTop(10, " SD_ID,SD_Title,AT_Path,S_URL,SD_HTMLPage,SD_Flag ", "uv_Supply_UserInfo_City_Province", " where U_Name='" + u_name.Replace("'", "''") + "' and SD_Vouch=1 and A_IsAudited=1 and SD_IsSupply=1 and SD_Flag=1 and At_Id is not null", " order by SD_ID DESC ");
                        dtsupply = Function.GetDataTableForTop(2, " SD_ID,SD_Title,AT_Path,S_URL,SD_HTMLPage,SD_PublishDate,SD_Description,SD_Flag ", "uv_Supply_UserInfo_City_Province", " where U_Name='" + u_name.Replace("'", "''") + "' and SD_Vouch=1 and A_IsAudited=1 and SD_IsSupply=1 and At_Id is not null", " order by SD_ID DESC ");
                        UserReg reg = new UserReg();
                        eu = reg.Getuser(u_name);
                        if (eu != null)
                        {
                            // Only a UGP_IsShop value whose lowercased text is "true" marks the
                            // account as a shop.
                            if (eu.UGP_IsShop.ToString().ToLower() == "true")
                            {
                                isshop = "1";
                            }
                            else
                            {
                                isshop = "0";
                            }
                            // The grade image joins S_URL and At_Path of the first grade row; with
                            // no row it stays empty.
                            DataTable dtgrade = UserGreadFactory.GetDataTable(" where UG_ID=" + eu.UG_ID, "");
                            if (dtgrade.Rows.Count > 0)
                            {
                                gradeimgurl = dtgrade.Rows[0]["S_URL"].ToString() + dtgrade.Rows[0]["At_Path"].ToString();
                            }
                            UserInfo ui = new UserInfo();
                            eui = ui.GetEUserInfo(eu.U_ID);
                            // The synopsis is cut by Utils.IsLength with a limit of 500, then
                            // filtered with the owner id before display.
                            usynopsis = FiltrateKeyWord.IsLeachKeyWord(eu.U_ID, Utils.IsLength(500, eui.UI_Synopsis));
                            ui = null;
                            year = Utils.GetYear(eu.U_RegDate, System.DateTime.Now);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                BLL.ErrMessage.WriteErrFile(e, "index");
            }
        }
    }
}
