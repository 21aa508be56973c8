/*
 * Lists the shop templates available to the logged-in user and saves the one they pick. On a GET
 * it reads the user's current template name. It then scans each subdirectory of
 * /templates/<templatepath>/shop and adds one row per directory to the public DataTable dt. Each
 * row holds details from ShopAbout.GetInfo and the path of an about image if one exists. On a POST
 * it stores the posted tempname for the user through UserReg.updatetmepname and sets a redirect
 * message. Without the U_ID cookie it sends the visitor to the login page after 5 seconds.
 */
using System;
using System.Data;
using System.IO;
using BLL;
using Model;

using draleviaCommon;
using draleviaFactory;

namespace talveTro.user
{
    public class selectshoptemp : BasePage
    {
        /// <summary>
        /// Set to "1" only on a GET when the user's UI_Name is empty; it stays "" otherwise.
        /// </summary>
        public String ui_name = "";

        /// <summary>
        /// Holds the user's stored U_TempName. It is read only on a GET, so it stays empty after a
        /// POST.
        /// </summary>
        public string tempname = "";
        /// <summary>
        /// Filled only on a GET, with one row for each template directory found under the shop
        /// folder.
        /// </summary>
        public DataTable dt = new DataTable();
        public selectshoptemp()
        {
            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                if (XYRequest.IsPost() != true)
                {
                    UserInfo e = new UserInfo();
                    EUserInfo es = new EUserInfo();
                    es = e.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (es.UI_Name.ToString() == "")
                    {
                        ui_name = "1";
                    }

                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));

                    pagetitle = "选择网店模板";

                    draleviaFactory.UserReg userreg = new draleviaFactory.UserReg();
                    // The current template name comes from the user registration record, separate
                    // from the EUserInfo loaded above.
                    tempname = userreg.Getuser(Convert.ToInt64(Utils.GetCookie("U_ID").ToString())).U_TempName;

                    //创建表
                    dt.Columns.Add("id", Type.GetType("System.Int32"));
                    // Every column except the integer id holds a string.
                    dt.Columns.Add("filename", Type.GetType("System.String"));
                    dt.Columns.Add("filepath", Type.GetType("System.String"));
                    dt.Columns.Add("img", Type.GetType("System.String"));
                    dt.Columns.Add("cname", Type.GetType("System.String"));
                    dt.Columns.Add("author", Type.GetType("System.String"));
                    dt.Columns.Add("createdate", Type.GetType("System.String"));
                    dt.Columns.Add("ver", Type.GetType("System.String"));
                    dt.Columns.Add("copyright", Type.GetType("System.String"));

                    ShopAbout bllshopabout = new ShopAbout();
                    Model.ShopAboutInfo shopinfo = null;

