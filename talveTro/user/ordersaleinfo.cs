/*
 * Lets a seller view and act on one of their own sales orders, and all of the work runs from the
 * constructor. A GET with OF_ID loads the order and checks its OF_UID against the U_ID cookie. It
 * then fills public fields for the template: the supply record, the buyer's profile and account, a
 * joined phone string, freight and payment labels, and the goods total. A POST branches on the
 * type query value. With no type, update edits price, number, carriage and the payment flags while
 * the order state is 1 or 2. A type of 3 or 4 makes updatetype move the state to 4 or 5. Each
 * state change that succeeds sends an email and a message through orderbuyinfo, and every outcome
 * sets page_err with text or a link back to the sale list.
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
using draleviaFactory;

namespace talveTro.user
{
    /// <summary>
    /// ordersaleinfo 的摘要说明：卖家修改订单（运费、单价、数量），确认收款，确认发货
    /// </summary>
    public class ordersaleinfo : BasePage
    {
        //用户供应资料
        public ESupply es = new ESupply();
        //买家 user info
        public EUserInfo euii = new EUserInfo();
        //买家 user
        public EUser eu = new EUser();
        //orderform
        public Model.o_OrderForm euid = new Model.o_OrderForm();
        //付款方式
        public string CBear = "";
        /// <summary>
        /// Set only when the buyer bears the freight, to either pay-on-delivery or
        /// ship-after-payment; otherwise it stays empty.
        /// </summary>
        public string CBegin = "";
        //tephone
        public string tephone = "";
        //总值
        public decimal allgoods;
        /// <summary>
        /// Becomes "1" when the logged-in user's UI_Name is empty, and otherwise stays empty.
        /// </summary>
        public string ui_name = "";

        public ordersaleinfo()
        {
            try
            {
                pagetitle = "修改订单";
                Onloadevents = "orderforminfo();";
                // No return follows, so a GET goes on, and Convert.ToInt64 on the empty cookie
                // throws. The catch then keeps this message and adds the sale-list URL.
                if (Utils.GetCookie("U_ID") == "")
                {
                    page_err = 1;
                    msgbox_text = "您没有登录！不能查看交易信息列表！";
                    msgbox_showbacklink = "<a href=\"" + WebURL + "login." + Suffix + "\">立即登录</a>";
                }
                if (XYRequest.IsPost() == false)
                {
                    UserInfo ui = new UserInfo();
                    EUserInfo eui = new EUserInfo();
                    eui = ui.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (eui.UI_Name.ToString() == "")
                    {
                        ui_name = "1";

                    }
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (XYRequest.GetQueryString("OF_ID") != "")
                    {
                        BLL.OrderForm baf = new BLL.OrderForm();
                        euid = baf.GetDataReader(Convert.ToInt64(XYRequest.GetQueryString("OF_ID").ToString()));
                        // An order owned by someone else is swapped for an empty entity before
                        // returning, so the template renders none of its values.
                        if (euid.OF_UID != Convert.ToInt64(Utils.GetCookie("U_ID")))
                        {
                            euid = new Model.o_OrderForm();
                            page_err = 1;
                            msgbox_text = "您不能查看此订单";
                            msgbox_url = WebURL + "user/ordersalelist." + Suffix;
                            return;
                        }
                        Supply s = new Supply();
                        es = s.GetDataReader(euid.SD_ID);
                        UserInfo ai = new UserInfo();
                        euii = ai.GetEUserInfo(euid.Customer_ID);
                        // Joins the non-empty phone parts with "-" in the order telephone, area
                        // code, card, extension; for example "5551234", "010", "" and "8" give
                        // "5551234-010-8".
                        if (euii.UI_LinkTelephone.ToString() != "")
                        {
                            tephone = euii.UI_LinkTelephone.ToString();
                        }
                        if (euii.UI_LinkQuHao.ToString() != "")
                        {
                            tephone += "-" + euii.UI_LinkQuHao.ToString();
                        }
                        if (euii.UI_LinkCard.ToString() != "")
                        {
                            tephone += "-" + euii.UI_LinkCard.ToString();
                        }
                        if (euii.UI_LinkFenJiHao.ToString() != "")
                        {
                            tephone += "-" + euii.UI_LinkFenJiHao.ToString();
                        }

                        UserReg ar = new UserReg();
                        eu = ar.Getuser(euid.Customer_ID);
                        // OF_CBear true means the buyer bears freight, and only then does
                        // OF_CBegin choose pay-on-delivery (true) or ship-after-payment (false).
                        if (euid.OF_CBear == true)
                        {
                            CBear = "买家承担";
                            if (euid.OF_CBegin == true)
                            {
                                CBegin = "货到付款";
                            }
                            else
                            {
                                CBegin = "款到发货";
                            }
                        }
                        else
                        {
                            CBear = "卖家承担";
                        }

                        allgoods = euid.OF_Price * euid.OF_Number;
                    }

                }
                else
                {
                    // A POST with no type edits the order; a POST with a type is a state change.
                    // Either way OF_ID must be numeric or the catch handles it.
                    if (XYRequest.GetQueryString("type") == "")
                    {
                        update(Convert.ToInt64(XYRequest.GetQueryString("OF_ID").ToString()));
                    }
                    else
                    {
                        long OF_ID = Convert.ToInt64(XYRequest.GetQueryString("OF_ID").ToString());
                        int type = Convert.ToInt32(XYRequest.GetQueryString("type").ToString());
                        updatetype(OF_ID, type);
                    }
                }
            }
            catch (System.Exception ex)
            {
                page_err = 1;
                msgbox_url = WebURL + "user/ordersalelist." + Suffix;
                BLL.ErrMessage.WriteErrFile(ex, "user");
            }

        }
        /// <summary>
        /// 买家付款前（状态 1、2），卖家补充运费、修改单价和数量；状态 1 的订单改为 2，等待买家确认运费并付款
        /// </summary>
        public void update(long OF_ID)
        {
            try
            {
                BLL.OrderForm baf = new BLL.OrderForm();
                // Reloads the order instead of reusing the GET values. Edits go ahead only when
                // the cookie user owns it and OF_Type is 1 or 2; otherwise control falls through
                // to the failure message.
                Model.o_OrderForm euid = baf.GetDataReader(OF_ID);
                if (euid.OF_UID == Convert.ToInt64(Utils.GetCookie("U_ID")) && (euid.OF_Type == 1 || euid.OF_Type == 2))
                {
                    // Blank form fields keep the stored values.
                    if (XYRequest.GetFormString("txtPrice") != "")
                    {
                        euid.OF_Price = Convert.ToDecimal(XYRequest.GetFormString("txtPrice"));
                    }
                    if (XYRequest.GetFormString("txtNumber") != "")
                    {
                        euid.OF_Number = Convert.ToInt32(XYRequest.GetFormString("txtNumber"));
                    }
                    // Recomputed after both inputs are applied, so it mixes stored and new values.
                    // For example, a stored price of 12.50 with a new number of 4 gives 50.00, and
                    // carriage is not included.
                    euid.OF_Money = euid.OF_Number * euid.OF_Price;
                    if (XYRequest.GetFormString("txtCarriage") != "")
                    {
                        euid.OF_Carriage = Convert.ToDecimal(XYRequest.GetFormString("txtCarriage"));
                    }
                    if (XYRequest.GetFormString("cbear") != "")
                    {
                        // "1" gives true and any other non-empty value gives false.
                        euid.OF_CBear = XYRequest.GetFormString("cbear") == "1";
                    }
                    if (XYRequest.GetFormString("cbegin") != "")
                    {
                        euid.OF_CBegin = XYRequest.GetFormString("cbegin") == "1";
                    }

                    if (baf.Update(euid) > 0)
                    {
                        // This statement matches only while OF_Type is still 1. An order already
                        // in state 2 is saved with no state change and no notification, but it
                        // still gets the success message.
                        if (baf.UpdateType(" where OF_ID=" + OF_ID + " and OF_Type=1 and OF_UID=" + euid.OF_UID, "o_OrderForm", " OF_Type=2") > 0)
                        {
                            orderbuyinfo.EmailRemind(OF_ID);
                            orderbuyinfo.SendMessage(OF_ID);
                        }
                        page_err = 1;
                        msgbox_text = "订单" + euid.OF_Code + "修改成功，等待买家确认运费并付款，<a href=\"" + WebURL + "user/ordersalelist." + Suffix + "\">5秒钟自动跳转如果没有跳转请点此处！</a>";
                        meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/ordersalelist." + Suffix + "\"> ";
                        return;
                    }
                }
                // Reached when the owner or state check fails or Update returns zero.
                page_err = 1;
                msgbox_text = "修改失败！";
                msgbox_url = WebURL + "user/ordersalelist." + Suffix;
            }
            catch (System.Exception ex)
            {
                page_err = 1;
                msgbox_url = WebURL + "user/ordersalelist." + Suffix;
                BLL.ErrMessage.WriteErrFile(ex, "user");
            }
        }
        /// <summary>
        /// type 3 卖家确认收款（3 改为 4），type 4 卖家确认发货（4 改为 5）
        /// </summary>
        public void updatetype(long OF_ID, int type)
        {
            try
            {
                BLL.OrderForm baf = new BLL.OrderForm();
                // The order is loaded only for OF_Code in the messages; ownership is enforced by
                // the where clause instead.
                Model.o_OrderForm euid = baf.GetDataReader(OF_ID);
                // The row must have this id, this owner, and a current OF_Type equal to type. A
                // repeated post or a wrong state matches nothing, so result stays 0.
                string sqlWhere = " where OF_ID=" + OF_ID + " and OF_Type=" + type + " and OF_UID=" + Convert.ToInt64(Utils.GetCookie("U_ID"));
                int result = 0;
                switch (type)
                {
                    case 3:
                        // State 3 goes to 4 and stamps OF_AmoneyTime with the database server's
                        // getdate().
                        result = baf.UpdateType(sqlWhere, "o_OrderForm", " OF_Type=4, OF_AmoneyTime=getdate()");
                        msgbox_text = "订单" + euid.OF_Code + "成功确认已经收款！请及时发货，";
                        break;
                    case 4:
                        // State 4 goes to 5 and stamps OF_BgoodsTime.
                        result = baf.UpdateType(sqlWhere, "o_OrderForm", " OF_Type=5, OF_BgoodsTime=getdate()");
                        msgbox_text = "订单" + euid.OF_Code + "成功确认已经发货！请联系买家及时确认收货，";
                        break;
                    // Any other type leaves result at 0 and ends in the failure message.
                    default:
                        break;
                }
                page_err = 1;
                // Notifications go out only after a row has actually changed.
                if (result > 0)
                {
                    orderbuyinfo.EmailRemind(OF_ID);
                    orderbuyinfo.SendMessage(OF_ID);
                    msgbox_text += "<a href=\"" + WebURL + "user/ordersalelist." + Suffix + "\">5秒钟自动跳转如果没有跳转请点此处！</a>";
                    meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/ordersalelist." + Suffix + "\"> ";
                }
                else
                {
                    // This replaces any success text the switch set when no row was updated.
                    msgbox_text = "修改失败！";
                    msgbox_url = WebURL + "user/ordersalelist." + Suffix;
                }
            }
            catch (System.Exception ex)
            {
                page_err = 1;
                msgbox_url = WebURL + "user/ordersalelist." + Suffix;
                BLL.ErrMessage.WriteErrFile(ex, "user");
            }
        }
    }
}
