/*
 * Lets a signed-in user list their brand entries still awaiting audit and delete brands they own.
 * A normal request loads profile flags and calls initbarndisauditinglist. A post whose barnd value
 * matches the delete label reads the comma list in sd_id and checks that every id belongs to the
 * cookie user. It then removes the attached files from the current server's disk, deletes the
 * records and reloads the list.
 */
using System;
using System.Web;
using System.Data;
using draleviaCommon;
using draleviaFactory;

namespace talveTro.user
{
	/// <summary>
	/// barndisauditinglist 的摘要说明
	/// </summary>
	public class barndisauditinglist : BasePage
	{
		public DataTable dt;
		public int AuditedCount = 0;
		public int IsNotAuditedCount = 0;
		public int IsAuditedCount = 0;
		public int summessage = 0;
		public string ui_name = "";
		public barndisauditinglist()
		{
			Onloadevents = "businessinfo();";
			pagetitle = "品牌信息管理";
			if (Utils.GetCookie("U_ID").ToString() != "")
			{
				if (!XYRequest.IsPost())
				{
					UserInfo ufactory = new UserInfo();
					EUserInfo eufactory = new EUserInfo();
					eufactory = ufactory.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
					// ui_name is set to 1 as a flag when the profile has no name.
					if (eufactory.UI_Name.ToString() == "")
					{
						ui_name = "1";
					}
					setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
					initbarndisauditinglist(Convert.ToInt32(Utils.GetCookie("U_ID").ToString()));
				}
				else
				{
					if (XYRequest.GetFormString("barnd") == "删除")
					{
						try
						{
							Brand factory = new Brand();
							string suid = "";
							suid = XYRequest.GetFormString("sd_id");
							// Deletion runs only if every id passes IsOwnBrands. A failed check
							// skips it with no message.
							if (suid.ToString() != "" && IsOwnBrands(suid))
							{
								Attachment attfactory = new Attachment();
								Server sfactory = new Server();
								EServer esfactory = new EServer();
								esfactory = sfactory.GetDataReader(draleviaFactory.Server.GetCurrentServerID());
								DataTable dt = attfactory.getlist(suid, "u_Barnd");
								if (dt.Rows.Count > 0)
								{
									for (int i = 0; i < dt.Rows.Count; i++)
									{
										// Each attachment path loses its first 13 characters and
										// is joined to the server's S_Path. Files that do not
										// exist are skipped.
										string filename = dt.Rows[i]["At_Path"].ToString().Substring(13);
										if (System.IO.File.Exists(esfactory.S_Path.ToString() + dt.Rows[i]["At_Path"].ToString().Substring(13)))
										{
											System.IO.File.Delete(esfactory.S_Path.ToString() + dt.Rows[i]["At_Path"].ToString().Substring(13));
										}
									}
								}
								int dcount = 0;
								// Files are removed before the records. Any returned count of zero
								// or more is treated as success.
								dcount = factory.Deletes(suid);
								if (dcount >= 0)
								{
									page_err = 1;
									msgbox_text = "删除成功\n 系统会在5秒后自动跳转到指定页面！";
									meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/barndisauditinglist." + Suffix + "\"> ";
									msgbox_url = "" + WebURL + "user/barndisauditinglist." + Suffix + "";
									initbarndisauditinglist(Convert.ToInt32(Utils.GetCookie("U_ID").ToString()));
								}
								else
								{
									msgbox_text = "删除失败";
									msgbox_url = "" + WebURL + "user/barndisauditinglist." + Suffix + "";
								}
							}
						}
						catch (Exception ex)
						{
							BLL.ErrMessage.WriteErrFile(ex, "user");
						}
					}
				}
			}
			else
			{
				page_err = 1;
				msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>"; meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
			}
		}
		public void initbarndisauditinglist(int U_ID)
		{
			try
			{
				
				// A missing PageIndex means page 1. A non-numeric one throws and is logged.
				if (XYRequest.GetQueryString("PageIndex").ToString() != "")
				{
					BPageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
				}
				else
				{
					BPageIndex = 1;
				}
				Count = Function.GetRows(" uv_barnd ", "B_ID", " where U_ID=" + U_ID.ToString() + "");
				//品牌
				AuditedCount = Function.GetRows(" uv_barnd ", "B_ID", " where A_IsAudited=1 and U_ID=" + U_ID.ToString() + "");
				// Rows whose A_IsAudited is null are counted in IsAuditedCount, and rows with 0 in
				// IsNotAuditedCount. The list below shows only the null rows.
				IsAuditedCount = Function.GetRows(" uv_barnd ", "B_ID", " where A_IsAudited is null and U_ID=" + U_ID.ToString() + "");
				IsNotAuditedCount = Function.GetRows(" uv_barnd ", "B_ID", " where A_IsAudited=0 and U_ID=" + U_ID.ToString() + "");
				string where = " where A_IsAudited is null and U_ID=" + U_ID.ToString() + "";
				BPageSize = 20;
				// Count is recomputed here, so it ends as the null-audit row count used by the
				// pager, not the total counted above.
				Count = Function.GetRows(" uv_barnd ", "B_ID", where);
				FPage(BPageIndex, "" + WebURL + "user/barndisauditinglist." + Suffix + "", Count, BPageSize);
				dt = Function.GetPages(BPageSize, BPageIndex, where, " order by addtime desc ", " uv_barnd ", "*", " B_ID ");
			}
			catch (Exception ex)
			{
				BLL.ErrMessage.WriteErrFile(ex, "user");
			}
		}
		/// <summary>
		/// Returns true only when every non-blank id matches a brand owned by the cookie user,
		/// using one count query per id. A list holding only commas returns true. A non-numeric id
		/// throws, and the caller's catch logs it.
		/// </summary>
		private bool IsOwnBrands(string ids)
		{
			long uid = Convert.ToInt64(Utils.GetCookie("U_ID"));
			foreach (string id in ids.Split(','))
			{
				if (id.Trim() == "") continue;
				long bid = Convert.ToInt64(id.Trim());
				if (Function.GetRows(" uv_barnd ", "B_ID", " where B_ID=" + bid.ToString() + " and U_ID=" + uid.ToString() + "") == 0)
				{
					return false;
				}
			}
			return true;
		}
	}
}
