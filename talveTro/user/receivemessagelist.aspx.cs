/*
 * Two member-area pages, both driven from their constructors and both refusing anyone without a
 * U_ID cookie. receivemessagelist lists the messages received by the cookie user, ten per page. It
 * builds a SQL condition on the view uv_RecverManage from form and query filters, and mirrors each
 * filter into the pager URL so later pages keep it. It also deletes selected messages after
 * IdsOwned confirms they all belong to that user. ordermessageinfo lets either party of an order
 * leave a message for the other: its constructor works out the recipient from the order, and
 * ordermessageadd copies the sender's profile into a new message for that recipient.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draleviaCommon;
using BLL;
using lanriLia;
using draleviaFactory;
using Model;

namespace talveTro.user
{
    public class receivemessagelist : BasePage
    {
        #region 参数定义

        /// <summary>
        /// Holds the page of messages that messagelsit loads for rendering.
        /// </summary>
        public DataTable dt;
        /// <summary>
        /// Set to "1" when the user's profile has an empty UI_Name; otherwise it stays empty.
        /// </summary>
        public string ui_name = "";


        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public receivemessagelist()
        {
            // Client script name run on page load.
            Onloadevents = " messageinfo();";
            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                setinfovalue(System.Convert.ToInt64(Utils.GetCookie("U_ID")));

                // A first GET loads the profile flag and the list. A POST is told apart by which
                // submit button value arrives: "查询" filters and "删除" deletes, and any other post
                // just relists.
                if (!XYRequest.IsPost())
                {
                    UserInfo u = new UserInfo();
                    EUserInfo eu = new EUserInfo();
                    eu = u.GetEUserInfo(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // Only the first GET checks the profile, so ui_name stays empty on posts.
                    if (eu.UI_Name.ToString() == "")
                    {
                        ui_name = "1";
                    }
                    pagetitle = "我收到的留言信息";
                    messagelsit();

                }
                else if (XYRequest.GetFormString("msg") == "查询")
                {

                    messagelsit();
                   
                }
                else if (XYRequest.GetFormString("message") == "删除")
                {

                    try
                    {

                        setinfovalue(System.Convert.ToInt64(Utils.GetCookie("U_ID")));

                        string ids = "";
                        // sd_id holds the checked message ids as a comma-separated list; an empty
                        // list does nothing and leaves dt unset.
                        ids =XYRequest.GetFormString("sd_id");
                        if (ids.ToString() != "")
                        {
                            int result = 0;
                            // Deletion runs only when every id belongs to the user; otherwise
                            // result is -1 and the failure message is shown.
                            result = IdsOwned(ids) ? Message.deletes(ids) : -1;
                            if (result > -1)
                            {
                                // On success the page redirects back to the list after five
                                // seconds through a meta refresh.
                                page_err = 1;
                                msgbox_text = "删除成功！\n 系统会在5秒后自动跳转到指定页面！";
                                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/receivemessageList." + Suffix + "\"> ";
                                msgbox_url = "" + WebURL + "user/receivemessageList." + Suffix + "";
                                return;
                            }
                            else
                            {
                                // Failure sets the text and link but not page_err, unlike the
                                // success path.
                                msgbox_text = "删除失败！";
                                msgbox_url = "" + WebURL + "user/receivemessageList." + Suffix + "";
                                return;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrMessage.WriteErrFile(ex, "user");
                    }
                }
                else
                {
                   
                    messagelsit();
                  
                }
            }
            else
            {
                // Anonymous visitors are sent to the login page after five seconds.
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }




        }
        #endregion

        #region 列表
        /// \ <summary>
        /// 列表
        /// \ </summary>
        public void messagelsit()
        {
            try
            {

                // Base URL for pager links; each active filter is appended with "?" for the first
                // and "&" after it.
                string url = WebURL + "user/receivemessagelist." + Suffix + "";
              
                  
                

                // This value is replaced below by XYRequest.GetInt, which falls back to 1.
                if (XYRequest.GetQueryString("PageIndex") != "")
                {
                    BPageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
                }
                else
                {
                    BPageIndex = 1;
                }
                //条件
                string condition = " where  R_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID")) + "";

                // Posted filters: "nokan" filters on M_HasReply and is carried in the URL as
                // "nosee", so the query branch below reapplies it on later pages.
                if (XYRequest.GetFormString("nokan") != "")
                {
                    condition = condition + " and M_HasReply=" + Convert.ToInt32(XYRequest.GetFormString("nokan")) + "";
                    if (url.IndexOf('?') == -1)
                    {
                        url = url + "?nosee=" + XYRequest.GetFormString("nokan") + "";
                    }
                    else
                    {
                        url = url + "&nosee=" + XYRequest.GetFormString("nokan") + "";
                    }
                }

                if (XYRequest.GetFormString("datemes") != "")
                {
                    // "datemes" is a number of months back from now, e.g. 3 keeps messages added
                    // in the last three months.
                    condition = condition + " and M_AddTime  between  '" + DateTime.Now.AddMonths(-Convert.ToInt32(XYRequest.GetFormString("datemes"))) + "' and  '" + DateTime.Now + "'";
                    if (url.IndexOf('?') == -1)
                    {
                        url = url + "?datemes=" + XYRequest.GetFormString("datemes") + "";
                    }
                    else
                    {
                        url = url + "&datemes=" + XYRequest.GetFormString("datemes") + "";
                    }
                }

                if (XYRequest.GetQueryString("type") != "")
                {
                    // Surrounding single quotes are trimmed and inner quotes doubled before the
                    // sender type is placed inside the quoted SQL literal.
                    condition = condition + " and M_SenderType='" + XYRequest.GetQueryString("type").Trim('\'').Replace("'", "''") + "'";
                    if (url.IndexOf('?') == -1)
                    {
                        url = url + "?type=" + XYRequest.GetQueryString("type") + "";
                    }
                    else
                    {
                        url = url + "&type=" + XYRequest.GetQueryString("type") + "";
                    }
                }
                // Query-string copies of the filters, reached from pager links; a non-numeric
                // datemes or nosee throws and is logged.
                if (XYRequest.GetQueryString("datemes") != "")
                {
                    condition = condition + " and M_AddTime  between  '" + DateTime.Now.AddMonths(-Convert.ToInt32(XYRequest.GetQueryString("datemes"))) + "' and  '" + DateTime.Now + "'";
                    if (url.IndexOf('?') == -1)
                    {
                        url = url + "?datemes=" + XYRequest.GetQueryString("datemes") + "";
                    }
                    else
                    {
                        url = url + "&datemes=" + XYRequest.GetQueryString("datemes") + "";
                    }
                }
                if (XYRequest.GetQueryString("nosee") != "")
                {
                    condition = condition + " and M_HasReply=" + Convert.ToInt32(XYRequest.GetQueryString("nosee")) + "";
                    if (url.IndexOf('?') == -1)
                    {
                        url = url + "?nosee=" + XYRequest.GetQueryString("nosee") + "";
                    }
                    else
                    {
                        url = url + "&nosee=" + XYRequest.GetQueryString("nosee") + "";
                    }
                }
                // The page size must be set before FPage and GetPages, which both use it.
                BPageSize = 10;
                // Count uses the same condition as the data query, so the pager matches the
                // filtered rows.
                Count = Function.GetRows(" uv_RecverManage ", "M_ID", condition);
                BPageIndex = XYRequest.GetInt("PageIndex", 1);
                // Builds the pager from the filtered URL, so every page link keeps the active
                // filters.
                FPage(BPageIndex, url, Count, BPageSize);


                //结果
               dt = Function.GetPages(BPageSize, BPageIndex, condition, " order by M_AddTime  desc ", " uv_RecverManage ", "M_ID, Title,M_AddTime,M_HasReply,type,UR_ID,M_Title,U_ID,M_UserName,M_CompanyName,type,S_URL,At_Path", " M_ID ");
            }
            catch (Exception ex)
            {
                // On failure dt remains null.
                ErrMessage.WriteErrFile(ex, "user");
            }
        }
        #endregion

        /// <summary>
        /// Checks that every id is numeric and belongs to the cookie user before a delete.
        /// </summary>
        private bool IdsOwned(string ids)
        {
            string[] parts = ids.Split(',');
            foreach (string p in parts)
            {
                long n;
                // Any blank or non-numeric entry, e.g. "4,,7", rejects the whole list before it is
                // put into SQL.
                if (!long.TryParse(p.Trim(), out n)) return false;
            }
            string condition = " where  R_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID")) + " and M_ID in (" + ids + ")";
            // Passes only when the count of matching owned rows equals the number of ids, so a
            // foreign id or a repeated id such as "5,5" fails.
            return Convert.ToInt64(Function.GetRows(" uv_RecverManage ", "M_ID", condition)) == parts.Length;
        }
    }

    /// <summary>
    /// Lets a buyer or seller of one order leave a message for the other party; of_id names the
    /// order.
    /// </summary>
    public class ordermessageinfo : BasePage
    {
        #region 参数定义

        /// <summary>
        /// Label of the recipient's role, "卖家" (seller) or "买家" (buyer), used in the title.
        /// </summary>
        public string bargaining = "";
        public string ui_name = "";
        public string Title = "";
        /// <summary>
        /// Recipient user id, set by the constructor and read by ordermessageadd as UR_ID.
        /// </summary>
        public long RU_ID = 0;


        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ordermessageinfo()
        {
            Onloadevents = " orderforminfo();";
            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                if (XYRequest.GetQueryString("of_id") != "")
                {
                    
                    setinfovalue(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                    o_OrderForm o = new o_OrderForm();
                    BLL.OrderForm of = new BLL.OrderForm();
                    // The order is loaded before any post is handled, so the recipient is always
                    // known before ordermessageadd runs.
                    o = of.GetDataReader(System.Convert.ToInt64(XYRequest.GetQueryString("of_id")));
                    // The customer check comes first, so a user who is both customer and OF_UID
                    // writes to the seller, i.e. to themself.
                    if (o.Customer_ID == System.Convert.ToInt64(Utils.GetCookie("U_ID")))
                    {
                        bargaining = "卖家";
                        pagetitle = "给卖家留言";
                        Title = "订单编号" + o.OF_Code + "---" + bargaining + "留言";
                        RU_ID = o.OF_UID;
                    }
                    else if (o.OF_UID == System.Convert.ToInt64(Utils.GetCookie("U_ID")))
                    {
                        bargaining = "买家";
                        pagetitle = "给买家留言";
                        Title = "订单编号" + o.OF_Code + "---" + bargaining + "留言";
                        RU_ID = o.Customer_ID;
                    }
                    else
                    {
                        // A user who is neither party gets the error redirect, and any posted
                        // message is ignored.
                        page_err = 1;
                        msgbox_text = "<a href=\"" + WebURL + "user/index." + Suffix + "\">请检查数据！</a>";
                        meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/index." + Suffix + "\"> ";
                        return;
                    }
                    if (XYRequest.IsPost())
                    {
                        // A POST saves the message and skips the profile-name check.
                        ordermessageadd();
                    }
                    else 
                    {
                        UserInfo u = new UserInfo();
                        EUserInfo eu = new EUserInfo();
                        eu = u.GetEUserInfo(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                        if (eu.UI_Name.ToString() == "")
                        {
                            ui_name = "1";
                        }
                     }
                }
                else
                {
                  
                    // Without of_id the page only shows the error link back to the member index.
                    page_err = 1;
                    msgbox_text = "<a href=\"" + WebURL + "user/index." + Suffix + "\">请检查数据！</a>";
                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/index." + Suffix + "\"> ";
                }
            }
            else
            {
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }


            
          
        }
        #endregion

        #region 方法

        /// <summary>
        /// Builds and saves the message; it relies on RU_ID already set by the constructor.
        /// </summary>
        private void ordermessageadd()
        {
            try
            {
                
                EMessage eu = new EMessage();
              
                Message m = new Message();


                

                EUserInfo eur = new EUserInfo();
                UserInfo ur = new UserInfo();

                // The sender's contact, fax, area and company details are copied from the stored
                // profile, not taken from the form.
                eur = ur.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID").ToString()));

                eu.M_UserName =eur.UI_LinkMan;
                eu.M_FFHM = eur.UI_FJiHao.ToString();
                eu.M_FGH = eur.UI_FaxGuoBao;
                eu.M_FHM = eur.UI_FHaoMa.ToString();
                eu.M_FQH = eur.UI_Fax;
                eu.M_PFHao = eur.UI_LinkFenJiHao.ToString();
                eu.M_PHMa = eur.UI_LinkCard.ToString();
                eu.M_Phone = eur.UI_LinkTelephone;
                eu.M_PQHao = eur.UI_LinkQuHao;
                eu.M_Moblie =eur.UI_Mobil.ToString();
                eu.M_Adress =eur.UI_Area.ToString();
                eu.M_Email = eur.UI_Email.ToString();
                eu.M_HasReply = false;
                eu.Province_ID = eur.Province_ID;
                eu.C_ID = eur.C_ID;
                eu.U_ID = eur.U_ID;
                // Only the title and body come from the posted form.
                eu.M_Content = XYRequest.GetFormString("admincontent");
                eu.M_Title = XYRequest.GetFormString("messtitle");
                eu.M_RecverType = "";
                eu.M_UserType = false;
                eu.M_CompanyName = eur.UI_Name.ToString();
                // Sender type "user" is the value the received-list page can filter on through
                // M_SenderType.
                eu.M_SenderType = "user";
                // The recipient chosen in the constructor.
                eu.UR_ID = RU_ID;
                eu.Area_ID = eur.Area_ID;
                eu.ClickNum = 1;
                eu.M_RTitle = "";
                eu.M_Sex = eur.UI_Sex;
                eu.M_Restore = false;
                eu.M_RContent = "";
                int result = 0;
                int outmesid = 0;
                    // outmesid receives the new message id through the ref parameter.
                    result = m.Add(eu, ref outmesid);
                    // Success sends the user to the member index after five seconds.
                    if (result > -1)
                    {
                        page_err = 1;
                        msgbox_text = "留言成功！\n 系统会在5秒后自动跳转到指定页面！";
                        meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/index." + Suffix + "\"> ";
                        msgbox_url = "" + WebURL + "user/index." + Suffix + "";
                    }
                    else
                    {
                        // On failure the return link points to ordermessageinfo without an of_id.
                        page_err = 1;
                        msgbox_text = "留言失败！";
                        msgbox_url = "" + WebURL + "user/ordermessageinfo."+Suffix+"";
                    }
            

            }

            catch (Exception ex)
            {
                ErrMessage.WriteErrFile(ex, "user");
            }
        }
        #endregion
    }
}
