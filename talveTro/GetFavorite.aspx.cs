/*
 * Adds a favorite for the signed-in user and writes a one-word result: "login" without a U_ID
 * cookie, "ok" when Add returns zero or more, and "no" otherwise. Errors while adding are returned
 * as the message with newlines removed. Errors outside that block are only logged and write
 * nothing.
 */
using System;
using System.Web;
namespace talveTro
{
	public class GetFavorite : draleviaFactory.BasePage
	{
		
		public GetFavorite()
		{
			this.iscopyright=true;
			try
			{
				string result="";
				
				if (draleviaCommon.Utils.GetCookie("U_ID")=="")
				{
					result="login";
				}
				else
				{

					try
					{
						draleviaFactory.Favorite favorite = new draleviaFactory.Favorite();

						draleviaFactory.EFavorite efavorite=new draleviaFactory.EFavorite();

                        // Both ids pass through Convert.ToInt32 before widening, so non-numeric or
                        // beyond-int values throw and the message becomes the result.
                        efavorite.U_ID = (long)Convert.ToInt32(draleviaCommon.Utils.GetCookie("U_ID"));
                        efavorite.DescTabID = (long)Convert.ToInt32(draleviaCommon.XYRequest.GetQueryString("Table_ID"));
						efavorite.DescTabName=draleviaCommon.XYRequest.GetQueryString("Table_Name");
						int x=0;
						x=favorite.Add(efavorite);
						if (x>=0)
						{
							result="ok";
						}
						else
						{
							result="no";
						}
					}
					catch(Exception err)
					{
						result=err.Message.Replace("\n","");
					}
				}
				
				HttpContext.Current.Response.Write(result);
			
			}
			catch(Exception err)
			{
				BLL.ErrMessage.WriteErrFile(err,"user");
			}
		}

	}
}
