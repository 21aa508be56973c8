/*
 * The base class for front-end and member pages. The constructor reads whether the request is a
 * POST and loads the site settings into public fields. The derived page then fills the title,
 * message-box, member and paging fields, which the template reads. The paging helpers share the
 * PageLink and PageTotal routines, and each one writes its HTML into pagelist, so the last one
 * called wins. setinfovalue has to be called before the member fields are used.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 前台与会员中心页面的基类。页面在构造函数里做完自己的事，填好下面的公共字段，由页面模板写出。
    /// page_err 不为 0 时模板只显示提示框（msgbox_text、msgbox_url、meta）。
    /// </summary>
    public class BasePage : System.Web.UI.Page
    {
        #region 页面与提示框
        public string pagetitle = "";
        public string meta = "";
        /// <summary>页面 body 的 onload 脚本。</summary>
        public string Onloadevents = "";
        /// <summary>
        /// Zero means a normal page. Any other value makes the template show the message box
        /// instead.
        /// </summary>
        public int page_err = 0;
        public string msgbox_text = "";
        public string msgbox_url = "";
        public string msgbox_showbacklink = "";
        public string msgbox_backlink = "";
        /// <summary>为 true 时页面只输出自己写的内容（AJAX 处理页）。</summary>
        public bool iscopyright = false;
        /// <summary>当前操作的表名。</summary>
        public string TabName = "";
        #endregion

        #region SEO
        public string SEO_title = "";
        public string SEO_description = "";
        public string SEO_keywords = "";
        public bool SEO_robots = true;
        public string SEO_tags = "";
        #endregion

        #region 网站设置
        /// <summary>
        /// ispost is set once in the constructor from the request's HTTP method.
        /// </summary>
        public bool ispost;
        public string webname = "";
        public string WebURL = "";
        /// <summary>页面后缀，不带点。</summary>
        public string Suffix = "aspx";
        public string templatepath = "";
        public bool bogusstatic = false;
        /// <summary>商铺是否使用二级域名。</summary>
        public bool isdomain = false;
        public string domainhost = "";
        #endregion

        #region 会员中心
        /// <summary>会员中心当前会员的编号，由 setinfovalue 设置。</summary>
        public long U_ID = 0;
        public string username = "";
        public string uname = "";
        public string usex = "";
        public string barflag = "";
        public bool datetype = false;
        #endregion

        #region 分页
        /// <summary>
        /// Page numbers start at 1, which the paging helpers assume when they decide whether to
        /// link "previous".
        /// </summary>
        public int BPageIndex = 1;
        public int BPageSize = 20;
        /// <summary>记录总数。</summary>
        public int BPageCount = 0;
        /// <summary>
        /// listpage pages by Count and BPageSize, so both have to be set before it is called.
        /// </summary>
        public int Count = 0;
        public string BPageURL = "";
        /// <summary>FPage、listpage、listnonumpage 生成的分页链接。</summary>
        public string pagelist = "";
        public string strSearchWhere = "";
        public string strPageSeachWhere = "";
        #endregion

        public BasePage()
        {
            ispost = XYRequest.IsPost();
            // The settings are loaded again for every page instance. pagetitle starts as the site
            // name, and a page can replace it.
            Model.WebConfigInfo config = new BLL.WebConfig().GetWebConfigInfo();
            webname = config.WebName;
            WebURL = config.WebURL;
            Suffix = config.Suffix;
            templatepath = config.Templatepath;
            bogusstatic = config.BogusStatic;
            datetype = config.DateType;
            pagetitle = webname;
        }

        /// <summary>
        /// 会员中心页面的当前会员：设置 U_ID 与页头显示的用户名 username 。
        /// </summary>
        public void setinfovalue(long U_ID)
        {
            this.U_ID = U_ID;
            object name = DbPublic.ExecuteScalar("select U_Name from u_User where U_ID=@id", "@id", U_ID);
            // If no user row exists, U_ID is still set but username keeps its previous value.
            if (name != null)
                username = name.ToString();
        }

        /// <summary>
        /// 模板的 Templatepath 写法。
        /// </summary>
        public string Templatepath
        {
            get { return templatepath; }
        }

        public void SetShowBackLink(bool show)
        {
            // This only clears the field. Passing true leaves whatever text was already there.
            if (!show)
                msgbox_showbacklink = "";
        }

        /// <summary>
        /// 信息的自定义属性（模块 moduleId 的分类 typeId，属性值在属性表中 C_ID 为 infoId 的一行），每个属性一行：名称：值。
        /// </summary>
        public string GetFiledInnerHTML(long typeId, int moduleId, long infoId)
        {
            string table = FieldFactory.GetFieldTableName(typeId, moduleId);
            // An empty table name means the type has no custom fields, so nothing is shown.
            if (table == "")
                return "";
            DataTable dt = DbPublic.ExecuteSqlQuery("select * from " + table + " where C_ID=@id", "@id", infoId);
            // Only the first matching row is used.
            if (dt.Rows.Count == 0)
                return "";
            StringBuilder sb = new StringBuilder();
            // Each field row supplies its caption in F_CName and a column name in F_EName. If that
            // column is missing from the value table, the indexer throws.
            foreach (DataRow f in FieldFactory.GetDataTable(typeId, moduleId).Rows)
                sb.Append("<tr><th>" + f["F_CName"] + "：</th><td>" + dt.Rows[0][f["F_EName"].ToString()] + "</td></tr>");
            return sb.ToString();
        }

        static string PageLink(string url, string name, object value)
        {
            // Only the value is URL-encoded. For example, "list.aspx" gives
            // "list.aspx?PageIndex=2", and "list.aspx?t=1" gives "list.aspx?t=1&PageIndex=2".
            return url + (url.IndexOf('?') >= 0 ? "&" : "?") + name + "=" + HttpUtility.UrlEncode(value.ToString());
        }

        static int PageTotal(int recordCount, int pageSize)
        {
            // This is ceiling division. 45 records at 20 per page gives (45+19)/20 = 3 pages. Zero
            // records still gives one page, and a size of 0 or less gives 1 instead of dividing by
            // zero.
            return pageSize <= 0 ? 1 : Math.Max(1, (recordCount + pageSize - 1) / pageSize);
        }

        /// <summary>
        /// 带页码的分页：共几条，第几/几页，首页、上一页、页码、下一页、尾页，链接参数 PageIndex 。
        /// </summary>
        public void FPage(int pageIndex, string url, int recordCount, int pageSize)
        {
            int total = PageTotal(recordCount, pageSize);
            StringBuilder sb = new StringBuilder();
            sb.Append("共" + recordCount + "条 第" + pageIndex + "/" + total + "页 ");
            sb.Append(pageIndex > 1 ? "<a href=\"" + PageLink(url, "PageIndex", 1) + "\">首页</a> <a href=\"" + PageLink(url, "PageIndex", pageIndex - 1) + "\">上一页</a> " : "首页 上一页 ");
            // The window holds at most nine numbers. With page 7 of 20 it shows 3 to 11, and with
            // page 2 it shows 1 to 6.
            for (int i = Math.Max(1, pageIndex - 4); i <= Math.Min(total, pageIndex + 4); i++)
                sb.Append(i == pageIndex ? "<b>" + i + "</b> " : "<a href=\"" + PageLink(url, "PageIndex", i) + "\">" + i + "</a> ");
            // On the last page the next and last labels are plain text, and likewise first and
            // previous on page 1.
            sb.Append(pageIndex < total ? "<a href=\"" + PageLink(url, "PageIndex", pageIndex + 1) + "\">下一页</a> <a href=\"" + PageLink(url, "PageIndex", total) + "\">尾页</a>" : "下一页 尾页");
            pagelist = sb.ToString();
        }

        /// <summary>
        /// 按 Count 条记录、每页 BPageSize 条分页，链接参数 pageindex 。
        /// </summary>
        public void listpage(int pageIndex, string url)
        {
            int total = PageTotal(Count, BPageSize);
            StringBuilder sb = new StringBuilder();
            // Every page is listed, with no window, so a large Count gives a long row of links.
            for (int i = 1; i <= total; i++)
                sb.Append(i == pageIndex ? "<b>" + i + "</b> " : "<a href=\"" + PageLink(url, "pageindex", i) + "\">" + i + "</a> ");
            pagelist = sb.ToString();
        }

        /// <summary>
        /// 只有上一页、下一页的分页。name 是页面名（本页的其他参数照带）或一个地址。
        /// </summary>
        public void listnonumpage(int pageIndex, string name, int recordCount, int pageSize)
        {
            string url = name;
            // A name with no dot is treated as a page name. For example, "news" with
            // ?t=3&PageIndex=2 becomes "news.aspx?t=3", and the new PageIndex is added after that.
            if (name.IndexOf('.') < 0)
            {
                url = name + "." + Suffix;
                foreach (string key in HttpContext.Current.Request.QueryString.AllKeys)
                {
                    // A key is null for a bare value such as "?abc". The lowercase compare drops
                    // the old page number whatever its case, so it is not added twice.
                    if (key != null && key.ToLower() != "pageindex")
                        url = PageLink(url, key, HttpContext.Current.Request.QueryString[key]);
                }
            }
            int total = PageTotal(recordCount, pageSize);
            StringBuilder sb = new StringBuilder();
            sb.Append("第" + pageIndex + "/" + total + "页 ");
            sb.Append(pageIndex > 1 ? "<a href=\"" + PageLink(url, "PageIndex", pageIndex - 1) + "\">上一页</a> " : "上一页 ");
            sb.Append(pageIndex < total ? "<a href=\"" + PageLink(url, "PageIndex", pageIndex + 1) + "\">下一页</a>" : "下一页");
            pagelist = sb.ToString();
        }
    }
}
