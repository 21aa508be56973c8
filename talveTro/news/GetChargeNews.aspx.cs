/*
 * Answers an AJAX-style query about paid news articles by writing a short "$"-separated status
 * string to the response, all from inside the page constructor. The query-string "type" picks the
 * branch: 0 asks whether the cookie user has already paid for an article and, if not, what it
 * costs; 1 makes the purchase. Both branches call ChargeNews.GetIsCharged first, which returns a
 * status code and fills the two amount fields through ref parameters. The purchase branch then
 * either records a free read or debits the user through ConsumeUpdateMoney. Any exception is
 * logged, and nothing is written.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draleviaCommon;
using BLL;
using Model;
using lanriLia;
using draleviaFactory;

namespace talveTro.news
{
    public class GetChargeNews : BasePage
    {
        #region 参数定义
        /// <summary>
        /// Filled while the constructor runs; the two consume fields receive the article prices
        /// through GetIsCharged's ref parameters.
        /// </summary>
        public long ns_id;
        public int cnconsumewebmoney;
        public int cnconsumemoney;
        public short cn_visitpopedom;
        public long u_id;
        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetChargeNews()
        {
            ns_id = 0;
            cn_visitpopedom = 0;
            u_id = 0;
            try
            {
                // Collects the whole reply; an absent or unrecognised "type" leaves it empty, so
                // an empty body is written.
                string err = "";
                ChargeNewsSet chnewsset = new ChargeNewsSet();
                ChargeNews chnews = new ChargeNews();

                //type=0  收费阅读所需的金额
                //type=1  购买阅读
                if (System.Web.HttpContext.Current.Request.QueryString["type"] != null)
                {
                    // A non-numeric "type" makes Convert throw, which sends control to the catch,
                    // so no reply is written.
                    if (System.Convert.ToInt32(System.Web.HttpContext.Current.Request.QueryString["type"]) == 0)//取要会员要消费的金额数
                    {
                        if (System.Web.HttpContext.Current.Request.QueryString["nsid"] != null)
                        {
                            ns_id = System.Convert.ToInt64(System.Web.HttpContext.Current.Request.QueryString["nsid"].ToString());

                            // Without a login cookie u_id stays 0 and is still passed to
                            // GetIsCharged.
                            if (!object.Equals("", Utils.GetCookie("U_ID").ToString()))
                                u_id = System.Convert.ToInt64(Utils.GetCookie("U_ID").ToString());

                            int res = chnews.GetIsCharged(u_id, ns_id, ref cnconsumewebmoney, ref cnconsumemoney);
                            if (res < 0)
                            {
                                // Negative codes: -3 gives "err$0", -2 gives "err$-2", and any
                                // other negative code gives "ok$0".
                                if (res == -3) err = err + "err$0";
                                else if (res == -2) err = err + "err$-2";
                                else
                                {
                                    err = err + "ok$0";

                                }

                            }
                            else if (res > 0)
                            {
                                err = err + "ok$1";

                            }
                            else
                            {
                                // A zero result returns both prices, e.g. webmoney 5 and money 2
                                // give "err$-1$5$2".
                                err = err + "err$-1$" + cnconsumewebmoney + "$" + cnconsumemoney + "";
                            }
                        }
                        else
                        {
                            err = err + "err$-3";
                        }

                    }
                    else if (System.Convert.ToInt32(System.Web.HttpContext.Current.Request.QueryString["type"]) == 1)//买阅读文章
                    {
                        // Here the article id is read from "ns_id", while type 0 reads "nsid"; a
                        // missing cookie or id gives "err$-3".
                        if (Utils.GetCookie("U_ID").ToString() != "" && System.Web.HttpContext.Current.Request.QueryString["ns_id"] != null)
                        {
                            u_id = System.Convert.ToInt64(Utils.GetCookie("U_ID").ToString());
                            ns_id = System.Convert.ToInt64(System.Web.HttpContext.Current.Request.QueryString["ns_id"].ToString());
                            if (!string.IsNullOrEmpty(System.Web.HttpContext.Current.Request.QueryString["webmoney"]) && !string.IsNullOrEmpty(System.Web.HttpContext.Current.Request.QueryString["money"]))
                            {
                                // The amounts are reset and then taken from GetIsCharged, so the
                                // debit uses the stored prices; the webmoney and money query
                                // values only have to be present.
                                cnconsumewebmoney = 0;
                                cnconsumemoney = 0;
                                int chargeres = chnews.GetIsCharged(u_id, ns_id, ref cnconsumewebmoney, ref cnconsumemoney);
                                ChargeNewsInfo cncinfo = new ChargeNewsInfo();
                                // For -3 or -2 the same "err$0" is returned as when the query
                                // amounts are missing.
                                if (chargeres == -3 || chargeres == -2)
                                {
                                    err = err + "err$0";
                                }
                                else if (cnconsumemoney == 0 && cnconsumewebmoney == 0)
                                {
                                    // When both prices are zero, only a ChargeNewsInfo row linking
                                    // user and article is inserted, with no debit.
                                    cncinfo.U_ID = u_id;
                                    cncinfo.NS_ID = ns_id;
                                    int re = chnews.Insert(cncinfo);
                                    if (re >= 0)
                                        err = err + "ok$0";
                                    else
                                        err = err + "err$1";
                                }
                                else
                                {
                                    decimal cnewmon = System.Convert.ToDecimal(cnconsumewebmoney);
                                    decimal cnmoney = System.Convert.ToDecimal(cnconsumemoney);
                                    // A non-negative result gives "ok$1", -1 gives "err$-1", and
                                    // any other failure gives "err$1".
                                    int res = chnews.ConsumeUpdateMoney(u_id, ns_id, cnewmon, cnmoney);
                                    if (res >= 0)
                                        err = err + "ok$1";
                                    else if (res == -1)
                                        err = err + "err$-1";
                                    else
                                        err = err + "err$1";
                                }
                            }
                            else
                            {
                                err = err + "err$0";
                            }
                        }
                        else
                            err = err + "err$-3";
                    }

                }
                // Runs only when no exception was thrown.
                System.Web.HttpContext.Current.Response.Write(err);

            }
            catch (Exception ex)
            {
                ErrMessage.WriteErrFile(ex);
            }

        }
        #endregion


    }
}
