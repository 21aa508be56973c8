/*
 * Serves AJAX-style image-attachment requests and answers each one with plain text, written to the
 * response from inside the page constructor. A request with FilePath and TabName gets a dated
 * storage path from UploadImg, which reads the current server's record, checks TabName and creates
 * the folder. That path is then saved as an attachment row, and the reply is "path,id". Flag-style
 * parameters delete an attachment's file and row when a U_ID cookie is set, while At_ID, atds and
 * bigimage look up rows and return full image URLs.
 */
using System;
using draleviaFactory;
using System.Data.SqlClient;
using draleviaCommon;
using System.Data;
namespace talveTro
{
    /// <summary>
    /// 文件显示类
    /// </summary>
    public class ForUpload : BasePage
    {
        /// <summary>
        /// Static, so the value set by the latest upload request is what every instance sees until
        /// the next upload overwrites it.
        /// </summary>
        static int S_ID;
        private string ServerDirc;
        /// <summary>
        /// 构造函数
        /// </summary>
        public ForUpload()
        {
            iscopyright = true;
            //禁用缓存
            System.Web.HttpContext.Current.Response.Buffer = true;
            // Setting the absolute expiry one second in the past and Expires to 0 marks each reply
            // as already stale, so the browser re-requests instead of reusing an earlier answer.
            System.Web.HttpContext.Current.Response.ExpiresAbsolute = System.DateTime.Now.AddSeconds(-1);
            System.Web.HttpContext.Current.Response.Expires = 0;
            // Every branch runs inside this try, so a missing query value (ToString on null) or a
            // failed number conversion comes back as the exception's message text.
            try
            {
                //判断附件
                if (System.Web.HttpContext.Current.Request.RawUrl.Contains("FilePath") == true && System.Web.HttpContext.Current.Request.RawUrl.Contains("TabName") == true)
                {
                    // This branch is taken when the raw URL text contains both FilePath and
                    // TabName anywhere, including inside another parameter's value; the service ID
                    // is read first because UploadImg builds the folder from that server's record.
                    S_ID = draleviaFactory.Server.GetCurrentServerID();//获取服务站编号                
                    string TabName = System.Web.HttpContext.Current.Request["TabName"].ToString();
                    string TextPath = System.Web.HttpContext.Current.Request["FilePath"].ToString();
                    //取得保存路径            
                    string upOkFile = UploadImg(TextPath, S_ID);
                    //组合AttachEntity
                    Attachment fDao = new Attachment();
                    EAttachment at = new EAttachment();
                    at.At_Path = upOkFile;            //保存路径FilePath
                    at.DescTabID = -1;                //保存编号文章无法获得最新ID号--2007.8.30
                    at.DescTabName = TabName;
                    // photo sets At_Index: "one" gives 1, "two" gives the table's current maximum
                    // plus one, and "three" gives 2; any other value leaves At_Index at its
                    // default, and a missing photo parameter throws on ToString.
                    if (System.Web.HttpContext.Current.Request["photo"].ToString() == "one")
                    {
                        at.At_Index = 1;
                    }
                    if (System.Web.HttpContext.Current.Request["photo"].ToString() == "two")
                    {
                        // GetMaxIndex is keyed by TabName, so indexes count up per table: if the
                        // first cell holds 3, the new row gets 4.
                        DataTable ds = fDao.GetMaxIndex(TabName);
                        if (ds.Rows.Count > 0)
                        {
                            at.At_Index = System.Convert.ToInt32(ds.Rows[0][0].ToString()) + 1;
                        }
                        else
                        {
                            // With no rows the index becomes 2, the same value as the "three"
                            // case, not 1.
                            int i = 1;
                            at.At_Index = i + 1;
                        }
                    }
                    if (System.Web.HttpContext.Current.Request["photo"].ToString() == "three")
                    {
                       
                        int i = 1;
                        at.At_Index = i + 1;
                        
                    }
                    
                    
                    
                    
                    at.At_FileType = "image";                                  //图片FileType
                    // Takes everything after the first dot, so "pic.jpg" gives "jpg" but "a.b.jpg"
                    // gives "b.jpg".
                    at.At_FileFormat = TextPath.Substring(TextPath.IndexOf('.') + 1);                    //附件格式FileFormat
                    at.At_Remark = "";                                       //描述Remark
                    at.S_ID = S_ID;                                            //服务器编号
                    //添加FileInfo
                    long retId = -1;
                    // Add fills retId through the ref argument; a non-negative return counts as
                    // success, and the caller then receives a reply like "Upload/News/<date
                    // folder>/05090703045.jpg,42", otherwise an empty string.
                    int reint = fDao.Add(at, ref retId);
                    if (reint >= 0)
                    {
                        System.Web.HttpContext.Current.Response.Write(upOkFile + "," + retId);    //完成反馈给页面显示
                    }
                    else
                        System.Web.HttpContext.Current.Response.Write("");
                }
                else
                {
                    //验证是否删除
                    if (System.Convert.ToString(System.Web.HttpContext.Current.Request.RawUrl).Contains("flag") == true)
                    {
                        // Each delete branch reads the row first to learn At_Path, removes the
                        // file from disk if present, then deletes the row, so the record still
                        // exists when its path is needed.
                        if (System.Web.HttpContext.Current.Request.QueryString["flag"].ToString() == "delete")
                        {
                            // Runs only when At_ID is non-empty and a U_ID cookie is set; a
                            // non-numeric At_ID makes ToInt32 throw before anything is deleted.
                            if (System.Web.HttpContext.Current.Request.QueryString["At_ID"].ToString() != "" && Utils.GetCookie("U_ID") != "")
                            {
                                Attachment one = new Attachment();
                                System.Data.IDataReader sdr = one.GetDataReader(System.Convert.ToInt32(System.Web.HttpContext.Current.Request.QueryString["At_ID"].ToString()));
                                if (sdr.Read())
                                {
                                    // MapPath("~/") gives the site root's physical folder, and the
                                    // stored relative At_Path such as "Upload/News/..." is
                                    // appended to it.
                                    if (System.IO.File.Exists(Server.MapPath("~/") + sdr["At_Path"].ToString()) == true)
                                    {
                                        System.IO.File.Delete(Server.MapPath("~/") + sdr["At_Path"].ToString());
                                    }
                                }
                                // The reader is closed before Delete runs, so the row lookup is
                                // finished before the same record is removed.
                                sdr.Close();
                                one.Delete(System.Convert.ToInt32(System.Web.HttpContext.Current.Request.QueryString["At_ID"].ToString()));
                                // The reply is an icon path under the current template folder,
                                // taken from templatepath.
                                System.Web.HttpContext.Current.Response.Write("/templates/" + templatepath + "/images/WelcomeInfro_32.gif");
                            }
                        }
                        else if (System.Web.HttpContext.Current.Request.QueryString["flag"].ToString() == "deletes")
                        {
                            // Same steps and checks as the flag=delete branch, for flag=deletes.
                            if (System.Web.HttpContext.Current.Request.QueryString["At_ID"].ToString() != "" && Utils.GetCookie("U_ID") != "")
                            {
                                Attachment one = new Attachment();
                                System.Data.IDataReader sdr = one.GetDataReader(System.Convert.ToInt32(System.Web.HttpContext.Current.Request.QueryString["At_ID"].ToString()));
                                if (sdr.Read())
                                {
                                    if (System.IO.File.Exists(Server.MapPath("~/") + sdr["At_Path"].ToString()) == true)
                                    {
                                        System.IO.File.Delete(Server.MapPath("~/") + sdr["At_Path"].ToString());
                                    }
                                }
                                sdr.Close();
                                one.Delete(System.Convert.ToInt32(System.Web.HttpContext.Current.Request.QueryString["At_ID"].ToString()));
                                System.Web.HttpContext.Current.Response.Write("/templates/" + templatepath + "/images/WelcomeInfro_32.gif");
                            }
                        }

                        else if (System.Web.HttpContext.Current.Request.QueryString["delete"].ToString() == "de")
                        {
                            // Reached only when flag is neither value. QueryString["delete"] is
                            // read here, and if it is absent ToString throws, so the str branch
                            // below runs only when a delete parameter exists and isn't "de".
                            if (System.Web.HttpContext.Current.Request.QueryString["At_ID"].ToString() != "" && Utils.GetCookie("U_ID") != "")
                            {
                                Attachment one = new Attachment();
                                System.Data.IDataReader sdr = one.GetDataReader(System.Convert.ToInt32(System.Web.HttpContext.Current.Request.QueryString["At_ID"].ToString()));
                                if (sdr.Read())
                                {
                                    if (System.IO.File.Exists(Server.MapPath("~/") + sdr["At_Path"].ToString()) == true)
                                    {
                                        System.IO.File.Delete(Server.MapPath("~/") + sdr["At_Path"].ToString());
                                    }
                                }
                                sdr.Close();
                                one.Delete(System.Convert.ToInt32(System.Web.HttpContext.Current.Request.QueryString["At_ID"].ToString()));
                                System.Web.HttpContext.Current.Response.Write("/templates/" + templatepath + "/images/WelcomeInfro_32.gif");
                            }
                        }
                        else if (System.Web.HttpContext.Current.Request.QueryString["str"].ToString() == "de")
                        {
                            // Same file-then-row delete and icon reply, for str=de.
                            if (System.Web.HttpContext.Current.Request.QueryString["At_ID"].ToString() != "" && Utils.GetCookie("U_ID") != "")
                            {
                                Attachment one = new Attachment();
                                System.Data.IDataReader sdr = one.GetDataReader(System.Convert.ToInt32(System.Web.HttpContext.Current.Request.QueryString["At_ID"].ToString()));
                                if (sdr.Read())
                                {
                                    if (System.IO.File.Exists(Server.MapPath("~/") + sdr["At_Path"].ToString()) == true)
                                    {
                                        System.IO.File.Delete(Server.MapPath("~/") + sdr["At_Path"].ToString());
                                    }
                                }
                                sdr.Close();
                                one.Delete(System.Convert.ToInt32(System.Web.HttpContext.Current.Request.QueryString["At_ID"].ToString()));
                                System.Web.HttpContext.Current.Response.Write("/templates/" + templatepath + "/images/WelcomeInfro_32.gif");
                            }
                        }
                    }
                    else if (Convert.ToString(System.Web.HttpContext.Current.Request.RawUrl).Contains("At_ID"))
                    {
                        draleviaFactory.Attachment A_ID = new Attachment();
                        string O_IMG = "";
                        // Convert.ToInt32 turns a null string into 0 and throws on non-numeric
                        // text; the reply is the server URL plus At_Path of the first row, or an
                        // empty string.
                        DataTable Dt_pic = A_ID.getlist(Convert.ToInt32(System.Web.HttpContext.Current.Request["At_ID"]));
                        if (Dt_pic.Rows.Count > 0)
                        {
                            O_IMG = Dt_pic.Rows[0]["S_URL"] + Dt_pic.Rows[0]["At_Path"].ToString();

                        }
                        System.Web.HttpContext.Current.Response.Write(O_IMG);
                    }
                    else if (Convert.ToString(System.Web.HttpContext.Current.Request.RawUrl).Contains("atds"))
                    {
                        draleviaFactory.Attachment A_ID = new Attachment();
                        string O_IMG = "";
                        // The raw atds text goes to the string overload of getlist, so how it
                        // selects rows is decided there.
                        string mome = System.Web.HttpContext.Current.Request["atds"].ToString();
                        DataTable Dt_pic = A_ID.getlist(mome);
                        if (Dt_pic.Rows.Count > 0)
                        {
                            for (int i = 0; i < Dt_pic.Rows.Count; i++)
                            {
                                // Each entry is prefixed with a comma and uses the S_URL of row 0
                                // for every row: rows with paths a and b give ",U+a,U+b".
                                O_IMG = O_IMG + "," + Dt_pic.Rows[0]["S_URL"] + Dt_pic.Rows[i]["At_Path"].ToString();
                            }
                            if (O_IMG.Length > 0)
                            {
                                // Drops the leading comma, so ",x,y" becomes "x,y".
                                O_IMG = O_IMG.Substring(1);
                            }
                        }
                        System.Web.HttpContext.Current.Response.Write(O_IMG);
                    }
                    else if (Convert.ToString(System.Web.HttpContext.Current.Request.RawUrl).Contains("bigimage"))
                    {
                        draleviaFactory.Attachment A_ID = new Attachment();
                        string O_IMG = "";
                        // Same single-row lookup as the At_ID branch, with the ID taken from the
                        // bigimage parameter.
                        DataTable Dt_pic = A_ID.getlist(Convert.ToInt32(System.Web.HttpContext.Current.Request["bigimage"]));
                        if (Dt_pic.Rows.Count > 0)
                        {
                            O_IMG = Dt_pic.Rows[0]["S_URL"] + Dt_pic.Rows[0]["At_Path"].ToString();

                        }
                        System.Web.HttpContext.Current.Response.Write(O_IMG);
                    }
                }
            }
            catch (Exception ex)
            {
				// Newlines are stripped so the error stays a single line of text in the reply.
				System.Web.HttpContext.Current.Response.Write(ex.Message.Replace("\n",""));

            }

        }
        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="Path">路径</param>
        /// <param name="S_ID">服务器ID</param>
        /// <returns></returns>
        private string UploadImg(string Path, int S_ID)
        {
            // Only builds the storage path and makes sure its dated folder exists; no file content
            // is written in this method.
            try
            {
                
                string pathfile;                                                    //存放的路径包定单编号的文件夹

                draleviaFactory.Server srv = new draleviaFactory.Server();
                #region 获取时间
                string DirYear = System.DateTime.Now.Year.ToString();
                string DirMonth = System.DateTime.Now.Month.ToString();
                string DirDay = System.DateTime.Now.Day.ToString();

                // Month and day are padded to two digits: month 3 and day 7 become "03" and "07",
                // giving a folder like "YYYY-03-07".
                if (DirMonth.Length == 2)
                {
                    DirMonth = DirMonth.ToString();
                }
                else
                {
                    DirMonth = "0" + DirMonth.ToString();
                }
                if (DirDay.Length == 2)
                {
                    DirDay = DirDay.ToString();
                }
                else
                {
                    DirDay = "0" + DirDay.ToString();
                }
                string Dir = DirYear.ToString() + "-" + DirMonth.ToString() + "-" + DirDay.ToString();
                #endregion
                //1.1根据站点获取服务器站点具体服务器
                EServer es = new EServer();
                // The server row for S_ID supplies S_Path, the physical base folder used for both
                // the directory and the returned path.
                es = srv.GetDataReader(S_ID);
                string serverdir = string.Empty;    //虚拟路径
                ServerDirc = es.S_URL.ToString();
                //完整路径
                serverdir = es.S_Path.ToString();
                string tabName = System.Web.HttpContext.Current.Request["TabName"].ToString();
                // Rejects a TabName that contains invalid file-name characters or is made only of
                // dots and spaces, such as "..". The ArgumentException reaches the constructor's
                // catch and its message is written out.
                if (tabName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0 || (tabName.Length > 0 && tabName.Trim('.', ' ').Length == 0))
                {
                    throw new ArgumentException("TabName 无效");
                }
                //1.3 通过目录规则转文件存放文件名
                string destFileName = DateTime.Now.Day.ToString().PadLeft(2, '0') + DateTime.Now.Hour.ToString().PadLeft(2, '0') + DateTime.Now.Minute.ToString().PadLeft(2, '0') + DateTime.Now.Second.ToString().PadLeft(2, '0') + System.DateTime.Now.Millisecond.ToString().PadLeft(3, '0') + Path.Substring(Path.IndexOf('.'));
                //如果不存在
                if (System.IO.Directory.Exists(serverdir + tabName + "\\" + Dir) != true)
                {
                    // CreateDirectory also creates any missing parent folders along the way.
                    System.IO.Directory.CreateDirectory(serverdir + "\\" + tabName + "\\" + Dir);
                }
                //3.完整路径 存放文件路径
                pathfile = serverdir + tabName + "\\" + Dir + "\\" + destFileName;
                //4.修正数据库存放路径
                string Str_path1 = serverdir.Substring(serverdir.IndexOf("Upload")) + tabName + "\\" + Dir + "\\" + destFileName;
                // Backslashes become forward slashes so the value can be appended to a server URL
                // or to the MapPath root.
                string Str_path = Str_path1.Replace("\\", "/");
                return Str_path;
            }
            catch (Exception err)
            {
                // Passes any failure up to the constructor's catch, which writes the message as
                // the reply.
                throw err;
            }
        }
    }
}
