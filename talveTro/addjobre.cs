/*
 * Answers a non-POST request by writing a short status code straight into the response, chosen by
 * the "job" query value. With "tuijian" it fills an email template from query values and site
 * info, then mails a job recommendation to the address in txtemail2. With "user" it files the
 * cookie user's resume against the posting given by EI_ID. All work runs in the constructor, and
 * an exception is logged while the response body stays empty.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draleviaFactory;
using BLL;
using Model;
using draleviaCommon;
namespace talveTro
{
    /// <summary>
    /// Description of addjobre.
    /// </summary>
    public class addjobre : BasePage
    {
        public addjobre()
        {
            iscopyright = true;
            if (!XYRequest.IsPost())
            {
                try
                {
                    // js stays empty when "job" matches neither branch, so the client gets an
                    // empty body.
                    string js = "";
                    if (XYRequest.GetQueryString("job") == "tuijian")
                    {
                        string email = XYRequest.GetQueryString("txtemail2");
                        string name = XYRequest.GetQueryString("txtName");
                        string url = XYRequest.GetQueryString("str_url");
                        string job = XYRequest.GetQueryString("txtjobname");
                        string em = XYRequest.GetQueryString("txtemail1");
                        string time = System.DateTime.Now.ToShortDateString();
                        string comName = "";
                        string comURL = "";
                        // The first row of the site-info table supplies the company name and
                        // domain; with no rows both stay empty and go into the title and template
                        // that way.
                        DataTable dt = WebInfoFactory.GetWebInfo();
                        if (dt.Rows.Count > 0)
                        {
                            comName = dt.Rows[0]["WI_Name"].ToString();
                            comURL = dt.Rows[0]["WI_DomanName"].ToString();
                        }
                        string title = "您的朋友在" + comName + "给你推荐职位";
                        // value and sign are parallel arrays paired by position, so reordering one
                        // without the other mismatches the fields. The request-supplied values are
                        // HTML-encoded; comName and WebURL go in as they are.
                        string[] value = { HttpUtility.HtmlEncode(name), comName, HttpUtility.HtmlEncode(em), HttpUtility.HtmlEncode(url), HttpUtility.HtmlEncode(job), WebURL };
                        string[] sign = { "{$Name$}", "{$WI_Name$}", "{$email$}", "{$joburl$}", "{$job$}", "{$WI_url$}" };
                        string content = TemplateEmail.GetContent(value, sign,"/templateEmail/jobEmail.htm" );
                        SendMail mail = new SendMail();
                        // The recipient must be non-empty and contain no comma, semicolon or line
                        // break, so only a single address is mailed. The && short-circuits, so
                        // SendEnail is called only after both checks pass; a failed check or a
                        // false return gives "not".
                        if (!string.IsNullOrEmpty(email) && email.IndexOfAny(new char[] { ',', ';', '\r', '\n' }) < 0 && mail.SendEnail(email, title, content))
                        {
                            js = "ok2";
                        }
                        else
                        {
                            js = "not";
                        }
                    }
                    //简历投递//
                    else if (XYRequest.GetQueryString("job") == "user")
                    {
                        BLL.Resume resume = new BLL.Resume();
                        // A missing or non-numeric EI_ID makes Convert.ToInt64 throw, and the
                        // catch below logs it.
                        long eiid = Convert.ToInt64(XYRequest.GetQueryString("EI_ID"));
                        Eengageinfo eeinfo = new Eengageinfo();
                        Engageinfo engageinfo = new Engageinfo();
                        eeinfo = engageinfo.GetDataReaderInfo(eiid, "uv_engage_city_post");
                        // The applicant is the user id held in the U_ID cookie; a non-numeric
                        // value throws and is logged.
                        long uid = Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID"));
                        // A user applying to a posting they own gets "self" and nothing is stored.
                        if (uid != eeinfo.U_ID)
                        {
                            Model.Resume re = new Model.Resume();
                            re = resume.GetDataReader(uid);
                            // A user with no resume gets "resume"; AddResume is only called when
                            // one exists.
                            if (re != null)
                            {
                                // A positive result gives "ok3", -1 gives "not1", and zero or any
                                // other negative gives "not".
                                int num = resume.AddResume(uid, eiid);
                                if (num > 0)
                                {
                                    js = "ok3";
                                }
                                else if (num == -1)
                                {
                                    js = "not1";
                                }
                                else
                                {
                                    js = "not";
                                }
                            }
                            else
                            {
                                js = "resume";
                            }
                        }
                        else
                        {
                            js = "self";
                        }
                    }
                    HttpContext.Current.Response.Write(js);
                }
                catch (Exception e)
                {
                    // The error is logged under the label "index" and nothing is written to the
                    // response.
                    ErrMessage.WriteErrFile(e, "index");
                }
            }
        }
    }
}
