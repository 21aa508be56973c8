/*
 * Lists the job applications the signed-in member has sent and deletes chosen ones. The
 * constructor branches on ispost: a GET sets the profile flag and page info, then GetList loads a
 * page of uv_JobResume rows, and any post goes to DelData. The constructor and both methods turn
 * an exception into a message box pointing at the user page and log it. A visitor without the U_ID
 * cookie gets a message box linking to the login page.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using draleviaCommon;
using draleviaFactory;


namespace talveTro.user
{
    /// <summary>
    ///职位申请记录
    /// </summary>
    public class resumesend : BasePage
    {
        /// <summary>
        /// Countss keeps the member's total row count; GetList copies it into Count for the pager.
        /// </summary>
        public int Countss;
        public DataTable dt;
        public string ui_name = "";
        public resumesend()
        {
            pagetitle = "职位申请记录";
            Onloadevents = " inviteinfo();";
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
                    // Every post is treated as a delete; there is no separate query branch here.
                    if (!ispost)
                    {
                        UserInfo uinfo = new UserInfo();
                        EUserInfo euinfo = new EUserInfo();
                        euinfo = uinfo.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        if (euinfo.UI_Name.ToString() == "")
                        {
                            ui_name = "1";
                        }
                        setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        GetList();
                    }
                    else
                    {
                        DelData();
                    }
                }
                catch (Exception err)
                {
                    page_err = 1;
                    // The exception text is shown to the user, with newlines turned into <br/>
                    // tags.
                    msgbox_text = err.Message.Replace("\n", "<br/>");
                    msgbox_url = "user." + Suffix + "";
                    BLL.ErrMessage.WriteErrFile(err, "user");

                }
            }
        }
        /// <summary>
        /// 列表
        /// </summary>
        public void GetList()
        {

            try
            {
                // With an empty cookie no query runs, dt stays null and the message box is shown
                // instead.
                if (Utils.GetCookie("U_ID") != "")
                {
                    Int64 uid = Convert.ToInt64(Utils.GetCookie("U_ID"));
                    string strWhere = "  where U_ID=" + uid + "";
                    BLL.Resume bll = new BLL.Resume();
                    // Count and the page query share strWhere, so 17 applications at 8 per page
                    // give 3 pages, the last holding 1 row.
                    Countss = Function.GetRows(" uv_JobResume ", " ER_ID ", strWhere);
                    BPageSize = 8;
                    Count = Countss;
                    BPageIndex = XYRequest.GetInt("PageIndex", 1);
                    FPage(
                        BPageIndex,
                        "" + WebURL + "user/resumesend." + Suffix + "",
                        Count,
                        BPageSize);
                    dt = bll.GetDataTable(
                           BPageSize,
                           BPageIndex,
                           strWhere,
                            " order by ER_ID desc ",
                            " uv_JobResume ",
                            " * ",
                            " ER_ID ");
                }
                else
                {
                    page_err = 1;
                    msgbox_text = "没有选择记录，无法进行操作。";
                }
            }
            catch (Exception err)
            {
                page_err = 1;
                msgbox_text = err.Message.Replace("\n", "<br/>");
                msgbox_url = "user." + Suffix + "";
                BLL.ErrMessage.WriteErrFile(err, "user");

            }
        }



        /// <summary>
        /// 删除
        /// </summary>
        public void DelData()
        {

            try
            {
                // Every character except digits and commas is removed and outer commas are
                // trimmed, so " 12, 7x,," becomes "12,7". A list that ends up empty skips the
                // delete and sets no message.
                string ids = System.Text.RegularExpressions.Regex.Replace(XYRequest.GetFormString("SD_ID"), "[^0-9,]", "").Trim(',');
                if (ids != "")
                {
                    BLL.Resume bll = new BLL.Resume();

                    Int64 uid = Convert.ToInt64(Utils.GetCookie("U_ID"));
                    // Ownership check: owned counts the member's own rows among the ids, and the
                    // delete runs only when it equals the number of distinct ids. For "5,5,9" the
                    // distinct count is 2, so both 5 and 9 must be the member's. Any foreign or
                    // unknown id makes delresult 0 and shows the failure text.
                    int owned = Function.GetRows(" uv_JobResume ", " ER_ID ", " where U_ID=" + uid + " and ER_ID in (" + ids + ")");
                    int delresult = owned == ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Distinct().Count() ? bll.Deletes(ids) : 0;

                    if (delresult > 0)
                    {
                        page_err = 1;
                        msgbox_text = "<a href=\"" + WebURL + "user/resumesend." + Suffix + "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                        meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/resumesend." + Suffix + "" + "\"> ";
                    }
                    else
                    {
                        page_err = 1;
                        msgbox_text = "<a href=\"" + WebURL + "user/resumesend." + Suffix + "\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                        meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/resumesend." + Suffix + "" + "\"> ";
                        msgbox_url = "" + WebURL + "user/resumelist." + Suffix + "";
                    }
                }

            }
            catch (Exception err)
            {
                page_err = 1;
                msgbox_text = err.Message.Replace("\n", "<br/>");
                msgbox_url = "user." + Suffix + "";
                BLL.ErrMessage.WriteErrFile(err, "user");

            }

        }
    }
}
