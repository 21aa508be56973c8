/*
 * Shows the logged-in member's rows from uv_OrderFormInfo, eight per page, filtered by
 * OF_Achieye=1 and the member's Customer_ID, and optionally by a period in days and an order type
 * posted from the form. First loads and posts run the same steps: member details, the ui_name
 * flag, then GetList. Without the U_ID cookie a message with login links is shown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using draleviaFactory;	
using draleviaCommon;		
using BLL;
namespace talveTro.user
{
	/// <summary>
	/// 交易查询
	/// </summary>
    public class orderbuylist : BasePage
    {
        public DataTable dt;
        public string ui_name="";
        public int Countss=0; 
        /// <summary>
        /// 我购买的询盘列表
        /// </summary>
        public orderbuylist()
        {
            pagetitle = "所有交易";
            Onloadevents = " orderforminfo();";
            if (Utils.GetCookie("U_ID") == "")
            {
                page_err = 1;
                msgbox_text = "您没有登录！不能查看交易信息列表！";
                msgbox_showbacklink = "" + WebURL + "login." + Suffix + "";
                msgbox_url = "" + WebURL + "login." + Suffix + "";
            }
            else
            {
                try
                {
                    // Both branches are identical; a post differs only in carrying the txtTime and
                    // txtType form values that GetList reads.
                    if (!ispost)
                    {
                       
                        UserInfo userinfo = new UserInfo();
                        EUserInfo euserinfo = new EUserInfo();
                        euserinfo = userinfo.GetEUserInfo(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                        if (euserinfo.UI_Name.ToString() == "")
                        {
                            ui_name = "1";
                        }
                        setinfovalue(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                        GetList();

                    }
                    else
                    {
                        UserInfo userinfo = new UserInfo();
                        EUserInfo euserinfo = new EUserInfo();
                        euserinfo = userinfo.GetEUserInfo(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                        if (euserinfo.UI_Name.ToString() == "")
                        {
                            ui_name = "1";
                        }
                        setinfovalue(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                        GetList();
                    }
                }
                catch (Exception ex)
                {
                    // GetList handles its own errors, so this catch sees failures from loading
                    // member details or from setinfovalue; newlines in the message become <br/>
                    // for display.
                    page_err = 1;
                    msgbox_text = ex.Message.Replace("\n", "<br/>");
                    msgbox_url = "" + WebURL + "user/index." + Suffix + "";
                    ErrMessage.WriteErrFile(ex, "user");
                }
            }
		}
        /// <summary>
        /// 我购买的询盘列表
        /// </summary>
        public void GetList()
        {
            try
            {
                string strwhere = "";
                int inttime = 0;
                int inttype = 0;
                // txtTime is a number of days and txtType an order type. Empty fields leave them
                // at 0, which adds no filter, while non-numeric text throws into the catch below.
                if (XYRequest.GetFormString("txtTime").ToString() != "")
                {
                     inttime = System.Convert.ToInt32(XYRequest.GetFormString("txtTime"));
                }

                if (XYRequest.GetFormString("txtType").ToString() != "")
                {
                     inttype = System.Convert.ToInt32(XYRequest.GetFormString("txtType"));
                }
                

                strwhere = "where OF_Achieye=1 and Customer_ID="+System.Convert.ToInt64(Utils.GetCookie("U_ID")).ToString()+"";
                if (inttime != 0)
                {
                    System.DateTime begintime = System.DateTime.Now;
                    begintime = begintime.AddDays(-inttime);
                    // For txtTime 30, the filter keeps orders whose OF_BeginTime is on or after
                    // the date 30 days ago. ToShortDateString drops the time, so the whole first
                    // day counts, and the date is written in the server's current culture format.
                    strwhere = strwhere + "  and  OF_BeginTime >= '" + begintime.ToShortDateString() + "' ";
                }


                if (inttype != 0)
                {
                    strwhere = strwhere + " and OF_Type =" + inttype + "";
                }

                
                BLL.OrderForm orderform = new BLL.OrderForm();
                 // The count and the page query share strwhere, so the page links built by FPage
                 // match the rows returned; PageIndex defaults to 1.
                 Countss = draleviaCommon.Function.GetRows(" uv_OrderFormInfo ", " OF_ID ", strwhere);
                 BPageSize = 8;
				 Count = Countss;
				 BPageIndex = XYRequest.GetInt("PageIndex" , 1);  
                 FPage(BPageIndex, "" + WebURL + "user/orderbuylist." + Suffix + "?U_ID=" + U_ID + "", Count, BPageSize);	
			     // Newest OF_ID first, eight rows per page, so PageIndex 2 shows rows 9 to 16.
			     dt = orderform.GetDataTable(BPageSize, BPageIndex, strwhere, " order by OF_ID desc ", " uv_OrderFormInfo ", " * ", " OF_ID ");													
            }
            catch (Exception errs)
            {
                // Errors here are logged under "user" and shown with a link back to this list.
                page_err = 1;
                msgbox_text = errs.Message.Replace("<\n>", "<br/>");
                msgbox_url = "" + WebURL + "user/orderbuylist." + Suffix + "";
                BLL.ErrMessage.WriteErrFile(errs, "user");
            }
            
        }
    }
}
