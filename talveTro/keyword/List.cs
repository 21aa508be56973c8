/*
 * Keyword search result page. On a postback it reads the search term from the form or the query
 * string, loads one page of matching keyword-pricing rows into DT and builds the pager links. A
 * term posted through the form is also stored as a new keyword record with KI_Sign false, while a
 * term in the query string is only searched. GetData builds the query and fills the BasePage
 * paging fields BPageIndex, BPageSize and BPageCount.
 */
using System;
using System.Data;
using draleviaFactory;
using BLL;
using Model;
using draleviaCommon;
namespace talveTro.keyword
{
    public class list:BasePage
    {
        public string keyword = "";
        public DataTable DT = new DataTable();
        public string moneytype="";
        public string NoDataInfo = "";

        public list()
        {
            try
            {
                pagetitle = " 搜索关键字列表 ";
                // moneytype starts empty and is filled by reference for display; the returned flag
                // is kept in ret but nothing reads it here.
                bool ret = WebInfoFactory.GetMoney(ref moneytype);//获得虚拟货币名称

                // On a plain GET nothing is loaded, so DT stays an empty table and keyword stays
                // empty.
                if (!ispost)
                {
                }
                else
                {
                    if (XYRequest.GetFormString("keyword") != "")
                    {
                        keyword = XYRequest.GetFormString("keyword");
                        GetData(keyword);

                        KeywordInfo model = new KeywordInfo();
                        model.KI_Name = keyword;
                        model.KI_Sign = false;
                        Keyword bll = new Keyword();
                        int res = bll.Insert(model);
                    }
                    // This check runs after the form branch. When both values are present, the
                    // query-string term replaces keyword and GetData runs a second time, so DT
                    // ends up with the query-string results.
                    if (XYRequest.GetQueryString("keyword") != "")
                    {
                        keyword = XYRequest.GetQueryString("keyword");
                        GetData(keyword);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrMessage.WriteErrFile(ex, "index");
            }

        }

        public void GetData(string keyword)
        {
            string where, order;
            // Single quotes are doubled so the term stays inside the SQL string literal; for
            // example O'Neil becomes O''Neil. A null keyword becomes an empty string, which
            // matches every name through like '%%'.
            string safeKeyword = keyword == null ? "" : keyword.Replace("'", "''");
            where = " where KI_Name like '%" + safeKeyword + "%' and  '" + DateTime.Now.ToString() + "' between KT_BeginTime  and KT_EndTime ";
            order = " order by KI_ID desc ";
            #region//分页
            if (XYRequest.GetQueryString("pageindex").ToString() != "")
            {
                BPageIndex = Convert.ToInt32(XYRequest.GetQueryString("pageindex").ToString());
            }
            else
            {
                BPageIndex = 1;
            }
            // Pages hold 20 rows. BPageCount receives the total row count for the same filter, and
            // listnonumpage uses it.
            BPageSize = 20;//每页为20行
            BPageCount = Function.GetRows("uv_KeywordTimesInfo", "KT_ID", where);
            // This value replaces the one set above, so GetInt decides the final page index, with
            // a default of 1.
            BPageIndex = XYRequest.GetInt("pageindex", 1);//取得分页的页码默认值为1
            // The keyword is appended to the pager URL so that every page link repeats the same
            // search.
            listnonumpage(BPageIndex, ""+ WebURL +"keyword/list."+Suffix+"?keyword=" + keyword + "&", BPageCount, BPageSize);
            DT = Function.GetPages(BPageSize, BPageIndex, where, order, "uv_KeywordTimesInfo", " KI_Name,KI_SearchNum,KT_BasePrice,KT_EndSign,KT_EndPrice,KT_ID", " KT_ID");
            #endregion
        }
    }
}
