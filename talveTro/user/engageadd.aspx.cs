/*
 * Builds the add-job-posting page and saves a new posting when the form is posted. A GET reads the
 * user's profile to build the tephone and fax strings and the ui_name flag, then loads eu and ur
 * through GetUser for the markup. A POST calls Add, which maps the form into an Eengageinfo,
 * charges the site's WI_AddInfo amount through updateUserFictitiouCount, saves the posting and may
 * file an audit record. Each outcome sets the message fields and, except in the catch, reloads eu
 * and ur so the page can render again.
 */
using System;
using System.Data;
using draleviaFactory;
using draleviaCommon;
using BLL;

namespace talveTro.user
{
    public class engageadd : BasePage
    {
        /// <summary>
        /// eu and ur start as empty objects and are filled by GetUser; if its lookups throw, they
        /// keep their previous values.
        /// </summary>
        protected EUserInfo eu = new EUserInfo();
        protected EUser ur = new EUser();
        public string ui_name = "";
        public string tephone = "";
        public string fax = "";
         public engageadd()
        {
         

            Onloadevents = "inviteinfo();";
            pagetitle = "添加招聘信息";
            if (Utils.GetCookie("U_ID") != "")
            {
                if (!XYRequest.IsPost())
                {
                    UserInfo u = new UserInfo();
                    EUserInfo ue = new EUserInfo();
                    ue = u.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (ue.UI_Name.ToString() == "")
                    {
                        ui_name = "1";
                    }
                    // tephone and fax join each non-empty part with hyphens in the order shown;
                    // for example, telephone 86, QuHao 10 and card 1234 with no extension give
                    // 86-10-1234. When the first part is empty the result starts with a hyphen, as
                    // in -10-1234.
                    if (ue.UI_LinkTelephone.ToString() != "")
                    {
                        tephone = ue.UI_LinkTelephone.ToString();
                    }
                    if (ue.UI_LinkQuHao.ToString() != "")
                    {
                        tephone = tephone + "-" + ue.UI_LinkQuHao.ToString();
                    }
                    if (ue.UI_LinkCard.ToString() != "")
                    {
                        tephone = tephone + "-" + ue.UI_LinkCard.ToString();
                    }
                    if (ue.UI_LinkFenJiHao.ToString() != "")
                    {
                        tephone = tephone + "-" + ue.UI_LinkFenJiHao.ToString();
                    }
                    if (ue.UI_FaxGuoBao.ToString() != "")
                    {
                        fax = ue.UI_FaxGuoBao.ToString();
                    }
                    if (ue.UI_Fax.ToString() != "")
                    {
                        fax = fax + "-" + ue.UI_Fax.ToString();
                    }
                    if (ue.UI_FHaoMa.ToString() != "")
                    {
                        fax = fax + "-" + ue.UI_FHaoMa.ToString();
                    }
                    if (ue.UI_FJiHao.ToString() != "")
                    {
                        fax = fax + "-" + ue.UI_FJiHao.ToString();
                    }
                    // setinfovalue runs on both branches before the page's own work.
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    GetUser(Convert.ToInt64(Utils.GetCookie("U_ID")));  //获取当前用户登录的信息
                }
                else
                {
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    Add();
                  
                }
            }
            else
            {
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "Login." + Suffix + "\"> ";
            }   
        }
         //获取当前用户登录的信息
        public void GetUser(long U_ID)
        {
            // Fills eu from the profile and ur from the account for the given ID; errors are
            // logged under "user" and leave both fields as they were.
            try
            {
                UserInfo u = new UserInfo();
                eu = u.GetEUserInfo(U_ID);
                UserReg userreg = new UserReg();
                ur = userreg.Getuser(U_ID);
              

            }
            catch (Exception ex)
            {
                ErrMessage.WriteErrFile(ex, "user");
            }
        }
       
