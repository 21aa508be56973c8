/*
 * Builds a member's machining listing page from the u_name query value. It loads the user, their
 * grade badge, their profile and their years since registration. It then pages that user's audited
 * rows with SD_IsSupply=1, ten at a time, newest first. Nothing loads when u_name is empty or no
 * user matches.
 */
using System;
using System.Web;
using System.Data;
using draleviaCommon;
using draleviaFactory;

namespace talveTro.shop
{
	public class machining : BasePage
	{
		public EUserInfo eui = new EUserInfo();
		public EUser eu = new EUser();
		public DataTable dt = new DataTable();
		public string year = "";
		public string isshop = "";
		public string linktype = "";
		public string gradeimgurl = "";
		public string sItems = "";
		public machining()
		{
			try
			{
				if (XYRequest.GetQueryString("u_name") != "")
				{
					BLL.ModuleConfig config = new BLL.ModuleConfig();
					sItems = config.GetInfo("machining").Items;
					Onloadevents = "GetClickNum();";
					UserReg ufactory = new UserReg();
					eu = ufactory.Getuser(XYRequest.GetQueryString("u_name"));
					if (eu != null)
					{
						// The badge URL is the first grade row's S_URL joined with its At_Path.
						DataTable dtgrade = draleviaFactory.UserGreadFactory.GetDataTable(" where UG_ID=" + eu.UG_ID + "", "");
						if (dtgrade.Rows.Count > 0)
						{
							gradeimgurl = dtgrade.Rows[0]["S_URL"].ToString() + dtgrade.Rows[0]["At_Path"].ToString();
						}
						UserInfo ubasefactory = new UserInfo();
						eui = ubasefactory.GetEUserInfo(eu.U_ID);
						year = Utils.GetYear(eu.U_RegDate, DateTime.Now);
						// A missing pageindex falls back to page 1. The row count is taken before
						// listnonumpage so the pager has the total.
						BPageIndex = XYRequest.GetInt("pageindex", 1);
						BPageSize = 10;
						string where = " where U_ID=" + eu.U_ID + " and SD_IsSupply=1 and A_IsAudited=1 ";
						Count = Function.GetRows("uv_Demand_UserInfo_City_Province", "SD_ID", where);
						listnonumpage(BPageIndex, "machining", Count, BPageSize);
						dt = Function.GetPages(BPageSize, BPageIndex, where, " order by SD_PublishDate DESC ", "uv_Demand_UserInfo_City_Province", " SD_ID,SD_Title,SD_HTMLPage,SD_Description,SD_PublishDate,S_URL,At_Path,SD_Flag  ", "SD_ID");
						// isshop is 1 only when UGP_IsShop reads true, ignoring letter case.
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
			}
			catch (Exception ex)
			{
				BLL.ErrMessage.WriteErrFile(ex, "index");
			}
		}

	}
}
