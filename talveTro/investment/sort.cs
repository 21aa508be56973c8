/*
 * Loads investment categories for module 3 on the first request: top-level ones into ptylist and
 * all of them into dt. GetDataView then narrows dt to the children of one parent.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace talveTro.investment
{
    public class sort : draleviaFactory.BasePage
    {
        public DataTable ptylist;
        public DataView ptslist = new DataView();
        public DataTable dt;

        public sort()
		{
            Onloadevents = "GetSearchKey('investment');";
			if (!ispost)
			{
                try
                {
                    BLL.InviteBusinessType pb = new BLL.InviteBusinessType();
                    ptylist = pb.GetDataTable(" where IT_ParentID=0 and M_ID=3", "");
                    dt = pb.GetDataTable(" where M_ID=3", "");
                }
                catch (Exception ex)
                {
                    // On failure the error is logged and ptylist and dt stay null.
                    BLL.ErrMessage.WriteErrFile(ex, "index");
                }
			}
		}
        /// <summary>
        /// The filter is set on dt's shared DefaultView, so each call replaces the previous one;
        /// for example, itid 5 keeps rows with IT_ParentID=5.
        /// </summary>
        public void GetDataView(string itid)
        {
            dt.DefaultView.RowFilter = "IT_ParentID=" + itid;
            ptslist = dt.DefaultView;
        }
    }
}
