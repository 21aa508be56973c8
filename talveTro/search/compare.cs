/*
 * Loads several records of one kind side by side for comparison. The id query value is normalised
 * into a comma list of numbers, and the flag value picks which view and key column to query. The
 * matching rows land in dt, ordered by descending id.
 */
using System;
using System.Web;
using System.Data;
using draleviaCommon;

namespace talveTro.search
{
	/// <summary>
	/// compare 的摘要说明
	/// </summary>
	public class compare : draleviaFactory.BasePage
	{
		public DataTable dt = new DataTable();
		public string infoflag = "";
		public string moduleflag = "";
		public string linkmodule = "";
		public compare()
		{
			try
			{
				string ids = SafeIdList(XYRequest.GetQueryString("id"));
				if (ids != "" && XYRequest.GetQueryString("flag") != "")
				{
					// An unknown flag matches no case, which leaves dt empty and moduleflag blank.
					switch (XYRequest.GetQueryString("flag"))
					{
						case "offer":
							moduleflag = "offer";
							dt = Function.GetDataTable(" where SD_ID in (" + ids + ")", " order by SD_ID DESC ", "uv_Supply_UserInfo_City_Province");
							break;
						case "machining":
							moduleflag = "machining";
							dt = Function.GetDataTable(" where SD_ID in (" + ids + ")", " order by SD_ID DESC ", "uv_Demand_UserInfo_City_Province");
							break;
						case "investment":
							moduleflag = "investment";
							dt = Function.GetDataTable(" where IBI_ID in (" + ids + ")", " order by IBI_ID DESC ", "Uv_BusinessListInfo");
							if (dt.Rows.Count > 0)
							{
								// Only the first row's IBI_Sign is checked, so infoflag reflects
								// that row alone.
								if (dt.Rows[0]["IBI_Sign"].ToString() == "7")
								{
									infoflag = "investment";
								}
							}
							break;
						case "service":
							moduleflag = "service";
							dt = Function.GetDataTable(" where S_ID in (" + ids + ")", " order by S_ID DESC ", "uv_Surrogateinfo");
							break;
						case "exhibition":
							moduleflag = "exhibition";
							dt = Function.GetDataTable(" where SHI_ID in (" + ids + ")", " order by SHI_ID DESC ", "uv_i_Show_UserInfo");
							break;
						case "brand":
							moduleflag = "brand";
							dt = Function.GetDataTable(" where B_ID in (" + ids + ")", " order by B_ID DESC ", "uv_barnd");
							break;
					}
				}
			}
			catch (Exception ex)
			{
				BLL.ErrMessage.WriteErrFile(ex, "index");
			}

		}
		/// <summary>
		/// Rebuilds the list from parsed longs, so " 12, 7" becomes 12,7. Any part that is not a
		/// whole number makes the whole result empty, including the empty part in 12,,7 or an empty
		/// input, and the constructor then skips the query.
		/// </summary>
		private static string SafeIdList(string ids)
		{
			if (ids == null)
			{
				return "";
			}
			string result = "";
			foreach (string part in ids.Split(','))
			{
				long id;
				if (!long.TryParse(part.Trim(), out id))
				{
					return "";
				}
				result = result + (result == "" ? "" : ",") + id.ToString();
			}
			return result;
		}
	}
}
