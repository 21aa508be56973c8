/*
 * Shows the logged-in user's saved favourites as a paged list, ten rows per page, read from the
 * uv_Favoriteotherlist view filtered by the U_ID cookie. All the work happens in the constructor.
 * A visitor without the cookie only gets a login prompt. A first (non-post) visit flags a missing
 * UI_Name, loads the user's info and calls GetList. A post first turns the posted sd_id list into
 * numbers with ToIdList. It deletes those favourites only when every id is among the user's own
 * rows, then reloads the list with GetList.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draleviaCommon;
using draleviaFactory;

namespace talveTro.user
{
    /// <summary>
    /// favoriteotherlist 的摘要说明
    /// </summary>
    public class favoriteotherlist : BasePage
    {
        /// <summary>
        /// Rows of the current page, filled by GetList; stays an empty table if GetList fails or
        /// never runs.
        /// </summary>
        public DataTable DT = new DataTable();
        /// <summary>
        /// Set to "1" when the user's UI_Name is empty, otherwise left as "".
        /// </summary>
        public string ui_name = "";
        public favoriteotherlist()
        {
            pagetitle = "收藏所以其它信息列表";
            Onloadevents = " messageinfo();";

            UserInfo ui;
            EUserInfo eui;
            //获得id
            string SD_ID;
            int result;
            // An empty U_ID cookie means not logged in: only the login message box is prepared and
            // no list is loaded.
            if (Utils.GetCookie("U_ID") == "")
            {
                page_err = 1;
                msgbox_text = "您还没有登录，5秒钟自动跳转如果没有跳转请点此处！";
                msgbox_showbacklink = "<a href=\"" + WebURL + "login." + Suffix + "\">立即登录</a>";
                msgbox_url = "<a href=\"" + WebURL + "login." + Suffix + "\">立即登录</a>";
            }
            else
            {
                try
                {
                    if (ispost == false)
                    {
                        ui = new UserInfo();
                        eui = new EUserInfo();
                        eui = ui.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        if (eui.UI_Name.ToString() == "")
                        {
                            ui_name = "1";

                        }
                        setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        GetList();
                    }
                    else
                    {
                        setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        // ToIdList returns the ids as a comma list of plain longs, or "" if any
                        // part is not a number; for example " 12, 7" becomes "12,7", while "12,x"
                        // becomes "" and so deletes nothing.
                        SD_ID = ToIdList(XYRequest.GetFormString("sd_id"));
                        result = 0;

                        if (SD_ID.Length > 0)
                        {
                            // Deletes only when the button value is the delete label and the
                            // number of this user's rows whose Fa_ID is in the list equals the
                            // number of ids sent; "12,7" needs two owned rows. A repeated id such
                            // as "7,7" counts one row against two ids, so nothing is deleted.
                            if (XYRequest.GetFormString("buy") == "删除" && Function.GetRows(" uv_Favoriteotherlist ", "Fa_ID", " where  U_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID")) + " and Fa_ID in (" + SD_ID + ")") == SD_ID.Split(',').Length)
                            {

                                Favorite fa = new Favorite();
                                result = fa.Deletes(SD_ID);

                                // Any non-negative result, including 0, shows the success message
                                // and a 5-second refresh to the user index page.
                                if (result >= 0)
                                {
                                    page_err = 1;
                                    msgbox_text = "<a href=\"" + WebURL + "user/index." + Suffix + "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/index." + Suffix + "\"> ";
                                    msgbox_url = "<a href=\"" + WebURL + "user/index." + Suffix + "\">返回管理首页</a>";
                                }
                            }
                        }

                        // The list is reloaded after every post, whether or not anything was
                        // deleted.
                        GetList();
                    }
                }
                catch (Exception ex)
                {

                    BLL.ErrMessage.WriteErrFile(ex, "user");
                }
            }
        }
        /// <summary>
        /// Trims and parses each comma-separated part as a long, writing the parsed value back in
        /// its place; the first part that fails makes the whole result "". Empty input splits into
        /// one empty part, so it also returns "".
        /// </summary>
        private static string ToIdList(string value)
        {
            string[] parts = value.Split(',');
            for (int k = 0; k < parts.Length; k++)
            {
                long id;
                if (!long.TryParse(parts[k].Trim(), out id))
                {
                    return "";
                }
                parts[k] = id.ToString();
            }
            return string.Join(",", parts);
        }
        /// <summary>
        /// 获得供求列表
        /// </summary>
        private void GetList()
        {
            try
            {
                string SqlWhere = " where  U_ID="
                  + Convert.ToInt64(Utils.GetCookie("U_ID"));
                string Cont = "*";
                string Tab = " uv_Favoriteotherlist ";
                string OrderBy = " order by At_PulishDate DESC ";
                // The page number comes from the PageIndex query value and defaults to 1; a
                // non-numeric value throws and is logged by the catch below, leaving DT empty.
                if (XYRequest.GetQueryString("PageIndex").ToString() != "")
                {
                    BPageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
                }
                else
                {
                    BPageIndex = 1;
                }
                // The total row count must be known before FPage builds the pager; GetPages then
                // fetches one page of ten rows, newest At_PulishDate first, keyed on Fa_ID.
                Count = Function.GetRows(Tab, "Fa_ID", SqlWhere);

                BPageSize = 10;
                FPage(BPageIndex, "" + WebURL + "user/favoriteotherlist." + Suffix + "", Count, BPageSize);
                DT = Function.GetPages(BPageSize, BPageIndex, SqlWhere, OrderBy, Tab, Cont, "Fa_ID");
            }
            catch (Exception ex)
            {

                BLL.ErrMessage.WriteErrFile(ex, "user");
            }
        }
    }
}
