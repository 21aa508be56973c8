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
                if (XYRequest.GetQueryString("key") != null && XYRequest.GetQueryString("key").ToString() != "")
                {
                    query = XYRequest.GetQueryString("key").ToString();                  
                }
            }
            this.Response.Write("key");

        }



        #endregion
    }
}
