/*
 * Brand entry page for a member identified by the U_ID cookie. A post stores a new brand through
 * add; any other request loads member details and sets ui_name to "1" when the company name is
 * empty. Without the cookie the page shows a login link and a meta refresh to the login page after
 * five seconds. add saves the EBrand, updates the member's count by the site's WI_AddInfo amount,
 * may add an audit record, links posted attachments to the new id and sets a message that leads to
 * brandlist.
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
    public class brandadd : BasePage
    {
        public string ui_name="";
        public brandadd()
        {
            // "u_Barnd" is the same table name written to the audit record here and used by
            // brandlist to find brand attachments.
            pagetitle = "发布品牌信息"; TabName = "u_Barnd";
            Onloadevents = "businessinfo();";
            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                if (XYRequest.IsPost())
                {
                    
                    setinfovalue(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                    add();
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
                }

            }
            else
            {
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }
        }
        //加载发布信息
        private void add()
        {
            try
            {
                if (Utils.GetCookie("U_ID").ToString() != "")
                {

                    long id = 0;
                    Brand JZ = new Brand();
                    EBrand JM = new EBrand();
                    // The brand is built from form fields. supplyid must be numeric or Convert
                    // throws, and the catch only logs it, leaving no message. txtsm is passed
                    // through RemoveHTMLForEditor before saving.
                    JM.U_ID = System.Convert.ToInt64(Utils.GetCookie("U_ID").ToString());
                    JM.PT_ID = System.Convert.ToInt64(XYRequest.GetFormString("supplyid"));
                    JM.B_Type = (XYRequest.GetFormString("txtname"));
                    JM.B_Remark = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtsm"));
                    int jr = 0;
                    // A non-negative jr marks success, and the new brand id comes back through id,
                    // which keeps 0 if add does not assign it.
                    jr = JZ.add(JM, ref id);


                    DataTable ds = draleviaFactory.WebInfoFactory.GetWebInfo();
                    if (ds.Rows.Count > 0)
                    {
                        // The member's count is updated by the WI_AddInfo amount, converted to
                        // decimal, whenever that setting is non-empty.
                        if (ds.Rows[0]["WI_AddInfo"].ToString() != "")
                        {
                            draleviaFactory.UserFictitiouCount.updateUserFictitiouCount(System.Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(ds.Rows[0]["WI_AddInfo"].ToString()));
                        }

                    }
                    if (jr >= 0)
                    {
                        //判断是否申请了审核申请
                        if (ds.Rows[0]["WI_MsAdtType"].ToString().ToLower() == "true")
                        {
                            // When WI_MsAdtType reads "true" in any letter case, an auditing
                            // record for u_Barnd and the new id is added, already marked audited.
                            draleviaFactory.EAuditing auto = new draleviaFactory.EAuditing();
                            draleviaFactory.Auditing audi = new draleviaFactory.Auditing();
                            auto.DescTabName = "u_Barnd";
                            auto.DescTabID = id;
                            auto.A_IsAudited = true;
                            audi.Add(auto);
                        }

                        string uid = "";
                        uid = XYRequest.GetFormString("AT_ID");
                        // ForUpload stored attachments with DescTabID -1; each non-empty posted
                        // AT_ID or A_ID value is passed with the new brand id to
                        // Attachment.Update.
                        if (uid.Length > 0)
                        {
                            Attachment.Update(uid, id);
                        }
                        string aid = XYRequest.GetFormString("A_ID");
                        if (aid.Length > 0)
                        {
                            Attachment.Update(aid, id);
                        }
                        // page_err with msgbox_text shows the result, and the meta tag sends the
                        // browser to brandlist after five seconds.
                        page_err = 1;
                        msgbox_text = "添加成功！\n 系统会在5秒后自动跳转到指定页面！";
                        meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/brandlist." + Suffix + "\"> ";
                        msgbox_url = "" + WebURL + "user/brandlist." + Suffix + "";
                    }
                    else
                    {
                        // On failure the message and a link to brandlist are set, but no automatic
                        // refresh.
                        page_err = 1;
                        msgbox_text = "添加失败！";
                        msgbox_url = "" + WebURL + "user/brandlist." + Suffix + "";
                    }






                }
            }
            catch (Exception errs)
            {
                // Errors are only logged under "user"; no message is set in that case.
                BLL.ErrMessage.WriteErrFile(errs, "user");
            }
        

        }
    }
}
