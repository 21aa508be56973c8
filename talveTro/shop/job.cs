/*
 * Builds a job-posting detail page from the ei_id query value on the first request. It counts a
 * click, loads the posting, its owner's account, grade image and profile, fills SEO fields from a
 * template, and lists the owner's other audited postings. Results land in public fields. An
 * exception anywhere stops the chain, is logged, and leaves later fields at their defaults.
 */
using System;
using System.Data;
namespace talveTro.shop
{
    /// <summary>
    /// 招聘信息
    /// </summary>
    public class job : draleviaFactory.BasePage
    {
        public draleviaFactory.Eengageinfo ei = new draleviaFactory.Eengageinfo();
        public draleviaFactory.EUser eu = new draleviaFactory.EUser();
        public draleviaFactory.EUserInfo eui = new draleviaFactory.EUserInfo();
        public DataTable listinfo = new DataTable();
        
        public string year = "";
        public string gradeimgurl = "";
        public string isshop = "";
        public string jobRequest = "";
        public string linktype = "";
        public Int64 ei_id = 0;
		public job()
		{
            try
            {
                if (!ispost)
                {
                    // Without ei_id nothing loads and every field keeps its empty default.
                    if (draleviaCommon.XYRequest.GetQueryString("ei_id") != "")
                    {
                        // Convert.ToInt64 throws on a non-numeric value, which the outer catch
                        // logs.
                        ei_id = Convert.ToInt64(draleviaCommon.XYRequest.GetQueryString("ei_id"));

                        Onloadevents = "GetClickNum();";
                        draleviaCommon.Function.Updateinfo(" where EI_ID=" + ei_id, "i_engageinfo", "EI_ClickNum");
                        
                        draleviaFactory.Engageinfo fei = new draleviaFactory.Engageinfo();
                        ei = fei.GetDataReaderInfo(Convert.ToInt64(draleviaCommon.XYRequest.GetQueryString("ei_id")),"uv_engage_city_post");
                        jobRequest = draleviaFactory.FiltrateKeyWord.IsLeachKeyWord(ei.U_ID, ei.EI_Request);
                        draleviaFactory.UserReg fer = new draleviaFactory.UserReg();
                        eu = fer.Getuser(ei.U_ID);
                        year = draleviaCommon.Utils.GetYear(eu.U_RegDate, DateTime.Now);
                        BLL.SEOInfo seob = new BLL.SEOInfo();
                        Model.SEOInfoInfo sm = seob.GetSEOInfoInfo(-1);
                        SEO_robots = true;
                        // With no template, only SEO_robots is set and the title, description and
                        // keywords stay as the base page left them.
                        if (sm != null)
                        {
                            SEO_title = ei.EI_Job;
                            // For example, job Sales and template "{keyword} jobs" give
                            // "Sales_Sales jobs", then "_" plus P_Name if matching is on.
                            SEO_title = SEO_title + "_" + sm.SO_InfoTitle.Replace("{keyword}", ei.EI_Job);
                            if (sm.SO_InfoTitleIsMaching) SEO_title = SEO_title + "_" + ei.P_Name;

                            SEO_description = sm.SO_InfoDSP.Replace("{keyword}", ei.EI_Job);
                            if (sm.SO_InfoDSPIsMaching) SEO_description = SEO_description + "_" + ei.P_Name;

                            SEO_keywords = sm.SO_InfoKW.Replace("{keyword}", ei.EI_Job);
                            if (sm.SO_InfoKWIsMaching) SEO_keywords = SEO_keywords + "_" + ei.P_Name;

                        }
                        DataTable dtuglist = new DataTable();
                        dtuglist = draleviaFactory.UserGreadFactory.GetDataTable(" where UG_ID=" + eu.UG_ID, "");
                        if (dtuglist.Rows.Count > 0)
                        {
                            // The URL joins S_URL and At_Path from the first grade row; with no
                            // row it stays empty.
                            gradeimgurl = dtuglist.Rows[0]["S_URL"].ToString() + dtuglist.Rows[0]["At_Path"].ToString();
                        }
                        draleviaFactory.UserInfo fi = new draleviaFactory.UserInfo();
                        eui = fi.GetEUserInfo(ei.U_ID);
                        string whereString = "  where A_IsAudited = 1 and  EI_Puach=1 ";
                        // Only the string form is tested, so the owner filter is added whenever it
                        // is non-empty.
                        if (ei.U_ID.ToString() != "")
                        {
                            whereString = whereString + " and U_ID=" + ei.U_ID.ToString();
                        }
                        if (draleviaCommon.XYRequest.GetQueryString("ei_id") != "")
                        {
                            // This excludes the current posting from the list; for example, ei_id
                            // 42 gives "EI_ID not in (42)".
                            whereString = whereString + " and  EI_ID not in (" + ei_id + ")";
                        }
                        listinfo = draleviaFactory.Engageinfo.GetDatatable(whereString);
                    }
                }
            }
            catch (Exception ex)
            {
                // Fields set before the failure keep their values.
                BLL.ErrMessage.WriteErrFile(ex, "index");
            }		
		}
    }
}
