/*
 * Loads machining type rows for M_ID 2 on non-postback requests: ptylist holds the top-level rows
 * (MT_ParentID 0) and dt holds every row, with errors logged under "index". GetDataView then
 * narrows dt to the children of one parent.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using draleviaFactory;
using BLL;

namespace talveTro.machining
{
	/// <summary>
	/// 分类选择
	/// </summary>
    public class sort : BasePage
    {
        public DataTable ptylist;
        public DataTable dt;
        public DataView ptslist = new DataView();
        public sort()
		{
            Onloadevents = "GetSearchKey('machining');";
            if(!ispost)
            {
                try
                {
                    MachiningType mt = new MachiningType();
                    ptylist = mt.GetDataTable(" where MT_ParentID=0 and M_ID=2 ", "");
                    dt = mt.GetDataTable(" where M_ID=2 ", "");
                }
                catch (Exception errs)
                {
                    ErrMessage.WriteErrFile(errs, "index");
                }
            }
		}
        /// <summary>
        /// 分出子行业
        /// </summary>
        /// <param name="PT_ID"></param>
        public void GetDataView(string PT_ID)
        {
            // Rewrites the filter on dt's DefaultView, e.g. PT_ID "5" gives "MT_ParentID=5". Since
            // ptslist refers to that same view, each call replaces the rows an earlier call
            // exposed, and dt must already be loaded.
            dt.DefaultView.RowFilter = "MT_ParentID=" + PT_ID;
            ptslist = dt.DefaultView;
        }
	}
}