        public void Add()
        {
            // Blank text fields become empty strings. Numeric and date fields are set only when
            // non-empty, so otherwise they keep Eengageinfo's defaults. A value that cannot be
            // converted throws, and the catch shows the general failure message.
            try
            {
                long RefID = 0;
                Eengageinfo sh = new Eengageinfo();
                if (XYRequest.GetFormString("EI_Job") != "")
                {
                    sh.EI_Job = XYRequest.GetFormString("EI_Job");
                }
                else
                {
                    sh.EI_Job = "";
                }
                if (XYRequest.GetFormString("EI_Branch") != "")
                {
                    sh.EI_Branch =XYRequest.GetFormString("EI_Branch");
                }
                else
                {
                    sh.EI_Branch = "";
                }
                if (XYRequest.GetFormString("EI_EndDate") != "")
                {
                    // Convert.ToDateTime parses the date with the server's current culture.
                    sh.EI_EndDate = Convert.ToDateTime(XYRequest.GetFormString("EI_EndDate"));
                }
               
                if (XYRequest.GetFormString("EI_Type") != "")
                {
                    sh.EI_Type = XYRequest.GetFormString("EI_Type");
                }
                else
                {
                    sh.EI_Type = "";
                }
                if (XYRequest.GetFormString("citytypeid") != "")
                {
                    sh.C_ID = Convert.ToInt32(XYRequest.GetFormString("citytypeid"));
                }
                if (XYRequest.GetFormString("provinceid") != "")
                {
                    sh.Province_ID = Convert.ToInt32(XYRequest.GetFormString("provinceid"));
                }
                if (XYRequest.GetFormString("areatypeid") != "")
                {
                    sh.Area_ID = Convert.ToInt32(XYRequest.GetFormString("areatypeid"));
                }
                if (XYRequest.GetFormString("engageaid") != "")
                {
                    sh.P_ID =Convert.ToInt32(XYRequest.GetFormString("engageaid"));
                }
                sh.EI_Request = XYRequest.GetFormString("EI_Request");
                sh.EI_Pay = XYRequest.GetFormString("EI_Pay");
                sh.EI_Eb = XYRequest.GetFormString("EI_Eb");
                sh.EI_Age = XYRequest.GetFormString("EI_Age");
                sh.EI_Sex = XYRequest.GetFormString("EI_Sex");
                sh.EI_Experience = XYRequest.GetFormString("EI_Experience");
                sh.EI_Nationality = XYRequest.GetFormString("EI_Nationality");
                if (XYRequest.GetFormString("EI_Number") != "")
                {
                    sh.EI_Number = Convert.ToInt32(XYRequest.GetFormString("EI_Number"));
                }

                if (Utils.GetCookie("U_ID") != "")
                {
                    // The stray second semicolon is an empty statement and has no effect.
                    sh.U_ID =Convert.ToInt64(Utils.GetCookie("U_ID")); ;
                }

                // The WI_AddInfo amount is converted with Convert.ToDecimal and charged before the
                // posting is saved, so the call runs whatever engageinfo.Add later returns.
                DataTable dt = WebInfoFactory.GetWebInfo();
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["WI_AddInfo"].ToString() != "")
                    {
                        UserFictitiouCount.updateUserFictitiouCount(Convert.ToInt64(Utils.GetCookie("U_ID")), Convert.ToDecimal(dt.Rows[0]["WI_AddInfo"].ToString()));
                    }
                }

                Engageinfo engageinfo = new Engageinfo();
                // RefID comes back through ref. A j above 0 counts as success, -1 gets the
                // already-posted message, and any other value gets the general failure message.
                int j = engageinfo.Add(sh, ref RefID);
                if (j > 0)
                {
                    // When WI_MsAdtType reads "true" in any letter case, an auditing row is added
                    // for table i_engageinfo with DescTabID set to RefID and A_IsAudited true.
                    if (dt.Rows[0]["WI_MsAdtType"].ToString().ToLower() == "true")
                    {
                        EAuditing e = new EAuditing();
                        Auditing a = new Auditing();
                        e.DescTabName = "i_engageinfo";
                        e.DescTabID = RefID;
                        e.A_IsAudited = true;
                        a.Add(e);
                    }
                    // Success refreshes to user/engagelist after five seconds; the two failure
                    // branches below only set msgbox_url, with no refresh meta.
                    page_err = 1;
                    msgbox_text = "发布招聘信息成功！，系统在5秒后跳转到指定页面！";
                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/engagelist." + Suffix + "\"> ";
                    msgbox_url = "" + WebURL + "user/engagelist." + Suffix + "";
                    GetUser(Convert.ToInt64(Utils.GetCookie("U_ID")));  //获取当前用户登录的信息
                   
                }
                else if (j == -1)
                {
                    page_err = 1;
                    GetUser(Convert.ToInt64(Utils.GetCookie("U_ID")));  //获取当前用户登录的信息
                    msgbox_text = "该用户已经发过次条信息，请重新发布招聘信息！";
                    msgbox_url = "" + WebURL + "user/engagelist." + Suffix + "";
                }
                else 
                {
                    page_err = 1;
                    GetUser(Convert.ToInt64(Utils.GetCookie("U_ID")));  //获取当前用户登录的信息
                    msgbox_text = "操作失败，如要返回列表页面请点此处！";
                    msgbox_url = "" + WebURL + "user/engagelist." + Suffix + "";
                }
               
                
            }
            catch (Exception ex)
            {
               // Sets the same failure text as the else branch but does not call GetUser, so eu
               // and ur keep whatever they last held.
               ErrMessage.WriteErrFile(ex, "user");
                page_err = 1;
                msgbox_text = "操作失败，如要返回列表页面请点此处！";
                msgbox_url = "" + WebURL + "user/engagelist." + Suffix + "";
            }
        }
    }
}
