/*
 * Shows a signed-in employer a paged list of the resumes sent to one of their job postings, and
 * deletes the selected resumes on postback. The constructor does all the work. With no U_ID cookie
 * it sets up a redirect to the login page. On a first request it loads the user's profile and then
 * the list through GetList. On postback it runs DelData, which calls GetList again after a
 * successful delete. Both methods report results by setting page_err and the msgbox fields, and
 * they catch and log exceptions under "user" instead of letting them propagate.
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
using lanriLia;
namespace talveTro.user
{
    public class resumelist : BasePage{
        /// <summary>
        /// EID is the ei_id query value, or 0 when it is absent; DelData uses it to build its
        /// return links, while GetList reads and checks the query string itself.
        /// </summary>
        public long EID = XYRequest.GetInt("ei_id", 0);
        public int Countss;
        public DataTable dt;
        public string ui_name = "";
        public string EI_Name = "";
        public resumelist() {
            this.pagetitle = "简历列表";
            Onloadevents = " inviteinfo();";
            // An empty U_ID cookie counts as not logged in, and page_err=1 makes the page show the
            // message and point both links at the login page.
            if (Utils.GetCookie("U_ID") == "") {
                page_err = 1;
                this.msgbox_text = "您没有登录！不能查看交易信息列表！";
                this.msgbox_showbacklink = "" + WebURL + "login." + Suffix + "";
                this.msgbox_url = "" + WebURL + "login." + Suffix + "";
            }
            else {
                try {
                    if (!ispost) {
                        UserInfo UI = new UserInfo();
                        EUserInfo eu_info = new EUserInfo();
                        eu_info = UI.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        // ui_name becomes "1" only when the stored profile name is empty;
                        // otherwise it keeps its initial "".
                        if (eu_info.UI_Name.ToString() == "") {
                            ui_name = "1";
                        }
                        setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        GetList();
                    }
                    else {
                        DelData();
                    }
                }
                catch (Exception ee) {
                    page_err = 1;
                    this.msgbox_text = ee.Message.Replace("\n", "<br/>");
                    this.msgbox_url = "user.aspx";
                    BLL.ErrMessage.WriteErrFile(ee, "user");
                }
            }
        }

        public void GetList() {
            try {
                // The posting is loaded only when ei_id is present and the count query finds that
                // EI_ID owned by the cookie's U_ID, so a posting belonging to someone else falls
                // to the else branch.
                if (XYRequest.GetQueryString("ei_id").ToString() != "" && Convert.ToInt32(DbPublic.ExecuteScalar("select count(*) from i_engageinfo where EI_ID=@id and U_ID=@u", "@id", Convert.ToInt64(XYRequest.GetQueryString("ei_id").ToString()), "@u", Convert.ToInt64(Utils.GetCookie("U_ID")))) > 0) {
                    Engageinfo ei = new Engageinfo();
                    Eengageinfo ei_e = new Eengageinfo();
                    long intEID = Convert.ToInt64(XYRequest.GetQueryString("ei_id").ToString());
                    ei_e = ei.GetDataReaderInfo(intEID, "uv_engage_city_post");
                    string strWhere = "  where EI_ID=" + intEID + "";
                    BLL.Resume r = new BLL.Resume();
                    // Countss is the total number of resumes for the posting and feeds the pager;
                    // with 8 per page, 17 resumes give 3 pages, and PageIndex=3 shows only the
                    // lowest ER_ID.
                    Countss = Function.GetRows(" uv_JobResume ", " ER_ID ", strWhere);
                    EI_Name = ei_e.P_Name;
                    BPageSize = 8;
                    this.Count = Countss;
                    BPageIndex = XYRequest.GetInt("PageIndex", 1);
                    this.FPage(BPageIndex, "" + WebURL + "user/resumelist." + Suffix + "?ei_id=" + intEID, this.Count, this.BPageSize);
                    dt = r.GetDataTable(BPageSize, BPageIndex, strWhere, " order by ER_ID desc " ," uv_JobResume ", " * ", " ER_ID ");
                }
                else {
                    page_err = 1;
                    this.msgbox_text = "没有选择记录，无法进行操作。";
                }
            }
            catch (Exception ee) {
                page_err = 1;
                this.msgbox_text = ee.Message.Replace("\n", "<br/>");
                this.msgbox_url = "user." + Suffix + "";
                BLL.ErrMessage.WriteErrFile(ee, "user");
            }
        }
        public void DelData() {
            try {
                string ushList = XYRequest.GetFormString("SD_ID");
                // An empty SD_ID means nothing was ticked, so no message is set and GetList is not
                // called, which leaves dt null.
                if (ushList != "") {
                    BLL.Resume r = new BLL.Resume();
                    // Every character except digits and commas is stripped, then commas are
                    // trimmed from the ends, so " 5, 7x," becomes "5,7".
                    string ids = System.Text.RegularExpressions.Regex.Replace(ushList, "[^0-9,]", "").Trim(',');
                    // Deletion runs only when the number of matching resumes under the user's
                    // postings equals the number of ids, so "5,7" needs a count of 2; one unknown
                    // or foreign id, or a repeated id such as "5,5", gives iReval 0.
                    int iReval = ids != "" && Function.GetRows(" uv_JobResume ", " ER_ID ", " where ER_ID in (" + ids + ") and EI_ID in (select EI_ID from i_engageinfo where U_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID")) + ")") == ids.Split(',').Length ? r.Deletes(ushList) : 0;//传入的id字符串，中间用逗号分隔比如：“1,2,3"这样的格式。
                    if (iReval > 0) {
                        page_err = 1;
                        this.msgbox_text = "<a href=\"" + WebURL + "user/resumelist." + Suffix + "?ei_id=" + EID + "\">删除成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                        // The meta refresh sends the browser to engagelist after 5 seconds, while
                        // the link and msgbox_url lead back to this posting's resume list.
                        this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/engagelist." + Suffix + "\"> ";
                        this.msgbox_url = "" + WebURL + "user/resumelist." + Suffix + "?ei_id=" + EID.ToString() + "";
                        // Reloading the count and page makes the shown list reflect the deletion.
                        GetList();
                    }
                    else {
                        page_err = 1;
                        this.msgbox_text = "<a href=\"" + WebURL + "user/resumelist." + Suffix + "?ei_id=" + EID.ToString() + "\">删除失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                        this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/engagelist." + Suffix + "\"> ";
                        this.msgbox_url = "" + WebURL + "user/resumelist." + Suffix + "?ei_id=" + EID.ToString() + "";
                    }
                }
            }
            catch (Exception ee) {
                page_err = 1;
                this.msgbox_text = ee.Message.Replace("\n", "<br/>");
                this.msgbox_url = "user." + Suffix + "";
                BLL.ErrMessage.WriteErrFile(ee, "user");
            }
        }
    }
}
