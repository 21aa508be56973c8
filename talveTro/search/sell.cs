/*
 * Builds the detail page for one published item, choosing its kind from the flag query value:
 * offer, machining, investment or service. Each branch loads the latest system messages of a
 * matching type, the item's extra image attachments and the item itself, then derives SEO text, an
 * inquiry title and the custom field markup from it. A missing infoid, an unknown flag or an
 * absent item sets page_err to 1. When an item is found, its owner id goes into uids, and that
 * value later drives loading the owner's profile and account. All of this runs only on a non-post
 * request, and any exception is logged under "index" instead of surfacing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using BLL;
using draleviaFactory;
using draleviaCommon;

namespace talveTro.search
{
    public class sell : BasePage
    {
        /// <summary>
        /// Latest system messages of the branch's type; stays null when WI_MessNum is empty or no
        /// branch runs.
        /// </summary>
        public DataTable dtm;
        /// <summary>
        /// The infoid query text exactly as given, kept for the template.
        /// </summary>
        public string infoid = "";
        public string ghao = "+86";
        /// <summary>
        /// Owner id of the loaded item as text; while empty, the owner lookup after the switch is
        /// skipped.
        /// </summary>
        public string uids = "";
        public ESupply es = new ESupply(); //供应信息实体
        public EDemand ed = new EDemand(); //采购信息实体
        public EInviteBusinessmanInfo ibi = new EInviteBusinessmanInfo(); //招商信息实体
        public EsrviecInfo esi = new EsrviecInfo(); //供应服务实体
        public EUserInfo eui = new EUserInfo(); //用户详细信息实体
        public EUser eu = new EUser(); //会员用户实体
        /// <summary>
        /// Extra image attachments of the item; it starts as an empty table so the template can
        /// read it even when no branch fills it.
        /// </summary>
        public DataTable dtimg = new DataTable();
        /// <summary>
        /// Inquiry subject offered to a visitor, built from the site name and the owner-filtered
        /// item title.
        /// </summary>
        public string titleinfo = "";
        /// <summary>
        /// Custom field markup for the item's category; stays empty when the item has P_ID 0.
        /// </summary>
        public string strfiled = "";
        public string offerurl = "";
        /// <summary>
        /// Holds the flag text of the branch that ran; linkmodule holds the matching
        /// "sell"-prefixed module name.
        /// </summary>
        public string moduleflag = "";
        public string linkmodule = "";

        public sell()
        {            
            try
            {
                BLL.SEOInfo ssi = new BLL.SEOInfo();
                // Site settings table; every branch reads WI_MessNum from its first row, so the
                // table must hold at least one row or the indexing throws into the outer catch.
                DataTable webdt = WebInfoFactory.GetWebInfo();//读取网站基本信息
                // Set before the post check, so the robots flag is true for every request to this
                // page.
                SEO_robots = true;
                if (!ispost)
                {
                    SysMessage sm = new SysMessage(); //系统信息实体
                    // The flag chooses the content kind, and the numbers 1 to 4 used below for
                    // message type, SEO record and field lookup follow the same order: offer,
                    // machining, investment, service.
                    switch (XYRequest.GetQueryString("flag"))
                    {
                        case "offer":
                           // An empty WI_MessNum skips the message list; otherwise its text is
                           // parsed as the row count, so a non-numeric value throws and the outer
                           // catch logs it.
                           if (webdt.Rows[0]["WI_MessNum"].ToString() != "")
                        {
                            dtm = Function.GetDataTableForTop(System.Convert.ToInt32(webdt.Rows[0]["WI_MessNum"].ToString()), "SM_Title,SM_ID,SM_Type", "u_sysmessage", " where SM_Type=1", "");
                        }

                        moduleflag = "offer";
                        linkmodule = "selloffer";
                        // Without an infoid the page is flagged as an error and nothing else
                        // loads.
                        if (XYRequest.GetQueryString("infoid") != "")
                        {
                            infoid = XYRequest.GetQueryString("infoid");
                            // infoid is converted to Int64 before it goes into the filter, so
                            // non-numeric text throws here; only attachments of i_Supply with
                            // At_Index above 1 are kept.
                            dtimg = Function.GetDataTable(" where DescTabID=" + System.Convert.ToInt64(XYRequest.GetQueryString("infoid")) + " and DescTabName='i_Supply' and At_Index > 1 ", " ", "uv_Attachment");
                            Supply supply = new Supply();//实例化供应信息类供调用
                            // SEO record 1 holds the templates for offer items; when it is null
                            // the SEO fields keep their values while the item, inquiry title and
                            // fields still load.
                            Model.SEOInfoInfo ssie = ssi.GetSEOInfoInfo(1);
                            es = supply.GetDataReader(System.Convert.ToInt64(XYRequest.GetQueryString("infoid")));
                            if (es != null)
                            {
                                uids = es.U_ID.ToString();
                                if (ssie != null)
                                {
                                    // The title is the item title followed by the filled template.
                                    // Example: SD_Title "Steel pipe", SO_InfoTitle "{keyword}
                                    // price" and PT_Name "Metals", with matching on, give "Steel
                                    // pipe_Steel pipe price_Metals".
                                    SEO_title = es.SD_Title;
                                    SEO_title = SEO_title + "_" + ssie.SO_InfoTitle.Replace("{keyword}", es.SD_Title);
                                    if (ssie.SO_InfoTitleIsMaching) SEO_title = SEO_title + "_" + es.PT_Name;
                                    SEO_description = ssie.SO_InfoDSP.Replace("{keyword}", es.SD_Title);
                                    if (ssie.SO_InfoDSPIsMaching) SEO_description = SEO_description + "_" + es.PT_Name;
                                    // Keywords fill {keyword} with the category name PT_Name, not
                                    // the title. With the template "{keyword} wholesale" and
                                    // matching on, the result is "Metals wholesale_Metals".
                                    SEO_keywords = ssie.SO_InfoKW.Replace("{keyword}", es.PT_Name);
                                    if (ssie.SO_InfoKWIsMaching) SEO_keywords = SEO_keywords + "_" + es.PT_Name;
                                }
                                // The item title passes through FiltrateKeyWord together with the
                                // owner id before it appears in the inquiry line.
                                titleinfo = "我对您在" + webname + "发布的“" + FiltrateKeyWord.IsLeachKeyWord(es.U_ID, es.SD_Title.ToString()) + "”很感兴趣";
                                // P_ID 0 means the item has no custom fields; otherwise the
                                // category id, the kind number 1 and P_ID select the field markup.
                                if (es.P_ID != 0)
                                {
                                    strfiled = GetFiledInnerHTML(es.PT_ID, 1, es.P_ID);
                                }
                            }
                            else
                            {
                                // The id was well formed, but no item came back for it.
                                page_err = 1;
                            }
                        }
                        else
                        {
                            page_err = 1;
                        }
               break;
                        // Repeats the offer steps with message type 2, SEO record 2, the i_Demand
                        // attachments and the MT_ category fields of the demand entity.
                        case "machining":
                          if (webdt.Rows[0]["WI_MessNum"].ToString() != "")
                        {
                            dtm = Function.GetDataTableForTop(System.Convert.ToInt32(webdt.Rows[0]["WI_MessNum"].ToString()), "SM_Title,SM_ID,SM_Type", "u_sysmessage", " where SM_Type=2", "");
                        }

                        moduleflag = "machining";
                        linkmodule = "sellmachining";
                        if (XYRequest.GetQueryString("infoid") != "")
                        {
                            infoid = XYRequest.GetQueryString("infoid");
                            dtimg = Function.GetDataTable(" where DescTabID=" + System.Convert.ToInt64(XYRequest.GetQueryString("infoid")) + " and DescTabName='i_Demand' and At_Index > 1 ", " ", "uv_Attachment");
                            Model.SEOInfoInfo ssie = ssi.GetSEOInfoInfo(2);
                            Demand demand = new Demand();//实例化需求信息类供调用
                            // The demand lookup also parses infoid as Int64, matching the
                            // attachment query above.
                            ed = demand.GetDataReader(System.Convert.ToInt64(XYRequest.GetQueryString("infoid")));
                            if (ed != null)
                            {
                                uids = ed.U_ID.ToString();
                                if (ssie != null)
                                {
                                    SEO_title = ed.SD_Title;
                                    SEO_title = SEO_title + "_" + ssie.SO_InfoTitle.Replace("{keyword}", ed.SD_Title);
                                    if (ssie.SO_InfoTitleIsMaching) SEO_title = SEO_title + "_" + ed.MT_Name;
                                    SEO_description = ssie.SO_InfoDSP.Replace("{keyword}", ed.SD_Title);
                                    if (ssie.SO_InfoDSPIsMaching) SEO_description = SEO_description + "_" + ed.MT_Name;
                                    SEO_keywords = ssie.SO_InfoKW.Replace("{keyword}", ed.MT_Name);
                                    if (ssie.SO_InfoKWIsMaching) SEO_keywords = SEO_keywords + "_" + ed.MT_Name;
                                }
                                titleinfo = "我对您在" + webname + "发布的“" + FiltrateKeyWord.IsLeachKeyWord(ed.U_ID, ed.SD_Title.ToString()) + "”很感兴趣";
                                if (ed.P_ID != 0)
                                {
                                    strfiled = GetFiledInnerHTML(ed.MT_ID, 2, ed.P_ID);
                                }
                            }
                            else
                            {
                                page_err = 1;
                            }
                        }
                        else
                        {
                            page_err = 1;
                        }
               break;
                        // Repeats the same steps with type 3, the i_InviteBusinessmaninfo
                        // attachments and the IT_ category fields; the title comes from IBI_Title.
                        case "investment":
                           if (webdt.Rows[0]["WI_MessNum"].ToString() != "")
                        {
                            dtm = Function.GetDataTableForTop(System.Convert.ToInt32(webdt.Rows[0]["WI_MessNum"].ToString()), "SM_Title,SM_ID,SM_Type", "u_sysmessage", " where SM_Type=3", "");
                        }

                        moduleflag = "investment";
                        linkmodule = "sellinvestment";
                        if (XYRequest.GetQueryString("infoid") != "")
                        {
                            infoid = XYRequest.GetQueryString("infoid");
                            dtimg = Function.GetDataTable(" where DescTabID=" + System.Convert.ToInt64(XYRequest.GetQueryString("infoid")) + " and DescTabName='i_InviteBusinessmaninfo' and At_Index > 1 ", " ", "uv_Attachment");
                            Model.SEOInfoInfo ssie = ssi.GetSEOInfoInfo(3);
                            // This lookup parses infoid as Int32. An id that fits Int64 for the
                            // attachment query but exceeds the Int32 range throws here and is
                            // logged, leaving dtimg already filled.
                            ibi = InviteBusinessmanInfo.GetEntity(Convert.ToInt32(XYRequest.GetQueryString("infoid")));//调用招商信息
                            if (ibi != null)
                            {
                                uids = ibi.U_ID.ToString();
                                if (ssie != null)
                                {
                                    SEO_title = ibi.IBI_Title;
                                    SEO_title = SEO_title + "_" + ssie.SO_InfoTitle.Replace("{keyword}", ibi.IBI_Title);
                                    if (ssie.SO_InfoTitleIsMaching) SEO_title = SEO_title + "_" + ibi.IT_Name;
                                    SEO_description = ssie.SO_InfoDSP.Replace("{keyword}", ibi.IBI_Title);
                                    if (ssie.SO_InfoDSPIsMaching) SEO_description = SEO_description + "_" + ibi.IT_Name;
                                    // As in the other branches, keywords use the category name
                                    // IT_Name for {keyword}, while title and description use the
                                    // item title.
                                    SEO_keywords = ssie.SO_InfoKW.Replace("{keyword}", ibi.IT_Name);
                                    if (ssie.SO_InfoKWIsMaching) SEO_keywords = SEO_keywords + "_" + ibi.IT_Name;
                                }
                                titleinfo = "我对您在" + webname + "发布的“" + FiltrateKeyWord.IsLeachKeyWord(ibi.U_ID, ibi.IBI_Title.ToString()) + "”很感兴趣";
                                if (ibi.P_ID != 0)
                                {
                                    strfiled = GetFiledInnerHTML(ibi.IT_ID, 3, ibi.P_ID);
                                }
                            }
                            else
                            {
                                page_err = 1;
                            }
                        }
                        else
                        { page_err = 1;}
               break;
                        // Service items use type 4, SEO record 4, the i_ServiceInfo attachments
                        // and the ST_ category fields; the title field is S_Title.
                        case "service":
                             if (webdt.Rows[0]["WI_MessNum"].ToString() != "")
                        {
                            dtm = Function.GetDataTableForTop(System.Convert.ToInt32(webdt.Rows[0]["WI_MessNum"].ToString()), "SM_Title,SM_ID,SM_Type", "u_sysmessage", " where SM_Type=4", "");
                        }

                        moduleflag = "service";
                        linkmodule = "sellservice";
                        if (XYRequest.GetQueryString("infoid") != "")
                        {
                            infoid = XYRequest.GetQueryString("infoid");
                            dtimg = Function.GetDataTable(" where DescTabID=" + System.Convert.ToInt64(XYRequest.GetQueryString("infoid")) + " and DescTabName='i_ServiceInfo' and At_Index > 1 ", " ", "uv_Attachment");
                            Model.SEOInfoInfo ssie = ssi.GetSEOInfoInfo(4);
                            esi = ServiceInfo.getdatareader(System.Convert.ToInt64(XYRequest.GetQueryString("infoid")));//获取服务信息
                            if (esi != null)
                            {
                                uids = esi.U_ID.ToString();
                                if (ssie != null)
                                {
                                    SEO_title = esi.S_Title;
                                    SEO_title = SEO_title + "_" + ssie.SO_InfoTitle.Replace("{keyword}", esi.S_Title);
                                    if (ssie.SO_InfoTitleIsMaching) SEO_title = SEO_title + "_" + esi.ST_Name;
                                    SEO_description = ssie.SO_InfoDSP.Replace("{keyword}", esi.S_Title);
                                    if (ssie.SO_InfoDSPIsMaching) SEO_description = SEO_description + "_" + esi.ST_Name;
                                    SEO_keywords = ssie.SO_InfoKW.Replace("{keyword}", esi.ST_Name);
                                    if (ssie.SO_InfoKWIsMaching) SEO_keywords = SEO_keywords + "_" + esi.ST_Name;
                                }
                                titleinfo = "我对您在" + webname + "发布的“" + FiltrateKeyWord.IsLeachKeyWord(esi.U_ID, esi.S_Title.ToString()) + "”很感兴趣";
                                if (esi.P_ID != 0)
                                {
                                    // The kind number 4 passed here keeps the field lookup aligned
                                    // with the service category id ST_ID.
                                    strfiled = GetFiledInnerHTML(esi.ST_ID, 4, esi.P_ID);
                                }
                            }
                            else
                            {
                                page_err = 1;
                            }
                        }
                        else
                        {
                            page_err = 1;
                        }
                       

                        break;
                    
                    // Any other flag, including a missing one, only sets page_err; uids stays
                    // empty, so no owner is loaded.
                    default:
                            page_err = 1;
                            break;
                    }
                    // Runs for whichever branch found its item: the load script becomes
                    // GetClickNum, and the owner's profile and account are both fetched by the
                    // numeric owner id.
                    if (uids != "")
                    {
                        Onloadevents = "GetClickNum();";

                        UserInfo ui = new UserInfo();
                        eui = ui.GetEUserInfo(Convert.ToInt64(uids));
                        UserReg reg = new UserReg();
                        eu = reg.Getuser(Convert.ToInt64(uids));
                    }
                }
            }
            catch (System.Exception E)
            {
                // The log entry is tagged "index". Fields keep whatever values they had reached,
                // so after an exception the template may see a partly filled page without page_err
                // set.
                BLL.ErrMessage.WriteErrFile(E, "index");
            }
        }
    }


}
