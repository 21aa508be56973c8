/*
 * Shows a signed-in user a paged list of their own uv_fictitiouacount rows, ten per page, newest
 * addtime first. The constructor checks the U_ID cookie and loads the user name. On a GET it calls
 * initfictitiouacount, which fills Count, the pager and dt. Without the cookie it prepares a login
 * redirect instead.
 */
using System;
using System.Data;
using draleviaCommon;
using draleviaFactory;
using BLL;

namespace talveTro.person {
	public class fictitiouacount:BasePage {
		public DataTable dt;
		public string ui_name="" ;
        public fictitiouacount()
		{
			pagetitle="虚拟帐号列表";
			Onloadevents="";

				if (Utils.GetCookie("U_ID")!="")
				{
				this.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
					if (!XYRequest.IsPost())
					{
						UserReg User = new UserReg();
						DataTable dt = new DataTable();
						dt =User.getdatatable(Convert.ToInt64(Utils.GetCookie("U_ID")));
						// Only an exact single match sets username and loads the list; zero or
						// several rows leave the list empty.
						if (dt.Rows.Count==1)
						{
							this.username = dt.Rows[0]["U_Name"].ToString();

							this.initfictitiouacount(Convert.ToInt64(Utils.GetCookie("U_ID")));
							
						}
					}

				}
			else
			{
				this.page_err=1;
				this.msgbox_text="<a href=\""+this.WebURL+"login."+this.Suffix+"\">您还没有登录，5秒种后自动跳转如果没有跳转请点击这里</a>";
				this.meta=this.meta+"<meta http-equiv=refresh content=\"5; url="+this.WebURL+"login."+this.Suffix+"\">";


			}
		}
	
		public void initfictitiouacount(Int64 U_ID)
		{
			try
			{
				BPageSize = 10;

				if (XYRequest.GetQueryString("PageIndex").ToString() != "")
				{
					this.BPageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex").ToString());
				}
				else
				{
					this.BPageIndex = 1;
				}
				// Count is the pager total and uses the same U_ID filter as the page query below.
				// Any exception is logged under "person" and leaves dt unset.
				Count =Function.GetRows("uv_fictitiouacount","C_ID"," where U_ID="+U_ID);
				BPageIndex = XYRequest.GetInt("PageIndex",1);
				this.FPage(BPageIndex,this.WebURL+"person/fictitiouacount."+Suffix,this.Count,this.BPageSize);

				dt = Function.GetPages(this.BPageSize,this.BPageIndex," where U_ID="+U_ID," order by addtime desc","uv_fictitiouacount"," C_ID,U_ID,U_Name,C_SumMoney,C_LeftMoney,addtime ","C_ID");
			}
			catch(Exception e)
			{
				ErrMessage.WriteErrFile(e,"person");
			}
		}

		
	}
}
