/*
 * Serves the member page for editing one certificate. The constructor first checks the U_ID
 * cookie. On a GET it loads the certificate named by the ce_id query value, its first attachment
 * row and its audit result into the page's public fields. On a POST it calls Upadte, which saves
 * the form values and links any uploaded attachment ids to the certificate. Visitors without the
 * cookie, and every save outcome, get a message with a five-second meta refresh. Exceptions in
 * either path are written to the "user" error log rather than rethrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using BLL;
using draleviaFactory;
using draleviaCommon;
namespace talveTro.user
{
    /// <summary>
    /// 证书信息修改页面
    /// </summary>
    public class certificateinfo : BasePage
    {
        /// <summary>
        /// Stays a blank entity when nothing is loaded, and becomes null when the ce_id row belongs
        /// to another member.
        /// </summary>
        public Model.CertificateInfo mce = new Model.CertificateInfo();//证书信息实体
        /// <summary>
        /// Date-only text of CE_Begin; null until a certificate is loaded, as are upto and addtime.
        /// </summary>
        public string begin;//开始时间
        public string upto;//有效至
        public string addtime;//添加时间
        /// <summary>
        /// Set to "1" when the member's UI_Name is empty and to "2" otherwise; left empty on a
        /// POST.
        /// </summary>
        public string ui_name = "";//会员名称
        public string name = "";//证书名称
        public string organ = "";//授权机构
        /// <summary>
        /// Holds the attachment's At_Path, not its id, and only when the first attachment row has
        /// At_Index 1.
        /// </summary>
        public string At_ID = "";
        /// <summary>
        /// A_Reason and, below, A_Advice from the certificate's audit row.
        /// </summary>
        public string shenhe = "";
        public string tuijian = "";
        /// <summary>
        /// A_IsAudited as text; it stays empty when no audit row is read.
        /// </summary>
        public string A_IsAudited = "";

        /// <summary>
        /// 证书信息修改页面初始化
        /// </summary>
        public certificateinfo()
        {
            try
            {
                pagetitle = "修改企业证书";
                TabName = "u_Certificate";
                Onloadevents = "  ";
                // An empty U_ID cookie counts as signed out and leads to the login message below.
                if (Utils.GetCookie("U_ID") != "")
                {
                    // A non-numeric cookie makes Convert.ToInt64 throw, which lands in the catch
                    // and leaves every field at its default.
                    long u_id = Convert.ToInt64(Utils.GetCookie("U_ID"));
                    base.setinfovalue(u_id);
                    // Only a GET fills the fields; a POST goes straight to the save.
                    if (!XYRequest.IsPost())

                    {
                        UserInfo ui = new UserInfo();
                        DataTable dt = ui.GetDatalist(u_id);
                        // Rows[0] expects a user info row for the member; an empty table throws
                        // into the catch.
                        if (dt.Rows[0]["UI_Name"].ToString() == "")
                        {
                            ui_name = "1";
                        }
                        else
                        {
                            ui_name = ui_name + "2";
                        }
                        if (XYRequest.GetQueryString("ce_id") != "")
                        {
                            Certificate ct = new Certificate();
                            mce = ct.GetCartificate(System.Convert.ToInt64(XYRequest.GetQueryString("ce_id")));
                            // A certificate owned by another member is dropped here, so its data
                            // is not shown.
                            if (mce != null && mce.U_ID != u_id)
                            {
                                mce = null;
                            }
                            if (mce != null)
                            {
                                name = mce.CE_Name;
                                organ = mce.CE_Organ;
                                begin = mce.CE_Begin.ToShortDateString();
                                upto = mce.CE_Upto.ToShortDateString();
                                addtime = mce.CE_Addtime.ToString();
                                // Onloadevents starts as two spaces and collects script calls,
                                // here one carrying CE_Type.
                                Onloadevents = Onloadevents + " certificateLoad(" + mce.CE_Type + "), ";
                                Attachment attachment = new Attachment();
                                // Only the first attachment row is examined; an empty table throws
                                // into the catch.
                                DataTable dt2 = attachment.GetDatalist(System.Convert.ToInt64(XYRequest.GetQueryString("ce_id")), "u_Certificate");
                                // Example: a first row with At_Index 1 and At_ID 42 sets At_ID to
                                // that row's path and appends " getimageid(1,42); ".
                                if (System.Convert.ToInt32(dt2.Rows[0]["At_Index"].ToString()) == 1)
                                {
                                    At_ID = dt2.Rows[0]["At_Path"].ToString();
                                    Onloadevents = Onloadevents + " getimageid(1," + dt2.Rows[0]["At_ID"].ToString() + "); ";
                                }
                                System.Data.IDataReader dr = null;
                                // Reads at most one audit row for the certificate before closing
                                // the reader.
                                dr = ct.GetDReader(Convert.ToInt64(XYRequest.GetQueryString("ce_id")));
                                if (dr.Read())
                                {
                                    A_IsAudited = dr["A_IsAudited"].ToString();
                                    shenhe = dr["A_Reason"].ToString();
                                    tuijian = dr["A_Advice"].ToString();
                                }
                                dr.Close();
                            }
                        }
                    }
                    else
                    {
                        // The cookie's member id is passed on and stored in the saved entity.
                        Upadte(u_id);
                    }
                }
                else
                {
                    // Signed-out visitors get the error flag, a login link and a refresh to the
                    // login page after five seconds.
                    page_err = 1;
                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
                    msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                }
            }
            catch (System.Exception E)
            {
                BLL.ErrMessage.WriteErrFile(E, "user");
            }
        }
        /// <summary>
        /// 修改证书信息
        /// </summary>
        public void Upadte(long U_ID)
        {
            try
            {
                Model.CertificateInfo ce = new Model.CertificateInfo();
                // CE_ID comes from the query string, not the form; a missing or non-numeric ce_id
                // throws and nothing is saved.
                ce.CE_ID = System.Convert.ToInt64(XYRequest.GetQueryString("ce_id"));
                ce.U_ID = U_ID;
                ce.CE_Name = XYRequest.GetFormString("txtname");
                ce.CE_Organ = XYRequest.GetFormString("txtorgan");
                // An empty or non-numeric txttype, or an unparsable date, makes Convert throw, so
                // the update is skipped and the error logged.
                ce.CE_Type = Convert.ToInt32(XYRequest.GetFormString("txttype"));
                ce.CE_Upto = Convert.ToDateTime(XYRequest.GetFormString("txtupto"));
                ce.CE_Begin = Convert.ToDateTime(XYRequest.GetFormString("txtbegin"));
                // Each save sends CE_Isopen as true.
                ce.CE_Isopen = true;     
                Certificate ct = new Certificate();
                // Attachments are relinked only when Update reports more than zero rows.
                int result = ct.Update(ce);
                if (result > 0)
                {
                    string ID = "";
                    // AT_ID and A_ID are separate form fields that may each carry attachment ids;
                    // each non-empty one is tied to this ce_id.
                    ID = XYRequest.GetFormString("AT_ID");
                    if (ID.Length > 0)
                    {
                        Attachment.Update(ID, System.Convert.ToInt64(XYRequest.GetQueryString("ce_id")));
                    }

                    

                    string ID1 = XYRequest.GetFormString("A_ID");
                    if (ID1.Length > 0)
                    {
                        Attachment.Update(ID1, System.Convert.ToInt64(XYRequest.GetQueryString("ce_id")));
                    }
                    
                    // Success and failure both set the error flag and refresh to the certificate
                    // list after five seconds; only the message text differs.
                    page_err = 1;
                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/certificatelist." + Suffix + "\"> ";
                    msgbox_text = "<a href=\"" + WebURL + "user/certificatelist." + Suffix + "\">添加成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                }
                else
                {
                    page_err = 1;
                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/certificatelist." + Suffix + "\"> ";
                    msgbox_text = "<a href=\"" + WebURL + "user/certificatelist." + Suffix + "\">修改失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                }

            }
            catch (System.Exception E)
            {
               
                BLL.ErrMessage.WriteErrFile(E, "user");
            }
        }

    }
}
