/*
 * Builds the bid-keyword selection page. Its constructor only sets the page title, and any
 * exception there is swallowed so that construction always goes on.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draleviaCommon;
using BLL;
using Model;
using draleviaFactory;
using System.Drawing.Imaging;
using System.Security.Cryptography;

/// <summary>
/// 选择竞价关键字
/// </summary>
namespace talveTro.keyword
{
    public class index : BasePage
    {
        public index()
        {
            try
            {

                this.pagetitle = "选择竞价关键字";
               
            }
            catch(Exception )
            {
                
            }
        }
    }
}
