/*
 * Lets the signed-in user pick an image attachment for their profile. A GET loads the user's
 * details. If the profile name is empty, it only sets ui_name to "1". Otherwise it reads the
 * current server's URL into kurl and lists the user's "u_User" attachments to choose which client
 * script runs on load. A POST passes the form's At_ID and the cookie's user ID to
 * Attachment.Update, then shows either a success message redirecting to the user index or a
 * failure message linking back here. Without a U_ID cookie, a login link and redirect are shown
 * instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draleviaFactory;
using draleviaCommon;
using Model;
using BLL;

namespace talveTro.user
{
	public class loadimage : BasePage
	{
		public string ui_name="";
		public string kurl="";
		public loadimage()
		{
			this.pagetitle="用户上传形象图片";

			this.TabName = "u_User";
			if((Utils.GetCookie("U_ID").ToString() != ""))
			{
				if(XYRequest.IsPost())
				{
					this.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));	
					initimage();
				}
				else
				{
					UserInfo ui = new UserInfo();
					EUserInfo eUserInfo = new EUserInfo();
					eUserInfo = ui.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
					// An empty UI_Name skips the server and attachment lookups entirely, leaving
					// kurl and Onloadevents unset.
					if (eUserInfo.UI_Name.ToString() == "")
					{
						this.ui_name = "1";
					}
					else
					{
						try
						{
							Attachment a = new Attachment();
							int serverid = draleviaFactory.Server.GetCurrentServerID();
							draleviaFactory.Server s = new draleviaFactory.Server();
							EServer es = new EServer();
							es = s.GetDataReader(serverid);
							kurl=es.S_URL.ToString();
							this.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
							DataTable dtAft;
							dtAft = a.GetDatalist(Convert.ToInt64(Utils.GetCookie("U_ID").ToString()), "u_User");  
							// Only the attachment with At_Index=1 is considered. When it exists,
							// its At_ID is passed on, so At_ID 42 gives getimageid(1,42).
							// Otherwise setuiname() runs.
							dtAft.DefaultView.RowFilter = "At_Index=1";
							if(dtAft.DefaultView.Count > 0)
							{
								Onloadevents = "getimageid(1," + dtAft.DefaultView[0]["At_ID"].ToString() + ")";
							}  
							else
							{
								Onloadevents = "setuiname();";
							}
						}
						catch(Exception ex)
						{
							this.page_err = 1;
							BLL.ErrMessage.WriteErrFile(ex, "user");
						}
					}
				}
			}
			else
			{
				page_err =1;
				msgbox_text="<a href=\""+WebURL+"login."+Suffix+"\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
				this.meta=this.meta+"<meta http-equiv=refresh content=\"5; url=" +WebURL+ "login."+Suffix+"\"> ";
			}
		}
		
		/// <summary>
		/// This runs only on POST, after setinfovalue. An empty At_ID form value does nothing and
		/// sets no message. A negative result from Attachment.Update is treated as failure; zero or
		/// more counts as success.
		/// </summary>
		private void initimage()
		{
			try
			{  
				if((Utils.GetCookie("U_ID").ToString() != ""))
				{
					string imageid = "";
					imageid = XYRequest.GetFormString("At_ID");
					int r = 0;  
					if(imageid != "")
					{
						
						r = Attachment.Update(imageid, Convert.ToInt64(Utils.GetCookie("U_ID").ToString()));
						if(r < 0)
						{
							msgbox_text="企业形象照上传失败！请稍后再试！";
							msgbox_backlink=""+WebURL+"user/loadimage."+Suffix+"";
							msgbox_url=""+WebURL+"user/loadimage."+Suffix+"";
							// On failure page_err is 0, and the page gives a back link with no
							// refresh. On success page_err is 1 and a meta refresh to the user
							// index is added.
							page_err=0;
						} 
						else
						{
							msgbox_url=""+WebURL+"user/index."+Suffix+"";
							page_err =1;
							msgbox_text="企业形象照上传成功！\n 系统会在5秒后自动跳转到指定页面！";
							this.meta=this.meta+"<meta http-equiv=refresh content=\"5; url=" +WebURL+ "user/index."+Suffix+"\"> ";
							msgbox_url=""+WebURL+"user/index."+Suffix+"";
						}
					}
				}
			}
			catch(Exception ex)
			{
				BLL.ErrMessage.WriteErrFile(ex, "user");
			}
		}
	}
}
