/*
 * Shows the logged-in user's saved favorites ten per page, newest published first, and on a POST
 * deletes the ticked entries. A deletion runs only after ToIdList has reduced the submitted ids to
 * a plain list of numbers and every one of them is confirmed to belong to the current user.
 * GetList then reloads the list either way. Without a U_ID cookie the page only sets a login
 * message.
 */
using System;
using System.Data; 
using draleviaFactory;
using draleviaCommon;
using lanriLia;
namespace talveTro.user
{
    /// <summary>
    /// 收藏的供需/商业 信息 页面类
    /// </summary>
    public partial class favoritelist : BasePage
    {

        #region --变量--
        /// <summary>
        /// Starts as an empty table so the template still gets a table, not null, if GetList fails.
        /// </summary>
        public DataTable DTS = new DataTable();

        public string ui_name = "";

        #endregion

        #region --构造函数--
        public favoritelist()
        {
            this.pagetitle = "收藏商业信息列表";
            Onloadevents = " messageinfo();";
            if (draleviaCommon.Utils.GetCookie("U_ID") == "")
            {
                page_err = 1;
                msgbox_text = "您没有登录！不能查看收藏公司信息列表！";
                msgbox_showbacklink = "" + WebURL + "login." + Suffix + "";
                msgbox_url = "" + WebURL + "login." + Suffix + "";
            }
            else
            {

                try
                {
                    if (!ispost)
                    {
                        draleviaFactory.UserInfo uf = new UserInfo();
                        draleviaFactory.EUserInfo e_ui = new EUserInfo();
                        e_ui = uf.GetEUserInfo(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                        if (e_ui.UI_Name.ToString() == "")
                        {
                            ui_name = "1";
                        }
                        this.setinfovalue(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                        GetList();

                    }
                    else
                    {
                        this.setinfovalue(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                        String s_ids = ToIdList(XYRequest.GetFormString("sd_id"));
                        int result = 0;
                        if (s_ids.Length > 0)
                        {
                            // Deletion needs the "删除" button value and a row count, limited to
                            // this user, that equals the number of ids; for example, "3,5,7" must
                            // match three of the user's rows. A repeated id such as "3,3" counts
                            // as two ids but matches only one row, so nothing is deleted.
                            if (XYRequest.GetFormString("buy") == "删除" && Function.GetRows(" uv_SupplyFavorite ", "Fa_ID", " where  U_ID=" + System.Convert.ToInt64(Utils.GetCookie("U_ID")) + " and Fa_ID in (" + s_ids + ")") == s_ids.Split(',').Length)
                            {
                                Favorite f = new Favorite();
                                result = f.Deletes(s_ids);
                                // Any non-negative result counts as success, including zero rows
                                // deleted.
                                if (result >= 0)
                                {
                                    this.page_err = 1;
                                    this.msgbox_text = "<a href=\"" + WebURL + "user/index." + Suffix + "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/index." + Suffix + "\"> ";
                                    this.msgbox_url = "" + WebURL + "user/index." + Suffix + "";
                                }

                            }
                        }
                        // Also runs after a deletion attempt, so the list shows what remains.
                        GetList();
                    }
                }
                catch (Exception e)
                {
                    BLL.ErrMessage.WriteErrFile(e, "user");
                }
            }
        }

        #endregion

        #region --方法--
        /// <summary>
        /// Normalises a comma-separated id string by dropping blank pieces and rewriting the rest
        /// as canonical longs; for example, " 3, 5,,7" becomes "3,5,7". A null input yields "".
        /// </summary>
        private static string ToIdList(string ids)
        {
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            foreach (string part in (ids ?? "").Split(','))
            {
                if (part.Trim() == "") continue;
                long id;
                // One piece that fails to parse rejects the whole input by returning "", which the
                // caller treats as nothing selected.
                if (!long.TryParse(part.Trim(), out id)) return "";
                list.Add(id.ToString());
            }
            return string.Join(",", list.ToArray());
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        private void GetList()
        {
            try
            {
                long uid = 0;
                // A missing or non-numeric cookie leaves uid at 0, so the query then filters on
                // U_ID=0.
                long.TryParse(Utils.GetCookie("U_ID"), out uid);
                string wherestr = " where  U_ID=" + uid;
                string fieldstr = "*";
                string DTon = " uv_SupplyFavorite ";
                string orderbystr = " order by At_PulishDate DESC ";

                // A non-numeric PageIndex makes Convert throw; the catch below logs it and DTS
                // keeps its earlier table.
                if (XYRequest.GetQueryString("PageIndex").ToString() != "")
                {
                    this.BPageIndex = System.Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
                }
                else
                {
                    BPageIndex = 1;
                }

                Count = Function.GetRows(DTon, "Fa_ID", wherestr);
                BPageSize = 10;
                this.FPage(BPageIndex, "" + WebURL + "user/favoritelist." + Suffix + "", Count, BPageSize);

                DTS = draleviaCommon.Function.GetPages(BPageSize, BPageIndex, wherestr, orderbystr, DTon, fieldstr, "Fa_ID");
            }
            catch (Exception e)
            {
                BLL.ErrMessage.WriteErrFile(e, "user");
            }
        }

        #endregion
    }
}