                    DirectoryInfo mydir = new DirectoryInfo(Server.MapPath("/templates/"+templatepath));
                    mydir = null;
                    //得到模板下的shop里的目录
                    mydir = new DirectoryInfo(Server.MapPath("/templates/" + templatepath +"/shop"));
                    // i numbers the rows from 1 and increases only when a directory row is added,
                    // so plain files leave no gap. For example, directory A, file x and directory
                    // B give ids 1 and 2.
                    int i = 1;
                    foreach (FileSystemInfo fsi in mydir.GetFileSystemInfos())
                    {

                        if (fsi != null)
                        {
                            // Compares the runtime type name, so only subdirectories become rows
                            // and files directly in the shop folder are skipped.
                            if (fsi.GetType().Name == "DirectoryInfo")
                            {
                                DataRow dr = dt.NewRow();
                                dr["id"] = i;
                                dr["filename"] = fsi.Name;
                                dr["filepath"] = templatepath;
                                // Details are looked up by the pair (templatepath, directory
                                // name). The filepath column holds templatepath, not the full
                                // directory path.
                                shopinfo= bllshopabout.GetInfo(templatepath, fsi.Name);
                                dr["cname"] = shopinfo.CName;
                                dr["author"] = shopinfo.Author;
                                dr["createdate"] = shopinfo.CreateDate;
                                dr["ver"] = shopinfo.Ver;
                                dr["copyright"] = shopinfo.Copyright;
                                // Searches the template's own folder for an image named about. If
                                // several match, such as about.gif and about.png, the last one
                                // returned by GetFileSystemInfos sets img. With no match, img
                                // keeps its default DBNull.
                                DirectoryInfo shopdir = new DirectoryInfo(Server.MapPath("/templates/" + templatepath + "/shop/" + fsi.Name));
                                foreach (FileSystemInfo fsi2 in shopdir.GetFileSystemInfos())
                                {
                                    if (fsi2 != null)
                                    {
                                        String fileEx = fsi2.Extension.ToLower();

                                        // Extension includes the dot, so ".jpg".IndexOf("jpg") is
                                        // 1 and passes the > 0 test, and lowercasing lets ".JPG"
                                        // match too. The extension test runs first, so Substring
                                        // only runs on names that contain a dot. The part before
                                        // the last dot must equal "about" exactly, with case
                                        // counting.
                                        if (fileEx.IndexOf("jpg") > 0 && fsi2.Name.Substring(0, fsi2.Name.LastIndexOf(".")) == "about")
                                            dr["img"] = "/templates/" + templatepath + "/shop/" + fsi.Name + "/" + fsi2.Name;
                                        else if (fileEx.IndexOf("gif") > 0 && fsi2.Name.Substring(0, fsi2.Name.LastIndexOf(".")) == "about")
                                            dr["img"] = "/templates/" + templatepath + "/shop/" + fsi.Name + "/" + fsi2.Name;
                                        else if (fileEx.IndexOf("png") > 0 && fsi2.Name.Substring(0, fsi2.Name.LastIndexOf(".")) == "about")
                                            dr["img"] = "/templates/" + templatepath + "/shop/" + fsi.Name + "/" + fsi2.Name;
                                    }
                                }
                                // The row is added only after the image scan, so img is already
                                // set when the row enters dt.
                                dt.Rows.Add(dr);
                                i = i + 1;
                            }
                        }
                    }
                }
                else
                {

                    try
                    {


                        // The chosen template name comes from the posted tempname field and is
                        // passed to updatetmepname unchanged.
                        String tmepname = XYRequest.GetFormString("tempname");


                        setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        //更新用户的模板
                        int upresult = draleviaFactory.UserReg.updatetmepname(Convert.ToInt64(Utils.GetCookie("U_ID").ToString()), tmepname);

                        // Only -2 counts as failure, and every other return value shows the
                        // success text. Both branches set the same refresh to user/index and the
                        // same link to user/supplylist.
                        if (upresult != -2)
                        {
                            page_err = 1;
                            msgbox_text = "<a href=\"" + WebURL + "user/supplylist." + Suffix + "\">选择网店模板成功，5秒钟自动跳转如果没有跳转请点此处！</a>";
                            meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/index." + Suffix + "\"> ";
                            msgbox_url = "" + WebURL + "user/supplylist." + Suffix + "";
                        }
                        else
                        {
                            page_err = 1;
                            msgbox_text = "<a href=\"" + WebURL + "user/supplylist." + Suffix + "\">选择网店模板失败，5秒钟自动跳转如果没有跳转请点此处！</a>";
                            meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/index." + Suffix + "\"> ";
                            msgbox_url = "" + WebURL + "user/supplylist." + Suffix + "";
                        }
                    }
                    catch (Exception err)
                    {
                        // Errors from setinfovalue or the update are written by ErrMessage under
                        // "user", and the message fields stay unset.
                        ErrMessage.WriteErrFile(err, "user");
                    }
                }
            }
            else
            {
            	// Same login redirect as on other user pages: page_err is 1 and the link and the
            	// 5-second refresh point at login.
            	page_err=1;
            	msgbox_text="<a href=\""+WebURL+"login."+Suffix+"\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
            	meta=meta+"<meta http-equiv=refresh content=\"5; url="+WebURL+"login."+Suffix+"\"> ";
            }
        }
    }
}
