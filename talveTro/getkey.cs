/*
 * Serves a four-digit verification code as a PNG image. On a GET request the constructor reads the
 * "key" query value. Only the exact value "MessVNum" selects that cookie name, and every other
 * value, an absent key or a POST falls back to "VNum". WriteKeyImage then picks the number, passes
 * it to Utils.WriteCode under that name, draws it on a small white bitmap and writes the bytes to
 * the current response.
 */
using System;
using draleviaCommon;
using draleviaFactory;
using lanriLia;

namespace talveTro
{
    /// <summary>
    /// 获取 key 页面
    /// </summary>
    public partial class getkey:BasePage 
    {
        #region --构造函数--
        public getkey()
        {
            iscopyright = true;
            String query = "";

            if (!XYRequest.IsPost())
            {
                // A null or empty key leaves query as "", which later selects "VNum".
                if (XYRequest.GetQueryString("key") != null && XYRequest.GetQueryString("key").ToString() != "")
                {
                    query = XYRequest.GetQueryString("key").ToString();                  
                }
            }
            // Example: ?key=MessVNum uses "MessVNum", while ?key=abc or a POST uses "VNum".
            WriteKeyImage(query == "MessVNum" ? query : "VNum");

        }

        /// <summary>
        /// 四位数字验证码：存在服务器上，cookie（VNum，留言用 MessVNum）里是它的编号，输出它的图片。
        /// </summary>
        private void WriteKeyImage(string cookieName)
        {
            // The upper bound of Next is exclusive, so the value is 1000 to 9999 and always four
            // digits.
            string code = new Random().Next(1000, 10000).ToString();
            // The code is stored before the image is drawn, so the stored value is the one shown.
            Utils.WriteCode(cookieName, code);
            using (System.Drawing.Bitmap img = new System.Drawing.Bitmap(50, 20))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(img))
            using (System.Drawing.Font font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12))
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                g.Clear(System.Drawing.Color.White);
                g.DrawString(code, font, System.Drawing.Brushes.Black, 2, 1);
                // Encoding goes to a MemoryStream first and is then written as one byte array.
                img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                System.Web.HttpResponse r = System.Web.HttpContext.Current.Response;
                // No-store makes the browser fetch a new image each time instead of showing a
                // cached one whose number may no longer match the stored code.
                r.Cache.SetNoStore();
                r.ContentType = "image/png";
                r.BinaryWrite(ms.ToArray());
            }
        }



        #endregion
    }
}
