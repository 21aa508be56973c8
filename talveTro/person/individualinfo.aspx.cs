/*
 * Builds the personal-information edit page for the user whose ID is in the U_ID cookie, and saves
 * that form when it is posted back. On a GET the constructor loads the account row and the
 * Individual record into the public string fields that the page markup reads. It also builds the
 * Onloadevents script that restores the sex choice, the province/city/area selectors and the first
 * attached image. On a POST it calls Update, which copies the form onto Ind, may send an
 * activation mail through Emaleactivationcode, and inserts or updates the record. With no U_ID
 * cookie the page shows a login link and refreshes to the login page after five seconds.
 */
using System;
using System.Data;
using System.Linq;
using draleviaFactory;
using draleviaCommon;
using BLL;
using System.Text;

namespace talveTro.person
{
    public class individualinfo : BasePage
    {
        /// <summary>
        /// Ind starts as an empty record so that Update can fill it on a postback; on a GET it is
        /// replaced by whatever GetIndividual returns, which the code checks for null.
        /// </summary>
        protected Model.Individual Ind = new Model.Individual();
        public  string name="";
        public  string sex="";
        public  string phone="";
        public  string mobil="";
        public  string address="";
        public  string code="";
        public  string postcode="";
        public string ui_name = "";
        public string uemail = "";
        /// <summary>
        /// Defaults to +86, and the GET path puts +86 back when the stored value is empty, so the
        /// country-code box is not shown blank.
        /// </summary>
        public string guohao = "+86";
        public string quhao = "";
        public string fenjihao = "";
        public string kurl = "";
        public individualinfo()
        {
          try
        	{
                pagetitle = "个人信息修改";
                TabName = "u_Individual";
                Onloadevents = "";
                // An empty U_ID cookie is the only login test here; every branch below converts
                // that cookie to a number for its lookups.
                if (Utils.GetCookie("U_ID") != "")
                {
                    if (!XYRequest.IsPost())
                    {
                        UserReg userreg = new UserReg();
                        setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        DataTable u_dt = userreg.getdatatable(Convert.ToInt64(Utils.GetCookie("U_ID")));

                        // Username and email are taken only when exactly one account row matches;
                        // with zero or several rows they keep their defaults.
                        if (u_dt.Rows.Count == 1)
                        {
                            username = u_dt.Rows[0]["U_Name"].ToString();
                            uemail = u_dt.Rows[0]["U_Email"].ToString();
                        }

                        BLL.Individual Inpc = new BLL.Individual();
                        Int64 U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));

                        Ind = Inpc.GetIndividual(U_ID);
                        if (Ind != null)
                        {
                            uname = Ind.UI_Name.ToString();

                            // usex holds the display title, while sex below holds the code "1" for
                            // true and "2" for false that is passed to IndividualLoad.
                            if (Ind.UI_Sex)
                            {
                                usex = "先生";
                            }
                            else
                            { usex = "女士"; }

                            name = Ind.UI_Name;
                            if (Ind.UI_Sex)
                            {
                                sex = "1";
                            }
                            else
                            {
                                sex = "2";
                            }
                            phone = Ind.UI_LinkTelephone;
                            address = Ind.UI_Address;
                            code = Ind.UI_Code.Trim();
                            postcode = Ind.UI_Postcode.Trim();
                            mobil = Ind.UI_Mobil;
                            // This overwrites the account email read above, so the Individual
                            // record's email is the one the page shows.
                            uemail = Ind.U_Email;
                            guohao = Ind.UI_Guohao;
                            quhao = Ind.UI_Quhao;
                            fenjihao = Ind.UI_Fenjihao;
                            // Passes the sex code and the province, city and area IDs and names to
                            // IndividualLoad, each inside single quotes; for example, sex true and
                            // province 5 give a call that starts IndividualLoad('1','5',...).
                            Onloadevents = "IndividualLoad('" + sex + "','" + Ind.Province_ID + "','" + Ind.P_Name + "','" + Ind.C_ID + "','" + Ind.C_Name + "','" + Ind.A_ID + "','" + Ind.A_Name + "');";
                            if (guohao == "") guohao = "+86";
                        }
                       
                        Attachment ment = new Attachment();
                        // kurl is the S_URL of the server record whose ID GetCurrentServerID
                        // returns.
                        int curid =draleviaFactory.Server.GetCurrentServerID();
                        Server sever = new Server();
                        EServer es = new EServer();
                        es = sever.GetDataReader(curid);
                        kurl = es.S_URL.ToString();
                        setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        DataTable dts = ment.GetDatalist(Convert.ToInt64(Utils.GetCookie("U_ID").ToString()), "u_Individual");
                        // Only attachments with At_Index 1 count; when the view has any,
                        // getimageid(1,id) is appended straight after the IndividualLoad call,
                        // using the At_ID of row 0 of the table.
                        dts.DefaultView.RowFilter = "At_Index=1";
                        if (dts.DefaultView.Count > 0)
                        {
                            Onloadevents = Onloadevents + "getimageid(1," + dts.Rows[0]["At_ID"].ToString() + ")";
                        }
                    }
                    else
                    {
                        setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        // The wait message is set before Update runs; Update then replaces
                        // msgbox_text with the success or failure text, so the wait text stays
                        // only if Update throws.
                        page_err = 1;
                        msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">请稍等.....！</a>";
                        Update();

                    }
                }
                else
                {
                    page_err = 1;
                    msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
                }
        	}catch (Exception ex)
            {
               ErrMessage.WriteErrFile(ex, "person");
            }
        }

        /// <summary>
        /// Copies the posted form onto Ind, saves it, and reports the outcome. Success or failure
        /// is decided by the count that Insert or Update returns: above 0 means success. Both
        /// outcomes refresh back to this page after five seconds. Any exception is logged under
        /// "person".
        /// </summary>
        public void Update()
        {
            try
            {
                Ind.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
                Ind.UI_Name = XYRequest.GetFormString("txtname");
                // Only a posted sext of "1" stores true; any other value, including an empty one,
                // stores false.
                if (XYRequest.GetFormString("sext").ToString() == "1")
                {
                    Ind.UI_Sex = true;
                }
                else
                {
                    Ind.UI_Sex = false;
                }
                Ind.UI_Address = XYRequest.GetFormString("txtaddress");
                Ind.UI_Code =XYRequest.GetFormString("txtcode");
                // Convert.ToInt32 throws on a value that is not an integer, such as an empty
                // string; the catch below then logs it and nothing is saved.
                Ind.A_ID = Convert.ToInt32(XYRequest.GetFormString("areatypeid"));
                Ind.C_ID = Convert.ToInt32(XYRequest.GetFormString("citytypeid"));
                Ind.Province_ID = Convert.ToInt32(XYRequest.GetFormString("provinceid"));
                Ind.UI_LinkTelephone = XYRequest.GetFormString("txtphone");
                Ind.UI_Mobil = XYRequest.GetFormString("txtMobile");
                Ind.UI_Postcode = XYRequest.GetFormString("txtpostcard");
                // UI_Flag is reset to 0 on every save.
                Ind.UI_Flag = 0;
                Ind.U_Email = XYRequest.GetFormString("email");
                Ind.UI_Guohao = XYRequest.GetFormString("guohao");
                Ind.UI_Quhao =XYRequest.GetFormString("quhao");
                Ind.UI_Fenjihao =XYRequest.GetFormString("fenjiahao");
                // The mail goes out only when the posted email differs from oldEmail and the site
                // row's WI_IsEmail reads "true" in any letter case; the save below goes ahead
                // either way.
                if (XYRequest.GetFormString("email") != XYRequest.GetFormString("oldEmail")) //判断用户是否修改了邮箱地址
				{
                    DataTable dt = WebInfoFactory.GetWebInfo();
                    if (dt.Rows[0]["WI_IsEmail"].ToString().ToLower() == "true") Emaleactivationcode();
				}
				
                
                BLL.Individual Inp = new BLL.Individual();
                String _ID = "";
                _ID = XYRequest.GetFormString("At_ID");
                // A non-empty At_ID is passed with the cookie's user ID to Attachment.Update
                // before the record itself is saved.
                if (_ID!="") Attachment.Update(_ID, Convert.ToInt64(Utils.GetCookie("U_ID").ToString()));
				int count =0;
                // Only a type field of exactly "insert" calls Insert; any other value, including
                // none, calls Update.
                if (XYRequest.GetFormString("type").ToString() == "insert")
                {
                    count = Inp.Insert(Ind);
                }
                else {
                    count = Inp.Update(Ind);
                }

                if (count > 0)
                {
                    page_err = 1;
                    msgbox_text = "<a href=\"" + WebURL + "person/individualinfo." + Suffix + "\">修改成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "person/individualinfo." + Suffix + "\"> ";
                    
                }
                else
                {
                    page_err = 1;
                    msgbox_text = "<a href=\"" + WebURL + "person/individualinfo." + Suffix + "\">修改失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "person/individualinfo." + Suffix + "\">  ";
                    
                }

            }catch (Exception ex)
           {
             ErrMessage.WriteErrFile(ex, "person");
            } 
        }


        //发送一封激活邮件
        private void Emaleactivationcode()
        {
            // Builds a code from the MD5 of the U_ID cookie followed by the MD5 of the posted
            // email plus a new GUID in "N" format, so each call yields a different code. It stores
            // the code with addactivation and mails an HTML body with activation and login links
            // built from the site row. Exceptions are logged under "index" and are not rethrown,
            // so a mail failure does not stop the save in Update.
            try
            {
                DataTable wR = WebInfoFactory.GetWebInfo();
                string code = Utils.MD5(Utils.GetCookie("U_ID"));
                code += Utils.MD5(XYRequest.GetFormString("email") + Guid.NewGuid().ToString("N"));
                UserReg t = new UserReg();
                t.addactivation(code, U_ID);

                string toEmail = XYRequest.GetFormString("email");//邮件发送给谁

                string subject = "尊敬的：" +wR.Rows[0]["WI_Name"].ToString()+"会员";
                StringBuilder mailbody = new StringBuilder();
                // The greeting and login-name lines come from the UserName query-string value, not
                // from the posted form.
                mailbody.Append(XYRequest.GetQueryString("UserName"));
                mailbody.Append("<br/>您好，您在 <a href='");
                mailbody.Append(wR.Rows[0]["WI_DomanName"].ToString());
                mailbody.Append("'>");
                mailbody.Append(wR.Rows[0]["WI_DomanName"].ToString());
                mailbody.Append("</a><br/>");
                mailbody.Append("修改了邮箱：<br/>");
                mailbody.Append("登录名：<br/>");
                mailbody.Append(XYRequest.GetQueryString("UserName"));
                mailbody.Append(" <br/><a href='");
                mailbody.Append(wR.Rows[0]["WI_DomanName"].ToString());
                // The link is WI_DomanName, then "activation.", then WI_Suffix, then "?code=" and
                // the code; domain D and suffix S give Dactivation.S?code=…, so the domain value
                // must already end with a slash.
                mailbody.Append("activation."+wR.Rows[0]["WI_Suffix"].ToString()+"?code=" + code);
                mailbody.Append("'>点此激活再次激活</a><br/>");
                mailbody.Append("</br> <a href='");
                mailbody.Append(wR.Rows[0]["WI_DomanName"].ToString());
                // The login link uses the page's Suffix, whereas the activation links use
                // WI_Suffix from the site row.
                mailbody.Append("login."+Suffix+"'> 点此登陆</a>");
                mailbody.Append("看不到或者无法点击以上按钮？</br> 您可以将以下链接复制到浏览器中访问，同样能完成验证！");
                mailbody.Append(wR.Rows[0]["WI_DomanName"].ToString());
                mailbody.Append("activation."+wR.Rows[0]["WI_Suffix"].ToString()+"?code=" + code);
                mailbody.Append("<br/>");
                mailbody.Append(DateTime.Now.ToLongDateString());
                mailbody.Append("</br><a href='");
                mailbody.Append(wR.Rows[0]["WI_DomanName"].ToString());
                mailbody.Append("'>");
                mailbody.Append(wR.Rows[0]["WI_Name"].ToString());
                mailbody.Append("</a><br/>");
                SendMail se = new SendMail();
                se.SendEnail(toEmail, subject, mailbody.ToString());
             
            }
            catch (Exception ex)
            {
                ErrMessage.WriteErrFile(ex, "index");
            }
        
        }

    }
}
