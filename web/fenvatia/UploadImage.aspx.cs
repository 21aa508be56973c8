/*
 * Handles an image upload posted from a popup window and hands the result back to the page that
 * opened it. Button1_Click checks the file's extension and size against the site settings from
 * WebInfoFactory.GetWebInfo(). UploadImg then saves the file under S_Path\TabName\yyyy-MM-dd and
 * may stamp a text watermark (AddFont) or an image watermark (AddImage) over the saved file. After
 * that the click handler stores an EAttachment row through Attachment.Add and writes a script that
 * sets window.returnValue and closes the window. The returned string is "url,attachmentId" on
 * success, "big,limit" or "err,types" on rejection, or an exception message.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using draleviaFactory;

/// <summary>
/// 商城系统网站。
/// </summary>
public class UploadImage : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected FileUpload file1;
    protected Button Button1;
    protected Button Button2;
    protected HtmlForm form1;

    #region 商城系统
    protected void Page_Load(object sender, EventArgs e)
    {
        // Buffering is on and both expiry values point to the past, so the browser fetches the
        // popup again each time instead of reusing a cached copy.
        System.Web.HttpContext.Current.Response.Buffer = true;
        System.Web.HttpContext.Current.Response.ExpiresAbsolute = System.DateTime.Now.AddSeconds(-1);
        System.Web.HttpContext.Current.Response.Expires = 0;
        if (!IsPostBack)
        {
            // Returning false from an onclick handler cancels the submit, so the postback to
            // Button1_Click happens only when returnimage() returns true.
            Button1.Attributes.Add("onclick", "javascript:return returnimage();");
            Button2.Attributes.Add("onclick", "javascript:window.close();");
        }
    }
    /// <summary>
    /// 上传图片按钮单击事件
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            // Only the text after the last dot of this name is used later, so a name sent with a
            // full client path works the same as a bare file name.
            string path = file1.PostedFile.FileName.ToString();  //获得文件名(图片路径)
            // WI_InputType is a semicolon list, such as ".JPG; gif;". It becomes ["jpg", "gif",
            // ""] after ToLower and Split, and each entry is trimmed in the loop.
            string[] type = WebInfoFactory.GetWebInfo().Rows[0]["WI_InputType"].ToString().ToLower().Split(';'); //图片类型
            bool flag = false;
            // With no dot, LastIndexOf gives -1, so Substring(0) returns the whole name. For
            // example, "C:\pics\a.JPG" gives "jpg".
            string ext = path.Substring(path.LastIndexOf('.') + 1).ToLower();
            for (int i = 0; i < type.Length; i++)
            {
                // The trim plus TrimStart lets ".jpg", " jpg" and "jpg" all match. The length
                // check skips the empty entry left by a trailing semicolon.
                string t = type[i].ToString().Trim().TrimStart('.');   //只比较最后一个点之后的扩展名
                if (t.Length > 0 && ext == t)
                {
                    flag = true;
                }
            }
            if (flag)
            {
                // Integer division rounds down to whole KB, and the test is strict. With a limit
                // of 500, a 511,999-byte file gives 499 and passes, while 512,000 bytes gives 500
                // and is refused.
                if (file1.PostedFile.ContentLength / 1024 < Convert.ToInt32(WebInfoFactory.GetWebInfo().Rows[0]["WI_InputSize"].ToString()))
                {
                    // S_ID is static, so there is one value for the whole application. It is
                    // written here just before UploadImg reads it and At_ID is stored.
                    S_ID = draleviaFactory.Server.GetCurrentServerID();
                    // If TabName is missing from the request, ToString throws. The catch below
                    // then returns that exception's message.
                    string TabName = System.Web.HttpContext.Current.Request["TabName"].ToString();
                    string ImgUrl = "";
                    // The returned ShowUrl is relative to the site and starts at "Upload". ImgUrl
                    // gets the same path with the server's S_URL in front.
                    string ShowUrl = UploadImg(path,S_ID, out ImgUrl);//上传图片
                    Attachment At = new Attachment();
                    EAttachment Attach = new EAttachment();
                    Attach.At_FileType = "image";
                    // The extension keeps the client's original casing here, unlike the lowercased
                    // copy used for the type check.
                    Attach.At_FileFormat = path.Substring(path.LastIndexOf('.') + 1);

                    Attach.At_Path = ShowUrl;
                    Attach.DescTabID = -1;
                    Attach.DescTabName = TabName;
                    // The "photo" value picks the index. "one" gives 1. "two" gives the largest
                    // stored index for TabName plus 1, or 2 when GetMaxIndex returns no rows.
                    // "three" gives 2. Any other value, or a row holding an empty value, leaves
                    // At_Index unassigned.
                    if (System.Web.HttpContext.Current.Request["photo"].ToString() == "one")
                    {
                        Attach.At_Index = 1;
                    }
                    if (System.Web.HttpContext.Current.Request["photo"].ToString() == "two")
                    {
                        DataTable dt2 = At.GetMaxIndex(TabName);
                        if (dt2.Rows.Count > 0)
                        {
                            if (dt2.Rows[0][0].ToString() != "")
                            {
                                Attach.At_Index = Convert.ToInt32(dt2.Rows[0][0].ToString()) + 1;
                            }
                        }
                        else
                        {
                            int I = 1;
                            Attach.At_Index = I + 1;
                        }
                    }
                    if (System.Web.HttpContext.Current.Request["photo"].ToString() == "three")
                    {
                        int I = 1;
                        Attach.At_Index = I + 1;
                    }
                    Attach.At_Remark = "";
                    Attach.S_ID = S_ID;
                    long int_int_At_ID = -1;
                    // Add writes the new attachment id into int_int_At_ID through ref. If Add
                    // never sets it, the client receives -1.
                    int Num = At.Add(Attach, ref int_int_At_ID);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>window.returnValue=\"" + ImgUrl + "," + int_int_At_ID.ToString() + "\";window.close();</script>");
                }
                else
                {
                    string err = "big";
                    // The "big" result carries the configured limit in KB, so the opener can show
                    // it.
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>window.returnValue=\"" + err + "," + WebInfoFactory.GetWebInfo().Rows[0]["WI_InputSize"].ToString() + "\";window.close();</script>");
                }
            }
            else
            {
                string err = "err";
                // The "err" result carries the raw WI_InputType list as the allowed types.
                ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>window.returnValue=\"" + err + "," + WebInfoFactory.GetWebInfo().Rows[0]["WI_InputType"].ToString() + "\";window.close();</script>");
            }
        }
        catch (Exception ex)
        {
            // The message is placed inside a one-line JavaScript string literal, and a raw newline
            // inside it would end the literal before the closing quote.
            ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>window.returnValue=\"" + ex.Message.Replace("\n", "") + "\";window.close();</script>");
        }
    }
    #endregion // 商城系统
    /// <summary>
    /// UploadImg sets this from ES.S_URL and uses it as the prefix of the absolute image URL.
    /// </summary>
    private string ServerDirc = "";//虚拟URL目录
    private string ServerSubDirc = "";
    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)this.Context.Profile;
        }
    }
    protected HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    /// <summary>
    /// This value is shared by all requests in the application domain, not by one page instance.
    /// </summary>
    static   int S_ID=0;
    /// <summary>
    /// Returns true when the name holds something other than dots and spaces and contains no
    /// character that is invalid in a file name. So "Goods" passes, while "..", " " and "a/b" fail.
    /// </summary>
    private static bool IsFolderName(string name)
    {
        return name.Trim('.', ' ').Length > 0 && name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0;
    }
    /// <summary>
    /// 上传图片(不含路径)
    /// </summary>
    private string UploadImg(string Path,int S_ID, out string imgurl)
    {
        try
        {
            Server Ser = new draleviaFactory.Server();
            string year = System.DateTime.Now.Year.ToString();
            string month = System.DateTime.Now.Month.ToString();
            string day = System.DateTime.Now.Day.ToString();
            // A one-digit month or day gets a leading zero, so 3 becomes "03" and the folder name
            // is always yyyy-MM-dd. The two-digit branch leaves the value as it is.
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
            string newyear = year.ToString() + "-" + month.ToString() + "-" + day.ToString();

            string tabName = System.Web.HttpContext.Current.Request["TabName"].ToString();
            // TabName is checked before it becomes a folder name. If it fails, the
            // ArgumentException message "TabName" reaches the client through Button1_Click's
            // catch.
            if (!IsFolderName(tabName))
            {
                throw new ArgumentException("TabName");
            }
            EServer ES = new EServer();
            // The server record for S_ID supplies S_URL, the URL prefix, and S_Path, the physical
            // base directory, which later code joins directly to TabName.
            ES = Ser.GetDataReader(S_ID);
            string directory = string.Empty;//获取路径
            ServerDirc = ES.S_URL.ToString();
            directory = ES.S_Path.ToString();//获取路径
            // The name is built from day, hour, minute, second and millisecond with fixed widths,
            // followed by the original extension including its dot. For example, day 7 at
            // 09:05:03.042 with "a.png" gives "070905030" + "42.png", that is "07090503042.png".
            var newName = System.DateTime.Now.Day.ToString().PadLeft(2, '0') + System.DateTime.Now.Hour.ToString().PadLeft(2, '0') + System.DateTime.Now.Minute.ToString().PadLeft(2, '0') + System.DateTime.Now.Second.ToString().PadLeft(2, '0') + System.DateTime.Now.Millisecond.ToString().PadLeft(3, '0') + Path.Substring(Path.LastIndexOf('.')); //获得图片名(图片名字自动生成)
            if (System.IO.Directory.Exists(directory + tabName + "\\" + newyear) == false)
            {
                // CreateDirectory also creates any missing parent folders, so a new TabName folder
                // and its date folder are made in one call.
                System.IO.Directory.CreateDirectory(directory + "\\" + tabName + "\\" + newyear);
            }
            // Each backslash becomes the platform separator, so the same path also works where the
            // separator is '/'.
            var filepath = (directory + tabName + "\\" + newyear + "\\" + newName).Replace('\\', System.IO.Path.DirectorySeparatorChar); //保存路径（System.Drawing 不换路径里的 \\）

            // S_Path must contain "Upload"; otherwise IndexOf returns -1 and Substring throws. For
            // example, "D:\site\Upload\" with tab "Goods" gives "Upload/Goods/<date>/<name>".
            string ShowUrl = directory.Substring(directory.IndexOf("Upload")) + tabName + "\\" + newyear + "\\" + newName;//虚拟URL目录，用于显示图片
            ShowUrl = ShowUrl.Replace("\\", "/");
            string imgurla = (ServerDirc + directory.Substring(directory.IndexOf("Upload")) + tabName + "\\" + newyear + "\\" + newName).Replace("\\", "/");
            imgurl = imgurla;
            // The file is written before any watermarking, and AddFont and AddImage then rewrite
            // this same file in place.
            file1.PostedFile.SaveAs(filepath);//保存图片
            int index = 0;
            // The search starts after the first dot of the whole path, not the last. A match
            // anywhere in that part, such as a ".gif" extension, skips watermarking, and a dotted
            // folder name widens the part searched.
            index = filepath.Substring(filepath.IndexOf('.') + 1).IndexOf("gif");   //只检查索引为 0+1 直到最后
            if (index < 0)
            {
                //按照系统参数上传
                DataTable dt = WebInfoFactory.GetWebInfo();
                if (dt.Rows.Count > 0)
                {
                    // WI_IsWaterMark must be "true" to watermark at all. A WI_WatermarkType of
                    // "false" selects text, and any other value selects an image.
                    if (dt.Rows[0]["WI_IsWaterMark"].ToString().ToLower() == "true")
                    {
                        if (dt.Rows[0]["WI_WatermarkType"].ToString().ToLower() == "false")
                        {
                            AddFont(newName, filepath, dt.Rows[0]["WI_CharFont"].ToString(), Convert.ToInt32(dt.Rows[0]["WI_CharSize"].ToString()), dt.Rows[0]["WI_WatermarkChar"].ToString(), dt.Rows[0]["WI_CharPlace"].ToString(), dt.Rows[0]["WI_CharColor"].ToString());
                        }
                        else
                        {
                            // The watermark image path joins S_Path and At_Path from the settings
                            // row, and it is skipped only when both are empty.
                            string YellowPath = dt.Rows[0]["S_Path"].ToString() + dt.Rows[0]["At_Path"].ToString();
                            if (YellowPath != "")
                            {
                                // float.Parse reads WI_PicDiaphaneity using the current culture's
                                // number format.
                                AddImage(newName, filepath, YellowPath, dt.Rows[0]["WI_PicPlace"].ToString(), float.Parse(dt.Rows[0]["WI_PicDiaphaneity"].ToString()), dt.Rows[0]["WI_PicColor"].ToString());
                            }
                        }
                    }
                }
            }

            return ShowUrl;
        }
        catch (Exception x)
        {
            throw x;
        }
    }
    /// <summary>
    /// 添加水印文字
    /// </summary>
    /// <param name="UserFileName">上传的图片自动生成的名称</param>
    /// <param name="path">上传图片路径</param>
    /// <param name="fontName">字体</param>
    /// <param name="FontSize">字体大小</param>
    /// <param name="font">水印文字</param>
    /// <param name="FontPlace">位置(左上 右上 居中 左下 右下)</param>
    /// <param name="FontColor">字体颜色</param>
    public void AddFont(string UserFileName, string path, string fontName, int FontSize, string font, string FontPlace, string FontColor)
    {
        try
        {

            //从指定的文件创建Image
            System.Drawing.Image image = System.Drawing.Image.FromFile(path);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // The image is drawn onto itself at full size before the text, which leaves the pixels
            // as they were.
            g.DrawImage(image, 0, 0, image.Width, image.Height);
            System.Drawing.Font f = new System.Drawing.Font(fontName, FontSize);//字体大小
            // The color is looked up by its known name, such as "Red", from WI_CharColor.
            System.Drawing.Brush b = new System.Drawing.SolidBrush(System.Drawing.Color.FromName(FontColor.ToString()));
            string text = font;
            int x = 0;
            int y = 0;
            switch (FontPlace)
            {
                case "左上":
                    x = 10;
                    y = 10;
                    break;
                case "右上":
                    // Text width is estimated as font size times character count. For an 800-wide
                    // image, size 20 and 5 characters, x = 800 - 10 - 100 = 690.
                    x = System.Convert.ToInt32(image.Width - 10 - f.Size * font.Length);
                    y = 10;
                    break;
                case "居中":
                    // With the same numbers, x = (800 - 100) / 2 = 350. y centres on the font's
                    // line height.
                    x = System.Convert.ToInt32((image.Width - f.Size * font.Length) / 2);
                    y = System.Convert.ToInt32((image.Height - f.Height) / 2);
                    break;
                case "左下":
                    x = 10;
                    y = image.Height - f.Height - 10;
                    break;
                case "右下":
                    x = System.Convert.ToInt32(image.Width - 10 - f.Size * font.Length);
                    y = image.Height - f.Height - 10;
                    break;
            }
            // An unknown position leaves x and y at 0, so no text is drawn and the file on disk
            // stays as it is. The same happens when both values come out negative.
            if (x > 0 || y > 0)
            {
                g.DrawString(text, f, b, x, y);
                g.Dispose();
                //将修改过的图片保存时需要将指定绘图对象(g)从内存释放。即：首先新传入的图片被加载到内存，由绘图对象'g'操作后，
                //原路径的图片被重新保存出来，但是这时你的'g'对象仍在内存中保存着原FILE，如果此时你想将原FILE删除，则会提示
                //此FILE正被一个对象操作，但是可以修改其中内容。如果采用image.Save(path)的话，系统还会认为你使用'g'对象进行操作，
                //而FILE已被重新载入内存覆盖，此时'g'对象指向的FILE确实不存在文件名中，所以才会出现类似“GDI+ 中发生一般性错误”等异常。
                //究其原因‘g’是GDI类型的对象，在保存之前没有进行g.Dispose()，将GDI对象从内存中释放，所以 G 对象并没此此消失导致GDI抛出
                //异常：至于为什么在新建对象部分没有报错，应该是我在先件对象f时对g进行绘图操作后就将对象释放所 
                //在操作图片的时候，尤其是如要删除操作之前一定要释放资源，这样就不会出现上面这个异常了 
                ImageCodecInfo ici = ImageCodecInfo.GetImageEncoders()[1];//取得图象编码信息
                System.Drawing.Imaging.Encoder eq = System.Drawing.Imaging.Encoder.Quality;
                EncoderParameters eqps = new EncoderParameters(1);
                EncoderParameter eqp = new EncoderParameter(eq, 97L);
                eqps.Param[0] = eqp;
                // Image.FromFile keeps the source file locked until the image is disposed. So the
                // result goes first to "New_"+name in the same folder; then the original is
                // deleted, the copy is reloaded and saved back under the original path, and the
                // copy is deleted.
                System.Text.StringBuilder stb = new System.Text.StringBuilder(path);
                // Replace changes every occurrence of UserFileName in the path, and the generated
                // name normally appears only as the last segment.
                stb.Replace(UserFileName, "New_" + UserFileName);
                image.Save(stb.ToString(), ici, eqps);
                image.Dispose();
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
                System.Drawing.Image image1 = System.Drawing.Image.FromFile(stb.ToString());
                image1.Save(path, ici, eqps);
                //关闭使用的资源
                image1.Dispose();
                if (System.IO.File.Exists(stb.ToString()))
                {
                    System.IO.File.Delete(stb.ToString());
                }
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    /// <summary>
    /// 添加水印图片
    /// </summary>
    /// <param name="UserFileName">上传的文件自动生成的名称</param>
    /// <param name="path">上传的图片路径</param>
    /// <param name="WatermarkPath">水印图片路径</param>
    /// <param name="FontPlace">水印图片显示位置(左上 右上 居中 左下 右下)</param>
    /// <param name="PicDiaphaneity">水印图片透明度</param>
    /// <param name="WI_PicColor">水印图片是否显示灰色</param>
    private void AddImage(string UserFileName, string path, string WatermarkPath, string FontPlace, float PicDiaphaneity, string WI_PicColor)
    {
        try
        {
            //从指定的文件创建Image 
            System.Drawing.Image image = System.Drawing.Image.FromFile(path);
            // The watermark is loaded from WatermarkPath and drawn at its own pixel size.
            System.Drawing.Image copyImage = System.Drawing.Image.FromFile(WatermarkPath);
            // The watermark is applied only when the upload is taller or wider than the watermark
            // image. Otherwise the saved file is left as uploaded.
            if (image.Height > copyImage.Height || image.Width > copyImage.Width)
            {
                //创建一个graphics对象，他是你作画的地板 
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image);
                System.Drawing.Imaging.ColorMatrix cm;
                // Only the alpha row is scaled: each pixel's alpha is multiplied by
                // PicDiaphaneity, so 0.5 draws the watermark at half its opacity and 1 leaves it
                // unchanged.
                cm = new System.Drawing.Imaging.ColorMatrix(
                    new float[][] {
                    new float[]{1,0,0,0,0}, 
                    new float[]{0,1,0,0,0}, 
                    new float[]{0,0,1,0,0}, 
                    new float[]{0,0,0,PicDiaphaneity,0}, 
                    new float[]{0,0,0,0,1}});
                System.Drawing.Imaging.ImageAttributes ia = new System.Drawing.Imaging.ImageAttributes();
                ia.SetColorMatrix(cm, System.Drawing.Imaging.ColorMatrixFlag.Default,
                    System.Drawing.Imaging.ColorAdjustType.Default);
                int x = 0;
                int y = 0;
                switch (FontPlace)
                {
                    case "左上":
                        x = 10;
                        y = 10;
                        break;
                    case "右上":
                        // Positions use the real watermark width. For example, an 800-wide upload
                        // and a 120-wide watermark at top right give x = 800 - 10 - 120 = 670.
                        x = System.Convert.ToInt32(image.Width - 10 - copyImage.Width);
                        y = 10;
                        break;
                    case "居中":
                        x = System.Convert.ToInt32((image.Width - copyImage.Width) / 2);
                        y = System.Convert.ToInt32((image.Height - copyImage.Height) / 2);
                        break;
                    case "左下":
                        x = 10;
                        y = image.Height - copyImage.Height - 10;
                        break;
                    case "右下":
                        x = System.Convert.ToInt32(image.Width - 10 - copyImage.Width);
                        y = image.Height - copyImage.Height - 10;
                        break;
                }
                // As in AddFont, an unknown position or a pair of negative coordinates skips
                // drawing and the rewrite of the file.
                if (x > 0 || y > 0)
                {
                    // The whole watermark is copied pixel for pixel into a rectangle of the same
                    // size at (x, y), passing through the alpha matrix in ia.
                    g.DrawImage(copyImage, new System.Drawing.Rectangle(x, y, copyImage.Width, copyImage.Height), 0, 0, copyImage.Width, copyImage.Height
                   ,System.Drawing.GraphicsUnit.Pixel, ia);
                    g.Dispose();
                    //将修改过的图片保存时需要将指定绘图对象(g)从内存释放。即：首先新传入的图片被加载到内存，由绘图对象'g'操作后，
                    //原路径的图片被重新保存出来，但是这时你的'g'对象仍在内存中保存着原FILE，如果此时你想将原FILE删除，则会提示
                    //此FILE正被一个对象操作，但是可以修改其中内容。如果采用image.Save(path)的话，系统还会认为你使用'g'对象进行操作，
                    //而FILE已被重新载入内存覆盖，此时'g'对象指向的FILE确实不存在文件名中，所以才会出现类似“GDI+ 中发生一般性错误”等异常。
                    //究其原因‘g’是GDI类型的对象，在保存之前没有进行g.Dispose()，将GDI对象从内存中释放，所以 G 对象并没此此消失导致GDI抛出
                    //异常：至于为什么在新建对象部分没有报错，应该是我在先件对象f时对g进行绘图操作后就将对象释放所 
                    //在操作图片的时候，尤其是如要删除操作之前一定要释放资源，这样就不会出现上面这个异常了 
                    ImageCodecInfo ici = ImageCodecInfo.GetImageEncoders()[1];//取得图象编码信息
                    System.Drawing.Imaging.Encoder eq = System.Drawing.Imaging.Encoder.Quality;
                    EncoderParameters eqps = new EncoderParameters(1);
                    EncoderParameter eqp = new EncoderParameter(eq, 97L);
                    eqps.Param[0] = eqp;
                    // The same temporary "New_" copy is used as in AddFont, because the source
                    // file stays locked until image is disposed.
                    System.Text.StringBuilder stb = new System.Text.StringBuilder(path);
                    stb.Replace(UserFileName, "New_" + UserFileName);
                    image.Save(stb.ToString(), ici, eqps);
                    //关闭使用的资源
                    image.Dispose();
                    if (System.IO.File.Exists(path))
                    {
                        System.IO.File.Delete(path);
                    }
                    System.Drawing.Image image1 = System.Drawing.Image.FromFile(stb.ToString());
                    image1.Save(path, ici, eqps);
                    //关闭使用的资源
                    image1.Dispose();
                    if (System.IO.File.Exists(stb.ToString()))
                    {
                        System.IO.File.Delete(stb.ToString());
                    }
                }
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
}
