/*
 * Lists the messages a signed-in user has sent, from uv_SendMessage, and deletes selected ones. A
 * GET loads the profile and the list. A POST whose "message" field equals the delete label narrows
 * the submitted ids to those the user owns, removes them through Message.deletes and reloads the
 * list. Any other POST just reloads the list. Without a U_ID cookie, only a login redirect message
 * is prepared.
 */
using System;
using System.Data;
using draleviaCommon;
using draleviaFactory;
using BLL;
namespace talveTro.user {
	public class sendmessagelist:BasePage {		
		public DataTable dt;
		public string ui_name="" ;
        public sendmessagelist()
		{
			Onloadevents=" messageinfo();";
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
				pagetitle="管理你发出的留言";
				if (Utils.GetCookie("U_ID").ToString()!="")
				{
					sendmessagelsit(Convert.ToInt64(Utils.GetCookie("U_ID").ToString()));
				}
			}
			else if (XYRequest.GetFormString("message")=="删除")
			{
				try
				{
					this.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
					string sd="";
					sd=XYRequest.GetFormString("sd_id");
					string owned="";
					// Each comma-separated id is kept only if it parses as Int64 and
					// uv_SendMessage has a row with that M_ID and this user's U_ID. For example,
					// "3, 9,x" becomes "3" when the user owns 3 but not 9.
					foreach (string id in sd.Split(','))
					{
						Int64 mid;
						if (Int64.TryParse(id.Trim(), out mid) && Convert.ToInt64(draleviaCommon.Function.GetRows(" uv_SendMessage ","M_ID"," where U_ID="+Convert.ToInt64(Utils.GetCookie("U_ID")).ToString()+" and M_ID="+mid.ToString()))>0)
						{
							owned += (owned==""?"":",")+mid.ToString();
						}
					}
					sd=owned;
					// When no submitted id survives the filter, nothing is deleted, no message is
					// set and dt is not loaded.
					if (sd.ToString()!="")
					{
						int result =0;
						result = Message.deletes(sd);
						// Any non-negative result counts as success, and the list is reloaded
						// afterwards so dt is read after the deletion.
						if(result>=0)
						{
							this.page_err=1;					
							this.msgbox_text="删除成功！\n 系统会在5秒后自动跳转到指定页面！";
							this.meta=this.meta+"<meta http-equiv=refresh content=\"5; url="+WebURL+"user/sendmessageList."+this.Suffix+"\"> ";							
							this.msgbox_url=this.WebURL+"user/sendmessageList."+this.Suffix+"";							
							sendmessagelsit(Convert.ToInt64(Utils.GetCookie("U_ID").ToString()));
						}
						else
						{						
							this.msgbox_text="删除失败！";						
							this.msgbox_url=this.WebURL+"user/sendmessageList."+this.Suffix+"";
						}
					}
				}				
				catch(Exception e)
				{
					ErrMessage.WriteErrFile(e,"user");
				}
			}
			else
			{
				sendmessagelsit(Convert.ToInt64(Utils.GetCookie("U_ID").ToString()));
			}
		}
		else
		{
				this.page_err=1;
				this.msgbox_text= "<a href=\""+this.WebURL+"login."+this.Suffix+"\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";				
				this.meta=this.meta+"<meta http-equiv=refresh content=\"5; url="+WebURL+"login."+this.Suffix+"\"> ";
		}
		}
		public  void sendmessagelsit(Int64 U_ID)
		{
			try
			{

				if (XYRequest.GetQueryString("PageIndex") != "")
				{
					BPageIndex =Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
				}
				else
				{
					BPageIndex = 1;
				}
				this.BPageSize=10;
				Count =draleviaCommon.Function.GetRows(" uv_SendMessage ","M_ID"," where U_ID="+U_ID.ToString());
				// The page index finally comes from GetInt with default 1. Count, FPage and
				// GetPages share the same U_ID filter, so the pager total matches the rows
				// returned.
				BPageIndex = XYRequest.GetInt("PageIndex",1);
				this.FPage(BPageIndex,this.WebURL+"user/sendmessageList."+this.Suffix+"",this.Count,this.BPageSize);
				dt = Function.GetPages(this.BPageSize,this.BPageIndex," where U_ID="+U_ID.ToString()," order by M_AddTime desc  "," uv_SendMessage ","M_ID,M_Content,M_AddTime ,type,UI_LinkMan,UI_Name,M_HasReply,M_Title,U_ID,M_Restore"," M_ID ");
			}
			catch(Exception e)
			{
				ErrMessage.WriteErrFile(e,"user");
			}
		}
	}
}
