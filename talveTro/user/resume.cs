/*
 * Shows and saves the signed-in member's résumé. On a GET the constructor loads the user name and
 * the stored résumé into the public string fields. It then appends a Loadresume(...) call to
 * Onloadevents with the graduation year, Schoolage, day, month, job years and intended area. On a
 * post it reloads the user name and, when a profile exists, calls Update, which copies the form
 * fields into Re and saves them. JsEncode escapes the text values placed in that script call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using draleviaFactory;
using draleviaCommon;
using Model;
namespace talveTro.user
{
    /// <summary>
    /// Description of resume.
    /// </summary>
    public class resume : BasePage
    {
        protected UserInfo ui = new UserInfo();
        protected EUserInfo eui = new EUserInfo();
        /// <summary>
        /// Re starts as an empty model. On a GET it is replaced by the stored record, or by null;
        /// on a post Update fills this instance from the form.
        /// </summary>
        protected Model.Resume Re = new Model.Resume();
        public DataTable dt = new DataTable();
        public string school = "";
        public string Speciality = "";
        public string ProveType = "";
        public string ui_name = "";
        public string Gyear = "";
        public string Gmonth = "";
        public string Gday = "";
        public string Experience = "";
        public string Intentjob = "";
        public string Intentpay = "";
        public string JobYear = "";
        /// <summary>
        /// This string field holds the RE_Resume text; the local variable resume inside the
        /// constructor is a BLL.Resume object, a different thing.
        /// </summary>
        public string Resume = "";
        public string Schoolage = "";


        public resume()
        {
            try
            {
                barflag = "3";
                pagetitle = "个人简历";
                if (draleviaCommon.Utils.GetCookie("U_ID") != "")
                {
                    if (!XYRequest.IsPost())
                    {
                        EUser eu = new EUser();
                        UserReg reg = new UserReg();
                        eu = reg.Getuser(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        if (eu != null)
                        {
                            username = eu.U_Name;
                        }
                        BLL.Resume resume = new BLL.Resume();
                        Re = resume.GetDataReader(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        // With no stored résumé every field keeps its "" default and no Loadresume
                        // call is added.
                        if (Re != null)
                        {
                            school = Re.RE_School;
                            Gday = Re.RE_gradate.ToString();
                            Gmonth = Re.RE_Gmonth.ToString();
                            Gyear = Re.RE_Gyear.ToString();
                            Experience = Re.RE_Experience;
                            Intentjob = Re.RE_Intentjob;
                            Intentpay = Re.RE_Intentpay;
                            JobYear = Re.RE_JobYear.ToString();
                            Resume = Re.RE_Resume;
                            Schoolage = Re.RE_Schoolage.ToString();
                            Speciality = Re.RE_Speciality;
                            // Only Gyear and RE_Intentadd pass through JsEncode; the other four
                            // arguments are ToString of numeric fields that Update sets with
                            // Convert.ToInt32, so they hold only digits and a sign. += keeps any
                            // handler already in Onloadevents.
                            this.Onloadevents += " Loadresume('" + JsEncode(Gyear) + "','" + Schoolage + "','" + Gday + "','" + Gmonth + "','" + JobYear + "','" + JsEncode(Re.RE_Intentadd) + "')";
                        }
                    }
                    else
                    {
                        EUser eu = new EUser();
                        UserReg reg = new UserReg();
                        eu = reg.Getuser(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        if (eu != null)
                        {
                            username = eu.U_Name;
                        }
                        eui = ui.GetEUserInfo(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        // Update runs only when GetEUserInfo returns a profile; otherwise the post
                        // sets no message at all.
                        if (eui != null)
                        {
                            Update(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                        }
                    }
                }
                else
                {
                    this.page_err = 1;
                    this.msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                    this.meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
                }
            }
            catch (Exception e)
            {
                ErrMessage.WriteErrFile(e, "user");
            }
        }
        private static string JsEncode(string s)
        {
            if (s == null) return "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in s)
            {
                if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
                    sb.Append("\\u" + ((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Copies every form field into Re and saves it through BLL.Resume.Update. A positive row
        /// count shows the success text and zero or less the failure text, both with a five-second
        /// refresh back to the résumé page.
        /// </summary>
        public void Update(long U_ID)
        {
            try
            {
                Re.U_ID = U_ID;
                Re.RE_Experience = XYRequest.GetFormString("Experience");
                // Gmonth, Gday, JobYear and Schoolage go through Convert.ToInt32. A non-numeric
                // value such as "abc" throws FormatException, which the catch below logs without
                // setting a message, so nothing is saved.
                Re.RE_Gmonth = Convert.ToInt32(XYRequest.GetFormString("Gmonth"));
                Re.RE_Gyear = XYRequest.GetFormString("Gyear");
                Re.RE_gradate = Convert.ToInt32(XYRequest.GetFormString("Gday"));
                // The intended work area comes from the form field areatypeid.
                Re.RE_Intentadd = XYRequest.GetFormString("areatypeid");
                Re.RE_Intentjob = XYRequest.GetFormString("Intentjob");
                Re.RE_Intentpay = XYRequest.GetFormString("Intentpay").ToString();
                Re.RE_JobYear = Convert.ToInt32(XYRequest.GetFormString("JobYear"));
                Re.RE_Resume = XYRequest.GetFormString("txtResume");
                Re.RE_School = XYRequest.GetFormString("schoolname");
                Re.RE_Schoolage = Convert.ToInt32(XYRequest.GetFormString("Schoolage"));
                Re.RE_Speciality = XYRequest.GetFormString("Speciality");
                BLL.Resume resume = new BLL.Resume();
                int num = resume.Update(Re);
                if (num > 0)
                {
                    this.page_err = 1;
                    this.msgbox_text = "修改成功，<a href=\"" + WebURL + "user/resume." + Suffix + "\">5秒钟自动跳转如果没有跳转请点此处！</a>";
                    this.meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/resume." + Suffix + "\"> ";
                }
                else
                {
                    this.page_err = 1;
                    this.msgbox_text = "修改失败，<a href=\"" + WebURL + "user/resume.aspx\">5秒钟自动跳转如果没有跳转请点此处！</a>";
                    this.meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/resume." + Suffix + "\"> ";
                }

            }
            catch (Exception e)
            {
                ErrMessage.WriteErrFile(e, "user");
            }
        }
    }
}
