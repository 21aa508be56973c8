/*
 * Renders a shop's news list for the user named by the u_name query value. When that user exists,
 * the code loads their user info, the result of GetYear from the registration date to now, the
 * grade image URL and a shop flag. It also loads ten news rows per page, newest N_ID first,
 * together with a pager. When u_name is empty or no user matches, every public field keeps its
 * initial default. Exceptions are logged under "index".
 */
using System;
using System.Data;
namespace talveTro.shop
{
    public class newslist : draleviaFactory.BasePage
    {
        public DataTable dtnews = new DataTable();
        public draleviaFactory.EUserInfo eui = new draleviaFactory.EUserInfo();
        public draleviaFactory.EUser eu = new draleviaFactory.EUser();
        public string year = "";
        public string isshop = "";
        public string linktype = "";
        public string gradeimgurl = "";
        public newslist()
        {
            try
            {
                if (draleviaCommon.XYRequest.GetQueryString("u_name") != "")
                {
                    draleviaFactory.UserReg ur = new draleviaFactory.UserReg();
                    eu = ur.Getuser(draleviaCommon.XYRequest.GetQueryString("u_name"));
                    if (eu != null)
                    {
                        // The click-count script is only registered when the user is found.
                        Onloadevents = "GetClickNum();";
                        year = draleviaCommon.Utils.GetYear(eu.U_RegDate, DateTime.Now);
                        draleviaFactory.UserInfo ui = new draleviaFactory.UserInfo();
                        eui = ui.GetEUserInfo(eu.U_ID);
                        DataTable dts = draleviaFactory.UserGreadFactory.GetDataTable(" where UG_ID=" + eu.UG_ID, "");
                        if (dts.Rows.Count > 0)
                        {
                            // The image URL is the server URL field followed by the attachment
                            // path, both from the first grade row.
                            gradeimgurl = dts.Rows[0]["S_URL"].ToString() + dts.Rows[0]["At_Path"].ToString();
                        }
                        // The page index comes from the lowercase "pageindex" query key and
                        // defaults to 1.
                        if (draleviaCommon.XYRequest.GetQueryString("pageindex").ToString() != "")
                        {
                            BPageIndex = Convert.ToInt32(draleviaCommon.XYRequest.GetQueryString("pageindex").ToString());
                        }
                        else
                        {
                            BPageIndex = 1;
                        }
                        BPageSize = 10;
                        // BPageCount here holds the total number of news rows for the user, not a
                        // page count. listnonumpage receives it together with the page size.
                        BPageCount = draleviaCommon.Function.GetRows(" uv_new ", "N_ID", " where U_ID=" + eu.U_ID);
                        dtnews = draleviaCommon.Function.GetPages(BPageSize, BPageIndex, " where  U_ID=" + eu.U_ID, " order by N_ID desc ", " uv_new ", " * ", " N_ID ");
                        // Pager links are built against "newslist" using the same total and page
                        // size as the query above.
                        listnonumpage(BPageIndex, "newslist", BPageCount, BPageSize);
                        // The flag is compared as lowercase text. For example, a boolean true
                        // renders as "True", becomes "true", and sets isshop to "1". Any other
                        // value gives "0".
                        if (eu.UGP_IsShop.ToString().ToLower() == "true")
                        {
                            isshop = "1";
                        }
                        else
                        {
                            isshop = "0";
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                BLL.ErrMessage.WriteErrFile(exc, "index");
            }
        }
        
    }
}
