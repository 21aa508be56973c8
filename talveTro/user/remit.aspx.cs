/*
 * Handles the remittance confirmation form for a signed-in user. On GET it prefills the public
 * strings the page uses: the email from the registration table, plus the contact person, phone,
 * area code, card and extension from the user details. On POST it builds an EUserRemit from the
 * form fields and saves it with UserRemit.add. Both paths first call setinfovalue with the
 * cookie's user ID, and Onloadevents is always financeinfo(). A missing U_ID cookie shows a login
 * link with a five-second refresh instead.
 */
namespace talveTro.user
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using draleviaCommon;
	using draleviaFactory;
	
	public class remit : BasePage
	{
		public DataTable dt;
		/// <summary>
		/// This field and the local ui declared in the constructor are separate UserInfo instances.
		/// eu is loaded through this field, and eUserInfo through the local.
		/// </summary>
		protected draleviaFactory.UserInfo ui = new draleviaFactory.UserInfo();
		protected EUserInfo eu = new EUserInfo();
		public string mail="";
		public string linkman="";
		public string LinkTelephone="";
		public string LinkQuHao="";
		public string LinkCard="";
		public string ui_name="";
		public string LinkFenJiHao="";
		//构造函数
		public remit()
		{
			this.pagetitle ="汇款确认信息";
			
			Onloadevents = "financeinfo();";
			if(Utils.GetCookie("U_ID") != "")
			{
				if(!XYRequest.IsPost())
				{
					UserInfo ui = new UserInfo();
					EUserInfo eUserInfo = new EUserInfo();
					eUserInfo = ui.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
					if (eUserInfo.UI_Name.ToString() == "")
					{
						this.ui_name = "1";
					}
					this.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
					UserReg userreg = new UserReg();
					// Unlike the other lookups, this ID goes through Convert.ToInt32, which throws
					// OverflowException for an ID above int.MaxValue.
					dt = userreg.getdatatable(Convert.ToInt32(Utils.GetCookie("U_ID")));
					// Only the first row's U_Email is used; with no rows, mail stays empty.
					if(dt.Rows.Count>0)
					{ 
						mail = dt.Rows[0]["U_Email"].ToString();
					}
					eu = this.ui.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
					if(eu != null)
					{ 
						
						// Contact name and phone come from eu, while area code, card and extension
						// come from the local eUserInfo. Both are loaded for the same user ID.
						linkman = eu.UI_LinkMan.ToString();
						LinkTelephone = eu.UI_LinkTelephone.ToString();  
						LinkQuHao = eUserInfo.UI_LinkQuHao.ToString();
						LinkCard = eUserInfo.UI_LinkCard.ToString();
						LinkFenJiHao = eUserInfo.UI_LinkFenJiHao.ToString(); 
					}
					
				}  
				else 
				{
					try  
					{
						this.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));	
						EUserRemit rit = new  EUserRemit();
						UserRemit brit = new UserRemit();  
						rit.R_Name = XYRequest.GetFormString("R_Name");
						rit.R_Tephone = XYRequest.GetFormString("haoma");
						rit.R_Email =  XYRequest.GetFormString("R_Email");
						// R_Time and R_Money go through Convert. An empty or malformed value
						// throws, and the catch logs it and shows a failure message with no
						// redirect.
						rit.R_Time = Convert.ToDateTime(XYRequest.GetFormString("R_Time"));
						rit.R_RName = XYRequest.GetFormString("R_CName");
						rit.R_Money = Convert.ToDecimal(XYRequest.GetFormString("R_Money"));
						rit.R_Account = XYRequest.GetFormString("R_Account");
						rit.R_CAccount = XYRequest.GetFormString("R_CAccount");
						rit.R_Bank = XYRequest.GetFormString("R_Bank");
						// The phone number is split across the guohao, quhao, haoma and fenjiahao
						// form fields. These are stored as R_GB, R_QH, R_Tephone and R_FJH.
						rit.R_GB =XYRequest.GetFormString("guohao");
						rit.R_QH =XYRequest.GetFormString("quhao");
						rit.R_FJH =XYRequest.GetFormString("fenjiahao");
						rit.U_ID  = Convert.ToInt64(Utils.GetCookie("U_ID"));
						int id = 0;
						id = brit.add(rit); 
						// Any result of zero or more from add counts as success; only a negative
						// value shows the failure text. Both branches refresh to user/index after
						// five seconds.
						if(id >= 0)
						{
							this.page_err =1;
							msgbox_text = "汇款确认信息发送成功！\n 系统会在5秒后自动跳转到指定页面！";
							this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL +"user/index."+Suffix+"\"> ";
							msgbox_url="user/index."+Suffix+"";
							msgbox_showbacklink=""+WebURL +"user/index."+Suffix+"";
							msgbox_backlink=""+WebURL +"user/index."+Suffix+"";  
						}
						else
						{
							this.page_err =1;
							msgbox_text = "填写汇款确认信息失败！\n 系统会在5秒后自动跳转到指定页面！";
							this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL +"user/index."+Suffix+"\"> ";
							msgbox_url=""+WebURL +"user/index."+Suffix+"";
						}
					}
					catch(Exception ex)
					{
						BLL.ErrMessage.WriteErrFile(ex,"user");
						this.page_err =1;
						msgbox_text = "填写汇款确认信息失败！";
					}
				}
			}
			else 
			{
				this.page_err=1;
				msgbox_text="<a href=\""+WebURL+"login."+Suffix+"\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
				this.meta=this.meta+"<meta http-equiv=refresh content=\"5; url="+WebURL+"login."+Suffix+"\"> ";
			}  
		}
	}
}
