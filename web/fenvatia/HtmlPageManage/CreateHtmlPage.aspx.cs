/*
 * Admin page that turns dynamic pages into static HTML files, choosing the work from the "type"
 * query string. Page_Load turns off caching, then runs IsUse for the session, licence and
 * permission checks, and stops when no admin is logged in. Section-index methods read the first
 * site-settings row from WebInfoFactory and pass a dynamic URL to Function.CreateHTMLPage. Batch
 * methods turn the "strWhere" query string into a parameterized filter through SqlWhere and SqlId,
 * load matching rows, delete each row's old static file, render a new one and save the relative
 * path back when the row had none. NewsType writes paged channel listings whose page size comes
 * from a template label, and every path ends by writing a plain-text count of files to the
 * response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using draleviaCommon;
using draleviaFactory;
using BLL;
public partial class fenvatia_HtmlPageManage_CreateHtmlPage : System.Web.UI.Page
{
    /// <summary>
    /// Dispatches on "type". Whether "strWhere" is present, not its value, decides between batch
    /// generation and the single index page, so an empty strWhere still runs the batch method with
    /// no filter.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {


        // Buffered output, an absolute expiry one second in the past, Expires 0 and no-cache
        // together make the browser fetch a fresh result on every generation request.
        Response.Buffer = true;
        Response.ExpiresAbsolute = System.DateTime.Now.AddSeconds(-1);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";

        // IsUse must run first: it may redirect to an error page, and when the session is missing
        // it only registers a client script, which does not end the request by itself.
        IsUse();
        // This check is what keeps a request with no admin session from generating anything, since
        // IsUse lets execution continue in that case.
        if (Session["A_Name"] == null)
            return;
        if (XYRequest.GetQueryString("type") != "")
        {
            switch (XYRequest.GetQueryString("type"))
            {
                case "index":
                    Index();
                    break;
                case "brand":
                    if (Request.QueryString["strWhere"] != null)
                        AllBrand(XYRequest.GetQueryString("strWhere"));
                    else
                        Brand();
                    break;
                case "job":
                    if (Request.QueryString["strWhere"] != null)
                        AllEngage(XYRequest.GetQueryString("strWhere"));
                    else
                        Engage();
                    break;
                case "company":

                    if (Request.QueryString["strWhere"] != null)
                        AllCorporation(XYRequest.GetQueryString("strWhere"));
                    else
                        Corporation();
                    break;
                case "news":
                    if (Request.QueryString["strWhere"] != null)
                        AllNews(XYRequest.GetQueryString("strWhere"));
                    else
                        News();
                    break;
                // Unlike the other cases, "newstype" has no single-page branch; a missing strWhere
                // reaches NewsType as an empty string, which means every channel.
                case "newstype":
                    NewsType(XYRequest.GetQueryString("strWhere"));
                    break;
                // Any other type is treated as a module name: AllModule maps "offer", "machining",
                // "investment", "service" and "exhibition" to their tables, while moduleindex
                // looks the name up in ModuleConfig.
                default:
                    if (Request.QueryString["strWhere"] != null)
                        AllModule(XYRequest.GetQueryString("strWhere"), XYRequest.GetQueryString("type"));
                    else
                        moduleindex(XYRequest.GetQueryString("type"));
                    break;
            }
        }
    }
    #region 生成首页
    /// <summary>
    /// Generates the site home page. CreateHTMLPage receives an output folder ("" here), the
    /// physical base path, the URL to render and the output file name. With domain D, WI_Suffix
    /// "aspx" and WI_StaticPageSuffix "html", D + "index.aspx" is rendered into "index.html".
    /// </summary>
    private void Index()
    {
        try
        {
            DataTable dt = WebInfoFactory.GetWebInfo();
            // Only the first settings row is used; with no rows the site counts as unconfigured
            // and the response reads "website settings are wrong, generation failed".
            if (dt.Rows.Count > 0)
            {
                bool b = Function.CreateHTMLPage("", strMapPath, dt.Rows[0]["WI_DomanName"].ToString() + "index." + dt.Rows[0]["WI_Suffix"].ToString(), "index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString());
                // The reply always says one file was to be generated, with 1 or 0 succeeded
                // depending on the bool from CreateHTMLPage.
                if (b) Response.Write("总共要生成1个文件，生成成功1个文件！");
                else Response.Write("总共要生成1个文件，生成成功0个文件！");
            }
            else
            {
                Response.Write("网站设置有误！生成失败！");
                return;
            }
        }
        catch (Exception ex)
        {
            // Exceptions are logged through ErrMessage and turned into a "generation failed"
            // message, so the admin frame gets text rather than an error page.
            ErrMessage.WriteErrFile(ex);
            Response.Write("生成失败！");
        }
    }
    #endregion
    #region 生成模块首页
    /// <summary>
    /// The module name is both the output folder argument and the ModuleConfig key. The SEName of
    /// that entry becomes the URL segment, so module M with SEName S renders D + S + "/index." +
    /// suffix.
    /// </summary>
    private void moduleindex(string module)
    {
        try
        {
            DataTable dt = WebInfoFactory.GetWebInfo();
            ModuleConfig mc = new ModuleConfig();
            if (dt.Rows.Count > 0)
            {
                bool b = Function.CreateHTMLPage(module, strMapPath, dt.Rows[0]["WI_DomanName"].ToString() + mc.GetInfo(module).SEName + "/index." + dt.Rows[0]["WI_Suffix"].ToString(), "index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString());
                if (b) Response.Write("总共要生成1个文件，生成成功1个文件！");
                else Response.Write("总共要生成1个文件，生成成功0个文件！");
            }
            else
            {
                Response.Write("网站设置有误！生成失败！");
                return;
            }
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex);
            Response.Write("生成失败！");
            // On failure the exception message is also echoed, with each newline-tab pair removed.
            Response.Write(ex.Message.Replace("\n\t", ""));
        }
    }
    #endregion

    #region 生成品牌展馆首页
    /// <summary>
    /// Same steps as Index, with the fixed folder and URL segment "brand".
    /// </summary>
    private void Brand()
    {
        try
        {
            DataTable dt = WebInfoFactory.GetWebInfo();
            if (dt.Rows.Count > 0)
            {
                bool b = Function.CreateHTMLPage("brand", strMapPath, dt.Rows[0]["WI_DomanName"].ToString() + "brand/index." + dt.Rows[0]["WI_Suffix"].ToString(), "index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString());
                if (b) Response.Write("总共要生成1个文件，生成成功1个文件！");
                else Response.Write("总共要生成1个文件，生成成功0个文件！");
            }
            else
            {
                Response.Write("网站设置有误！生成失败！");
                return;
            }
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex);
            Response.Write("生成失败！");
        }
    }
    #endregion
    #region 生成招贤纳士首页
    /// <summary>
    /// Same steps as Index, with the fixed folder and URL segment "job".
    /// </summary>
    private void Engage()
    {
        try
        {
            DataTable dt = WebInfoFactory.GetWebInfo();
            if (dt.Rows.Count > 0)
            {
                bool b = Function.CreateHTMLPage("job", strMapPath, dt.Rows[0]["WI_DomanName"].ToString() + "job/index." + dt.Rows[0]["WI_Suffix"].ToString(), "index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString());
                if (b) Response.Write("总共要生成1个文件，生成成功1个文件！");
                else Response.Write("总共要生成1个文件，生成成功0个文件！");
            }
            else
            {
                Response.Write("网站设置有误！生成失败！");
                return;
            }
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex);
            Response.Write("生成失败！");
        }
    }
    #endregion
    #region 生成企业展馆首页
    /// <summary>
    /// Same steps as Index, with the fixed folder and URL segment "company".
    /// </summary>
    private void Corporation()
    {
        try
        {
            DataTable dt = WebInfoFactory.GetWebInfo();
            if (dt.Rows.Count > 0)
            {
                bool b = Function.CreateHTMLPage("company", strMapPath, dt.Rows[0]["WI_DomanName"].ToString() + "company/index." + dt.Rows[0]["WI_Suffix"].ToString(), "index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString());
                if (b) Response.Write("总共要生成1个文件，生成成功1个文件！");
                else Response.Write("总共要生成1个文件，生成成功0个文件！");
            }
            else
            {
                Response.Write("网站设置有误！生成失败！");
                return;
            }
        }
        catch (Exception ex)
        {
            // This branch logs through the two-argument ErrMessage overload with an extra tag.
            ErrMessage.WriteErrFile(ex, "xyecom");
        }
    }
    #endregion
    #region 生成新闻中心首页
    /// <summary>
    /// Same steps as Index, with the fixed folder and URL segment "news".
    /// </summary>
    private void News()
    {
        try
        {
            DataTable dt = WebInfoFactory.GetWebInfo();
            if (dt.Rows.Count > 0)
            {
                bool b = Function.CreateHTMLPage("news", strMapPath, dt.Rows[0]["WI_DomanName"].ToString() + "news/index." + dt.Rows[0]["WI_Suffix"].ToString(), "index." + dt.Rows[0]["WI_StaticPageSuffix"].ToString());
                if (b) Response.Write("总共要生成1个文件，生成成功1个文件！");
                else Response.Write("总共要生成1个文件，生成成功0个文件！");
            }
            else
            {
                Response.Write("网站设置有误！生成失败！");
                return;
            }
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex);
            Response.Write("生成失败！");
        }
    }
    #endregion
    /// <summary>
    /// Physical path two folders above this page's directory; the single index generators use it as
    /// the base for output.
    /// </summary>
    private string strMapPath
    {
        get
        {
            return Page.Server.MapPath("../../");
        }
    }
    /// <summary>
    /// Physical path of the site root. Batch methods save files under it and store links relative
    /// to it, so a stored "folder/file" value maps back to strSavePath + value when deleting.
    /// </summary>
    private string strSavePath
    {
        get
        {
            return Page.Server.MapPath("/");
        }
    }
    //生成文件名
    private string strFileName
    {
        // Builds a 17-digit timestamp, year, month, day, hour, minute, second and millisecond,
        // used as the base of new static file names. Each part is zero-padded so every name has
        // the same length; month 3 becomes "03".
        get
        {
            DateTime dt = System.DateTime.Now;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(dt.Year.ToString());
            if (dt.Month < 10)
            {
                sb.Append("0");
                sb.Append(dt.Month.ToString());
            }
            else sb.Append(dt.Month.ToString());
            if (dt.Day < 10)
            {
                sb.Append("0");
                sb.Append(dt.Day.ToString());
            }
            else sb.Append(dt.Day.ToString());
            // Hour and minute get the same two-digit padding through the "00" format instead of
            // the manual branches.
            sb.Append(dt.Hour.ToString("00"));
            sb.Append(dt.Minute.ToString("00"));
            if (dt.Second < 10)
            {
                sb.Append("0");
                sb.Append(dt.Second.ToString());
            }
            else sb.Append(dt.Second.ToString());
            // Milliseconds are padded to three digits: 7 becomes "007", 45 becomes "045" and 123
            // is left as is.
            if (dt.Millisecond < 100)
            {
                if (dt.Millisecond < 10) sb.Append("00");
                else sb.Append("0");

                sb.Append(dt.Millisecond.ToString());
            }
            else sb.Append(dt.Millisecond.ToString());
            return sb.ToString();
        }
    }
    /// <summary>
    /// Turns a category id from the query string into a number literal that can be joined into SQL
    /// text. long.TryParse accepts surrounding whitespace and a sign, so " 12" gives "12", while
    /// "12abc", "" or a value beyond the long range gives "0".
    /// </summary>
    private static string SqlId(string value)
    {
        long id;
        return long.TryParse(value, out id) ? id.ToString() : "0";
    }
    // 批量生成的条件（列 运算符 值，运算符为 = <> > < >= <= 或 like ，以 and 相连；值为 |文字| 或不含空格的一段）
    // 改为带参数的 SQL ，值加入 parms ；其他写法抛出异常。
    private static string SqlWhere(string value, List<object> parms)
    {
        // One clause: a column made of word characters, an operator, then a value. Two-character
        // operators are listed before ">" and "<" so that ">=" and "<>" are not split, and "like"
        // needs a word boundary after it. A value is either text between pipes (spaces allowed, no
        // pipe inside) or a run of word characters, dots, colons and hyphens.
        string part = @"(?<c>\w+)\s*(?<o><>|>=|<=|=|>|<|like\b)\s*(?<v>\|[^|]*\||[\w.:-]+)";
        // Anchored at both ends, so the whole string must be one or more clauses joined by "and",
        // in any case. Repeated captures of c, o and v line up by index across clauses.
        Match m = Regex.Match(value, @"^\s*" + part + @"(\s+and\s+" + part + @")*\s*$", RegexOptions.IgnoreCase);
        // Any text outside this grammar throws. The callers' catch blocks write the message
        // "condition is wrong: " plus the input back to the admin.
        if (!m.Success)
            throw new Exception("条件有误：" + value);
        string where = "";
        // Example: "SD_PublishDate >= |a b| and PT_ID = 5" gives "SD_PublishDate >= @w0 and PT_ID
        // = @w1" and parms "@w0", "a b", "@w1", "5". Columns and operators are copied as written;
        // only values become parameters.
        for (int i = 0; i < m.Groups["c"].Captures.Count; i++)
        {
            where += (i == 0 ? "" : " and ") + m.Groups["c"].Captures[i].Value + " " + m.Groups["o"].Captures[i].Value + " @w" + i;
            // parms is a flat list holding each parameter name followed by its value, in clause
            // order.
            parms.Add("@w" + i);
            // Trimming drops the surrounding pipes, so "|abc|" becomes "abc". An unquoted value
            // cannot contain "%", so like patterns with wildcards must be written between pipes.
            parms.Add(m.Groups["v"].Captures[i].Value.Trim('|'));
        }
        return where;
    }
    #region 批量生成产品
    /// <summary>
    /// Batch generation for the five info modules. strWhere has the form "condition$categoryId";
    /// the condition is prefixed with the module's date column, so the caller supplies only the
    /// operator and value onwards (for example "&gt;= |v|"). The id filters the module's category
    /// column.
    /// </summary>
    private void AllModule(string str, string type)
    {
        try
        {
            string module = "";
            string tablename = "";
            string strsql = "";
            List<object> parms = new List<object>();
            string error = "";
            string strlink = "";
            string[] arr = new string[] { };
            // Maps the module type to its source table.
            switch (type)
            {
                case "offer":
                    tablename = "i_supply";
                    break;
                case "machining":
                    tablename = "i_Demand";
                    break;
                case "investment":
                    tablename = "i_InviteBusinessmanInfo";
                    break;
                case "service":
                    tablename = "i_ServiceInfo";
                    break;
                case "exhibition":
                    tablename = "i_ShowInfo";
                    break;
            }
            // An empty filter selects every row of the table.
            if (str == "")
                strsql = " where 1=1 ";
            else
            {
                // Text before the first '$' is the condition and text after it is the category id;
                // either part may be empty.
                string[] strarr = str.Split('$');
                if (strarr[0] != "")
                {
                    switch (type)
                    {
                        case "offer":
                            strsql = " where " + SqlWhere("SD_PublishDate " + strarr[0], parms);
                            if (strarr[1] != "")
                            {
                                strsql += " and PT_ID=" + SqlId(strarr[1]);
                            }

                            break;
                        case "machining":
                            strsql = " where " + SqlWhere("SD_PublishDate " + strarr[0], parms);
                            if (strarr[1] != "")
                            {
                                strsql += " and MT_ID=" + SqlId(strarr[1]);
                            }

                            break;
                        case "investment":
                            strsql = " where " + SqlWhere("IBI_PublishDate " + strarr[0], parms);
                            if (strarr[1] != "")
                            {
                                strsql += " and IT_ID=" + SqlId(strarr[1]);
                            }

                            break;
                        case "service":
                            strsql = " where " + SqlWhere("S_AddTime " + strarr[0], parms);
                            if (strarr[1] != "")
                            {
                                strsql += " and ST_ID=" + SqlId(strarr[1]);
                            }

                            break;
                        case "exhibition":
                            strsql = " where " + SqlWhere("SHI_AddTime " + strarr[0], parms);
                            if (strarr[1] != "")
                            {
                                strsql += " and SHT_ID=" + SqlId(strarr[1]);
                            }

                            break;
                    }
                }
                else if (strarr[1] != "")
                {
                    switch (type)
                    {
                        case "offer":

                            strsql = " where PT_ID=" + SqlId(strarr[1]);

                            break;
                        case "machining":

                            strsql = " where MT_ID=" + SqlId(strarr[1]);

                            break;
                        case "investment":
                            strsql = " where IT_ID=" + SqlId(strarr[1]);

                            break;
                        case "service":
                            strsql = " where ST_ID=" + SqlId(strarr[1]);

                            break;
                        case "exhibition":
                            strsql = " where SHT_ID=" + SqlId(strarr[1]);
                            break;
                    }
                }
            }
            int errnum = 0;

            // The parameter list built by SqlWhere goes along with the WHERE text. The settings
            // table is loaded once and its first row supplies domain and suffixes for every row.
            DataTable dt = draleviaCommon.Function.GetDataTable(strsql, module, tablename, parms.ToArray());
            DataTable dtWeb = WebInfoFactory.GetWebInfo();
            ModuleConfig mc = new ModuleConfig();
            // Each row keeps its static address when it has one: the stored "folder/file" value is
            // split apart and the old file deleted before re-rendering to the same name. Otherwise
            // a new timestamped file name goes into the module's SEName folder.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string strAdress = "";
                switch (type)
                {
                    case "offer":
                        if (dt.Rows[i]["SD_HTMLPage"].ToString() != "")
                        {
                            // Values written by this method always have the "folder/file" shape
                            // built in strlink, so arr[0] is the folder and arr[1] the file name.
                            arr = dt.Rows[i]["SD_HTMLPage"].ToString().Split('/');
                            Function.DeleteByFile(strSavePath + dt.Rows[i]["SD_HTMLPage"].ToString());
                        }
                        else
                        {
                            arr = new string[] { mc.GetInfo("offer").SEName, strFileName + "." + dtWeb.Rows[0]["WI_StaticPageSuffix"].ToString() };
                        }
                        // strlink equals the stored value when it is reused and is the new value
                        // to save otherwise.
                        strlink = arr[0] + "/" + arr[1];
                        // The flag value picks the page that renders this row: "1" uses the sell
                        // search page and any other value the buy page. The row id goes in as
                        // infoid.
                        if (dt.Rows[i]["SD_Flag"].ToString() == "1")
                        {
                            strAdress = dtWeb.Rows[0]["WI_DomanName"].ToString() + "search/sell." + dtWeb.Rows[0]["WI_Suffix"].ToString() + "?flag=offer&infoid=" + dt.Rows[i]["SD_ID"].ToString();
                        }
                        else
                        {
                            strAdress = dtWeb.Rows[0]["WI_DomanName"].ToString() + "search/buy." + dtWeb.Rows[0]["WI_Suffix"].ToString() + "?flag=offer&infoid=" + dt.Rows[i]["SD_ID"].ToString();
                        }
                        break;
                    case "machining":
                        if (dt.Rows[i]["SD_HTMLPage"].ToString() != "")
                        {
                            arr = dt.Rows[i]["SD_HTMLPage"].ToString().Split('/');
                            Function.DeleteByFile(strSavePath + dt.Rows[i]["SD_HTMLPage"].ToString());
                        }
                        else
                        {
                            arr = new string[] { mc.GetInfo("machining").SEName, strFileName + "." + dtWeb.Rows[0]["WI_StaticPageSuffix"].ToString() };
                        }
                        strlink = arr[0] + "/" + arr[1];
                        // Same choice as for offer, keyed on the value "4"; investment below tests
                        // IBI_Sign against "7" and service tests S_Flag against "9".
                        if (dt.Rows[i]["SD_Flag"].ToString() == "4")
                        {
                            strAdress = dtWeb.Rows[0]["WI_DomanName"].ToString() + "search/sell." + dtWeb.Rows[0]["WI_Suffix"].ToString() + "?flag=machining&infoid=" + dt.Rows[i]["SD_ID"].ToString();
                        }
                        else
                        {
                            strAdress = dtWeb.Rows[0]["WI_DomanName"].ToString() + "search/buy." + dtWeb.Rows[0]["WI_Suffix"].ToString() + "?flag=machining&infoid=" + dt.Rows[i]["SD_ID"].ToString();
                        }

                        break;
                    case "investment":
                        if (dt.Rows[i]["IBI_HTMLPage"].ToString() != "")
                        {
                            arr = dt.Rows[i]["IBI_HTMLPage"].ToString().Split('/');
                            Function.DeleteByFile(strSavePath + dt.Rows[i]["IBI_HTMLPage"].ToString());
                        }
                        else
                        {
                            arr = new string[] { mc.GetInfo("investment").SEName, strFileName + "." + dtWeb.Rows[0]["WI_StaticPageSuffix"].ToString() };
                        }
                        strlink = arr[0] + "/" + arr[1];
                        if (dt.Rows[i]["IBI_Sign"].ToString() == "7")
                        {
                            strAdress = dtWeb.Rows[0]["WI_DomanName"].ToString() + "search/sell." + dtWeb.Rows[0]["WI_Suffix"].ToString() + "?flag=investment&infoid=" + dt.Rows[i]["IBI_ID"].ToString();
                        }
                        else
                        {
                            strAdress = dtWeb.Rows[0]["WI_DomanName"].ToString() + "search/buy." + dtWeb.Rows[0]["WI_Suffix"].ToString() + "?flag=investment&infoid=" + dt.Rows[i]["IBI_ID"].ToString();
                        }
                        break;
                    case "service":
                        if (dt.Rows[i]["S_HTMLPage"].ToString() != "")
                        {
                            arr = dt.Rows[i]["S_HTMLPage"].ToString().Split('/');
                            Function.DeleteByFile(strSavePath + dt.Rows[i]["S_HTMLPage"].ToString());
                        }
                        else
                        {
                            arr = new string[] { mc.GetInfo("service").SEName, strFileName + "." + dtWeb.Rows[0]["WI_StaticPageSuffix"].ToString() };
                        }
                        strlink = arr[0] + "/" + arr[1];
                        if (dt.Rows[i]["S_Flag"].ToString() == "9")
                        {
                            strAdress = dtWeb.Rows[0]["WI_DomanName"].ToString() + "search/sell." + dtWeb.Rows[0]["WI_Suffix"].ToString() + "?flag=service&infoid=" + dt.Rows[i]["S_ID"].ToString();
                        }
                        else
                        {
                            strAdress = dtWeb.Rows[0]["WI_DomanName"].ToString() + "search/buy." + dtWeb.Rows[0]["WI_Suffix"].ToString() + "?flag=service&infoid=" + dt.Rows[i]["S_ID"].ToString();
                        }

                        break;
                    case "exhibition":
                        if (dt.Rows[i]["SHI_HtmlPage"].ToString() != "")
                        {
                            arr = dt.Rows[i]["SHI_HtmlPage"].ToString().Split('/');
                            Function.DeleteByFile(strSavePath + dt.Rows[i]["SHI_HtmlPage"].ToString());
                        }
                        else
                        {
                            arr = new string[] { mc.GetInfo("exhibition").SEName, strFileName + "." + dtWeb.Rows[0]["WI_StaticPageSuffix"].ToString() };
                        }
                        strlink = arr[0] + "/" + arr[1];
                        // Exhibition rows always render from the single info page, with no flag
                        // check.
                        strAdress = dtWeb.Rows[0]["WI_DomanName"].ToString() + "exhibition/info." + dtWeb.Rows[0]["WI_Suffix"].ToString() + "?infoid=" + dt.Rows[i]["SHI_ID"].ToString();
                        break;
                }
                // Renders the URL into folder arr[0] under the site root with file name arr[1];
                // only the returned bool is used.
                bool b = Function.CreateHTMLPage(arr[0], strSavePath, strAdress, arr[1]);
                if (b)
                {
                    // The path is saved only for rows that had none, since rows that already had a
                    // path were regenerated under that same value.
                    switch (type)
                    {
                        case "offer":
                            if (dt.Rows[i]["SD_HTMLPage"].ToString() == "") Function.UpdateColumuByWhere("SD_HTMLPage", strlink, " where SD_ID=" + dt.Rows[i]["SD_ID"].ToString(), "i_Supply");
                            break;
                        case "machining":
                            if (dt.Rows[i]["SD_HTMLPage"].ToString() == "") Function.UpdateColumuByWhere("SD_HTMLPage", strlink, " where SD_ID=" + dt.Rows[i]["SD_ID"].ToString(), "i_Demand");
                            break;
                        case "investment":
                            if (dt.Rows[i]["IBI_HTMLPage"].ToString() == "") Function.UpdateColumuByWhere("IBI_HTMLPage", strlink, " where IBI_ID=" + dt.Rows[i]["IBI_ID"].ToString(), "i_InviteBusinessmanInfo");
                            break;
                        case "service":
                            if (dt.Rows[i]["S_HTMLPage"].ToString() == "") Function.UpdateColumuByWhere("S_HTMLPage", strlink, " where S_ID=" + dt.Rows[i]["S_ID"].ToString(), "i_ServiceInfo");
                            break;
                        case "exhibition":
                            if (dt.Rows[i]["SHI_HTMLPage"].ToString() == "") Function.UpdateColumuByWhere("SHI_HTMLPage", strlink, " where SHI_ID=" + dt.Rows[i]["SHI_ID"].ToString(), "i_ShowInfo");
                            break;
                    }
                }
                else
                {
                    // Picks the id column for the type; offer and machining both use SD_ID. Failed
                    // ids build up as ",12,15".
                    error = error + "," + dt.Rows[i][type == "investment" ? "IBI_ID" : type == "service" ? "S_ID" : type == "exhibition" ? "SHI_ID" : "SD_ID"].ToString();
                    errnum++;
                }
            }
            // Reports rows found and rows that rendered; 10 rows with 2 failures gives "10 to
            // generate, 8 succeeded".
            Response.Write("总共要生成" + dt.Rows.Count.ToString() + "个文件，生成成功" + Convert.ToString(dt.Rows.Count - errnum) + "个文件！");
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex);
            // Any exception, including a rejected condition from SqlWhere, is logged and its
            // message echoed.
            Response.Write(ex.Message.Replace("\n\t", ""));
        }
    }
    #endregion
    #region 批量生成品牌展馆
    /// <summary>
    /// Batch generation for brand pages. Here the condition part of strWhere is a full condition
    /// with its own column name, unlike AllModule, and the id part filters PT_ID. New files go into
    /// the fixed "brand" folder.
    /// </summary>
    private void AllBrand(string str)
    {
        try
        {
            string module = "";
            string tablename = "u_Barnd";
            string strsql = "";
            List<object> parms = new List<object>();
            string error = "";
            string strlink = "";
            string[] arr = new string[] { };
            if (str == "")
                strsql = " where 1=1 ";
            else
            {
                string[] strarr = str.Split('$');
                if (strarr[0] != "")
                {
                    strsql = " where " + SqlWhere(strarr[0], parms);
                    if (strarr[1] != "") strsql += " and PT_ID=" + SqlId(strarr[1]);

                }
                else if (strarr[1] != "")
                {
                    strsql = " where PT_ID=" + SqlId(strarr[1]);
                }
            }
            int errnum = 0;

            DataTable dt = draleviaCommon.Function.GetDataTable(strsql, module, tablename, parms.ToArray());
            DataTable dtWeb = WebInfoFactory.GetWebInfo();

            // The per-row loop runs only when a site-settings row exists.
            if (dtWeb.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["B_HTMLPage"].ToString() != "")
                    {
                        arr = dt.Rows[i]["B_HTMLPage"].ToString().Split('/');
                        Function.DeleteByFile(strSavePath + dt.Rows[i]["B_HTMLPage"].ToString());
                    }
                    else
                    {
                        arr = new string[] { "brand", strFileName + "." + dtWeb.Rows[0]["WI_StaticPageSuffix"].ToString() };
                    }
                    strlink = arr[0] + "/" + arr[1];
                    // Each brand is rendered from the brand info page with its B_ID as infoid.
                    bool b = Function.CreateHTMLPage(arr[0], strSavePath, dtWeb.Rows[0]["WI_DomanName"].ToString() + "brand/info." + dtWeb.Rows[0]["WI_Suffix"].ToString() + "?infoid=" + dt.Rows[i]["B_ID"].ToString(), arr[1]);
                    if (b)
                    {
                        if (dt.Rows[i]["B_HTMLPage"].ToString() == "") Function.UpdateColumuByWhere("B_HTMLPage", strlink, " where B_ID=" + dt.Rows[i]["B_ID"].ToString(), "u_Barnd");
                    }
                    else
                    {
                        error = error + "," + dt.Rows[i]["B_ID"].ToString();
                        errnum++;
                    }
                }
            }
            Response.Write("总共要生成" + dt.Rows.Count.ToString() + "个文件，生成成功" + Convert.ToString(dt.Rows.Count - errnum) + "个文件！");
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex);
            Response.Write(ex.Message.Replace("\n\t", ""));
        }
    }
    #endregion
    #region 批量生成招贤纳士文件
    /// <summary>
    /// Batch generation for job postings. Rows come from the uv_engage_city_post view and the id
    /// part of strWhere filters P_ID. Each posting is rendered from its owner's shop job page,
    /// addressed by U_Name and EI_ID.
    /// </summary>
    private void AllEngage(string str)
    {
        try
        {
            string module = "";
            string tablename = "uv_engage_city_post";
            string strsql = "";
            List<object> parms = new List<object>();
            string error = "";
            string strlink = "";
            string[] arr = new string[] { };
            if (str == "")
                strsql = " where 1=1 ";
            else
            {
                string[] strarr = str.Split('$');
                if (strarr[0] != "")
                {
                    strsql = " where " + SqlWhere(strarr[0], parms);
                    if (strarr[1] != "") strsql += " and P_ID=" + SqlId(strarr[1]);

                }
                else if (strarr[1] != "")
                {
                    strsql = " where P_ID=" + SqlId(strarr[1]);
                }
            }
            int errnum = 0;

            DataTable dt = draleviaCommon.Function.GetDataTable(strsql, module, tablename, parms.ToArray());
            DataTable dtWeb = WebInfoFactory.GetWebInfo();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["EI_HTMLPage"].ToString() != "")
                {
                    arr = dt.Rows[i]["EI_HTMLPage"].ToString().Split('/');
                    Function.DeleteByFile(strSavePath + dt.Rows[i]["EI_HTMLPage"].ToString());
                }
                else
                {
                    arr = new string[] { "job", strFileName + "." + dtWeb.Rows[0]["WI_StaticPageSuffix"].ToString() };
                }
                strlink = arr[0] + "/" + arr[1];
                bool b = Function.CreateHTMLPage(arr[0], strSavePath, dtWeb.Rows[0]["WI_DomanName"].ToString() + "shop/" + dt.Rows[i]["U_Name"].ToString() + "/job." + dtWeb.Rows[0]["WI_Suffix"].ToString() + "?ei_id=" + dt.Rows[i]["EI_ID"].ToString(), arr[1]);
                if (b)
                {
                    // The new path is written to i_engageinfo by EI_ID, not to the view the rows
                    // were read from.
                    if (dt.Rows[i]["EI_HTMLPage"].ToString() == "") Function.UpdateColumuByWhere("EI_HTMLPage", strlink, " where EI_ID=" + dt.Rows[i]["EI_ID"].ToString(), "i_engageinfo");
                }
                else
                {
                    error = error + "," + dt.Rows[i]["EI_ID"].ToString();
                    errnum++;
                }
            }
            Response.Write("总共要生成" + dt.Rows.Count.ToString() + "个文件，生成成功" + Convert.ToString(dt.Rows.Count - errnum) + "个文件！");
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex);
            Response.Write(ex.Message.Replace("\n\t", ""));
        }
    }
    #endregion
    #region 批量生成企业展馆
    /// <summary>
    /// Batch generation for company showrooms, read from the uv_userinfo view with the id part
    /// filtering UT_ID. With no filter only rows with U_Flag=1 are taken, unlike the other batch
    /// methods, which take every row.
    /// </summary>
    private void AllCorporation(string str)
    {
        try
        {
            string module = "";
            string tablename = "uv_userinfo";
            string strsql = "";
            List<object> parms = new List<object>();
            string error = "";
            string strlink = "";
            string[] arr = new string[] { };
            if (str == "")
                strsql = " where U_Flag=1 ";
            else
            {
                string[] strarr = str.Split('$');
                if (strarr[0] != "")
                {
                    strsql = " where " + SqlWhere(strarr[0], parms);
                    if (strarr[1] != "") strsql += " and UT_ID=" + SqlId(strarr[1]);

                }
                else if (strarr[1] != "")
                {
                    strsql = " where UT_ID=" + SqlId(strarr[1]);
                }
            }
            int errnum = 0;

            DataTable dt = draleviaCommon.Function.GetDataTable(strsql, module, tablename, parms.ToArray());
            DataTable dtWeb = WebInfoFactory.GetWebInfo();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["U_HTMLPage"].ToString() != "")
                {
                    arr = dt.Rows[i]["U_HTMLPage"].ToString().Split('/');
                    Function.DeleteByFile(strSavePath + dt.Rows[i]["U_HTMLPage"].ToString());
                }
                else
                {
                    arr = new string[] { "shop", strFileName + "." + dtWeb.Rows[0]["WI_StaticPageSuffix"].ToString() };
                }
                strlink = arr[0] + "/" + arr[1];
                // Each company page is rendered from shop/U_Name/index, and its path is saved to
                // u_User by U_ID.
                bool b = Function.CreateHTMLPage(arr[0], strSavePath, dtWeb.Rows[0]["WI_DomanName"].ToString() + "shop/" + dt.Rows[i]["U_Name"].ToString() + "/index." + dtWeb.Rows[0]["WI_Suffix"].ToString(), arr[1]);
                if (b)
                {
                    if (dt.Rows[i]["U_HTMLPage"].ToString() == "") Function.UpdateColumuByWhere("U_HTMLPage", strlink, " where U_ID=" + dt.Rows[i]["U_ID"].ToString(), "u_User");
                }
                else
                {
                    error = error + "," + dt.Rows[i]["U_ID"].ToString();
                    errnum++;
                }
            }
            Response.Write("总共要生成" + dt.Rows.Count.ToString() + "个文件，生成成功" + Convert.ToString(dt.Rows.Count - errnum) + "个文件！");
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex);
            Response.Write(ex.Message.Replace("\n\t", ""));
        }
    }
    #endregion
    #region 批量生成新闻文件
    /// <summary>
    /// Batch generation for news articles from n_News, with the id part filtering NT_ID. Each
    /// article is rendered from the news content page by NS_ID into the "news" folder.
    /// </summary>
    private void AllNews(string str)
    {
        try
        {
            string module = "";
            string tablename = "n_News";
            string strsql = "";
            List<object> parms = new List<object>();
            string error = "";
            string strlink = "";
            string[] arr = new string[] { };
            if (str == "")
                strsql = " where 1=1 ";
            else
            {
                string[] strarr = str.Split('$');
                if (strarr[0] != "")
                {
                    strsql = " where " + SqlWhere(strarr[0], parms);
                    if (strarr[1] != "") strsql += " and NT_ID=" + SqlId(strarr[1]);

                }
                else if (strarr[1] != "")
                {
                    strsql = " where NT_ID=" + SqlId(strarr[1]);
                }
            }
            int errnum = 0;

            DataTable dt = draleviaCommon.Function.GetDataTable(strsql, module, tablename, parms.ToArray());
            DataTable dtWeb = WebInfoFactory.GetWebInfo();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["NS_HTMLPage"].ToString() != "")
                {
                    arr = dt.Rows[i]["NS_HTMLPage"].ToString().Split('/');
                    Function.DeleteByFile(strSavePath + dt.Rows[i]["NS_HTMLPage"].ToString());
                }
                else
                {
                    arr = new string[] { "news", strFileName + "." + dtWeb.Rows[0]["WI_StaticPageSuffix"].ToString() };
                }
                strlink = arr[0] + "/" + arr[1];
                bool b = Function.CreateHTMLPage(arr[0], strSavePath, dtWeb.Rows[0]["WI_DomanName"].ToString() + "news/content." + dtWeb.Rows[0]["WI_Suffix"].ToString() + "?ns_id=" + dt.Rows[i]["NS_ID"].ToString(), arr[1]);
                if (b)
                {
                    if (dt.Rows[i]["NS_HTMLPage"].ToString() == "") Function.UpdateColumuByWhere("NS_HTMLPage", strlink, " where NS_ID=" + dt.Rows[i]["NS_ID"].ToString(), "n_News");
                }
                else
                {
                    error = error + "," + dt.Rows[i]["NS_ID"].ToString();
                    errnum++;
                }
            }
            Response.Write("总共要生成" + dt.Rows.Count.ToString() + "个文件，生成成功" + Convert.ToString(dt.Rows.Count - errnum) + "个文件！");
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex);
            Response.Write(ex.Message.Replace("\n\t", ""));
        }
    }
    #endregion
    /// <summary>
    /// 生成新闻栏目页
    /// </summary>
    /// <param name="ntid">NT_ID</param>
    private void NewsType(string ntid)
    {
        // For each channel row: pick its template, find the NewsPageList label to learn the page
        // size, delete the channel's folder, count its audited news and render one static listing
        // page per page of results, each linked to its neighbours.
        try
        {
            string module = "";
            string tablename = "n_NewsTitleInfo";
            string strsql = "";
            string error = "";
            string strlink = "";
            string ss = "";
            // Page size starts at 1 and changes only when a NewsPageList label is found in a
            // template.
            int pagesize = 1;
            if (ntid == "")
                strsql = " where 1=1 ";
            else
            {
                // An empty id selects every channel; anything else is reduced to a number by
                // SqlId.
                strsql = " where NT_ID=" + SqlId(ntid);
            }
            int errnum = 0;
            int succ = 0;
            DataTable dt = draleviaCommon.Function.GetDataTable(strsql, module, tablename);
            DataTable dtWeb = WebInfoFactory.GetWebInfo();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A blank template address falls back to news/channel.htm.
                if (dt.Rows[i]["NT_TempletAddress"].ToString() == "")
                    ss = "news/channel.htm";
                else
                    ss = dt.Rows[i]["NT_TempletAddress"].ToString();
                draleviaFactory.BasePage bp = new draleviaFactory.BasePage();
                // The template is read from the site root under "templates/", the folder from
                // BasePage.Templatepath, then the channel's file, using the system default
                // encoding.
                StreamReader sr = new StreamReader(strSavePath + "templates/" + bp.Templatepath + "/" + ss, System.Text.Encoding.Default);
                string strContent = sr.ReadToEnd();
                sr.Close();
                string customSign = "";
                string strOut = "";
                // Lazy match: each token runs from "{XY_" to the first "}" after it.
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("{XY_.*?}");
                System.Text.RegularExpressions.MatchCollection m = r.Matches(strContent);
                foreach (System.Text.RegularExpressions.Match ms in m)
                {
                    customSign = ms.Value;
                    customSign = customSign.Replace("{", "").Replace("}", "");
                    // Braces are removed, then the first Function.LabelPrefix.Length characters
                    // are dropped and the rest is looked up as a label name; unknown labels return
                    // null and are skipped.
                    draleviaFactory.ELabel model = draleviaFactory.LabelFactory.GetLabel(customSign.Substring(Function.LabelPrefix.Length));
                    if (model != null)
                    {
                        // The label content loses its first and last characters and is split on
                        // '┆' into "key$value" parts. The first part's value names the label type.
                        // Example: "[a$NewsPageList┆b$20]" gives type "NewsPageList" and page size
                        // 20.
                        customSign = model.L_Content.Substring(1);
                        customSign = customSign.Remove(customSign.Length - 1, 1);
                        string[] arr2 = customSign.Split('┆');
                        strOut = arr2[0].Split('$')[1].ToString();
                        if (strOut == "NewsPageList")
                        {
                            pagesize = Convert.ToInt32(arr2[1].Split('$')[1].ToString());
                        }


                    }
                }
                // The whole channel folder is removed recursively before regeneration, so page
                // files from an earlier, longer run do not remain.
                if (System.IO.Directory.Exists(strSavePath + "news\\" + dt.Rows[i]["NT_EnName"].ToString()))
                {
                    System.IO.Directory.Delete(strSavePath + "news\\" + dt.Rows[i]["NT_EnName"].ToString(), true);
                }
                // Only audited news (NS_IsAuditing = 1) in this channel count toward pages; a
                // channel with none keeps no pages, as its folder was already deleted.
                int rows = Function.GetRows("n_news", "NS_ID", " where NS_IsAuditing = 1 and NT_ID=" + dt.Rows[i]["NT_ID"].ToString());
                if (rows > 0)
                {
                    int pages = 0;
                    // Ceiling division: 25 rows with page size 10 gives 3 pages, and 20 rows gives
                    // 2.
                    if (rows % pagesize == 0)
                        pages = rows / pagesize;
                    else pages = (rows / pagesize) + 1;
                    // j is zero-based and page numbers start at 1. With 3 pages: j=0 links next to
                    // index_2 and previous to index; j=1 links next to index_3 and previous to
                    // index; j=2 has no next and previous index_2.
                    for (int j = 0; j < pages; j++)
                    {
                        string next = "";
                        string previous = "";
                        if (j + 2 <= pages) next = "/news/" + dt.Rows[i]["NT_EnName"].ToString() + "/index_" + (j + 2) + "." + dtWeb.Rows[0]["WI_StaticPageSuffix"].ToString();
                        if (j - 1 > 0) previous = "/news/" + dt.Rows[i]["NT_EnName"].ToString() + "/index_" + (j) + "." + dtWeb.Rows[0]["WI_StaticPageSuffix"].ToString();
                        else previous = "/news/" + dt.Rows[i]["NT_EnName"].ToString() + "/index." + dtWeb.Rows[0]["WI_StaticPageSuffix"].ToString();
                        string FileName = "";
                        // The first page is index.html and later pages are index_N.html, where N
                        // is the page number.
                        if (j > 0)
                            FileName = "index_" + (j + 1) + ".html";
                        else FileName = "index.html";
                        strlink = "news/" + dt.Rows[i]["NT_EnName"].ToString() + "/" + FileName;
                        // The channel page gets the page number, channel id, neighbour links, the
                        // base URL for page links and the static suffix through the query string,
                        // and the result is saved under news/NT_EnName.
                        bool b = Function.CreateHTMLPage("news/" + dt.Rows[i]["NT_EnName"].ToString(), strSavePath, dtWeb.Rows[0]["WI_DomanName"].ToString() + "news/channel." + dtWeb.Rows[0]["WI_Suffix"].ToString() + "?pageindex=" + (j + 1) + "&nt_id=" + dt.Rows[i]["NT_ID"].ToString() + "&next=" + next + "&previous=" + previous + "&url=/news/" + dt.Rows[i]["NT_EnName"].ToString() + "/index&htmlsuffix=" + dtWeb.Rows[0]["WI_StaticPageSuffix"].ToString(), FileName);
                        // errnum counts failed pages, not failed channels.
                        if (!b)
                        {
                            error = error + "," + dt.Rows[i]["NT_ID"].ToString();
                            errnum++;
                        }
                    }
                    // succ counts channels that had audited news, whether or not each of their
                    // pages rendered.
                    succ++;
                }
            }
            Response.Write("总共要生成" + dt.Rows.Count.ToString() + "个文件，生成成功" + Convert.ToString(dt.Rows.Count - errnum) + "个文件，生成成功" + succ + "栏目！");
        }
        catch (Exception ex)
        {
            ErrMessage.WriteErrFile(ex);
            Response.Write(ex.Message.Replace("\n\t", ""));
        }
    }
    /// <summary>
    /// When no admin session exists, registers a script that sends the parent window to the logout
    /// page and returns without redirecting. Otherwise it checks the licence for one kind of build
    /// and then the HTML-generation permission, redirecting to the error page on any failure.
    /// </summary>
    void IsUse()
    {
        if (Session["A_Name"] == null)
        {
            ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>window.parent.location.href='../outlogin.aspx'</script>");
        }
        else
        {
            // The licence check runs only when the product name of draleviaFactory.dll in /bin
            // contains "BUSINESS".
            if (System.Diagnostics.FileVersionInfo.GetVersionInfo(Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
            {


                // Each result value maps to its own error key: 0 to 004, 1 or 2 to 005 and -1 to
                // 006; any other value continues. Redirect with true ends the response, so the
                // returns are not reached.
                int result = Function.IsLicenceExist(Page.Server.MapPath("/licence"));
                if (result == 0)
                {
                    Response.Redirect("../err.aspx?key=004", true);
                    return;
                }
                if (result == 1 || result == 2)
                {
                    Response.Redirect("../err.aspx?key=005", true);
                    return;
                }
                if (result == -1)
                {
                    Response.Redirect("../err.aspx?key=006", true);
                    return;
                }
            }
            // The admin stored in UM_ID needs the b_HTMLPageSet right; without it the error page
            // gets key 001 and a link back to index.aspx.
            if (!draleviaFactory.UserPopedom.isuser("b_HTMLPageSet", Convert.ToInt64(Session["UM_ID"].ToString())))
            {

                string str = "../err.aspx?key=001&url=index.aspx";
                Response.Redirect(str, true);
                return;

            }
        }
    }
}
