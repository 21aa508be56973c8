/*
 * Creates an order from query-string values while the page object is being built, and writes a
 * short status code to the response as the whole reply. The constructor loads the supply record
 * named by sd_id and its owner, then checks the Code value, the buyer cookie, the quantity, the
 * amount and the supply end date in turn, and inserts a type-1 order; each failed check leaves its
 * own code, such as "CodeErr" or "Err1". After a successful insert, the new order id goes to
 * SendMessage, which stores two site messages. When the site setting WI_IsUser is true, the id
 * also goes to EmailRemind, which mails both parties. Both helpers reload the order by id, pick
 * titles from its OF_Type, and log their own exceptions, so a failure inside them never changes
 * the written result.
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

namespace talveTro.search
{
    public class GetOrderForm : BasePage
    {
		protected UserInfo uio = new UserInfo();

		protected EUserInfo euio = new EUserInfo();
		/// <summary>
		/// Supply record loaded by the constructor; its SD_ID, SD_Price and SD_EndDate feed the new
		/// order.
		/// </summary>
		public ESupply es = new ESupply();
		/// <summary>
		/// Profile of the supply's owner, whose U_ID becomes the order's OF_UID.
		/// </summary>
		public EUserInfo eui = new EUserInfo();
		public EUser eu = new EUser();
		/// <summary>
		/// All work runs in the constructor, so it happens as soon as the page is created, and the
		/// single Response.Write at the end is the whole reply; an empty sd_id skips everything and
		/// writes an empty string.
		/// </summary>
		public GetOrderForm()
		{
			string strResult="";

			try
			{
				if (HttpContext.Current.Request.QueryString["sd_id"]!="")
				{
					//载入供求信息
					Supply sp=new Supply();
					es=sp.GetDataReader(Convert.ToInt64(draleviaCommon.XYRequest.GetQueryString("sd_id")));
					// A null supply ends the request with "Err7" before any order fields are set.
					if (es!=null)
					{
						UserInfo ui=new UserInfo();
						eui=ui.GetEUserInfo(es.U_ID);
						BLL.OrderForm bllOF=new BLL.OrderForm();
						// The Code query value must equal what TakeCode("VNum") returns; on a
						// mismatch nothing is inserted and "CodeErr" is written.
						if (draleviaCommon.XYRequest.GetQueryString("Code").ToString()!=draleviaCommon.Utils.TakeCode("VNum"))
						{
							strResult="CodeErr";
						}
						else
						{
							Model.o_OrderForm eOF=new Model.o_OrderForm();
							// OF_Type 1 is the value the switches in EmailRemind and SendMessage
							// use to pick the titles for a newly placed order.
							eOF.OF_Achieye=true;
							eOF.OF_Type=1;
							long U_ID=Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID"));
							// The buyer id comes from the U_ID cookie and must differ from the
							// supply owner's id; ordering one's own supply gives "Err1".
							if (U_ID!=eui.U_ID)
							{
								eOF.OF_UID=eui.U_ID;
								eOF.Customer_ID=U_ID;
								eOF.SD_ID=es.SD_ID;
								// The unit price is taken from the stored supply, not from the
								// query string, so the client cannot set it.
								eOF.OF_Price=es.SD_Price;
								eOF.OF_Favorable=0;
								eOF.OF_CBear=false;
								eOF.OF_CBegin=false;
								eOF.OF_Carriage=0;
								int OF_Number=0;
								// Number is required, and an empty value gives "Err2"; a
								// non-numeric value throws in Convert.ToInt32 and ends as "Err6".
								if (draleviaCommon.XYRequest.GetQueryString("Number").ToString()!="")
								{
									OF_Number=Convert.ToInt32(draleviaCommon.XYRequest.GetQueryString("Number"));
									eOF.OF_Number=OF_Number;
									// Total is price times quantity, for example price 12.5 with
									// Number 4 gives 50; a negative Number makes the total
									// negative and gives "Err5", while zero passes.
									eOF.OF_Money=es.SD_Price*OF_Number;
									if (eOF.OF_Money>=0)
									{
										DateTime dt= DateTime.Now;
										// The supply must still be open, meaning its end date is
										// later than now; otherwise "Err3".
										if (es.SD_EndDate>dt)
										{
											eOF.OF_BeginTime=dt;
											// The order's deadline is 30 days after a fresh read
											// of the clock, not after dt.
											eOF.OF_AdateTime= DateTime.Now.AddDays(30);
											// Each contact field is copied only when its query
											// value is non-empty, otherwise the model's default is
											// kept.
											if (draleviaCommon.XYRequest.GetQueryString("lxr").ToString()!="")
											{
												eOF.LinkMan=draleviaCommon.XYRequest.GetQueryString("lxr").ToString();
											}
											if (draleviaCommon.XYRequest.GetQueryString("guobie").ToString()!="")
											{
												eOF.LinkTel=draleviaCommon.XYRequest.GetQueryString("guobie").ToString();
											}
											if (draleviaCommon.XYRequest.GetQueryString("quhao").ToString()!="")
											{
												eOF.LinkQuHao=draleviaCommon.XYRequest.GetQueryString("quhao").ToString();
											}
											if (draleviaCommon.XYRequest.GetQueryString("haoma").ToString()!="")
											{
												eOF.LinkCard=draleviaCommon.XYRequest.GetQueryString("haoma").ToString();
											}
											if (draleviaCommon.XYRequest.GetQueryString("fenjihao").ToString()!="")
											{
												// fenjihao is the only contact field explicitly set
												// to an empty string when absent.
												eOF.LinkFenJiHao=draleviaCommon.XYRequest.GetQueryString("fenjihao").ToString();
											}
											else 
											{
												eOF.LinkFenJiHao = "";
											}
											if (draleviaCommon.XYRequest.GetQueryString("lxdz").ToString()!="")
											{
												eOF.LinkAddress=draleviaCommon.XYRequest.GetQueryString("lxdz").ToString();
											}
					
											eOF.OF_remark = "";
											// The order code is the date plus four random digits;
											// see GenerateCheckCode.
											eOF.OF_Code=GenerateCheckCode();
											long OF_ID = 0;
											// Insert hands back the new row id through OF_ID; a
											// result of zero or less is treated as failure and
											// gives "Err4".
											int er=bllOF.Insert(out OF_ID,eOF);
											if (er>0)
											{
												// "OK" is set before the notifications, so a later
												// exception from the WebInfo lookup or the WI_IsUser
												// parse reaches the outer catch and replaces it with
												// "Err6" even though the order row already exists.
												strResult="OK";
												SendMessage(OF_ID);
												System.Data.DataTable dtWeb = draleviaFactory.WebInfoFactory.GetWebInfo();
												// An empty WI_IsUser skips mail; any other value
												// must parse as a boolean.
												if (dtWeb.Rows[0]["WI_IsUser"].ToString()!="")
												{
													if (Convert.ToBoolean(dtWeb.Rows[0]["WI_IsUser"].ToString()))
													{
														EmailRemind(OF_ID);
													}
												}
											}
											else
											{
												strResult="Err4";
											}
										}
										else
										{
											strResult="Err3";
										}
									}
									else
									{
										strResult="Err5";
									}
								}
								else
								{
									strResult="Err2";
								}
							}
							else
							{
								strResult="Err1";
							}
						}
					}
					else
					{
						strResult="Err7";
					}
				}
			}
			catch (Exception err)
			{
				// Every exception in the constructor is logged under "index" and reported as
				// "Err6".
				BLL.ErrMessage.WriteErrFile(err, "index");
				strResult="Err6";
			}
			HttpContext.Current.Response.Write(strResult);
		}
       
		/// <summary>
		/// 生成订单号
		/// </summary>
		/// <returns>返回订单号</returns>
		private string GenerateCheckCode()
		{
			// Builds a twelve-character code of four-digit year, two-digit month and day, then
			// four random digits; month 5 and day 17 become "05" and "17", so a code reads year,
			// "0517", then digits such as "4821".
			string strResult = "";
			DateTime dateNow = DateTime.Now;
			strResult = dateNow.Year.ToString();
			// Values below 10 get a leading zero so that the date part always has eight
			// characters.
			if (dateNow.Month < 10)
			{
				strResult += "0" + dateNow.Month.ToString();
			}
			else
			{
				strResult += dateNow.Month.ToString();
			}
			if (dateNow.Day < 10)
			{
				strResult += "0" + dateNow.Day.ToString();
			}
			else
			{
				strResult += dateNow.Day.ToString();
			}
			int number;
			char code;
			string checkCode = String.Empty;
			System.Random random = new Random();
			for (int i = 0; i < 4; i++)
			{
				number = random.Next();
				// Random.Next never returns a negative value, so number % 10 lies in 0 to 9 and
				// the offset from '0' always yields a digit character.
				code =(char)('0' + (char)(number % 10));
				checkCode += code.ToString();
			}
			strResult += checkCode;
			return strResult;
		}
		/// <summary>
		/// 邮件提醒
		/// </summary>
		/// <param name="OF_ID"></param>
		private void EmailRemind(long OF_ID)
		{
			try
			{
				Model.o_OrderForm EOF = new Model.o_OrderForm();
				BLL.OrderForm bllOF = new BLL.OrderForm();
				// The order is reloaded by id, so the mail shows the stored values, including the
				// seller (OF_UID), the buyer (Customer_ID) and the supply looked up next.
				EOF = bllOF.GetDataReader(OF_ID);
				string customertitle = "您成功订购货品";
				string sendertitle = "您的商品被成功订购";
				UserInfo UI = new UserInfo();
				EUserInfo SenderInfo = new EUserInfo();
				EUserInfo CustomerInfo = new EUserInfo();
				ESupply ESD = new ESupply();
				Supply SD = new Supply();
				SenderInfo = UI.GetEUserInfo(EOF.OF_UID);
				CustomerInfo = UI.GetEUserInfo(EOF.Customer_ID);
				ESD = SD.GetDataReader(EOF.SD_ID);
				System.Data.DataTable dt = draleviaFactory.WebInfoFactory.GetWebInfo();
                // This table must match the one in SendMessage; for type 1 it swaps the two
                // default titles, and any type not listed, such as 11, keeps the defaults.
                switch (EOF.OF_Type)
                {
                    case 1:
                        sendertitle = "您成功订购货品";
                        customertitle = "您的商品被成功订购";
                        break;
                    case 2:
                        sendertitle = "卖家已经添加运费，等待您确认付款";
                        customertitle = "您已经确认运费";
                        break;
                    case 3:
                        sendertitle = "您已经确认付款";
                        customertitle = "卖家已经确认付款，等待你发货";
                        break;
                    case 4:
                        sendertitle = "卖家已经确认付款";
                        customertitle = "您已经确认付款，请及时确认发货";
                        break;
                    case 5:
                        sendertitle = "卖家已经确认发货，请您及时确认收货";
                        customertitle = "您已经确认发货";
                        break;
                    case 6:
                        sendertitle = "您已经确认收货";
                        customertitle = "卖家已经确认收货";
                        break;
                    case 7:
                        sendertitle = "您要求退货";
                        customertitle = "买家要求退货";
                        break;
                    case 8:
                        sendertitle = "卖家同意退货";
                        customertitle = "您同意退货";
                        break;
                    case 9:
                        sendertitle = "退货成功";
                        customertitle = "退货成功";
                        break;
                    case 10:
                        sendertitle = "交易成功";
                        customertitle = "交易成功";
                        break;
                    case 12:
                        sendertitle = "卖家拒绝退货";
                        customertitle = "您拒绝退货";
                        break;
                }


				// Each of the 16 values sits at the same index as its placeholder in strSign, so
				// adding a placeholder means adding a value at that position in both parameter
				// arrays.
				string[] strParam1 = { customertitle,
                                         CustomerInfo.UI_LinkMan,
                                         ESD.SD_Title,
										 dt.Rows[0]["WI_Name"].ToString(),
										 dt.Rows[0]["WI_DomanName"].ToString(),
                     EOF.OF_Price.ToString(),
                     ESD.SD_Unit,
                     EOF.OF_Number.ToString(),
                     EOF.OF_Money.ToString(),
                     EOF.OF_BeginTime.ToString(),
                     SenderInfo.UI_Name,
                     SenderInfo.UI_LinkMan,SenderInfo.UI_LinkTelephone+"-"+SenderInfo.UI_LinkQuHao+"-"+SenderInfo.UI_LinkCard+"-"+SenderInfo.UI_LinkFenJiHao,SenderInfo.U_Address,"送货地址",EOF.OF_Code};
				// Same layout as strParam1, but the company, contact, phone and address come from
				// the buyer, with a different address label.
				string[] strParam2 = { sendertitle, 
                                         CustomerInfo.UI_LinkMan,
                                         ESD.SD_Title,
                                        dt.Rows[0]["WI_Name"].ToString(),
                                        dt.Rows[0]["WI_DomanName"].ToString(),
                                         EOF.OF_Price.ToString(),
                                         ESD.SD_Unit,
                                         EOF.OF_Number.ToString(),
                                         EOF.OF_Money.ToString(),
                                         EOF.OF_BeginTime.ToString(),
                                         CustomerInfo.UI_Name,
                                         CustomerInfo.UI_LinkMan,CustomerInfo.UI_LinkTelephone+"-"+CustomerInfo.UI_LinkQuHao+"-"+CustomerInfo.UI_LinkCard+"-"+CustomerInfo.UI_LinkFenJiHao,CustomerInfo.U_Address,"联系地址",EOF.OF_Code };
				string[] strSign ={	"{$type$}",
                                     "{$username$}",
                                     "{$SD_Title$}",
									 "{$WI_Name$}",
									  "{$SD_url$}",
                                     "{$OF_Price$}",
                                     "{$SD_Unit$}",
                                     "{$OF_Number$}",
                                     "{$OF_Money$}",
                                     "{$OF_AddDate$}",
                                     "{$companyname$}",
                                     "{$linkman$}",
                                     "{$tephone$}","{$LinkAddress$}","{$LinkAddtype$}","{$OFCode$}"};
                // The same template is filled twice: the body from strParam1, with the seller's
                // contact details, and the body from strParam2, with the buyer's.
                string EmailBodySender = BLL.TemplateEmail.GetContent(strParam1, strSign, "/templateEmail/EmailRemind.htm");
                string EmailBodyCustomer = BLL.TemplateEmail.GetContent(strParam2, strSign, "/templateEmail/EmailRemind.htm");
                BLL.SendMail SM = new BLL.SendMail();
                // The seller receives customertitle as subject, and the buyer receives
                // sendertitle.
                SM.SendEnail(SenderInfo.UI_Email, customertitle, EmailBodySender);
                SM.SendEnail(CustomerInfo.UI_Email, sendertitle, EmailBodyCustomer);
			}
			catch (Exception err)
			{
                // Mail errors are only logged, so the order stays inserted and the constructor's
                // result is unaffected.
                BLL.ErrMessage.WriteErrFile(err, "index");
			}

		}
		/// <summary>
		/// 短信提醒
		/// </summary>
		/// <param name="OF_ID"></param>
		private void SendMessage(long OF_ID)
		{
			try
			{
				Model.o_OrderForm EOF = new Model.o_OrderForm();
				BLL.OrderForm bllOF = new BLL.OrderForm();
				EOF = bllOF.GetDataReader(OF_ID);
				string customertitle = "您成功订购货品";
				string sendertitle = "您的商品被成功订购";
                // Same title table as in EmailRemind; change both together so that the messages
                // and the mails agree.
                switch (EOF.OF_Type)
                {
                    case 1:
                        sendertitle = "您成功订购货品";
                        customertitle = "您的商品被成功订购";
                        break;
                    case 2:
                        sendertitle = "卖家已经添加运费，等待您确认付款";
                        customertitle = "您已经确认运费";
                        break;
                    case 3:
                        sendertitle = "您已经确认付款";
                        customertitle = "卖家已经确认付款，等待你发货";
                        break;
                    case 4:
                        sendertitle = "卖家已经确认付款";
                        customertitle = "您已经确认付款，请及时确认发货";
                        break;
                    case 5:
                        sendertitle = "卖家已经确认发货，请您及时确认收货";
                        customertitle = "您已经确认发货";
                        break;
                    case 6:
                        sendertitle = "您已经确认收货";
                        customertitle = "卖家已经确认收货";
                        break;
                    case 7:
                        sendertitle = "您要求退货";
                        customertitle = "买家要求退货";
                        break;
                    case 8:
                        sendertitle = "卖家同意退货";
                        customertitle = "您同意退货";
                        break;
                    case 9:
                        sendertitle = "退货成功";
                        customertitle = "退货成功";
                        break;
                    case 10:
                        sendertitle = "交易成功";
                        customertitle = "交易成功";
                        break;
                    case 12:
                        sendertitle = "卖家拒绝退货";
                        customertitle = "您拒绝退货";
                        break;
                }
				EMessage msg=new EMessage();
				Message MF=new Message();
				// The fixed placeholder values make the record a user-to-administrator message
				// with no contact data.
				msg.C_ID = -1;
				msg.M_Adress = "";
				msg.M_CompanyName = "";
				msg.M_Email = "";
				msg.M_FFHM = "";
				msg.M_FGH = "";
				msg.M_FHM = "";
				msg.M_FQH = "";
				msg.M_HasReply = false;
				msg.M_Moblie = "";
				msg.M_PFHao = "";
				msg.M_PHMa = "";
				msg.M_Phone = "";
				msg.M_PQHao = "";
				msg.M_RecverType = "administrator";
				msg.M_Restore = false;
				msg.M_SenderType = "user";
				msg.M_Title = customertitle;
				msg.M_Content = "订单：" + EOF.OF_Code + "----" + customertitle;
				msg.M_UserName = "";
				msg.M_UserType = false;
				msg.Province_ID = -1;
				msg.U_ID = 1;
				// The first message goes to the seller with customertitle, then the same msg
				// instance is changed and added again for the buyer with sendertitle.
				msg.UR_ID = EOF.OF_UID;
				int er=0;
				// The er value filled by Add is not read, so a failed add of the first message
				// does not stop the second.
				MF.Add(msg,ref er);
				msg.UR_ID = EOF.Customer_ID;
				msg.M_Title = sendertitle;
				msg.M_Content = "订单：" + EOF.OF_Code + "----" + sendertitle;
                MF.Add(msg, ref er);

			}
			catch (Exception err)
			{
				// Errors here are logged under "dralevia" and never change the order result.
				BLL.ErrMessage.WriteErrFile(err, "dralevia");
			}
		}
	}
}
