/*
 * Runs the member's page of ended investment listings (IBI_EndTime before now) and the actions
 * posted from it. The constructor first requires a U_ID cookie and otherwise shows a login
 * redirect. On a plain request it loads the list; on a post it dispatches on which form button
 * value arrived: permanent delete, search, resend or refresh. Every action that takes ids checks
 * ownership through IsOwnList against the cookie's user before writing. Each path ends by setting
 * page_err, msgbox_text, meta and msgbox_url for a five-second redirect back here and by calling
 * GetList to rebuild the counts and the page.
 */
using System;
using System.IO;
using System.Data;
using BLL;
using draleviaCommon;
using draleviaFactory;
using lanriLia;
namespace talveTro.user
{
	public class businessdated :  BasePage
	{
		/// <summary>
		/// Current page of ended listings with all view columns, filled by GetList.
		/// </summary>
		public System.Data.DataTable eiblist;
		/// <summary>
		/// AuditedCount, IsAuditedCount and IsNotAuditedCount hold counts of listings not yet ended
		/// whose A_IsAudited is 1, null and 0 respectively, all set by GetList.
		/// </summary>
		public string AuditedCount="";
		public string IsNotAuditedCount="";
		public string IsAuditedCount="";
		public string PauseCount="";
		public int SumCount=0;
		public int summessage=0;
		public string ui_name="";
		/// <summary>
		/// Count of ended listings after the search filters, unlike the pager total, which ignores
		/// them.
		/// </summary>
		public int buinessdatedcount=0;
		public string sItems="";
		public businessdated()
		{
			Onloadevents = "businessinfo();";
			ModuleConfig mc=new ModuleConfig();
            sItems = mc.GetInfo("investment").Items;
			Module md=new Module();
			pagetitle = md.GetInfo(mc.GetInfo("investment").ID).M_CName + "列表";
			// No user id cookie means no login, so the page shows a message with a five-second
			// meta refresh to the login page and returns before any database work.
			if (Utils.GetCookie("U_ID") == "")
			{
				this.page_err = 1;
				this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
				this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
				return;
			}
			if (!this.ispost)
			{
				UserInfo userinfo=new UserInfo();
				EUserInfo euserinfo=new EUserInfo();
				euserinfo=userinfo.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
				// ui_name becomes "1" only when the member's UI_Name is empty, as a flag for the
				// page.
				if(euserinfo.UI_Name.ToString()=="")
				{
					ui_name="1";
				}
				this.setinfovalue((long) Convert.ToInt64(Utils.GetCookie("U_ID")));

				GetList();
				return;
			}
			else
			{
				this.setinfovalue((long) Convert.ToInt64(Utils.GetCookie("U_ID")));
				try
				{
					// Comma-separated ids of the checked listings; delete and refresh use this
					// value, while resend reads the field named SD_ID.
					string sd_id1 = XYRequest.GetFormString("sd_id");
					if(XYRequest.GetFormString("business")=="永久删除")
					{
						this.setinfovalue((long) Convert.ToInt64(Utils.GetCookie("U_ID")));
						int i=0;
						Attachment attf=new Attachment();
						// Normalising first means a non-numeric id throws before anything is
						// deleted, and the outer catch logs it; for example "12, 007" becomes
						// "12,7".
						sd_id1 = ToIdList(sd_id1);
						// The whole list is deleted only when every id belongs to the current
						// user; otherwise i is -1 and the failure message is shown.
						i = IsOwnList(sd_id1) ? this.DeleteEntities(sd_id1) : -1;
                        if (i >= 0)
                        {
                            Server fServer = new Server();
                            EServer eserver = new EServer();
                            eserver = fServer.GetDataReader(draleviaFactory.Server.GetCurrentServerID());
                            // Attachment rows for the ids are looked up, and each file path is
                            // built from the current server's S_Path plus At_Path without its
                            // first 13 characters; only files that exist are removed.
                            DataTable table = attf.getlist(sd_id1, "i_InviteBusinessInfo");
                            if (table.Rows.Count > 0)
                            {
                                for (int iatt = 0; iatt < table.Rows.Count; iatt++)
                                {
                                    string strTemp = table.Rows[iatt]["At_Path"].ToString().Substring(13);
                                    if (File.Exists(eserver.S_Path.ToString() + table.Rows[iatt]["At_Path"].ToString().Substring(13)))
                                    {
                                        File.Delete(eserver.S_Path.ToString() + table.Rows[iatt]["At_Path"].ToString().Substring(13));
                                    }
                                }
                            }
                            GetList();
                            this.page_err = 1;
                            this.msgbox_text = "<a href=\"" + WebURL + "user/businessdated." + Suffix + "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                            this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/businessdated." + Suffix + "\"> ";
                            this.msgbox_url = WebURL + "user/businessdated." + Suffix + "";
                        }
                        else
                        {
                            this.page_err = 1;
                            this.msgbox_text = "<a href=\"" + WebURL + "user/businessdated." + Suffix + "\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                            this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/businessdated." + Suffix + "\"> ";
                            this.msgbox_url = WebURL + "user/businessdated." + Suffix + "";
                        }
					GetList();
					}
					else
					{
						// The search button just reruns GetList, which reads the surroinfo and
						// prodname filters from the same post.
						if (XYRequest.GetFormString("submit_search")=="查询")
						{
							this.GetList();
						}
						else
						{
							if(XYRequest.GetFormString("setadd")=="重发")
							{
								string business_id = XYRequest.GetFormString("SD_ID");
								int iCount=0;
								if (business_id != "")
								{
									// Each id is handled on its own and ids owned by another user
									// are skipped; the message fields are overwritten for every
									// id, so the one shown reflects the last id processed.
									string[] business_ids = business_id.Split(',');
									for(int i=0;i<business_ids.Length;i++)
									{
										string temp = " where IBI_ID=" + Convert.ToInt64(business_ids[i]);
										if (!IsOwnList(business_ids[i]))
										{
											continue;
										}
										EInviteBusinessmanInfo Besit=new EInviteBusinessmanInfo();
										Besit=InviteBusinessmanInfo.GetEntity(Convert.ToInt64(business_ids[i].ToString()));
										int Temp=-1;
										// IBI_EndDate counts days: 0 only resets the publish time,
										// and any other value also moves IBI_EndTime to now plus
										// that many days, so 30 gives an end time 30 days from
										// now.
										if(Besit.IBI_EndDate==0)
										{
											Temp=Function.UpdateSD_refurbish("i_InviteBusinessmanInfo",temp,"IBI_PublishDate='"+Utils.GetDateTime()+"'");
										}
										else
										{
											Temp=Function.UpdateSD_refurbish("i_InviteBusinessmanInfo",temp,"IBI_PublishDate='"+Utils.GetDateTime()+"' , IBI_EndTime='"+DateTime.Now.AddDays(Besit.IBI_EndDate)+"'");
										}
										if (Temp >= 0)
										{
											this.page_err = 1;
											this.msgbox_text = "<a href=\"" + WebURL + "user/businessdated." + Suffix + "\">您选择的信息已被重发！，5秒钟自动跳转如果没有跳转请点此处！</a>";
											this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/businessdated." + Suffix + "\"> ";
											this.msgbox_url = WebURL + "user/businessdated." + Suffix + "";
										}
										else
										{
											this.page_err = 1;
											this.msgbox_text = "<a href=\"" + WebURL + "user/businessdated." + Suffix + "\">您选择的信息重发失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
											this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/businessdated." + Suffix + "\"> ";
											this.msgbox_url = WebURL + "user/businessdated." + Suffix + "";
										}
									}
									this.GetList();
								}
							}
							else if (XYRequest.GetFormString("refurbish")=="刷新")
							{
								this.setinfovalue((long) Convert.ToInt64(Utils.GetCookie("U_ID")));
								EUser eu=new EUser();
								UserReg ur=new UserReg();
								eu=ur.Getuser(Convert.ToInt64(Utils.GetCookie("U_ID")));
								// A group refresh limit of 0 blocks refreshing altogether, and
								// nothing else on this branch runs.
								if(eu.UGP_RefubishNum.ToString()=="0")
								{
									this.page_err = 1;
									this.msgbox_text = "<a href=\"" + WebURL + "user/businessdated." + Suffix + "\">当前用户不能刷新信息</a>";
								}
								else
								{
									int iCount=0;
									if (sd_id1 != "")
									{
										string[] business_ids = sd_id1.Split(',');
										// iCount is the number of ids submitted, including any
										// later skipped as not owned, and it is the batch size
										// compared against UGP_RefubishNum.
										iCount = business_ids.Length;
										for(int i=0;i<business_ids.Length;i++)
										{
											string temp = " where IBI_ID=" + Convert.ToInt64(business_ids[i]);
											if (!IsOwnList(business_ids[i]))
											{
												continue;
											}
											EInviteBusinessmanInfo Besit=new EInviteBusinessmanInfo();
											Besit=InviteBusinessmanInfo.GetEntity(Convert.ToInt64(business_ids[i].ToString()));
											EUserRefurbishSet eurs=new EUserRefurbishSet();
											DataTable dt=UserRefurbishSet.getdatatable(Convert.ToInt64(Utils.GetCookie("U_ID")),Convert.ToInt64(business_ids[i].ToString()),"business");
											// When a refresh record already exists for this user,
											// listing and type business, it goes through the limit
											// checks below; without one, only the batch size is
											// checked before a new record is added.
											if(dt.Rows.Count>0)
											{
												eurs.R_ID=Convert.ToInt32(dt.Rows[0]["R_ID"].ToString());
												eurs.U_ID=Convert.ToInt64(Utils.GetCookie("U_ID"));
												eurs.S_ID=Convert.ToInt64(business_ids[i].ToString());
												eurs.S_Type="business";
												eurs.S_Bdate=Besit.IBI_PublishDate;
												eurs.S_Edate=System.DateTime.Now;
												eurs.S_Cnum=1;
												eurs.S_Tnum=iCount;
												// The record is written with S_Cnum 1 and the
												// current batch size, then read back by R_ID, and
												// the checks below use the values read back.
												UserRefurbishSet.update(eurs);
												UserRefurbishSet urs=new UserRefurbishSet();
												eurs=urs.getbishSet(Convert.ToInt64(dt.Rows[0]["R_ID"].ToString()));
												if(eurs!=null)
												{
													// Refreshing is allowed only within
													// UGP_RefurbishTime minutes of the listing's publish
													// date: a listing published at 10:00 with a setting
													// of 30 can be refreshed until 10:30.
													if(System.DateTime.Now<Besit.IBI_PublishDate.AddMinutes(eu.UGP_RefurbishTime))
													{
														// With a limit of 3, submitting 5 ids gives S_Tnum
														// 5, and the listing is refused with the batch-size
														// message.
														if(eurs.S_Tnum<=(int)eu.UGP_RefubishNum)
														{
															// An S_Cnum above UGP_RefubishTimes refuses this
															// listing with the per-listing count message.
															if(eurs.S_Cnum>eu.UGP_RefubishTimes)
															{
																this.page_err = 1;
																this.msgbox_text = "<a href=\"" + WebURL + "user/businessdated." + Suffix + "\">该用户在一段时间内对一条信息只能能刷新"+eu.UGP_RefubishTimes.ToString()+"次！</a>";
															}
															else
															{
																int Temp=0;
																if(Besit.IBI_EndDate==0)
																{
																	Temp=Function.UpdateSD_refurbish("i_InviteBusinessmanInfo",temp,"IBI_PublishDate='"+Utils.GetDateTime()+"'");
																}
																else
																{
																	Temp=Function.UpdateSD_refurbish("i_InviteBusinessmanInfo",temp,"IBI_PublishDate='"+Utils.GetDateTime()+"' ,IBI_EndTime='"+DateTime.Now.AddDays(Besit.IBI_EndDate)+"'");
																}
																if (Temp >= 0)
																{
																	// After a successful update, a non-empty
																	// WI_RefurbishInfo in the first site-info row is
																	// passed as a decimal to updateUserFictitiouCount
																	// for the current user.
																	DataTable da=WebInfoFactory.GetWebInfo();
																	if(da.Rows.Count>0)
																	{
																		if(da.Rows[0]["WI_RefurbishInfo"].ToString()!="")
																		{
																			UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")),Convert.ToDecimal(da.Rows[0]["WI_RefurbishInfo"].ToString()));
																		}
																	}
																	this.page_err = 1;
																	this.msgbox_text = "<a href=\"" + WebURL + "user/businessdated." + Suffix + "\">您选择中的信息已被刷新！，5秒钟自动跳转如果没有跳转请点此处！</a>";
																	this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/businessdated." + Suffix + "\"> ";
																	this.msgbox_url = WebURL + "user/businessdated." + Suffix + "";
																}
																else
																{
																	this.page_err = 1;
																	this.msgbox_text = "<a href=\"" + WebURL + "user/businessdated." + Suffix + "\">您选择中的信息刷新失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
																	this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/businessdated." + Suffix + "\"> ";
																	this.msgbox_url = WebURL + "user/businessdated." + Suffix + "";
																}
															}
														}
														else
														{
															this.page_err = 1;
															this.msgbox_text = "<a href=\"" + WebURL + "user/businessdated." + Suffix + "\">该用户一次只能刷新"+eu.UGP_RefubishNum.ToString()+"条记录！</a>";
														}
													}
													else
													{
														this.page_err = 1;
														this.msgbox_text = "<a href=\"" + WebURL + "user/businessdated." + Suffix + "\">该用户已超出设置的时间,所以不能刷新信息！</a>";
													}
													
												}
											}
											else
											{
												// The new-record branch skips the time-window and
												// count checks and only compares the batch size
												// against the group limit.
												if(iCount<=(int)eu.UGP_RefubishNum)
												{
													eurs.U_ID=Convert.ToInt64(Utils.GetCookie("U_ID"));
													eurs.S_ID=Convert.ToInt64(business_ids[i].ToString());
													eurs.S_Type="business";
													eurs.S_Bdate=Besit.IBI_PublishDate;
													eurs.S_Edate=System.DateTime.Now;
													eurs.S_Cnum=1;
													eurs.S_Tnum=iCount;
													UserRefurbishSet.add(eurs);
													int Temp=0;
													if(Besit.IBI_EndDate==0)
													{
														Temp=Function.UpdateSD_refurbish("i_InviteBusinessmanInfo",temp,"IBI_PublishDate='"+Utils.GetDateTime()+"'");
													}
													else
													{
														Temp=Function.UpdateSD_refurbish("i_InviteBusinessmanInfo",temp,"IBI_PublishDate='"+Utils.GetDateTime()+"' , IBI_EndTime='"+DateTime.Now.AddDays(Besit.IBI_EndDate)+"'");
													}
													if (Temp >= 0)
													{
														DataTable da=WebInfoFactory.GetWebInfo();
														if(da.Rows.Count>0)
														{
															if(da.Rows[0]["WI_RefurbishInfo"].ToString()!="")
															{
																UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")),Convert.ToDecimal(da.Rows[0]["WI_RefurbishInfo"].ToString()));
															}
														}
														this.page_err = 1;
														this.msgbox_text = "<a href=\"" + WebURL + "user/businessdated." + Suffix + "\">您选择中的信息已被刷新！，5秒钟自动跳转如果没有跳转请点此处！</a>";
														this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/businessdated." + Suffix + "\"> ";
														this.msgbox_url = WebURL + "user/businessdated." + Suffix + "";
													}
													else
													{
														this.page_err = 1;
														this.msgbox_text = "<a href=\"" + WebURL + "user/businessdated." + Suffix + "\">您选择中的信息刷新失败！，5秒钟自动跳转如果没有跳转请点此处！</a>";
														this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/businessdated." + Suffix + "\"> ";
														this.msgbox_url = WebURL + "user/businessdated." + Suffix + "";
													}
												}
												else
												{
													this.page_err = 1;
													this.msgbox_text = "<a href=\"" + WebURL + "user/businessdated." + Suffix + "\">该用户一次只能刷新"+eu.UGP_RefubishNum.ToString()+"条记录！</a>";
												}
											}
										}
									}
								this.setinfovalue((long) Convert.ToInt64(Utils.GetCookie("U_ID")));
								GetList();
								}
							}
						}
					}
				}
				catch(Exception err)
				{
					// Any exception, including a non-numeric id from Convert.ToInt64, is logged
					// under user, and the page renders with whatever message fields were set
					// before it.
					ErrMessage.WriteErrFile(err,"user");
				}
			}
		}
		/// <summary>
		/// Rebuilds the page data for the cookie's user: three counts of listings not yet ended,
		/// then the paged list of ended ones with optional filters, then the filtered total.
		/// </summary>
		public void GetList()
		{
			try
			{
				long uid = Convert.ToInt64(Utils.GetCookie("U_ID"));
				AuditedCount=Function.GetRows(" Uv_BusinessListInfo ","IBI_ID"," where  IBI_EndTime>='"+DateTime.Now+"' and A_IsAudited=1 and U_ID="+uid).ToString();
				IsAuditedCount=Function.GetRows(" Uv_BusinessListInfo ","IBI_ID"," where  IBI_EndTime>='"+DateTime.Now+"'  and A_IsAudited is null and U_ID="+uid).ToString();
				IsNotAuditedCount=Function.GetRows(" Uv_BusinessListInfo ","IBI_ID"," where IBI_EndTime>='"+DateTime.Now+"' and  A_IsAudited=0 and U_ID="+uid).ToString();
				if(XYRequest.GetQueryString("PageIndex")=="")
				{
					this.BPageIndex=XYRequest.GetInt("PageIndex", 1);
				}
				else
				{
					this.BPageIndex=XYRequest.GetInt("PageIndex", 1);
				}
				this.BPageSize = 20;
				string str="";
				// The pager total is counted from this base filter before the search filters are
				// added, so the page links cover all ended listings while the rows and
				// buinessdatedcount may be fewer.
				str=" where IBI_EndTime<'"+DateTime.Now+"' and  U_ID="+uid;
				int Count=Function.GetRows(" Uv_BusinessListInfo ", "IBI_ID", str);
				this.FPage(this.BPageIndex,"businessdated."+Suffix+"",Count,this.BPageSize);
				if(XYRequest.GetFormString("surroinfo")!="")
				{
					// A surroinfo value of all restores the base filter, a numeric value adds an
					// IBI_Sign match, and any other value adds nothing.
					if(XYRequest.GetFormString("surroinfo")=="all")
					{
						str=" where IBI_EndTime<'"+DateTime.Now+"' and  U_ID="+uid;
					}
					else
					{
						long sign;
						if(long.TryParse(XYRequest.GetFormString("surroinfo"), out sign))
						{
							str=str+" and  IBI_Sign="+sign;
						}
					}
				}
				if(XYRequest.GetFormString("prodname")!="")
				{
					// The title must match exactly; single quotes are doubled so the text stays
					// inside the SQL literal.
					str=str+"  and IBI_Title='"+XYRequest.GetFormString("prodname").Replace("'", "''")+"'";
				}

				eiblist=Function.GetPages(this.BPageSize,this.BPageIndex,
					str,
					" order by IBI_PublishDate desc ",
					" Uv_BusinessListInfo "
					,"*"
					," IBI_ID ");
				buinessdatedcount=Function.GetRows("Uv_BusinessListInfo","IBI_ID",str);
			}
			catch(Exception err)
			{
				// On error, page_err is set so the page shows an error state; fields set before
				// the failure keep their values.
				page_err = 1;
				ErrMessage.WriteErrFile(err,"user");
			}
		}
		/// <summary>
		/// Both pause helpers pass the comma-separated id list to UpdateEntityState and differ only
		/// in the flag: false here, true in SetIsPause.
		/// </summary>
		public int SetPause(string IBI_ID_Scope)
		{
			return InviteBusinessmanInfo.UpdateEntityState(false,IBI_ID_Scope);
		}
		private int SetIsPause(string IBI_ID_Scope)
		{
			return InviteBusinessmanInfo.UpdateEntityState(true,IBI_ID_Scope);
		}
		/// <summary>
		/// Deletes every listing in the comma-separated id list in one call; the caller treats a
		/// negative result as failure.
		/// </summary>
		public int DeleteEntities(string IBI_ID_Scope)
		{
			return draleviaFactory.InviteBusinessmanInfo.Delete(IBI_ID_Scope);
		}
		/// <summary>
		/// Rewrites each comma-separated id through Convert.ToInt64, so a non-numeric part throws
		/// FormatException and one too large throws OverflowException; an empty string comes back
		/// unchanged.
		/// </summary>
		private static string ToIdList(string ids)
		{
			if (ids == "")
			{
				return ids;
			}
			string[] parts = ids.Split(',');
			for (int i = 0; i < parts.Length; i++)
			{
				parts[i] = Convert.ToInt64(parts[i]).ToString();
			}
			return string.Join(",", parts);
		}
		/// <summary>
		/// Returns true only when every id has a row in the view with the cookie's U_ID, and false
		/// at the first id that has none; for example "5,9" with 9 owned by another user gives
		/// false. An empty list counts as owned.
		/// </summary>
		private static bool IsOwnList(string ids)
		{
			if (ids == "")
			{
				return true;
			}
			long uid = Convert.ToInt64(Utils.GetCookie("U_ID"));
			string[] parts = ids.Split(',');
			for (int i = 0; i < parts.Length; i++)
			{
				if (Function.GetRows(" Uv_BusinessListInfo ", "IBI_ID", " where IBI_ID=" + Convert.ToInt64(parts[i]) + " and U_ID=" + uid) <= 0)
				{
					return false;
				}
			}
			return true;
		}
	}
}
