/*
 * Checks that ten assemblies are in the bin directory, that web.config and four files under config
 * can be rewritten, and that eight folders allow a file to be created and deleted.
 * InitialSystemValidCheck runs these checks in that order and appends one HTML list item per
 * outcome. Any failure sets a shared error flag. Page_Load runs the checks on the first request
 * only, and builds the button to step2 only when the flag stays false.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;
using System.IO;

///本类中的函数(*参考)
///InitialSystemValidCheck()//系统初始验证过程,系统在安装时会先进行这一项检测
///GetRootconfigPath(string strfilename)//对根目录 .config文件权限验证 - 确保安装的时候对文件拥有可写权限
///GetWebConfig()//对Web.Config权限验证 - 确保安装的时候对文件拥有可写权限。
///IISSystemBINCheck(ref bool error)//对IIS服务器上的程序集验证
///SystemFolderCheck(string foldername)//对系统目录SystemFolderCheck( Base,...,会员中心文件夹)所有权限 - 确保安装的时候对文件拥有可写权限。
public partial class install_step1 : System.Web.UI.Page 
{ 
    /// <summary>
    /// Holds the list items built by InitialSystemValidCheck; on a postback it stays empty because
    /// the checks are skipped.
    /// </summary>
    public  string msg="";
    /// <summary>
    /// Stays empty unless every check passed, so the button to step2.aspx appears only after a
    /// clean run.
    /// </summary>
    public string next = "";
    protected void Page_Load(object sender, EventArgs e) 
    {  
        if (!IsPostBack)
        {
            bool error = false;
            msg = InitialSystemValidCheck(ref error);
            if (!error)
                next = "<input type=\"button\" class=\"instellbutton\" onclick=\"window.location.href='step2.aspx';\" value=\"进入下一步\" />";
        }
    }

    public static string InitialSystemValidCheck(ref bool error)
    {       
        // The flag is cleared once here and afterwards only ever set to true, so one failing check
        // anywhere keeps it true for the caller.
        error = false;

        System.Text.StringBuilder result = new System.Text.StringBuilder(); 
        
        HttpContext context = HttpContext.Current;
        string path = null;
        if (context != null)
            path = context.Server.MapPath("/config/common.config");
        else
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "/config/common.config");     
        
        // This returns an empty string when all assemblies are found, so the bin check adds no ok
        // line, only one wrong line per missing file.
        result.Append(IISSystemBINCheck(ref error)); 
        
       
      
        // Rewriting web.config makes ASP.NET restart the application, so this check affects the
        // running site.
        if (GetWebConfig())   
           result.Append("<li class=\"ok\">对web.config 验证通过!</li>");
        else
        {
            result.Append("<li class=\"wrong\">web.config 不可写或没有放置正确, 相关问题详见安装文档!</li>");
            error = true;
        }
                   
         // Each name maps to config/<name>.config under the application base; for example, "bbs"
         // checks config/bbs.config.
         foreach (string foldername in "common,bbs,module,urls".Split(','))

         { 
            if (GetRootconfigPath(foldername))             
                result.Append("<li class=\"ok\">对"+foldername+".config 验证通过!</li>"); 
            else 
            { 
                result.Append("<li class=\"wrong\">"+foldername+".config 不可写或没有放置正确, 相关问题详见安装文档!</li>"); 
                error = true; 
            } 
        } 
         
        // Each name is passed to Utils.GetMapPath as ..\<name>. A failure for one folder does not
        // stop the remaining folders from being checked.
        foreach (string foldername in "fenvatia,aspx,config,templates,Upload,install,DataBase,icon".Split(',')) 
        { 
            if (SystemFolderCheck(foldername))             
                result.Append("<li class=\"ok\">对 "+foldername+" 目录权限验证通过!</li>"); 
            else 
            {

                result.Append("<li class=\"wrong\">对 " + foldername + " 目录没有写入和删除权限!</li>"); 
                error = true; 
            } 
        } 
        return result.ToString(); 
    } 


    /// <summary>
    /// 对根目录 *.config文件权限验证 - 确保安装的时候对文件拥有可写权限
    /// </summary>
    /// <param name="strfilename">相关文件名</param>
    /// <returns></returns>
    public static bool GetRootconfigPath(string strfilename)
    {
        // Writability is proven by rewriting the file. A missing file returns false and is left
        // untouched. Otherwise the text is read and written back with one extra space. Any
        // exception, such as denied access or a locked file, returns false.
        try
        {
            HttpContext context = HttpContext.Current;
            string configpath = "";
            if (!draleviaCommon.Utils.FileExists(configpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config/" + strfilename + ".config")))
            {
                
                return false;
            }
            StreamReader s = new StreamReader(configpath);
            string UText = s.ReadToEnd();
            s.Close();
            // Each successful check leaves the file one space longer, so running step one three
            // times adds three trailing spaces.
            UText += " ";
            StreamWriter objStreamWriter = new StreamWriter(configpath, false);
            objStreamWriter.Write(UText);
            objStreamWriter.Close();
            return true;
        }
        catch
        {
            return false;
        }
    }
    /// <summary>
    /// 对Web.Config权限验证 - 确保安装的时候对文件拥有可写权限。
    /// </summary>
    /// <returns></returns>
    public static bool GetWebConfig()
    {
        try
        {
            HttpContext context = HttpContext.Current;
            string configpath = "";
            // Uses the same read-and-rewrite test as GetRootconfigPath, applied to web.config in
            // the application base.
            if (!draleviaCommon.Utils.FileExists(configpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "web.config")))
            { 
                return false;
            }
            StreamReader s = new StreamReader(configpath);
            string UText = s.ReadToEnd();
            s.Close();
            UText += " ";
            StreamWriter objStreamWriter = new StreamWriter(configpath, false);
            objStreamWriter.Write(UText);
            objStreamWriter.Close();            
            return true;
        }
        catch
        {
            return false;
        }
        
    }
    /// <summary>
    /// DLL目录权限验证
    /// </summary>
    /// <param name="error"></param>
    /// <returns></returns>
    public static string IISSystemBINCheck(ref bool error)
    {
        // The File.Exists test below joins this path and the file name by plain concatenation, so
        // it depends on the path ending with a separator.
        string dirCheck = System.Web.HttpRuntime.BinDirectory;
        string Result = "";
        try
        {
            string[] dlls = { "BLL.dll", "DALFactory.dll", "DBUtility.dll", "IDAL.dll", "Model.dll", "SQLServerDAL.dll", "draleviaCommon.dll", "draleviaFactory.dll", "talveTro.dll", "lanriLia.dll" };
            bool flag = false;

            System.Collections.ArrayList notdlls = new System.Collections.ArrayList();
            foreach (string dll in dlls)
            {
                if (!(File.Exists(dirCheck + dll)))
                {
                    flag = true;
                    error = true;
                    notdlls.Add(dll);
                }
            }
            // Missing assemblies are collected first so each gets its own line; for example, two
            // missing files yield two wrong list items.
            if (flag)
            {
                foreach (string dll in notdlls)
                {
                    Result += "<li class=\"wrong\">" + dll + " 文件放置不正确<br/>请将所有的dll文件复制到目录 " + dirCheck + " 中.</li>";
                }
            }
        }
        catch
        {
            // An unexpected exception produces one generic line and still marks the run as failed.
            Result += "<li class=\"wrong\">请将所有的dll文件复制到目录 " + dirCheck + " 中.</li>";
            error = true;
        }
        return Result;
    }
    /// <summary>
    /// 验证系统目录权限
    /// </summary>
    /// <param name="foldername"></param>
    /// <returns></returns>
    public static bool SystemFolderCheck(string foldername)
    {
        // Returns true only when a file named a.txt can be created in the folder and then deleted;
        // a missing folder or denied access throws and returns false.
        string path = draleviaCommon.Utils.GetMapPath("..\\" + foldername);
        try
        {
            // FileMode.Create truncates an existing a.txt, so a file of that name already in the
            // folder is overwritten and then removed.
            using (FileStream fs = new FileStream(path + "\\a.txt", FileMode.Create,FileAccess.ReadWrite,FileShare.ReadWrite))
            {
                fs.Close();
            }

            if (System.IO.File.Exists(path + "\\a.txt"))
            {
                System.IO.File.Delete(path + "\\a.txt");
                return true;
            }
            else
            {
                return false;
            }

        }
        catch
        {
            return false;
        }
    }
}
