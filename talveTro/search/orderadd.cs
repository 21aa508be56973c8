/*
 * Prepares an inquiry form for one supply listing. Whenever the visitor has a U_ID cookie, their
 * stored contact details fill the Link* fields. On a non-POST request with flag "offer" and an
 * infoid, it loads the listing, its extra attachments, the SEO text and an inquiry title. It then
 * loads the listing owner's profile and account into eui and eu. Any other flag, a missing infoid
 * or an unknown listing sets page_err to 1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draleviaFactory;
using draleviaCommon;
using BLL;
using Model;
namespace talveTro.search
{
    public class orderadd : BasePage
    {
        public string infoid = "";
        public string ghao = "+86";
        public string uids = "";
        public ESupply es = new ESupply();
        public EUserInfo eui = new EUserInfo();
        public EUser eu = new EUser();
        public DataTable dtimg = new DataTable();
        public string titleinfo = "";
        public string strfiled = "";
        public string offerurl = "";
        public string moduleflag = "";
        public string linkmodule = "";
        public string LinkMan = "";
        public string LinkTel = "";
        public string LinkQuHao = "";
        public string LinkFenJiHao = "";
        public string LinkCard = "";
        public string LinkAddress = "";
        public orderadd()
        {
            try
            {
                if (draleviaCommon.Utils.GetCookie("U_ID") != "")
                {
                    // This local eui hides the field, so the visitor's own profile only feeds the
                    // Link* strings; the field eui is later filled with the listing owner's
                    // profile. LinkAddress takes the profile's UI_Area.
                    EUserInfo eui = new EUserInfo();
                    UserInfo ui = new UserInfo();
                    eui = ui.GetEUserInfo(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    if (eui != null)
                    {
                        LinkMan = eui.UI_LinkMan;
                        LinkTel = eui.UI_LinkTelephone;
                        LinkFenJiHao = eui.UI_LinkFenJiHao;
                        LinkQuHao = eui.UI_LinkQuHao;
                        LinkCard = eui.UI_LinkCard;
                        LinkAddress = eui.UI_Area;
                    }
                }
                SEOInfo SE = new SEOInfo();
                this.SEO_robots = true;
                // The contact pre-fill above runs on every request, including POST; the listing
                // lookup below runs only on non-POST requests.
                if (!this.ispost)
                {
                    switch (XYRequest.GetQueryString("flag"))
                    {
                        case "offer":
                            moduleflag = "offer";
                            linkmodule = "selloffer";
                            if (XYRequest.GetQueryString("infoid") != "")
                            {
                                infoid = XYRequest.GetQueryString("infoid");
                                // Only attachments of this listing whose At_Index is greater than
                                // 1 are fetched; a non-numeric infoid throws and is logged.
                                dtimg = Function.GetDataTable(" where DescTabID=" + Convert.ToInt64(XYRequest.GetQueryString("infoid")) + " and DescTabName='i_Supply' and At_Index > 1 ", " ", "uv_Attachment");
                                Supply supply = new draleviaFactory.Supply();
                                // SEO record 1 supplies the patterns: {keyword} becomes the
                                // listing title in the title and description, and becomes PT_Name
                                // in the keywords.
                                SEOInfoInfo SEOinfo = SE.GetSEOInfoInfo(1);
                                es = supply.GetDataReader(Convert.ToInt64(XYRequest.GetQueryString("infoid")));
                                if (es != null)
                                {
                                    uids = es.U_ID.ToString();
                                    this.SEO_title = es.SD_Title;
                                    // For example, SD_Title "Steel pipe" and a pattern "{keyword}
                                    // supply" give "Steel pipe_Steel pipe supply". The flag below
                                    // then appends "_" plus PT_Name.
                                    this.SEO_title = this.SEO_title + "_" + SEOinfo.SO_InfoTitle.Replace("{keyword}", es.SD_Title);
                                    if (SEOinfo.SO_InfoTitleIsMaching) this.SEO_title = this.SEO_title + "_" + es.PT_Name;
                                    this.SEO_description = SEOinfo.SO_InfoDSP.Replace("{keyword}", es.SD_Title);
                                    if (SEOinfo.SO_InfoDSPIsMaching) this.SEO_description = this.SEO_description + "_" + es.PT_Name;
                                    this.SEO_keywords = SEOinfo.SO_InfoKW.Replace("{keyword}", es.PT_Name);
                                    if (SEOinfo.SO_InfoKWIsMaching) this.SEO_keywords = this.SEO_keywords + "_" + es.PT_Name;
                                    // The listing title is passed through
                                    // FiltrateKeyWord.IsLeachKeyWord together with the owner's id
                                    // before it is quoted into the inquiry title.
                                    this.titleinfo = "我对您在" + webname + "发布的“" + FiltrateKeyWord.IsLeachKeyWord(es.U_ID, es.SD_Title.ToString()) + "”很感兴趣";
                                    // strfiled is only built for a listing with a non-zero P_ID,
                                    // from PT_ID, the constant 1 and P_ID.
                                    if (es.P_ID != 0)
                                    {
                                        this.strfiled = this.GetFiledInnerHTML(es.PT_ID, 1, es.P_ID);
                                    }
                                }
                                else
                                {
                                    this.page_err = 1;
                                }
                            }
                            else
                            {
                                this.page_err = 1;
                            }
                            break;
                        default:
                            this.page_err = 1;
                            break;
                    }
                    // uids is set only when a listing was found, so the owner lookups and the
                    // iflogin() onload call run only then.
                    if (uids != "")
                    {
                        this.Onloadevents = " iflogin();";
                        UserInfo ui = new draleviaFactory.UserInfo();
                        eui = ui.GetEUserInfo(Convert.ToInt64(uids));
                        UserReg reg = new UserReg();
                        eu = reg.Getuser(Convert.ToInt64(uids));
                    }
                }
            }
            catch (Exception e)
            {
                // On an error the fields keep whatever was assigned before the throw.
                ErrMessage.WriteErrFile(e, "index");
            }
        }
    }
}
