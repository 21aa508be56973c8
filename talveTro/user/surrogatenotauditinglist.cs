/*
 * Shows a signed-in user's unexpired uv_Surrogateinfo records whose A_IsAudited is 0, twenty per
 * page, alongside counts for each audit state. It also deletes selected records together with
 * their attachment files. The constructor takes sItems and the title from the "service" module
 * config. A GET loads the profile and the list, and a POST runs either the delete flow or a search
 * that reruns getdatasurrogatenotauditinglist. Before anything is removed, the ownedids helper
 * narrows the posted ids to the user's own.
 */
using System;
using System.Data;
using System.IO;
using draleviaCommon;
using draleviaFactory;
using BLL;
namespace talveTro.user {
	public class surrogatenotauditinglist:BasePage {
		public DataTable DTY;
		private string[] ids;
		public string AuditedCount = "";
		public string IsNotAuditedCount=  "";
		public string IsAuditedCount = "";
		public string ui_name="" ;
		public int servicelistdatedcount =0;
		public string sItems="";
        public surrogatenotauditinglist()
		{
			Onloadevents="businessinfo();";
			ModuleConfig MC = new ModuleConfig();
			sItems=MC.GetInfo("service").Items;
			Module md = new Module();
			this.pagetitle=md.GetInfo(MC.GetInfo("service").ID).M_CName+"列表";	
			if (Utils.GetCookie("U_ID").ToString()!="")
			{
				if (!XYRequest.IsPost())
				{
					UserInfo user = new UserInfo();		
					EUserInfo euser = new EUserInfo();
					euser = user.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));	

					if(euser.UI_Name.ToString() == "")
					{
						ui_name = "1";
					}			
					this.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
					this.getdatasurrogatenotauditinglist(Convert.ToInt64(Utils.GetCookie("U_ID")));
				}
				else
				{
					this.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
					try
					{
						if (XYRequest.GetFormString("surrogate")=="删除")
						{
							string Ss;
							Ss = XYRequest.GetFormString("SD_ID");
							// Only ids owned by this user survive. An empty result skips all
							// deletion, but the list is still reloaded below.
							Ss = this.ownedids(Ss, Convert.ToInt64(Utils.GetCookie("U_ID")));
							if (Ss!="")
							{
								Attachment a =new Attachment();
								Server server= new Server();
								EServer Info = new EServer();
								Info = server.GetDataReader(draleviaFactory.Server.GetCurrentServerID());
								// The attachment files under "i_ServiceInfo" are deleted from disk
								// before ServiceInfo.Deletes runs. Each path is S_Path plus
								// At_Path without its first 13 characters, and files that do not
								// exist are skipped. A shorter At_Path throws into the catch, so
								// no records are deleted.
								DataTable dt =a.getlist(Ss,"i_ServiceInfo");
								if (dt.Rows.Count > 0)
								{ 
									for (int i =0;i<dt.Rows.Count;i++)
									{ 
										string dpath=dt.Rows[i]["At_Path"].ToString().Substring(13);
									  if(File.Exists(Info.S_Path.ToString()+dt.Rows[i]["At_Path"].ToString().Substring(13)))
									  {
									   File.Delete(Info.S_Path.ToString()+dt.Rows[i]["At_Path"].ToString().Substring(13)); 
										}
									} 
								}
								int result =0;
								result =ServiceInfo.Deletes(Ss);
								// Any non-negative result counts as success. Both outcomes set
								// page_err and a five-second refresh back to this page.
								if(result>=0)
								{
									getdatasurrogatenotauditinglist(Convert.ToInt64(Utils.GetCookie("U_ID")));
									this.page_err=1;					
									this.msgbox_text= "<a href=\""+this.WebURL+"user/surrogatenotauditinglist."+this.Suffix+"\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";									
									this.meta=this.meta+"<meta http-equiv=refresh content=\"5; url="+WebURL+"user/surrogatenotauditinglist."+this.Suffix+"\"> ";
									this.msgbox_url=this.WebURL+"user/surrogatenotauditinglist."+this.Suffix+"";
								}
								else
								{
									this.page_err=1;					
									this.msgbox_text= "<a href=\""+this.WebURL+"user/surrogatenotauditinglist."+this.Suffix+"\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";									
									this.meta=this.meta+"<meta http-equiv=refresh content=\"5; url="+WebURL+"user/surrogatenotauditinglist."+this.Suffix+"\"> ";
									this.msgbox_url=this.WebURL+"user/surrogatenotauditinglist."+this.Suffix+"";
								}
							}
							// Runs after every delete post, even when no posted id was owned, so
							// DTY and the counts are refreshed.
							getdatasurrogatenotauditinglist(Convert.ToInt64(Utils.GetCookie("U_ID")));
						}
						else if (XYRequest.GetFormString("submit_search")=="查询")
						{
							getdatasurrogatenotauditinglist(Convert.ToInt64(Utils.GetCookie("U_ID")));
						}
					}					
					catch(Exception e)
					{
						ErrMessage.WriteErrFile(e,"user");
					}
				}
			}
			else
			{
				this.page_err=1;
				this.msgbox_text= "<a href=\""+this.WebURL+"login."+this.Suffix+"\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";				
				this.meta=this.meta+"<meta http-equiv=refresh content=\"5; url="+WebURL+"login."+this.Suffix+"\"> ";
			}
		}
		public void getdatasurrogatenotauditinglist(Int64 U_ID)
		{
			try
			{
				// The counts cover only rows whose S_EndTime, compared as text formatted by the
				// current culture, is later than now. A_IsAudited=1 goes to AuditedCount, null to
				// IsAuditedCount and 0 to IsNotAuditedCount.
				this.AuditedCount = draleviaCommon.Function.GetRows(" uv_Surrogateinfo " ,"S_ID"," where S_EndTime>'"+System.DateTime.Now+"' and A_IsAudited=1 and U_ID="+U_ID.ToString()).ToString();
				this.IsAuditedCount = draleviaCommon.Function.GetRows(" uv_Surrogateinfo " ,"S_ID"," where  S_EndTime>'"+System.DateTime.Now+"' and A_IsAudited is null and U_ID="+U_ID.ToString()).ToString();
				this.IsNotAuditedCount = draleviaCommon.Function.GetRows(" uv_Surrogateinfo " ,"S_ID"," where S_EndTime>'"+System.DateTime.Now+"' and A_IsAudited=0 and U_ID="+U_ID.ToString()).ToString();
				
				BPageSize = 20;
				string strsql;
				strsql = " where S_EndTime>'"+System.DateTime.Now+"' and A_IsAudited=0 and U_ID="+U_ID.ToString();
				// BPageCount and FPage use only the base A_IsAudited=0 condition, because the
				// selectinfoname and productname filters are appended afterwards. Those filters
				// narrow DTY alone.
				BPageCount = draleviaCommon.Function.GetRows(" uv_Surrogateinfo " ,"S_ID",strsql);
				this.BPageIndex = draleviaCommon.XYRequest.GetInt("PageIndex",1);
				this.FPage(BPageIndex,this.WebURL+"user/surrogatenotauditinglist."+this.Suffix+"",this.BPageCount,this.BPageSize);
				// "all" restores the base condition, and a value that parses as int adds an S_Flag
				// match, so "3" appends "and S_Flag=3". Anything else leaves strsql unchanged.
				if (draleviaCommon.XYRequest.GetFormString("selectinfoname") != "")
				{
					if (draleviaCommon.XYRequest.GetFormString("selectinfoname") == "all")
					{
						strsql = " where S_EndTime>'"+System.DateTime.Now+"' and A_IsAudited=0 and U_ID=" + U_ID.ToString();
					}
					else
					{
						int flag;
						if (int.TryParse(draleviaCommon.XYRequest.GetFormString("selectinfoname"), out flag))
						{
							strsql = strsql + " and  S_Flag="+ flag.ToString();
						}
					}
				}
				if (draleviaCommon.XYRequest.GetFormString("productname") != "")
				{
					// The product filter is an exact S_Title match, with each single quote doubled
					// inside the literal.
					strsql = strsql + "  and S_Title='"+ draleviaCommon.XYRequest.GetFormString("productname").Replace("'","''")+"'";
				}	
				this.servicelistdatedcount = draleviaCommon.Function.GetRows("uv_Surrogateinfo","S_ID"," where S_EndTime<'"+System.DateTime.Now+"' and U_ID="+U_ID.ToString());
				DTY = Function.GetPages(this.BPageSize,this.BPageIndex,strsql," order by S_AddTime desc "," uv_Surrogateinfo ","*"," S_ID ");
			}
			catch(Exception e)
			{
				ErrMessage.WriteErrFile(e,"user");
			}
		}
		/// <summary>
		/// Splits Ss on commas and keeps, in order, each entry that parses as Int64 after trimming
		/// and has a uv_Surrogateinfo row with that S_ID and U_ID. Duplicates are not removed, so
		/// "4, 4,z" yields "4,4" when 4 is owned. An empty input yields "".
		/// </summary>
		private string ownedids(string Ss, Int64 U_ID)
		{
			string result = "";
			foreach (string s in Ss.Split(','))
			{
				Int64 id;
				if (Int64.TryParse(s.Trim(), out id) && draleviaCommon.Function.GetRows(" uv_Surrogateinfo ","S_ID"," where S_ID="+id.ToString()+" and U_ID="+U_ID.ToString()) > 0)
				{
					result += (result == "" ? "" : ",") + id.ToString();
				}
			}
			return result;
		}
		
	}
}
