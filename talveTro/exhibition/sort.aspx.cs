/*
 * Loads the show-type tree for module 5 on a first request. ptylist holds only the top-level types
 * (SHT_ParentID 0) and dt holds every type. GetDataView then narrows dt to the children of one
 * parent for display.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using Model;
using draleviaCommon;

namespace talveTro.exhibition
{
    public class sort : draleviaFactory.BasePage
    {
        public DataTable ptylist;
        public DataTable dt;
        public DataView ptslist = new DataView();
        public sort()
        {        
            Onloadevents = "GetSearchKey('exhibition');";

            if (!ispost)
            {
                try
                {

                    ShowType shtpt = new ShowType();
                    ptylist = shtpt.GetDataTable(" where SHT_ParentID=0 and M_ID=5","");
                    dt = shtpt.GetDataTable(" where M_ID=5", "");
                }
                catch (Exception ex)
                {
                    ErrMessage.WriteErrFile(ex,"index");
                }
            }
        }

        public void GetDataView(string itid)
        {
            // The filter goes on dt's shared DefaultView, so each call replaces the previous one,
            // and ptslist from an earlier call shows the latest parent. For example,
            // GetDataView("3") filters on "SHT_ParentID=3". dt is null on a postback, because it
            // is only loaded when ispost is false.
            dt.DefaultView.RowFilter = "SHT_ParentID=" + itid;
            ptslist = dt.DefaultView;
        }

    }
}
