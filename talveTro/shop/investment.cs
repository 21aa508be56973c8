/*
 * Fills the public listing page for the member named by the u_name query string: the member
 * record, grade image, years since registration and a ten-per-page list of their audited listings
 * with IBI_Pause=1, newest first. Results go only into public fields for the page, and any
 * exception is logged under index.
 */
using System;
using BLL;
using System.Data;
using draleviaFactory;
using draleviaCommon;

namespace talveTro.shop
{
	public class investment : BasePage
	{
		public EUserInfo eui=new EUserInfo();
		public EUser eu=new EUser();
		public DataTable dt=new DataTable();
		public string year="";
		public string isshop="";
		public string linktype="";
		public string gradeimgurl="";
		public string sItems="";
		public investment()
		{
			try
			{
				// Without u_name nothing is loaded and every field keeps its initializer; when
				// Getuser returns null, only sItems is set.
				if(XYRequest.GetQueryString("u_name")!="")
				{
					ModuleConfig mc=new ModuleConfig();
					sItems = mc.GetInfo("investment").Items;
                    UserReg r = new UserReg();
                    eu = r.Getuser(XYRequest.GetQueryString("u_name"));
					if (eu!=null)
					{
						Onloadevents = "GetClickNum();";
						DataTable dtGrade=UserGreadFactory.GetDataTable(" where UG_ID="+eu.UG_ID,"");
						if(dtGrade.Rows.Count>0)
						{
							gradeimgurl=dtGrade.Rows[0]["S_URL"].ToString()+dtGrade.Rows[0]["At_Path"].ToString();
						}
						UserInfo ur=new UserInfo();
						eui =ur.GetEUserInfo(eu.U_ID);
						year=Utils.GetYear(eu.U_RegDate,System.DateTime.Now);
						this.BPageIndex=XYRequest.GetInt("pageindex", 1);
						this.BPageSize = 10;
						string str=" where U_ID="+eu.U_ID+" and IBI_Pause=1 and A_IsAudited=1 ";
						Count=Function.GetRows("Uv_BusinessListInfo","IBI_ID",str);
						// The same filter string feeds the row count, the pager and the page
						// query, so the page links and the listed rows agree.
						base.listnonumpage(this.BPageIndex,"investment",Count,this.BPageSize);
						dt=Function.GetPages(this.BPageSize,this.BPageIndex,str," order by IBI_PublishDate DESC ","Uv_BusinessListInfo"," IBI_ID,IBI_Title,IBI_HTMLPage,IBI_Description,IBI_PublishDate,S_URL,At_Path,IBI_Content,IBI_Sign ","IBI_ID");
						// isshop is 1 only when UGP_IsShop prints as true in any letter case,
						// otherwise 0.
						if(eu.UGP_IsShop.ToString().ToLower()=="true")
						{
							isshop="1";
						}
						else
						{
							isshop="0";
						}
					}
				}
			}
			catch(Exception err)
			{
				BLL.ErrMessage.WriteErrFile(err,"index");
			}
		}
	}
}
