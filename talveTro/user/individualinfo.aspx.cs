/*
 * Shows and saves the signed-in user's personal details. The constructor reads the U_ID cookie. On
 * a GET it loads the user name and the Individual record into the public string fields the markup
 * reads, and builds an IndividualLoad script call carrying sex and the record's province, city and
 * area. On a POST it calls Update, which reads the form back into Ind and either inserts or
 * updates it. Without the cookie, both paths are skipped and a login link with a five-second
 * refresh to the login page is set. Exceptions in either path are logged under "user" and
 * swallowed.
 */
using System;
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
	public class individualinfo : BasePage
	{
		/// <summary>
		/// Shared by both paths: on GET it is replaced by the stored record, and on POST Update
		/// fills this fresh instance from the form.
		/// </summary>
		protected Model.Individual Ind = new Model.Individual();
		public string name = "";
		public string sex = "";
		public string phone = "";
		public string mobil = "";
		public string address = "";
		public string code = "";
		public string postcode = "";
		public string ui_name = "";
		public individualinfo()
		{
			try
			{
				pagetitle = "个人信息修改";
				this.TabName = "u_Individual";
				Onloadevents = "";
				if (Utils.GetCookie("U_ID") != "")
				{
					// The GET branch only fills the display fields. The POST branch never reads
					// the stored record, so Update starts from an empty Ind.
					if (!XYRequest.IsPost())
					{
						EUser eUser = new EUser();
						UserReg userReg = new UserReg();
						eUser = userReg.Getuser(Convert.ToInt64(Utils.GetCookie("U_ID")));
						if ((object)eUser != null)
						{
							username = eUser.U_Name;
						}
						BLL.Individual individual = new BLL.Individual();
						Int64 id = Convert.ToInt64(Utils.GetCookie("U_ID"));
						Ind = individual.GetIndividual(id);
						if ((object)Ind != null)
						{
							name = Ind.UI_Name;
							// Sex is encoded as "1" for true and "2" for false. Update reads the
							// sext field back the same way: "1" gives true and anything else gives
							// false.
							if (Ind.UI_Sex)
								sex = "1";
							else
								sex = "2";
							phone = Ind.UI_LinkTelephone;
							address = Ind.UI_Address;
							code = Ind.UI_Code;
							postcode = Ind.UI_Postcode;
							mobil = Ind.UI_Mobil;
							Area area = new Area();
							AreaInfo areaInfo = new AreaInfo();
							// The stored A_ID is resolved to province, city and area IDs and names
							// so the client script can preselect all three choices. If Ind is
							// null, this block is skipped and Onloadevents stays empty.
							areaInfo = area.GetArea(Ind.A_ID);
							Onloadevents = "IndividualLoad('" + sex + "','" + areaInfo.P_ID + "','" + areaInfo.P_Name + "','" + areaInfo.C_ID + "','" + areaInfo.C_Name + "','" + areaInfo.A_ID + "','" + areaInfo.A_Name + "');";
						}
					}
					else
					{
						Update();
					}
				}
				else
				{
					this.page_err = 1;
					this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
					this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
				}

			}
			catch (Exception ex) { BLL.ErrMessage.WriteErrFile(ex, "user"); }

		}


		/// <summary>
		/// U_ID is taken from the cookie, never from the form. The hidden type field selects Insert
		/// when it equals "insert" and Update otherwise, and a result above zero counts as success.
		/// Both outcomes show a message with a five-second refresh back to this page. A non-numeric
		/// area, city or province ID makes Convert.ToInt32 throw into the catch, so no message is
		/// set.
		/// </summary>
		public void Update()
		{  
			try
			{
				Ind.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
				Ind.UI_Name = XYRequest.GetFormString("txtname");
				if (XYRequest.GetFormString("sext").ToString() == "1")
				{
					Ind.UI_Sex = true;
				}
				else
				{
					Ind.UI_Sex = false;
				}
				Ind.UI_Address = XYRequest.GetFormString("txtaddress");
				Ind.UI_Code = XYRequest.GetFormString("txtcode");
				Ind.A_ID = Convert.ToInt32(XYRequest.GetFormString("areatypeid"));
				Ind.C_ID = Convert.ToInt32(XYRequest.GetFormString("citytypeid"));
				Ind.Province_ID = Convert.ToInt32(XYRequest.GetFormString("provinceid"));
				Ind.UI_LinkTelephone = XYRequest.GetFormString("txtphone");
				Ind.UI_Mobil = XYRequest.GetFormString("txtMobile");
				Ind.UI_Postcode = XYRequest.GetFormString("txtpostcard");
				Ind.UI_Flag = 0;
				BLL.Individual Individual = new BLL.Individual();
				int id = 0;

				if (XYRequest.GetFormString("type").ToString() == "insert")
				{
					id = Individual.Insert(Ind);
				}
				else
				{
					id = Individual.Update(Ind);
				}
				if (id > 0)
				{
					this.page_err = 1;
					this.msgbox_text = "<a href=\"" + WebURL + "user/individualinfo." + Suffix + "\">修改成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
					this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/individualinfo." + Suffix + "\"> ";
				}
				else
				{
					this.page_err = 1;
					this.msgbox_text = "<a href=\"" + WebURL + "user/individualinfo." + Suffix + "\">修改失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
					this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/individualinfo." + Suffix + "\"> ";
				}
			}
			catch (Exception ex) { BLL.ErrMessage.WriteErrFile(ex, "user"); }
		}
	}
}
