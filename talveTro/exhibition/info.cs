/*
 * Builds the data for the exhibition detail page, all inside the constructor, and exposes it
 * through public fields for the page markup to read. It loads the latest five system messages of
 * one type. When an infoid query value is present, it also loads that entry's extra images, the
 * entry itself, SEO text built from a stored template, and the owner's profile records. Any
 * exception, including a non-numeric infoid, is written to the error log, and the remaining fields
 * keep their initial empty values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using draleviaFactory;

using BLL;

using Model;
using draleviaCommon;
namespace talveTro.exhibition
{
    /// <summary>
    /// info 的摘要说明
    /// </summary>
    public class info : draleviaFactory.BasePage
    {
        /// <summary>
        /// Owner's user id as text; it stays empty unless the entry was found, and the owner lookup
        /// further down depends on that.
        /// </summary>
        public string uids = "";
        public DataTable dtm;
        public string infoid = "";
        public string ghao = "86";
        public draleviaFactory.EUserInfo eui = new draleviaFactory.EUserInfo();
        public draleviaFactory.EUser eu = new draleviaFactory.EUser();
        public ShowInfo si = new ShowInfo();
        public DataTable dtimg = new DataTable();
        public string titleinfo = "";
        public string strfiled = "";
        public string moduleflag = "";
        public string linkmodule = "";
        public info()
        {
            try
            {
                Onloadevents = "GetClickNum();";
                moduleflag = "exhibition";
                linkmodule = "exhibition";
                SysMessage smbll = new SysMessage();
                // Top five rows of u_sysmessage whose SM_Type is 5, with only title, id and type
                // columns.
                dtm = Function.GetDataTableForTop(5, "SM_Title,SM_ID,SM_Type", "u_sysmessage", " where SM_Type=5", "");
                SEOInfo seobll = new SEOInfo();
                SEO_robots = true;
                // Loaded before the infoid check; only the code that handles a found entry reads
                // it.
                Model.SEOInfoInfo seoinfo = seobll.GetSEOInfoInfo(5);
                if (XYRequest.GetQueryString("infoid") != "")
                {
                    infoid = XYRequest.GetQueryString("infoid");
                    // Only attachments with At_Index above 1 are taken, so the first attachment is
                    // left out of the image list.
                    dtimg = Function.GetDataTable(" where DescTabID=" + Convert.ToInt64(XYRequest.GetQueryString("infoid")) + " and DescTabName='i_ShowInfo' and At_Index > 1 ", " ", "uv_Attachment");
                    Show show = new Show();
                    si = show.GetCooperateInfo(Convert.ToInt64(XYRequest.GetQueryString("infoid")));
                    if (si != null)
                    {
                        ShowType showype = new ShowType();
                        ShowTypeInfo  showInfo = showype.GetShowType(si.SHT_ID);
                        SEO_title = si.SHI_Title;
                        // The title is placed before the template result. For title "Lamp" and
                        // template "{keyword} fair", the result is "Lamp_Lamp fair", plus "_" and
                        // the type name when the matching flag is set.
                        SEO_title = SEO_title + "_" + seoinfo.SO_InfoTitle.Replace("{keyword}", si.SHI_Title);
                        if (seoinfo.SO_InfoTitleIsMaching)
                            SEO_title = SEO_title + "_" + showInfo.SHT_Name;
                        SEO_description = seoinfo.SO_InfoDSP.Replace("{keyword}", si.SHI_Title);
                        if (seoinfo.SO_InfoDSPIsMaching)
                            SEO_description = SEO_description + "_" + showInfo.SHT_Name;
                        SEO_keywords = seoinfo.SO_InfoKW.Replace("{keyword}", si.SHI_Title);
                        if (seoinfo.SO_InfoKWIsMaching)
                            SEO_keywords = SEO_keywords + "_" + showInfo.SHT_Name;
                        uids = si.U_ID.ToString();
                        // Embeds the site name and the title, after FiltrateKeyWord.IsLeachKeyWord
                        // has processed it with the owner's id, into the prefilled enquiry text.
                        titleinfo = "我对您在" + webname + "发布的“" + FiltrateKeyWord.IsLeachKeyWord(si.U_ID, si.SHI_Title.ToString()) + "”很感兴趣";
                        // Extra field HTML is built only for a nonzero P_ID; otherwise strfiled
                        // stays empty.
                        if (si.P_ID != 0)
                        {
                            strfiled = GetFiledInnerHTML(si.SHT_ID, 5, si.P_ID);
                        }
                    }
                }
                // Runs only when the entry was found, because uids is set nowhere else; otherwise
                // eui and eu stay as the blank objects from their field initializers.
                if (uids != "")
                {
                    draleviaFactory.UserInfo uinfo = new draleviaFactory.UserInfo();
                    eui = uinfo.GetEUserInfo(Convert.ToInt64(uids));
                    draleviaFactory.UserReg user = new draleviaFactory.UserReg();
                    eu = user.Getuser(Convert.ToInt64(uids));
                }
            }
            catch (Exception Exp)
            {
                ErrMessage.WriteErrFile(Exp, "index");
            }
        }
    }
}
