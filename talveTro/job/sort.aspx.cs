/*
 * On the first, non-post load the job listing page fills ptylist from Post.GetDataTable(0) and dt
 * from GetDataTable(-1). It copies the list title, description and keywords of SEOInfo entry 6
 * into the SEO fields, and any error is logged. GetDataView then narrows dt to one parent for the
 * template.
 */
using System;
using System.Data;
using draleviaFactory;
using BLL;
using Model;
namespace talveTro.job
{
    public class sort : BasePage
    {
        public DataTable ptylist;

        public DataView ptslist = new DataView();
        public DataTable dt;
        public sort()
        {
            Onloadevents = "GetSearchKey('job');";
            if (!ispost)
            {
                try
                {
                    draleviaFactory.Post post = new draleviaFactory.Post();

                    ptylist = post.GetDataTable(0);

                    dt = post.GetDataTable(-1);
                    BLL.SEOInfo info = new BLL.SEOInfo();
                    Model.SEOInfoInfo pageinfo = info.GetSEOInfoInfo(6);
                    this.SEO_title = pageinfo.SO_ListTitle;
                    this.SEO_description = pageinfo.SO_ListDSP;
                    this.SEO_keywords = pageinfo.SO_ListKW;
                    this.SEO_robots = true;
                }
                catch (System.Exception err)
                {
                    ErrMessage.WriteErrFile(err, "index");
                }
            }
        }

        public void GetDataView(string PT_ID)
        {
            // Sets the filter on dt's shared DefaultView, so ptslist always shows the latest PT_ID
            // and each group must be used before the next call. dt is only loaded on a non-post
            // request.
            dt.DefaultView.RowFilter = "P_ParentID=" + PT_ID + "";

            ptslist = dt.DefaultView;
        }
    }
}
