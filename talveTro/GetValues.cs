/*
 * Answers small AJAX-style requests by writing one short plain-text reply to the current HTTP
 * response. The constructor reads the "flag" query value and sends the request to one branch:
 * slide news, password reset, forum account creation, login checks, or a title word check. Every
 * branch writes its result straight to HttpContext.Current.Response, so the reply is produced
 * while the object is being constructed. The helper methods share no state; each reads its own
 * query, form or cookie values.
 */
using System;
using System.Text;
using System.Data;
using draleviaFactory;
using BLL;
using Model;
using draleviaCommon;
using System.Web;

namespace talveTro
{
    /// <summary>
    /// Handler whose constructor does all the work; an unrecognised or absent flag writes nothing.
    /// </summary>
    public class GetValues : BasePage
    {
        public GetValues()
        {
            iscopyright = true;
            if (XYRequest.GetQueryString("flag") == "news")
            {
                GetSlideNews();
            }
            else if (XYRequest.GetQueryString("flag") == "password")
            {
                GetPassword();
            }
            else if (XYRequest.GetQueryString("flag") == "acticebbs")
            {
                Acticebbs();
            }
            else if (XYRequest.GetQueryString("flag") == "order")
            {
                // Replies "OK" when the U_ID cookie holds any non-empty value, otherwise "Not";
                // the user record is not looked up here.
                if (Utils.GetCookie("U_ID").ToString() != "")
                {
                    HttpContext.Current.Response.Write("OK");
                }
                else
                {
                    HttpContext.Current.Response.Write("Not");
                }
            }
            else if (XYRequest.GetQueryString("flag") == "ifuser")
            {
                if (Utils.GetCookie("U_ID").ToString() != "")
                {
                    EUser model = new EUser();
                    UserReg reg = new UserReg();
                    // The U_ID cookie is parsed as an Int64 user id and the record is loaded;
                    // U_Flag true replies "company", false replies "individual".
                    model = reg.Getuser(Convert.ToInt64(Utils.GetCookie("U_ID").ToString()));
                    if (model.U_Flag)
                    {
                        HttpContext.Current.Response.Write("company");
                    }
                    else
                    {
                        HttpContext.Current.Response.Write("individual");
                    }
                }
                else
                {
                    HttpContext.Current.Response.Write("Not");
                }
            }
            else if (XYRequest.GetQueryString("flag") == "infotitle")
            {
                GetInfoTitle(XYRequest.GetQueryString("ptName"));
            }
        }

        /// <summary>
        /// Replies with "images$links$titles", where each part is a "|"-joined list in row order,
        /// so index n of each list describes the same news item; with no rows it replies "$$$".
        /// Example with two rows: "a.jpg|b.jpg$link1|link2$Title1|Title2".
        /// </summary>
        private void GetSlideNews()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // Only audited items that are marked as slides are selected, newest first.
                string where = "where NS_IsAuditing=1 and NS_IsSlide=1 ";
                string order = " order by NS_AddTime DESC ";
                string fileds = " NS_ID,NS_Type,NS_NewsName,NS_LinkAddress,NS_PicUrl,NS_HTMLPage,S_URL,At_Path ";
                // Defaults to 5 items; a "num" value of "0" keeps that default, and any other
                // value must parse as an integer.
                int num = 5;
                //文章数量

                if (XYRequest.GetQueryString("num") != "0")
                    num = Convert.ToInt32(XYRequest.GetQueryString("num"));
                // A "ntid" of "0" means no type filter; any other value is parsed as Int64 before
                // being added to the filter.
                if (XYRequest.GetQueryString("ntid") != "0")
                    where += " and NT_ID=" + Convert.ToInt64(XYRequest.GetQueryString("ntid"));

                // Passes the row count, column list, view name, filter and sort, in that order, to
                // fetch the top rows.
                DataTable dt = Function.GetDataTableForTop(num, fileds, "uv_n_NewsInfo", where, order);

