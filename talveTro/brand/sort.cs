/*
 * Loads product types for a brand sorting page, but only when the request is not a post back.
 * ptylist holds the result of GetDataTable(0, 1), and dt holds the full GetDataTable(-1) table. A
 * template can then call GetDataView once per parent type to list its children.
 */
using System;
using System.Data;
using draleviaCommon;
using draleviaFactory;
namespace talveTro.brand
{
    public class sort : draleviaFactory.BasePage
    {
        public sort()
        {
            Onloadevents = "GetSearchKey('brand');";
            if (!ispost)
            {
                try
                {
                    draleviaFactory.ProductType PT = new draleviaFactory.ProductType();
                    ptylist = PT.GetDataTable(0, 1);
                    dt = PT.GetDataTable(-1);
                }
                catch (Exception exc)
                {
                    BLL.ErrMessage.WriteErrFile(exc, "index");
                }
            }
        }
        /// <summary>
        /// Depends on dt having been filled by the constructor.
        /// </summary>
        public void GetDataView(string PT_ID)
        {
            // Every call reuses the same DefaultView. Each call therefore replaces the previous
            // filter, and ptslist always refers to that one shared view.
            dt.DefaultView.RowFilter = "PT_ParentID=" + PT_ID;
            ptslist = dt.DefaultView;
        }

        public System.Data.DataTable ptylist;
        public DataTable dt;
        public DataView ptslist = new DataView();


    }
}
