/*
 * Writes the database connection details posted by the install form into the site's root
 * web.config, then hands the admin password and site details on to step 3. UpdateConfig builds the
 * connection string and rewrites it into the config file. Page_Load redirects only when that
 * rewrite succeeds.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml; 
using System.Data.SqlClient; 

public partial class install_step2 : System.Web.UI.Page 
{ 
    protected void Page_Load(object sender, EventArgs e) 
    {  
        if (IsPostBack)
        {
            // UpdateConfig returns false when no connection string entry was changed; the page
            // then renders again without redirecting.
            if (this.UpdateConfig())
            {
                // The password is passed to step 3 in session state. Site name, domain and admin
                // name are URL-encoded into the query string, and step 3 reads them back under
                // these same keys.
                Session["adminpwd"] = draleviaCommon.XYRequest.GetFormString("txtadminpwd");
                string url = "step3.aspx?webname="+HttpUtility.UrlEncode(draleviaCommon.XYRequest.GetFormString("txtwebname"))+"&webdomain="+HttpUtility.UrlEncode(draleviaCommon.XYRequest.GetFormString("txtwebdomain"))+"&adminname="+HttpUtility.UrlEncode(draleviaCommon.XYRequest.GetFormString("txtadminname"));
                Response.Redirect(url);
            }
        }
    } 
    
        
    
    /// <summary> 
    /// 更新配置 
    /// </summary> 
    
    public bool UpdateConfig() 
    { 
        try 
        { 
            SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder();
            connBuilder.DataSource = draleviaCommon.XYRequest.GetFormString("txtserverpath").ToString();
            connBuilder.UserID = draleviaCommon.XYRequest.GetFormString("txtuserid").ToString();
            connBuilder.Password = draleviaCommon.XYRequest.GetFormString("txtpassword").ToString();
            connBuilder.InitialCatalog = draleviaCommon.XYRequest.GetFormString("txtdatabase").ToString();
            // The builder quotes values where needed, so a password containing ';' does not split
            // the resulting string into extra keywords.
            string connStr = connBuilder.ConnectionString; 
           
            XmlDataDocument xmldoc = new XmlDataDocument(); 
            
            // 加载文件 
            xmldoc.Load(HttpContext.Current.Server.MapPath("/web.config")); 
            // 获得所有子节点 
            XmlNodeList xmlnode = xmldoc.ChildNodes[1].ChildNodes; 
            // x counts the entries rewritten. When the first child of connectionStrings is an add
            // element, x ends at 1 and the file is saved.
            int x = 0; 
            foreach (XmlNode xn in xmlnode) 
            { 
                // 将子节点类型转换为XmlElement类型 
                XmlElement xe = ( XmlElement )xn; 
                if (xe.Name == "connectionStrings") 
                { 
                    // Only the first child of connectionStrings is examined. If a clear element
                    // comes first, x stays 0 and web.config is left unsaved.
                    XmlNode node1 = xn.FirstChild; 
                    XmlElement xe1 = ( XmlElement )node1; 
                    if (xe1.Name == "add") 
                    { 
                        xe1.Attributes["connectionString"].Value = connStr; 
                        x++; 
                    } 
                } 
            }

            if (x == 0) 
            {
                return false;

            } 
            xmldoc.Save(HttpContext.Current.Server.MapPath("/web.config")); 
            return true; 
        } 
        catch (Exception ex)
        {
            throw ex;
        }
    } 
}
