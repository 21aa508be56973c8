/*
 * Edits one of the signed-in user's brands, identified by the B_ID query string. On a first
 * request it loads the brand's type, remark, time and product type. It also picks the attachment
 * ids for the main and the other images and passes them to a showbigimage call on load. On a post
 * it saves the edited fields, marks the brand for auditing, links any submitted attachments to it
 * and sends the user to the brand list. Without a U_ID cookie it shows a login link with a
 * five-second refresh. Errors are logged.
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
using System.Data.SqlClient;
/// <summary>
/// brandupdate 的摘要说明
/// </summary>
namespace talveTro.user
{
    public class brandupdate : BasePage
    {
        public string type = "";
        public string remark = "";
        public string time = "";
        public string At_ID = "";
        public string At_IDs = "";
        public string ui_name = "";
        public string ptname = "";
        public string ptid = "";
        public brandupdate()
        {
            
            try
            {
                pagetitle = "修改品牌信息";
                TabName = "u_Barnd";
                // On every non-post request, businessinfo() is replaced by the showbigimage call
                // built below. It remains in effect only on posts and for visitors who are not
                // signed in.
                Onloadevents = "businessinfo();";
                if (Utils.GetCookie("U_ID").ToString() != "")
                {
                    if (!XYRequest.IsPost())
                    {
                        UserInfo user = new UserInfo();
                        EUserInfo eUserInfo = new EUserInfo();
                        eUserInfo = user.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        if (eUserInfo.UI_Name.ToString() == "")
                        {
                            ui_name = "1"; ;
                        }
                       
                       
                        setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        if (XYRequest.GetQueryString("B_ID").ToString() != "")
                        {
                            IDataReader rd = null;
                            Brand barnd = new Brand();
                            // pt stays 0 when the reader returns no row, so the product type
                            // lookup then runs with id 0.
                            long pt = 0;
                            rd = barnd.getreder(Convert.ToInt32(XYRequest.GetQueryString("B_ID").ToString()));
                            if (rd.Read())
                            {
                                type = rd["B_Type"].ToString();
                                remark = rd["B_Remark"].ToString();
                                time = rd["addtime"].ToString();
                                pt = Convert.ToInt64(rd["PT_ID"].ToString());
                            }
                            rd.Close();

                            ProductType pet = new ProductType();
                            EProductType eppt = new EProductType();

                            eppt = pet.GetDataReader(pt);

                            ptname = eppt.PT_Name;
                            ptid = eppt.PT_ID.ToString();

                        }
                        Attachment at = new Attachment();
                        // Attachments are fetched even when B_ID is absent. In that case the empty
                        // query value makes Convert.ToInt64 throw, and control goes to the catch.
                        DataTable dt = at.GetDatalist(Convert.ToInt64(XYRequest.GetQueryString("B_ID")), "u_Barnd");

                        // An At_Index of 1 picks At_ID, and every other row overwrites At_IDs. For
                        // example, indexes 1, 2 and 3 with ids 10, 11 and 12 give At_ID "10" and
                        // At_IDs "12".
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            if(Convert.ToInt32(dt.Rows[i]["At_Index"].ToString())==1){
                                At_ID = dt.Rows[i]["At_ID"].ToString();
                            }else{
                                At_IDs = dt.Rows[i]["At_ID"].ToString();
                            }
                        }
                        // Both ids are passed as quoted strings. An empty string means no
                        // attachment of that kind was found.
                        this.Onloadevents = "showbigimage('" + At_ID + "','" + At_IDs + "')";
                    }
                    else
                    {
                        setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        editBarnd();
                    }
                }
                else
                {
                    page_err = 1;
                    this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";

                    this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "Login." + Suffix + "\"> ";
                }
              
            }
            catch (Exception err)
            {
                BLL.ErrMessage.WriteErrFile(err, "index");
            }
        }
        /// <summary>
        /// 修改品牌资料
        /// </summary>
        private void editBarnd()
        {

            try
            {
                // Without B_ID a post saves nothing and shows no message.
                if (XYRequest.GetQueryString("B_ID").ToString() != "")
                {
                    EBrand eb = new EBrand();
                    Brand barnd = new Brand();
                    eb.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID").ToString());
                    eb.B_ID = Convert.ToInt64(XYRequest.GetQueryString("B_ID").ToString());
                    eb.B_Type = XYRequest.GetFormString("txtname");
                    // The remark goes through RemoveHTMLForEditor before saving, while the type is
                    // stored as submitted.
                    eb.B_Remark = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtsm"));
                    // supplyid must be numeric. Otherwise Convert.ToInt64 throws, and the catch
                    // logs it under "user" with no message shown.
                    eb.PT_ID = Convert.ToInt64(XYRequest.GetFormString("supplyid").ToString());
                    int l = 0;
                    l = barnd.update(eb);
                    if (l >= 0)
                    {
                        // Auditing is refreshed only after a successful update, keyed by the brand
                        // id and the "u_Barnd" table name.
                        Auditing.updateAuditing(Convert.ToInt32(XYRequest.GetQueryString("B_ID")), "u_Barnd");
                        string AtID = "";
                        AtID = XYRequest.GetFormString("AT_ID");

                        // The AT_ID and A_ID form fields each carry attachment ids to link to this
                        // brand. An empty value is skipped.
                        if (AtID.Length > 0)
                        {
                            Attachment.Update(AtID, Convert.ToInt64(XYRequest.GetQueryString("B_ID").ToString()));
                        }
                        
                        string AtIDs = XYRequest.GetFormString("A_ID");
                        if (AtIDs.Length > 0)
                        {
                            Attachment.Update(AtIDs, Convert.ToInt64(XYRequest.GetQueryString("B_ID").ToString()));
                        }
                       
                        page_err = 1;
                        msgbox_text = "修改成功\n 系统会在5秒后自动跳转到指定页面！";
                        this.meta = this.meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/brandlist." + Suffix + "\"> ";
                        msgbox_url = "" + WebURL + "user/brandlist." + Suffix + "";
                    }
                    else
                    {
                        page_err = 1;
                        msgbox_text = "修改失败";
                        this.msgbox_url = "" + WebURL + "user/brandlist." + Suffix + "";
                    }
                   
                }
            }
            catch (Exception err)
            {
                BLL.ErrMessage.WriteErrFile(err, "user");
            }
        }
    }
}