                if (dt.Rows.Count > 0)
                {
                    StringBuilder imgurl = new StringBuilder();
                    StringBuilder url = new StringBuilder();
                    StringBuilder _newsname = new StringBuilder();
                    // Site settings supply the base URL, the URL suffix and the BogusStatic switch
                    // used to build internal links.
                    WebConfig web = new WebConfig();
                    WebConfigInfo inf = web.GetWebConfigInfo();
                    int _index = 0;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        _index++;
                        // The first row is appended without a leading separator; later rows go
                        // through the else branch, which prefixes each list with "|".
                        if (_index == 1)
                        {
                            _newsname.Append(dt.Rows[i]["NS_NewsName"].ToString());
                            // A picture value of "Image" means the path is built by joining S_URL
                            // and At_Path instead.
                            if (dt.Rows[i]["NS_PicUrl"].ToString() != "Image")
                                imgurl.Append(dt.Rows[i]["NS_PicUrl"].ToString());
                            else
                            {
                                imgurl.Append(dt.Rows[i]["S_URL"].ToString());
                                imgurl.Append(dt.Rows[i]["At_Path"].ToString());
                            }
                            // Type "2" items link inside the site; other types use NS_LinkAddress
                            // and leave their slot empty when it is blank.
                            if (dt.Rows[i]["NS_Type"].ToString() == "2")
                            {
                                // A stored HTML page takes priority and is joined to the base URL.
                                if (dt.Rows[i]["NS_HTMLPage"].ToString() != "")
                                {
                                    url.Append(inf.WebURL);
                                    url.Append(dt.Rows[i]["NS_HTMLPage"].ToString());
                                }
                                else
                                {
                                    url.Append(inf.WebURL);
                                    url.Append("news/content");
                                    // With BogusStatic on, id 42 and suffix "aspx" give
                                    // "news/content-42.aspx"; with it off they give
                                    // "news/content.aspx?ns_id=42", both after the base URL.
                                    if (inf.BogusStatic)
                                    {
                                        url.Append("-");
                                        url.Append(dt.Rows[i]["NS_ID"].ToString());
                                        url.Append(".");
                                        url.Append(inf.Suffix);
                                    }
                                    else
                                    {
                                        url.Append(".");
                                        url.Append(inf.Suffix);
                                        url.Append("?ns_id=");
                                        url.Append(dt.Rows[i]["NS_ID"].ToString());
                                    }
                                }
                            }
                            else
                            {
                                if (dt.Rows[i]["NS_LinkAddress"].ToString() != "")
                                {
                                    url.Append(dt.Rows[i]["NS_LinkAddress"].ToString());
                                }
                            }

                        }
                        else
                        {
                            _newsname.Append("|");
                            _newsname.Append(dt.Rows[i]["NS_NewsName"].ToString());

                            // The separator is written before the picture path, so an empty path
                            // still keeps its slot.
                            imgurl.Append("|");
                            if (dt.Rows[i]["NS_PicUrl"].ToString() != "Image")
                                imgurl.Append(dt.Rows[i]["NS_PicUrl"].ToString());
                            else
                            {
                                imgurl.Append(dt.Rows[i]["S_URL"].ToString());
                                imgurl.Append(dt.Rows[i]["At_Path"].ToString());
                            }

                            // The separator is written even when no link follows, so the link list
                            // stays aligned with the title and image lists.
                            url.Append("|");
                            if (dt.Rows[i]["NS_Type"].ToString() == "2")
                            {
                                if (dt.Rows[i]["NS_HTMLPage"].ToString() != "")
                                {
                                    url.Append(inf.WebURL);
                                    url.Append(dt.Rows[i]["NS_HTMLPage"].ToString());
                                }
                                else
                                {
                                    url.Append(inf.WebURL);
                                    url.Append("news/content");
                                    if (inf.BogusStatic)
                                    {
                                        url.Append("-");
                                        url.Append(dt.Rows[i]["NS_ID"].ToString());
                                        url.Append(".");
                                        url.Append(inf.Suffix);
                                    }
                                    else
                                    {
                                        url.Append(".");
                                        url.Append(inf.Suffix);
                                        url.Append("?ns_id=");
                                        url.Append(dt.Rows[i]["NS_ID"].ToString());
                                    }
                                }
                            }
                            else
                            {
                                if (dt.Rows[i]["NS_LinkAddress"].ToString() != "")
                                {
                                    url.Append(dt.Rows[i]["NS_LinkAddress"].ToString());
                                }
                            }
                        }
                    }
                    sb.Append(imgurl.ToString());
                    sb.Append("$");
                    sb.Append(url.ToString());
                    sb.Append("$");
                    sb.Append(_newsname.ToString());
                }
                else
                {
                    sb.Append("$$$");
                }
                // Output is written once, after all rows are built, so an exception leaves no
                // partial reply.
                HttpContext.Current.Response.Write(sb.ToString());
            }
            catch (Exception ex)
            {
                ErrMessage.WriteErrFile(ex);
            }
        }

        /// <summary>
        /// Resets a password from a security question and answer and replies "ok", "qerr", "err" or
        /// "not".
        /// </summary>
        private void GetPassword()
        {
            try
            {
                string msg = "";
                // Username, question and key come from the query string, while the new password
                // must come from the posted form; any empty value gives "not".
                if (XYRequest.GetQueryString("username") != "" && XYRequest.GetQueryString("question") != "" && XYRequest.GetQueryString("key") != "" && XYRequest.GetFormString("password") != "")
                {
                    int v = 0;
                    // The new password is MD5-hashed before it is passed on, and the outcome comes
                    // back through v: 1 is success, -1 and -2 map to "qerr" and "err", and any
                    // other value leaves the reply empty.
                    Function.findpassword(XYRequest.GetQueryString("username"), XYRequest.GetQueryString("question"), XYRequest.GetQueryString("key"), Utils.MD5(XYRequest.GetFormString("password")), ref v);
                    if (v == 1)
                    {
                        msg = "ok";
                    }
                    else if (v == -1)
                    {
                        msg = "qerr";
                    }
                    else if (v == -2)
                    {
                        msg = "err";
                    }
                }
                else
                {
                    msg = "not";
                }
                HttpContext.Current.Response.Write(msg);
            }
            catch (Exception e)
            {
                // On failure the error is logged with the "user" tag and nothing is written.
                ErrMessage.WriteErrFile(e, "user");
            }
        }

        /// <summary>
        /// Creates a forum account for the user named in the U_Name cookie and replies "ok", "no",
        /// "nouser" or "err".
        /// </summary>
        private void Acticebbs()
        {
            try
            {
                string msg = "";
                if (Utils.GetCookie("U_Name") != "")
                {
                    UserReg reg = new UserReg();
                    // The cookie name is looked up again, so a stale cookie for a user who no
                    // longer exists gives "nouser".
                    EUser model = reg.userLogin(Utils.GetCookie("U_Name"));
                    if (model != null)
                    {
                        // The stored password value from the user record is handed on, not a value
                        // typed by the user.
                        bool has = lanriLia.BBS.userinfo.CreateUser(model.U_Name, model.U_PassWord, model.U_Email);
                        if (has)
                            msg = "ok";
                        else
                            msg = "no";
                    }
                    else
                        msg = "nouser";
                }
                else
                    msg = "nouser";
                HttpContext.Current.Response.Write(msg);
            }
            catch (Exception e)
            {
                ErrMessage.WriteErrFile(e);
                // Unlike the other helpers, this one still replies after logging, so the caller
                // gets "err" instead of an empty reply.
                HttpContext.Current.Response.Write("err");
            }
        }
        /// <summary>
        ///过滤文章标题中的敏感词
        /// </summary>
        /// <param name="strInfoTitle"></param>
        private void GetInfoTitle(string strInfoTitle)
        {
            // Becomes 1 once any configured word appears in the title; it is written as the text
            // "0" or "1".
            int StrHave = 0;
            ModuleConfig Modle = new ModuleConfig();
            DataTable dt = Modle.GetDataTable();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Once a match is found, no later configuration rows are scanned.
                if (StrHave == 1)
                    break;

                // Each row's "items" text is split on '&' into entries, and each entry on '$'.
                // Parts 1 and 2 are the words to search for, so "x$foo$bar" checks "foo" and
                // "bar". Every entry must therefore have at least three '$' parts.
                for (int j = 0; j < dt.Rows[i]["items"].ToString().Split('&').Length; j++)
                {
                    // Empty word slots are skipped, because an empty string would match every
                    // title.
                    if (dt.Rows[i]["items"].ToString().Split('&')[j].Split('$')[1].ToString() != "")
                    {
                        if (strInfoTitle.IndexOf(dt.Rows[i]["items"].ToString().Split('&')[j].Split('$')[1].ToString()) != -1)
                        {
                            StrHave = 1;
                            // Skips the second word of this entry; the remaining entries of the
                            // current row are still checked.
                            continue;
                        }
                    }
                    if (dt.Rows[i]["items"].ToString().Split('&')[j].Split('$')[2].ToString() != "")
                    {
                        if (strInfoTitle.IndexOf(dt.Rows[i]["items"].ToString().Split('&')[j].Split('$')[2].ToString()) != -1)
                        {
                            StrHave = 1;
                        }
                    }
                }
            }
            HttpContext.Current.Response.Write(StrHave.ToString());
        }

    }
}
