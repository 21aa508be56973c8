/*
 * Finishes installation when the run button is clicked. It executes the SQL scripts under
 * /install/sql in a fixed order, stores the site name and domain in b_WebInfo and the config, and
 * creates the first admin from the query string and the session password. It then deletes the
 * install files and redirects to success.aspx. Any exception becomes a browser alert instead.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;
using BLL;
using draleviaCommon;
using draleviaFactory;


public partial class install_step3 : System.Web.UI.Page
{
   

    protected void Page_Load(object sender, EventArgs e)
    {
       
    }
    protected void btnrun_Click(object sender, EventArgs e)
    {
        // Any exception here ends in the catch below as an alert. That includes a null session
        // value after the session has expired, which makes ToString throw.
        try
        {

            // the password step 2 keeps in the session, read before any table is made
            string adminpwd = Session["adminpwd"].ToString();
            // If the /install/sql folder is missing, the click does nothing and shows no message.
            if (Directory.Exists(Server.MapPath("/install/sql")))
            {
                string sql = "";
                // The scripts run in this order: step1, step2.1, step2.2, step2.3, step2.4, then
                // step3. Each is read with Encoding.Default, the system's ANSI code page. Scripts
                // 2.2 to 2.4 go through ExecuteSqlNoneQueryForGO instead of ExecuteSqlNoneQuery.
                using (StreamReader objr = new StreamReader(Server.MapPath("/install/sql/step1.sql"),System.Text.Encoding.Default))
                {
                    sql = objr.ReadToEnd();
                  
                    DbPublic.ExecuteSqlNoneQuery(sql);
                    objr.Close();
                }


                using (StreamReader objr = new StreamReader(Server.MapPath("/install/sql/step2.1.sql"),System.Text.Encoding.Default))
                {
                    sql = objr.ReadToEnd();
                    DbPublic.ExecuteSqlNoneQuery(sql);
                    objr.Close();
                }

                using (StreamReader objr = new StreamReader(Server.MapPath("/install/sql/step2.2.sql"), System.Text.Encoding.Default))
                {
                    sql = objr.ReadToEnd();
                    DbPublic.ExecuteSqlNoneQueryForGO(sql);
                    objr.Close();
                }

                using (StreamReader objr = new StreamReader(Server.MapPath("/install/sql/step2.3.sql"), System.Text.Encoding.Default))
                {
                    sql = objr.ReadToEnd();
                    DbPublic.ExecuteSqlNoneQueryForGO(sql);
                    objr.Close();
                }

                using (StreamReader objr = new StreamReader(Server.MapPath("/install/sql/step2.4.sql"), System.Text.Encoding.Default))
                {
                    sql = objr.ReadToEnd();
                    DbPublic.ExecuteSqlNoneQueryForGO(sql);
                    objr.Close();
                }

               
                using (StreamReader objr = new StreamReader(Server.MapPath("/install/sql/step3.sql"), System.Text.Encoding.Default))
                {
                    sql = objr.ReadToEnd();
                    DbPublic.ExecuteSqlNoneQuery(sql);
                    objr.Close();
                }
                // Single quotes are doubled so a value fits inside the SQL literal, e.g. O'Neil
                // becomes O''Neil. With no WHERE clause, every row of b_WebInfo is updated.
                string updateweb = "update b_WebInfo set WI_Name='" + draleviaCommon.XYRequest.GetQueryString("webname").ToString().Replace("'", "''") + "',WI_DomanName='" + draleviaCommon.XYRequest.GetQueryString("webdomain").ToString().Replace("'", "''") + "' ";
                DbPublic.ExecuteSqlNoneQuery(updateweb);

                Admin bll = new Admin();
                EAdmin model = new EAdmin();
                model.UM_Name = draleviaCommon.XYRequest.GetQueryString("adminname").ToString();
                // Only the MD5 hash of the session password is stored, and the account gets role
                // ID 1.
                model.UM_Pwd = draleviaCommon.Utils.MD5(adminpwd);
                model.UR_ID = 1;
                bll.Add(model);

                WebConfig webconfig = new WebConfig();
                webconfig.UpdateNode("webname", draleviaCommon.XYRequest.GetQueryString("webname").ToString());
                webconfig.UpdateNode("weburl", draleviaCommon.XYRequest.GetQueryString("webdomain").ToString());
                
               
                DirectoryInfo dirinfo = new DirectoryInfo(Server.MapPath("/install"));
                foreach (FileSystemInfo fileinfo in dirinfo. GetFileSystemInfos())
                {
                    if (fileinfo != null)
                    {
                        // Names containing "success" are kept so the redirect target still exists.
                        // The match is case-sensitive, so "Success.aspx" would be deleted.
                        if (fileinfo.Name.IndexOf("success") == -1)
                        {
                            // File.Exists is false for directories, so subfolders such as sql are
                            // skipped and left in place.
                            if (System.IO.File.Exists(fileinfo.FullName))
                            {
                                System.IO.File.Delete(fileinfo.FullName);
                            }
                        }
                    }
                }
                Response.Redirect("success.aspx");
            }
        }
        catch (Exception ex)
        {
            // Line breaks are removed so the message stays on one line inside the JavaScript
            // string literal.
            ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>alert(\"" + ex.Message.Replace("\r\n", "") + "\");</script>");
        }
    }
}
