/*
 * Shows a logged-in user's paged list of favourited business records and, on post-back, deletes
 * the selected favourites. Without a U_ID cookie the constructor sets an error box that points at
 * the login page and returns. A GET loads profile info and the list. A post deletes the ids in the
 * sd_id form field when the buy button carries the delete caption, shows a redirect notice on
 * success, and reloads the list either way.
 */
using System;
using System.Data;
using draleviaFactory;
using draleviaCommon;
using BLL;

namespace talveTro
{
    namespace user
    {
        public class favoriteallbusinesslist :BasePage
        {
            /// <summary>
            /// Starts as an empty table and stays so if GetList fails before assigning it.
            /// </summary>
            public DataTable DTS = new DataTable();
            public string ui_name = "";
            public favoriteallbusinesslist()
            {
                pagetitle = "收藏所以商业信息列表";
                Onloadevents = " messageinfo();";
                if (Utils.GetCookie("U_ID") == "")
                {
                    page_err = 1;
                    msgbox_text = "您没有登录！不能查看收藏公司信息列表！";
                    msgbox_showbacklink = ""+WebURL+"login."+Suffix+"";
                    msgbox_url = ""+WebURL+"login."+Suffix+"";
                    // Returning here skips every lookup, so DTS stays empty and ui_name stays
                    // blank.
                    return;
                }
                try
                {
                    if (!ispost)
                    {
                        UserInfo uinf = new UserInfo();
                        EUserInfo eu = new EUserInfo();
                        eu = uinf.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        if (eu.UI_Name.ToString() == "")
                        {
                            ui_name = "1";
                        }
                        setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        GetList();
                    }
                    else
                    {
                        // Shared page info is set on post-back too, before the delete is
                        // attempted.
                        setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        string FID;
                        int ret=0;
                        FID = XYRequest.GetFormString("sd_id");
                        ret = 0;
                        if (FID.Length > 0)
                        {
                            // Deletion only runs when the submitted buy value equals the delete
                            // caption, and FID goes to Deletes as the raw form string.
                            if (XYRequest.GetFormString("buy") == "删除")
                            {
                                Favorite fly = new Favorite();
                                ret = fly.Deletes(FID);
                                // Any result of 0 or more counts as success and sets a five-second
                                // redirect to user/index; a negative result shows no message.
                                if (ret >= 0)
                                {
                                    page_err = 1;
                                    msgbox_text = "<a href=\"" + WebURL + "user/index." + Suffix + "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/index." + Suffix + "\"> ";
                                    msgbox_url = "" + WebURL + "user/index." + Suffix + "";
                                }
                            }
                        }
                        // Reloading after the delete makes DTS list what remains.
                        GetList();
                    }
                }
                catch (Exception ex)
                {
                    ErrMessage.WriteErrFile(ex, "user");
                }

            }

            private void GetList()
            {
                try
                {
                    string where = " where  U_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID"));
                    string fiels = "*";
                    string tablename = " uv_favoriteallbusinesslist ";
                    string order = " order by At_PulishDate DESC ";
                    if (XYRequest.GetQueryString("PageIndex").ToString() != "")
                    {
                        // A non-numeric PageIndex throws here and is logged by the catch below,
                        // leaving DTS empty.
                        BPageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
                    }
                    else
                    {
                        BPageIndex = 1;
                    }
                    // Count uses the same view and U_ID filter as GetPages, so the pager and the
                    // rows agree; pages hold ten rows ordered by At_PulishDate newest first.
                    Count = Function.GetRows(tablename, "Fa_ID", where);
                    BPageSize = 10;
                    FPage(BPageIndex, "" + WebURL + "user/favoriteallbusinesslist."+Suffix+"", Count, BPageSize);
                    DTS = Function.GetPages(BPageSize, BPageIndex, where, order, tablename, fiels, "Fa_ID");
                }
                catch (Exception ex)
                {
                    ErrMessage.WriteErrFile(ex, "user");
                }
            }
        }
    }
}
