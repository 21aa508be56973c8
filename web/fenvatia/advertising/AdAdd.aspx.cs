/*
 * Creates or edits one ad record. On first load it checks the session, licence and permission,
 * fills the placement list and, when the query string has an id, loads that ad into the form. On
 * save, btadadd_Click can store a posted file through InputPic and GetPicPath, which set the atid
 * and strPath fields. It then builds an Ad from whichever of rbnote, rbpic or rbswf is checked and
 * calls AdFactory.Add or Update. A new attachment id is passed with the ad id to
 * Attachment.Update, and on edit the earlier attachment may be removed through delete. For swf ads
 * StrBuilder also writes a script file that embeds the movie.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.IO;
using System.Data.SqlClient;
using draleviaCommon;
using draleviaFactory;
using BLL;

public partial class advertising_AdAdd : System.Web.UI.Page
{
    /// <summary>
    /// Used for Add, GetDataReader and Delete of attachment records; Attachment.Update is called on
    /// the type itself, not on this instance.
    /// </summary>
    Attachment Attm = new Attachment();
    /// <summary>
    /// Web path of the file for picture and swf ads. InputPic sets it to the site domain plus the
    /// attachment path. When no new file is posted, the click handler copies it from FileAddress
    /// instead.
    /// </summary>
    string strPath = "";
    /// <summary>
    /// Result of InputPic. It stays 0 when no file was posted and becomes -2 when the type check or
    /// the attachment insert fails, so only a value above 0 means a stored attachment.
    /// </summary>
    private long atid;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Buffering plus an expiry one second in the past and Expires 0 make the browser fetch the
        // form again instead of reusing a cached copy.
        HttpContext.Current.Response.Buffer = true;
        HttpContext.Current.Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);
        HttpContext.Current.Response.Expires = 0;
        if (!IsPostBack)
        {
            //验证是否存在用户Session
            IsUse();

            // Fills the hidden imagetype field with the semicolon-separated list of allowed
            // picture extensions that InputPic checks uploads against.
            DataTable dt = WebInfoFactory.GetWebInfo();
            if (dt.Rows.Count > 0)
            {
                imagetype.Value = dt.Rows[0]["WI_InputType"].ToString();
            }
            // The placements must be bound before BindData sets SelectedValue, or the stored AP_ID
            // would not yet be in the list.
            ddlplaceDataBind();
            // -1 stands for no existing attachment; BindData replaces it with the ad's At_ID when
            // there is one.
            Fileloadid.Value = "-1";
            FileAddress.Text = "";
            // An id in the query string puts the page in edit mode; btadadd_Click makes the same
            // test to choose Update over Add. A non-numeric id makes int.Parse throw here, outside
            // any try.
            if (Request.QueryString["id"] != null)
            {
                this.BindData(int.Parse(Request.QueryString["id"].ToString()));
            }
            rbnote.Attributes.Add("onclick", "javascript:return TypeChange(1);");
            rbpic.Attributes.Add("onclick", "javascript:return TypeChange(2);");
            rbswf.Attributes.Add("onclick", "javascript:return TypeChange(5);");
            rburllink.Attributes.Add("onclick", "javascript:return TypeChange(3);");
            rbupload.Attributes.Add("onclick", "javascript:return TypeChange(4);");
            //保存
            btadadd.Attributes.Add("onclick", "javascript:return Input();");
        }
    }
    /// <summary>
    /// Without a session it writes a script that sends the parent frame to the logout page and ends
    /// the response. Otherwise, when the factory assembly's product name contains BUSINESS, the
    /// licence check result picks an error page: 0 gives key 004, 1 or 2 give 005, and -1 gives
    /// 006. Any other value passes. Last, the user needs the b_AdInfo permission or is sent to key
    /// 001. Redirect with true ends the response.
    /// </summary>
    private void IsUse()
    {
        if (Session["A_Name"] == null)
        {
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
        }
        else
        {
            if ((System.Diagnostics.FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1))
            {
                int experied;
                experied = Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
                if (experied == 0)
                {
                    this.Response.Redirect("../err.aspx?key=004", true);
                }
                else if ((experied == 1) || (experied == 2))
                {
                    this.Response.Redirect("../err.aspx?key=005", true);
                }
                else if (experied == -1)
                {
                    this.Response.Redirect("../err.aspx?key=006", true);
                }
            }

            if (!UserPopedom.isuser("b_AdInfo", Convert.ToInt64(Session["UM_ID"].ToString())))
            {
                string url = "../err.aspx?key=001";
                Response.Redirect(url, true);
            }
        }
    }
    /// <summary>
    /// Copies the first matching row into the form controls. Any exception, such as an AP_ID
    /// missing from the bound list, is logged and swallowed, so the form may be only partly filled.
    /// </summary>
    private void BindData(int adid)
    {
        try
        {
            string queryStr = "where AD_ID=" + adid;
            DataTable dt = AdFactory.GetAdInfo(queryStr, "");
            if (dt.Rows.Count > 0)
            {
                tbadname.Text = dt.Rows[0]["AD_Name"].ToString();

                ddladplace.SelectedValue = dt.Rows[0]["AP_ID"].ToString();
                tbhladress.Text = dt.Rows[0]["AD_LinkURL"].ToString();
                // AD_Type 1 checks rbnote, 2 checks rbpic and 3 checks rbswf; any other value
                // leaves no type checked.
                if (int.Parse(dt.Rows[0]["AD_Type"].ToString()) == 1)
                    this.rbnote.Checked = true;
                else if (int.Parse(dt.Rows[0]["AD_Type"].ToString()) == 2)
                    this.rbpic.Checked = true;
                else if (int.Parse(dt.Rows[0]["AD_Type"].ToString()) == 3)
                    this.rbswf.Checked = true;
                // A true AD_OpenType selects the new-window option; false selects the same-window
                // one.
                if (Convert.ToBoolean(dt.Rows[0]["AD_OpenType"]))
                    this.rbnewwin.Checked = true;
                else
                    this.rboldwin.Checked = true;
                if (dt.Rows[0]["AD_NoteText"].ToString() != "")
                    this.tbadnote.Text = dt.Rows[0]["AD_NoteText"].ToString();
                // An empty AD_PicURL skips the source fields. The marker Image means an uploaded
                // attachment, and the save also writes that marker for rbnote ads. Any other value
                // is treated as a typed link and shown in tbpicaddress.
                if (dt.Rows[0]["AD_PicURL"].ToString() != "")
                {
                    //'编辑图片/动画时的状态初始化
                    if (dt.Rows[0]["At_ID"].ToString() != null && dt.Rows[0]["At_ID"].ToString() != "")
                        Fileloadid.Value = dt.Rows[0]["At_ID"].ToString();
                    if (dt.Rows[0]["AD_PicURL"].ToString() != "Image")
                    {
                        this.rburllink.Checked = true;
                        this.tbpicaddress.Text = dt.Rows[0]["AD_PicURL"].ToString();
                    }
                    else
                    {
                        rbupload.Checked = true;
                        FileAddress.Visible = true;
                        FileAddress.ReadOnly = true;
                        // Rebuilds the uploaded file's address from the server's S_URL and the
                        // attachment's At_Path. It is read-only, so it can only be replaced by
                        // posting a new file.
                        FileAddress.Text = dt.Rows[0]["S_URL"].ToString() + dt.Rows[0]["At_Path"].ToString();
                    }
                }
                if (dt.Rows[0]["AD_Alt"].ToString() != "")
                    this.tbadalt.Text = dt.Rows[0]["AD_Alt"].ToString();
                if (dt.Rows[0]["AD_Size"].ToString() != "")
                    this.txtsize.Text = dt.Rows[0]["AD_Size"].ToString();
                if (dt.Rows[0]["AD_Color"].ToString() != "")
                    this.txtcolor.Text = dt.Rows[0]["AD_Color"].ToString();
                if (dt.Rows[0]["AD_Font"].ToString() != "")
                    this.txtfont.Text = dt.Rows[0]["AD_Font"].ToString();
                if (dt.Rows[0]["AD_Letter"].ToString() != "")
                    this.txtletter.Text = dt.Rows[0]["AD_Letter"].ToString();
                if (dt.Rows[0]["AD_High"].ToString() != "")
                    this.txthigh.Text = dt.Rows[0]["AD_High"].ToString();
                if (dt.Rows[0]["AD_Width"].ToString() != "")
                    this.txtwidth.Text = dt.Rows[0]["AD_Width"].ToString();


            }

        }
        catch (Exception exp)
        {
            //写错误日志
            ErrMessage.WriteErrFile(exp, "dralevia");
        }
    }
    //绑定广告位名称列表
    private void ddlplaceDataBind()
    {
        // Empty arguments fetch every placement. Names are shown and AP_ID is the value, which the
        // save converts with Convert.ToInt64.
        this.ddladplace.DataSource = AdPlaceFactory.GetAdPlace("","");
        ddladplace.DataTextField = "AP_Name";
        ddladplace.DataValueField = "AP_ID";
        this.ddladplace.DataBind();
    }
    //保存
    protected void btadadd_Click(object sender, EventArgs e)
    {
        // A postback after the session has expired saves nothing and shows nothing.
        if (Session["A_Name"] == null)
            return;
        try
        {
            // In upload mode a posted file goes through InputPic; otherwise the existing
            // FileAddress is kept as the path. If both are empty an alert is registered, but the
            // save below still runs.
            if (rbupload.Checked)
            {
                if (Fileload.PostedFile.FileName.ToString() != "")
                    atid = InputPic();
                else if (FileAddress.Text.Trim() != "")
                    strPath = FileAddress.Text.Trim();
                else
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>alertmsg(\"请检查要上传图片路径\",'',false)</script>");
            }
            // Each type branch sets only its own fields; the rest keep the Ad defaults, so a text
            // ad never sets width or height.
            draleviaFactory.Ad Ad = new Ad();
            Ad.AD_Name = this.tbadname.Text.Trim();
            Ad.AP_ID = Convert.ToInt64(this.ddladplace.SelectedValue.ToString());
            Ad.AD_LinkURL = tbhladress.Text.Trim();
            if (rbnewwin.Checked)
                Ad.AD_OpenType = true;
            else
                Ad.AD_OpenType = false;
            if (tbadalt.Text != "")
                Ad.AD_Alt = tbadalt.Text.Trim();
            else
                Ad.AD_Alt = "";
            // Only one of the three branches runs. If no type is checked, AD_Type and the source
            // fields are left unset.
            if (rbnote.Checked)
            {
                Ad.AD_Type = 1;
                if (tbadnote.Text != "")
                {
                    Ad.AD_NoteText = tbadnote.Text.Trim();
                }
                else
                    Ad.AD_NoteText = "";
                Ad.AD_Font = this.txtfont.Text.Trim();
                Ad.AD_Color = this.txtcolor.Text.Trim();
                // An empty or non-numeric size makes Convert.ToInt32 throw. The catch then logs
                // the error and nothing is saved.
                Ad.AD_Size = Convert.ToInt32(this.txtsize.Text.Trim());
                // Text ads store the same Image marker that BindData reads as an uploaded file.
                Ad.AD_PicURL = "Image";

                Ad.AD_Letter = "";
                Ad.AD_JSname = "";
            }
            else if (rbpic.Checked)
            {
                Ad.AD_Type = 2;
                Ad.AD_NoteText = "";
                Ad.AD_Width = Convert.ToInt32(txtwidth.Text.Trim());
                Ad.AD_High = Convert.ToInt32(txthigh.Text.Trim());
                Ad.AD_Letter = txtletter.Text.Trim();
                // Link mode uses the typed URL and upload mode uses strPath. If neither is
                // checked, AD_PicURL stays unset.
                if (rburllink.Checked)
                {
                    Ad.AD_PicURL = tbpicaddress.Text.Trim();
                }
                else if (rbupload.Checked)
                    Ad.AD_PicURL = strPath;
                Ad.AD_Font = "";
                Ad.AD_Color = "";
                Ad.AD_JSname = "";
            }
            else if (rbswf.Checked)
            {
                Ad.AD_Type = 3;
                Ad.AD_NoteText = "";
                Ad.AD_Width = Convert.ToInt32(txtwidth.Text.Trim());
                Ad.AD_High = Convert.ToInt32(txthigh.Text.Trim());
                StringBuilder sb = new StringBuilder();
                if (rburllink.Checked)
                    Ad.AD_PicURL = tbpicaddress.Text.Trim();
                else if (rbupload.Checked)
                    Ad.AD_PicURL = strPath;
                // The script name is the current time in yyyyMMddhhmmss form, with a 12-hour hh.
                // For example, 14:05:09 ends the name with 020509, and two saves in the same
                // second get the same name.
                string js = DateTime.Now.ToString("yyyyMMddhhmmss");
                // atid is 0 when no new file was posted; StrBuilder writes it into the object
                // title.
                StrBuilder(js, atid, Ad.AD_Width, Ad.AD_High, Ad.AD_PicURL);
                Ad.AD_JSname = js + ".js";
                Ad.AD_Font = "";
                Ad.AD_Color = "";
                Ad.AD_Letter = "";
            }
            #region 添加日志

            // Add fills id with the new ad's id. The log entry is built once here, and only its
            // L_Content depends on the outcome below.
            int id = 0;
            int retValue = 0;
            Log Log = new Log();
            ELog Elog = new ELog();
            Elog.L_Title = "广告模块管理";
            Elog.L_MF = "广告条管理";
            if (Session["UM_ID"].ToString() != "")
            {
                Elog.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }

            #endregion

            if (Request.QueryString["id"] != null)
            {
                Ad.AD_ID = int.Parse(Request.QueryString["id"].ToString());
                retValue = AdFactory.Update(Ad);
                // For both Update and Add, a return of 0 or more means success.
                if (retValue >= 0)
                {
                    //添加日志
                    Elog.L_Content = "修改广告条成功";
                    Log.add(Elog);
                    // This runs only when a new file was posted. A positive atid is handed with
                    // the ad id to Attachment.Update; otherwise the ad is reported saved but the
                    // upload failed.
                    if (rbupload.Checked == true && Fileload.PostedFile.FileName.ToString() != "")
                    {
                        if (atid > 0)
                        {

                            Attachment.Update(atid.ToString(), Ad.AD_ID);
                            ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>alertmsg(\"广告条修改成功.\",\"AdPtList.aspx\")</script>");
                        }
                        else
                            ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>alertmsg(\"广告条修改成功,但图片/动画上传失败.\",\"AdPtList.aspx\")</script>");
                    }
                    else
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>alertmsg(\"广告条修改成功.\",\"AdPtList.aspx\")</script>");
                    // Removes the earlier attachment named in Fileloadid when the ad left upload
                    // mode or a new upload replaced it, and FileAddress is not empty. Keeping an
                    // existing upload without posting a new file leaves the attachment alone.
                    if ((!rbupload.Checked || atid > 0) && FileAddress.Text.Trim() != "" && Fileloadid.Value.ToString() != "")
                        delete(int.Parse(Fileloadid.Value.ToString()));
                }
                else
                {
                    //添加日志
                    Elog.L_Content = "修改广告条失败";
                    Log.add(Elog);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>alertmsg(\"广告条修改失败.\",\"AdPtList.aspx\")</script>");
                }
            }
            else
            {
                // Add returns a status and the new id. The code treats -1 as a duplicate name and
                // -2 as a failure; any other negative value shows no message.
                retValue = AdFactory.Add(Ad, out id);
                if (retValue >= 0)
                {
                    //添加日志
                    Elog.L_Content = "添加广告条成功";
                    Log.add(Elog);
                    if (rbupload.Checked == true && Fileload.PostedFile.FileName.ToString() != "")
                    {
                        if (atid > 0)
                        {

                            Attachment.Update(atid.ToString(), id);
                            ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>alertmsg(\"广告条添加成功.\",\"AdPtList.aspx\")</script>");
                        }
                        else
                        {
                            ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>alertmsg(\"广告条添加成功,但图片/动画添加失败.\",\"AdPtList.aspx\")</script>");
                        }
                    }
                    else
                    {
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>alertmsg(\"广告条成功\",\"AdPtList.aspx\")</script>");
                    }
                }
                else
                {
                    if (retValue == -2)
                    {
                        //添加日志
                        Elog.L_Content = "添加广告条失败";
                        Log.add(Elog);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"广告条添加失败\",\"AdPtList.aspx\")</script>");
                    }
                    else if (retValue == -1)
                    {
                        //添加日志
                        Elog.L_Content = "添加广告条失败,广告条名称已存在";
                        Log.add(Elog);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加失败，该广告名称已经存在!\",'',false)</script>");
                    }
                }

            }
        }
        catch (Exception exp)
        {
            //写错误日志
            ErrMessage.WriteErrFile(exp, "dralevia");
        }
    }
    //上传图片
    #region 根据服务器ID得到服务器路径
    /// <summary>
    /// 根据服务器ID得到服务器路径
    /// </summary>
    private string GetPicPath(int S_Id)
    {
        // The extension is the text after the last dot, so a name with no dot yields the whole
        // name.
        string referenceValue = Fileload.PostedFile.FileName;
        string format = referenceValue.Substring(referenceValue.LastIndexOf(".") + 1);
        draleviaFactory.Server server = new draleviaFactory.Server();
        EServer eserv = new EServer();
        // The server record supplies S_Path, the disk root that files are saved under.
        eserv = server.GetDataReader(S_Id);
        string filepath = string.Empty;
        string UpLoadUrl = eserv.S_URL.ToString();
        filepath = eserv.S_Path.ToString();
        //取得服务器日期
        string year = System.DateTime.Now.Year.ToString();
        string month = System.DateTime.Now.Month.ToString();
        string day = System.DateTime.Now.Day.ToString();
        // Month and day are padded to two digits, so 3 becomes 03 and the folder name reads
        // yyyy-MM-dd.
        if (month.Length == 2)
        {
            month = month.ToString();
        }
        else
        {
            month = "0" + month.ToString();
        }
        if (day.Length == 2)
        {
            day = day.ToString();
        }
        else
        {
            day = "0" + day.ToString();
        }
        string strMonth = year.ToString() + "-" + month.ToString() + "-" + day.ToString();
        //取得服务器时间
        string hour, minute, second, millisecond;
        // The file name is the day, hour, minute and second at two digits each, then the
        // milliseconds at three. For example, day 7 at 9:05:03.042 gives 07090503042. Two uploads
        // in the same millisecond share a name.
        hour = DateTime.Now.Day.ToString().PadLeft(2, '0');
        minute = DateTime.Now.Hour.ToString().PadLeft(2, '0');
        second = DateTime.Now.Minute.ToString().PadLeft(2, '0');
        millisecond = DateTime.Now.Second.ToString().PadLeft(2, '0');
        string hourminutesecond;
        hourminutesecond = DateTime.Now.Millisecond.ToString().PadLeft(3, '0');
        string a;
        a = hour + minute + second + millisecond + hourminutesecond;
        string fileName;
        fileName = a + "." + format;
        string strP = string.Empty;
        // Creates the dated folder under S_Path plus n_Ad the first time a file is saved that day.
        if (!(Directory.Exists(filepath + @"n_Ad\" + strMonth)))
        {
            Directory.CreateDirectory(filepath + @"n_Ad\" + strMonth);
        }
        strP = filepath + @"n_Ad\" + strMonth + "\\" + fileName;
        // The returned value is the full disk path with backslashes turned into slashes; InputPic
        // keeps only the part from Upload/ onward.
        string s = (filepath + @"n_Ad\" + strMonth + "\\" + fileName).Replace("\\", "/");
        Fileload.PostedFile.SaveAs(strP);

        string strPath = s;
        return strPath;

    }
    #endregion
    /// <summary>
    /// Checks the posted file's extension against the checked type, then saves the file and inserts
    /// an attachment record. It returns the new attachment id, or -2 when the check or the insert
    /// fails.
    /// </summary>
    private long InputPic()
    {
        //'上传文件
        string serverPath = "";
        EAttachment Eatt = new EAttachment();
        string postedName = Fileload.PostedFile.FileName;
        string postedFormat = postedName.Substring(postedName.LastIndexOf(".") + 1).ToLower();
        //取得输入格式
        bool flagSuccess = false;
        if (rbpic.Checked == true && Fileload.PostedFile.FileName.ToString() != "")
        {
            // For example, imagetype ".jpg;GIF; png" gives jpg, gif and png, and a posted
            // Banner.PNG becomes png and matches. Empty entries never match.
            string[] imgtypeValue = imagetype.Value.ToString().Trim().Split(';');
            for (int m = 0; m < imgtypeValue.Length; m++)
            {
                string allowed = imgtypeValue[m].ToString().Trim().TrimStart('.').ToLower();
                if (allowed != "" && allowed == postedFormat)
                {
                    flagSuccess = true;
                    break;
                }
            }
        }
        else if (rbswf.Checked == true && Fileload.PostedFile.FileName.ToString() != "")
        {
            // Only rbswf accepts swf. With rbnote checked, neither test runs and -2 is returned
            // without a message.
            if (postedFormat == "swf")
                flagSuccess = true;
        }
        if (flagSuccess)
        {
            //'取的上传的服务器路径
            serverPath = GetPicPath(draleviaFactory.Server.GetCurrentServerID());
            Eatt.DescTabID = 0;
            Eatt.DescTabName = "b_AdInfo";
            Eatt.At_Index = 1;
            // Keeps the path from Upload/ onward. A server path without Upload/ makes IndexOf
            // return -1, so Substring throws after the file has already been saved.
            Eatt.At_Path = serverPath.Substring(serverPath.IndexOf("Upload/"));
            string fileName = Fileload.PostedFile.FileName;
            string format = fileName.Substring(fileName.LastIndexOf(".") + 1);
            Eatt.At_FileFormat = format;
            Eatt.At_FileType = "image";
            Eatt.At_Remark = "";
            Eatt.At_PulishDate = System.DateTime.Now;
            Eatt.S_ID = draleviaFactory.Server.GetCurrentServerID();
            // strPath is set before the insert, so it holds the URL even when Attm.Add fails.
            strPath = geturl()+Eatt.At_Path ;
            long attId = 0;
            int flag = Attm.Add(Eatt, ref attId);
            // A flag of 0 or more means the insert worked and attId holds the new id through ref.
            if (flag >= 0) return attId;
            else return -2;
        }
        else
        {
            
            if (rbpic.Checked == true && Fileload.PostedFile.FileName.ToString() != "")
            {
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01",
                "<script>alert(\"你输入图片格式错误.正确格式为：'" + imagetype.Value.ToString() + "'\",'',false)</script>");
            }
            if (rbswf.Checked == true && Fileload.PostedFile.FileName.ToString() != "")
            {
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01",
                "<script>alertmsg(\"你输入动画格式错误.正确格式为：swf\",'',false)</script>");
            }
            return -2;
        }
       
    }
    /// <summary>
    /// 删除附件及信息
    /// </summary>
    /// <param name="picid">附件ID</param>
    private void delete(int picid)
    {
        // Removes the stored file, found at the application root plus At_Path, if it exists. The
        // reader is closed before the record is deleted.
        IDataReader dr = Attm.GetDataReader(picid);
        if (dr.Read())
        {
            if (File.Exists(Server.MapPath("~/")+dr["At_Path"].ToString()))
            {
                File.Delete(Server.MapPath("~/")+dr["At_Path"].ToString());
            }
        }

        dr.Close();
        dr.Dispose();
        // The record delete runs even when no row or no file was found.
        int success = Attm.Delete(picid);
        if (success < 0)
            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>原有图片文件信息删除失败,请手动删除.</script>");
    }
    //添加flash到js文件
    private void StrBuilder(string name, long id, int width, int high, string strurl)
    {
        // Builds a document.write call whose object and embed tags use strurl, width and height,
        // with id as the title. It saves this as name.js in the ad folder under the site root.
        // Errors are logged and swallowed, so the ad is still saved with AD_JSname.
        try
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("document.write('<object classid=\"mclsid:D27CDB6E-AE6D-11cf-96B8-44455354000\"");
            sb.Append(" codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=7,0,19,0\" width=\"");
            sb.Append(width);
            sb.Append("\"height=\"");
            sb.Append(high);
            sb.Append("\"title=\"");
            sb.Append(id);
            sb.Append("\">");
            sb.Append("<param name=\"movie\" value=\"");
            sb.Append(strurl);
            sb.Append("\"/>");
            sb.Append("<param name=\"quality\" value=\"high\"/>");
            sb.Append("<embed src=\"");
            sb.Append(strurl);
            sb.Append("\"quality=\"high\" pluginspage=\"http://www.macromedia.com/go/getflashplayer \" type=\"application/x-shockwave-flash\" width=\"");
            sb.Append(width);
            sb.Append("\"height=\"");
            sb.Append(high);
            sb.Append("\"></embed></object>')");
            sb.ToString();
            FileStream fs = new FileStream(Utils.GetMapPath("~") + "\\ad\\" + name + ".js", FileMode.OpenOrCreate);
            StreamReader sr = new StreamReader(fs);
            StreamWriter sw = new StreamWriter(fs);
            sw.Write(sb.ToString());
            sw.Flush();
            sw.Close();
        }
        catch (System.Exception ex)
        {
            ErrMessage.WriteErrFile(ex, "dralevia");
        }
    }
    //得到网站的域名地址
    private string geturl()
    {
        // Returns the first site row's WI_DomanName, or an empty string when there is none. No
        // separator is added, so callers append At_Path directly.
        string domain = "";
        DataTable dt = WebInfoFactory.GetWebInfo();
        if (dt.Rows.Count > 0)
            domain = dt.Rows[0]["WI_DomanName"].ToString();
        return domain;
    }

}
