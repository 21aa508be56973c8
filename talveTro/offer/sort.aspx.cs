/*
 * On first load, fetches one category DataTable into ptylist and the full category table into dt.
 * GetDataView then narrows dt to the children of one parent and exposes them as ptslist.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using draleviaFactory;//商务通模块


namespace talveTro.offer
{
    public class sort : BasePage
    {
        public DataTable ptylist = null;  //商机类别 父 类 集合
        public DataTable dt = null;
        public DataView ptslist = new DataView();
        
        public sort()
        {
            Onloadevents = "GetSearchKey('offer');"; //商务通
            // On a postback, or when loading throws, dt stays null, so GetDataView needs a
            // first-load request.
            if (!ispost)
            {
                try
                {
                    ProductType myprotype = new ProductType();
                    ptylist = myprotype.GetDataTable(0, 1);
                    dt = myprotype.GetDataTable(-1);
                }
                catch (Exception err)
                {
                    BLL.ErrMessage.WriteErrFile(err, "index");
                }
            }
        }
        /// <summary>
        /// 取得三级分类数据 集合
        /// </summary>
        /// <param name="PT_ID"></param>
        public void GetDataView(string PT_ID)
        {
            // PT_ID goes into the filter expression as-is, so it must be a numeric string. ptslist
            // is the same shared DefaultView object, so each call replaces the filter that earlier
            // references also see.
            dt.DefaultView.RowFilter = "PT_ParentID=" + PT_ID;
            ptslist = dt.DefaultView;
        }
    }
}
