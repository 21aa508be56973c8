/*
 * Builds the detail page for a message sent by the logged-in user and exposes its parts as public
 * strings for the page template. The constructor checks the U_ID cookie and, on a non-post
 * request, loads the user's info and name and then calls messageinfo. messageinfo fetches the
 * message named by the M_ID query string, confirms the logged-in user owns it, and then formats
 * its fields. Any failure there is logged, and the fields keep whatever values they had reached.
 */
using System;
using System.Web;
using System.Data;
using draleviaCommon;
using draleviaFactory;

namespace talveTro.person
{
	public class sendmessageinfo : BasePage
	{
		public string HasReply = "";
		public string content = "";
		public string messagetime = "";
		public string ui_name = "";
		public string companyname = "";
		public string linkman = "";
		public string linkphone = "";
		public string linkfax = "";
		public string mobile = "";
		public string Email = "";
		public string province = "";
		public string address = "";
		public string title = "";
		public string sex = "";
		/// <summary>
		/// messageinfo replaces this with the lookup result, which may be null.
		/// </summary>
		protected EMessage em = new EMessage();
		public sendmessageinfo()
		{
			pagetitle = "我发出留言的详细信息";
			Onloadevents = "";
			// An empty U_ID cookie means no login, so the else branch shows a login link and adds
			// a meta refresh to the login page after 5 seconds.
			if (Utils.GetCookie("U_ID").ToString() != "")
			{
				// Data is loaded only when the request is not a post, so a post leaves every field
				// empty.
				if (!XYRequest.IsPost())
				{
					UserReg userfactory = new UserReg();
					setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
					DataTable dt = userfactory.getdatatable(Convert.ToInt64(Utils.GetCookie("U_ID")));
					// username is set only when exactly one row matches the user ID.
					if (dt.Rows.Count == 1)
					{
						username = dt.Rows[0]["U_Name"].ToString();
					}
					messageinfo();
				}
			}
			else
			{
				page_err = 1;
				msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>"; meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
			}
		}
		private void messageinfo()
		{
			try
			{
				// Without M_ID, all fields keep their empty defaults.
				if (XYRequest.GetQueryString("M_ID").ToString() != "")
				{
					em = Message.GetDataReader(Convert.ToInt64(XYRequest.GetQueryString("M_ID").ToString()));
					// A message owned by another user gives the same empty page as a missing one.
					if (em == null || em.U_ID != Convert.ToInt64(Utils.GetCookie("U_ID")))
					{
						return;
					}
					if (em != null)
					{
						// The string form is parsed as a Boolean, so any value other than true or
						// false throws and is caught below.
						if (Convert.ToBoolean(em.M_HasReply.ToString().ToLower()) == true)
						{
							HasReply = "已查看";
						}
						else
						{
							HasReply = "未查看";
						}
						content = em.M_Content.ToString();
						messagetime = em.M_AddTime.ToShortDateString();
						companyname = em.M_CompanyName.ToString();
						linkman = em.M_UserName.ToString();
						// Phone parts are joined in order with "-", so "86", "10", "1234" and an
						// empty extension give "86-10-1234". The fax fields follow the same rule.
						if (em.M_Phone.ToString() != "")
						{
							linkphone = em.M_Phone.ToString();
						}
						if (em.M_PQHao.ToString() != "")
						{
							linkphone = linkphone + "-" + em.M_PQHao.ToString();
						}
						if (em.M_PHMa.ToString() != "")
						{
							linkphone = linkphone + "-" + em.M_PHMa.ToString();
						}
						if (em.M_PFHao.ToString() != "")
						{
							linkphone = linkphone + "-" + em.M_PFHao.ToString();
						}
						if (em.M_FGH.ToString() != "")
						{
							linkfax = em.M_FGH.ToString();
						}
						if (em.M_FQH.ToString() != "")
						{
							linkfax = linkfax + "-" + em.M_FQH.ToString();
						}
						if (em.M_FHM.ToString() != "")
						{
							linkfax = linkfax + "-" + em.M_FHM.ToString();
						}
						if (em.M_FFHM.ToString() != "")
						{
							linkfax = linkfax + "-" + em.M_FFHM.ToString();
						}
						if (em.M_Moblie.ToString() != "")
						{
							mobile = em.M_Moblie.ToString();
						}
						if (em.M_Email.ToString() != "")
						{
							Email = em.M_Email.ToString();
						}
						if (em.M_Adress.ToString() != "")
						{
							address = em.M_Adress.ToString();
						}
						if (em.M_Title.ToString() != "")
						{
							title = em.M_Title.ToString();
						}
						// Any M_Sex other than "true", compared case-insensitively, shows 女士.
						if (em.M_Sex.ToString().ToLower() == "true")
						{
							sex = "先生";
						}
						else
						{
							sex = "女士";
						}

					}
				}
			}
			catch (Exception ex)
			{
				// A non-numeric M_ID or cookie also ends up here and is logged under "person".
				BLL.ErrMessage.WriteErrFile(ex, "person");
			}
		}

	}
}
