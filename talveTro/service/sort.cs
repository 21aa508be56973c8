/*
 * Loads the service category tree for the service sort page and lets the markup list child
 * categories under each parent. On a first request, the constructor loads top-level categories and
 * the full category set of M_ID 4 into two tables. GetDataView then filters the full table by a
 * parent id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Model;
using draleviaFactory;
using draleviaCommon;
using BLL;

namespace talveTro.service
{
    /// <summary>
    /// sort 的摘要说明
    /// </summary>
    public class sort : draleviaFactory.BasePage
    {
        public DataTable ptylist;
        public DataTable dt;
        public DataView ptslist = new DataView();
        public sort()
        {
            this.Onloadevents = "GetSearchKey('service');";
            // On a postback neither table is loaded, so dt stays null.
            if (!ispost)
            {
                try
                {
                    ServiceType stbll = new ServiceType();
                    ptylist = stbll.GetDataTable(" where ST_ParentID=0 and M_ID=4", "");
                    dt = stbll.GetDataTable(" where M_ID=4", "");
                }
                catch (Exception Exp)
                {
                    ErrMessage.WriteErrFile(Exp, "index");
                }
            }
        }
        /// <summary>
        /// Requires dt from a first-request load. For itid "7" the filter becomes "ST_ParentID=7".
        /// ptslist is the table's single DefaultView, so each call re-filters any view handed out
        /// earlier.
        /// </summary>
        public void GetDataView(string itid)
        {
            dt.DefaultView.RowFilter = "ST_ParentID=" + itid;
            ptslist = dt.DefaultView;
        }
    }
}
