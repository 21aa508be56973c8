/*
 * Builds the display text for one order's detail page from the OF_ID query value and the U_ID
 * login cookie. All the work happens in the constructor, and the results go into the public fields
 * for rendering. It loads the order and checks the viewer against the seller id (OF_UID) and then
 * the buyer id (Customer_ID). It fills the status, cost-bearer and four progress-step fields with
 * wording and action links for that side. It then loads the supply record, the seller profile and
 * the buyer account linked to the order. Any exception is logged, and the fields keep whatever was
 * set before it.
 */
using System;
using draleviaCommon;
using BLL;
using lanriLia;
using Model; 
using draleviaFactory;
namespace talveTro.user
{
    public class orderlist : BasePage
    {

        /// <summary>
        /// Order total from OF_Price * OF_Number, e.g. price 12.50 with 4 pieces gives 50.00; stays
        /// 0 when no OF_ID is given or an earlier step throws.
        /// </summary>
        public decimal allgoods;
        /// <summary>
        /// Set to "1" only when the logged-in user's profile has an empty UI_Name; otherwise stays
        /// "".
        /// </summary>
        public string ui_name = "";
        /// <summary>
        /// Supply record for the order's SD_ID, loaded after the viewer check passes.
        /// </summary>
        public ESupply es = new ESupply();
        /// <summary>
        /// Seller profile, loaded by the order's OF_UID whichever party is viewing.
        /// </summary>
        public EUserInfo euii = new EUserInfo();
        /// <summary>
        /// Buyer account, loaded by the order's Customer_ID.
        /// </summary>
        public EUser eu = new EUser();
        /// <summary>
        /// The loaded order; replaced with a fresh empty instance when the viewer is neither seller
        /// nor buyer, so no order data is exposed.
        /// </summary>
        public Model.o_OrderForm euid = new Model.o_OrderForm();
        /// <summary>
        /// The four step fields first get raw timestamp text and are then replaced by status
        /// sentences, some holding HTML links, chosen for the seller or the buyer.
        /// </summary>
        public string BmoneyTime = "";
        public string AmoneyTime = "";
        public string BgoodsTime = "";
        public string AgoodsTime = "";
        /// <summary>
        /// Who bears the cost; CBegin is only filled when the buyer bears it and stays "" when the
        /// seller does.
        /// </summary>
        public string CBear = "";
        public string CBegin = "";
        /// <summary>
        /// Status text chosen from OF_Type, worded for whichever party is viewing.
        /// </summary>
        public string type = "";
        /// <summary>
        /// Seller telephone pieces joined with "-".
        /// </summary>
        public string tephone = "";
        /// <summary>
        /// Expiry text built from OF_Achieye and the days until OF_AdateTime.
        /// </summary>
        public string Achieye = "";
        /// <summary>
        /// Receiver telephone pieces from the order joined with "-".
        /// </summary>
        public string LinkTel = "";

        #region 获取交易信息列表
        public orderlist()
            : base()
        {
            try
            {
                this.pagetitle = "查看订单";
                this.Onloadevents = "orderforminfo();";
                // No return follows the not-logged-in message, so the code below still runs with
                // an empty U_ID; the first Convert.ToInt64 on it throws a FormatException, which
                // the catch at the end logs.
                if (Utils.GetCookie("U_ID") == "")
                {
                    page_err = 1;
                    msgbox_text = "您没有登录！不能查看交易信息列表！";
                    msgbox_showbacklink = WebURL + "login." + Suffix;
                    msgbox_url = WebURL + "login." + Suffix; 
                }

                // Order details are only loaded when ispost is false; on a post the fields keep
                // their defaults.
                if (!this.ispost)
                {
                    #region 当前用户账号收取状态
                    // Flags a profile with no UI_Name through ui_name.
                    if (Utils.GetCookie("U_ID").ToString() != "")
                    {
                        UserInfo userinfoname = new UserInfo();

                        EUserInfo eui = new EUserInfo();
                        eui = userinfoname.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        if (eui.UI_Name.ToString() == "")
                        {
                            this.ui_name = "1";
                        }
                    } 
                    #endregion
                    base.setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));

                    #region 如果分配了订单号


                    #region 订单信息栏


                    // Without an OF_ID query value nothing below runs and every order field stays
                    // at its default.
                    if (XYRequest.GetQueryString("OF_ID") != "")
                    {
                        BLL.OrderForm orderformm = new BLL.OrderForm();

                        // A non-numeric OF_ID makes the conversion throw, and the outer catch
                        // handles it.
                        euid = orderformm.GetDataReader(Convert.ToInt64(XYRequest.GetQueryString("OF_ID").ToString()));
                        // new DateTime() equals DateTime.MinValue, and every timestamp test below
                        // uses it to mean "step not done yet".
                        System.DateTime date = new System.DateTime();

                        // Each timestamp is copied as text only when it has been set.
                        if (euid.OF_AgoodsTime != date)
                        {
                            this.AgoodsTime = euid.OF_AgoodsTime.ToString();
                        }
                        if (euid.OF_BmoneyTime != date)
                        {
                            this.BmoneyTime = euid.OF_BmoneyTime.ToString();
                        }
                        if (euid.OF_BgoodsTime != date)
                        {
                            this.BgoodsTime = euid.OF_BgoodsTime.ToString();
                        }
                        if (euid.OF_AmoneyTime != date)
                        {
                            this.AmoneyTime = euid.OF_AmoneyTime.ToString();
                        }
                        // Neutral wording for the cost bearer; both party branches below overwrite
                        // CBear with "you" wording for their own side. CBegin picks
                        // cash-on-delivery when OF_CBegin is true and pay-before-shipping
                        // otherwise.
                        if (euid.OF_CBear)
                        {
                            this.CBear = "买家承担";
                            if (euid.OF_CBegin)
                            {
                                this.CBegin = "货到付款";
                            }
                            else
                                this.CBegin = "款到发货";
                        }
                        else
                            this.CBear = "卖家承担";

                        // TimeSpan.Days truncates toward zero: an expiry 3 days 20 hours ahead
                        // gives 3, and one 2 days 5 hours past gives -2.
                        TimeSpan sp = euid.OF_AdateTime - System.DateTime.Now; //结束时间减去现在时间
                        int days = sp.Days;
                        // The OF_Achieye flag, not the sign of days, chooses between the
                        // still-valid and expired wording; the days value is inserted as computed.
                        if (euid.OF_Achieye)
                            this.Achieye = "没有失效 还有" + days + "天  失效时间截止为: " + euid.OF_AdateTime.ToShortDateString();
                        else
                            this.Achieye = "已经失效" + days + "天   失效时间为:" + euid.OF_AdateTime.ToShortDateString();
                        allgoods = euid.OF_Price * euid.OF_Number;
                        #region 判断当前用户对于此data的操作类型
                        // The seller test comes first, so a user who is both OF_UID and
                        // Customer_ID gets the seller wording.
                        if (euid.OF_UID == Convert.ToInt64(Utils.GetCookie("U_ID")))
                        {
                            // Seller-facing wording for OF_Type 1 to 12; cases 5 and 6 produce the
                            // same text, and any other value gives the default text.
                            switch (euid.OF_Type)
                            {
                                case 1:
                                    {
                                        type = "等待您补充运费";
                                        break;
                                    }
                                case 2:
                                    {
                                        type = "等待买家确认运费并付款";
                                        break;
                                    }
                                case 3:
                                    {
                                        type = "等待您确认收款     ";
                                        break;
                                    }
                                case 4:
                                    {
                                        type = "等待您发货";
                                        break;
                                    }
                                case 5:
                                    {
                                        type = "等待买家确认收货";
                                        break;
                                    }
                                case 6:
                                    {
                                        type = "等待买家确认收货";
                                        break;
                                    }
                                case 7:
                                    {
                                        type = "买家要求退货";
                                        break;
                                    }
                                case 8:
                                    {
                                        type = "您确认退货并还款";
                                        break;
                                    }
                                case 9:
                                    {
                                        type = "退货成功";
                                        break;
                                    }
                                case 10:
                                    {
                                        type = "成功完成";
                                        break;
                                    }
                                case 11:
                                    {
                                        type = "过期失效";
                                        break;
                                    }
                                case 12:
                                    {
                                        type = "您拒绝退货 失效";
                                        break;
                                    }
                                default:
                                    {
                                        type = "没有此类行";
                                        break;
                                    }
                            }
                            #region 订单生产判断
                            // The steps are checked as a ladder: buyer paid, payment confirmed,
                            // goods shipped, goods received. A later step is only examined when
                            // the earlier one is set. For example, BmoneyTime set with AmoneyTime
                            // still MinValue shows the confirm-payment link, and the later two
                            // fields get "cannot yet" text whatever their timestamps hold.
                            if (euid.OF_BmoneyTime != date)
                            {
                                this.BmoneyTime = "买家已经汇款   时间为" + euid.OF_BmoneyTime.ToString();
                                if (euid.OF_AmoneyTime != date)
                                {
                                    this.AmoneyTime = "已经确认收款  时间为" + euid.OF_AmoneyTime.ToString();
                                    if (euid.OF_BgoodsTime != date)
                                    {
                                        this.BgoodsTime = "已经确认发货  发货时间为" + euid.OF_BgoodsTime.ToString();
                                        if (euid.OF_AgoodsTime != date)
                                        {
                                            this.AgoodsTime = "货已经确认收到  时间为 " + euid.OF_AgoodsTime.ToString();
                                        }
                                        else
                                        {
                                            // Shipped but not received: the seller gets a link to
                                            // the message page for this order, carrying of_id.
                                            this.AgoodsTime = "暂为收货  <a href='" + WebURL + "user/ordermessageinfo." + Suffix + "?of_id=" + euid.OF_ID + "'> 联系买家是否已经收货给买家流言</a>";
                                        }
                                    }
                                    else
                                    {
                                        // The second onupdateof argument, 4, is the same number as
                                        // the OF_Type case whose text waits for the seller to
                                        // ship.
                                        this.BgoodsTime = " 暂未发货  <a href='#' onclick='onupdateof(" + euid.OF_ID + ",4);'> 立即确订发货</a>";
                                        this.AgoodsTime = "暂未发货  买家不能确认收货";
                                    }
                                }
                                else
                                {
                                    // The argument 3 is the same number as the OF_Type case that
                                    // waits for the seller to confirm payment.
                                    this.AmoneyTime = "暂未确认收款 <a href='#'onclick='onupdateof(" + euid.OF_ID + ",3);'>  立即确认</a>";
                                    this.BgoodsTime = "暂未确认收款  不能确认发货";
                                    this.AgoodsTime = "暂未确认收款  买家不能确认收货";
                                }
                            }
                            else
                            {
                                // When unpaid, only an order with OF_Achieye true gets the
                                // message-buyer and edit-order links; otherwise just the plain
                                // unpaid text is shown.
                                if (euid.OF_Achieye)
                                    this.BmoneyTime = "买家暂未汇款    联系买家请卖家及时汇款<a href='" + WebURL + "user/ordermessageinfo." + Suffix + "?of_id=" + euid.OF_ID + "'>  给买家流言</a>    <a href='/user/ordersaleinfo." + Suffix + "?OF_ID=" + euid.OF_ID + "'>修改订单信息</a>";
                                else
                                    this.BmoneyTime = "买家暂未汇款 ";
                                this.AmoneyTime = "买家暂未汇款  不能确认收款";
                                this.BgoodsTime = "买家暂未汇款  不能确认发货";
                                this.AgoodsTime = "买家暂未汇款  不能确认收货";
                            }
                            #endregion

                            // Seller-side cost wording: when OF_CBear is false the text addresses
                            // the seller as the one who bears it.
                            if (euid.OF_CBear)
                            {
                                this.CBear = "买家承担";
                                if (euid.OF_CBegin)
                                {
                                    this.CBegin = "货到付款";
                                }
                                else
                                    this.CBegin = "款到发货";
                            }
                            else
                                this.CBear = "您承担";

                        }
                        #endregion
                        else
                        {
                            // Buyer test against Customer_ID; a viewer matching neither id falls
                            // to the refusal branch.
                            if (euid.Customer_ID == Convert.ToInt64(Utils.GetCookie("U_ID")))
                            {
                                // Buyer-facing wording for the same OF_Type codes; 5 and 6 share
                                // text here as well.
                                switch (euid.OF_Type)
                                {
                                    case 1:
                                        {
                                            type = "等待卖家补充运费";
                                            break;
                                        }
                                    case 2:
                                        {
                                            type = "等待您确认运费 并付款";
                                            break;
                                        }
                                    case 3:
                                        {
                                            type = "等待卖家确认收款";
                                            break;
                                        }
                                    case 4:
                                        {
                                            type = "等待卖家发货";
                                            break;
                                        }
                                    case 5:
                                        {
                                            type = "等待您确认收货";
                                            break;
                                        }
                                    case 6:
                                        {
                                            type = "等待您确认收货";
                                            break;
                                        }
                                    case 7:
                                        {
                                            type = "您要求退货";
                                            break;
                                        }
                                    case 8:
                                        {
                                            type = "卖家确认退货并还款";
                                            break;
                                        }
                                    case 9:
                                        {
                                            type = "退货成功";
                                            break;
                                        }
                                    case 10:
                                        {
                                            type = "成功完成";
                                            break;
                                        }
                                    case 11:
                                        {
                                            type = "过期失效";
                                            break;
                                        }
                                    case 12:
                                        {
                                            type = "订单失效 卖家拒绝退货";
                                            break;
                                        }
                                    default:
                                        {
                                            type = "没有此类行";
                                            break;
                                        }
                                }
                                // Buyer-side cost wording: when OF_CBear is true the text
                                // addresses the buyer as the one who bears it.
                                if (euid.OF_CBear)
                                {
                                    this.CBear = "您承担";
                                    if (euid.OF_CBegin)
                                    {
                                        this.CBegin = "货到付款";
                                    }
                                    else
                                        this.CBegin = "款到发货";
                                }
                                else
                                    this.CBear = "卖家承担";
                                #region 订单生产判断
                                // Same ladder as the seller side, but the buyer's actions are
                                // confirming receipt (onupdateof with 5) and paying (onupdateof
                                // with 2).
                                if (euid.OF_BmoneyTime != date)
                                {

                                    this.BmoneyTime = "您已经汇款   时间为" + euid.OF_BmoneyTime.ToString();
                                    if (euid.OF_AmoneyTime != date)
                                    {
                                        this.AmoneyTime = "已经确认收款  时间为" + euid.OF_AmoneyTime.ToString();
                                        if (euid.OF_BgoodsTime != date)
                                        {
                                            this.BgoodsTime = "已经确认发货  发货时间为" + euid.OF_BgoodsTime.ToString();
                                            if (euid.OF_AgoodsTime != date)
                                            {
                                                this.AgoodsTime = "货已经确认收到  时间为 " + euid.OF_AgoodsTime.ToString();
                                            }
                                            else
                                            {
                                                // The 5 here is the same number as the OF_Type case
                                                // that waits for the buyer to confirm receipt.
                                                this.AgoodsTime = "暂为收货  <a href='" + WebURL + "user/ordermessageinfo." + Suffix + "'onclick='onupdateof(" + euid.OF_ID + ",5);' title='点击立即确认收货'> 立即确认收货</a>";
                                            }
                                        }
                                        else
                                        {
                                            this.BgoodsTime = " 暂未发货  请联系卖家及时发货    <a href='" + WebURL + "user/ordermessageinfo." + Suffix + "'title='点击确认发货'>给卖家留言</a>";
                                            this.AgoodsTime = "暂未发货  您不能确认收货";
                                        }
                                    }
                                    else
                                    {
                                        this.AmoneyTime = "暂未确认收款  请及时联系卖家立即确认    <a href='" + WebURL + "user/ordermessageinfo." + Suffix + "'>给卖家留言 </a>";
                                        this.BgoodsTime = "暂未确认收款  不能确认发货";
                                        this.AgoodsTime = "暂未确认收款   您不能确认收货";
                                    }
                                }
                                else
                                {
                                    // The pay link appears when the order has OF_Achieye set or
                                    // OF_Type is 2, the case that waits for the buyer to confirm
                                    // freight and pay.
                                    if (euid.OF_Achieye||euid.OF_Type==2)
                                        this.BmoneyTime = "您暂未汇款   <a href='" + WebURL + "user/ordermessageinfo." + Suffix + "' onclick='onupdateof(" + euid.OF_ID + ",2);' title='点击确认汇款'>  立即确认运费并汇款</a>";
                                    else
                                        this.BmoneyTime = "您暂未汇款";
                                    this.AmoneyTime = "您暂未汇款  不能确认收款";
                                    this.BgoodsTime = "您暂未汇款  不能确认发货";
                                    this.AgoodsTime = "您暂未汇款  不能确认收货";
                                }
                                #endregion
                            }
                            else
                            {
                                // A viewer who is neither seller nor buyer gets an error message
                                // and an empty order. The return skips the contact, supply and
                                // account loading below.
                                this.type = "您不能查看此订单";
                                page_err = 1;
                                msgbox_text = "您不能查看此订单";
                                euid = new Model.o_OrderForm();
                                return;
                            }
                        }
                        #region 收货人
                        // Each non-empty piece is appended with a "-" prefix. For example "86",
                        // "010", "12345678" and "" give "86-010-12345678"; an empty first piece
                        // leaves a leading "-".
                        if (euid.LinkTel.ToString() != "")
                        {
                            this.LinkTel = euid.LinkTel.ToString();
                        }
                        if (euid.LinkQuHao.ToString() != "")
                        {
                            this.LinkTel = this.LinkTel + "-" + euid.LinkQuHao.ToString();
                        }
                        if (euid.LinkCard.ToString() != "")
                        {
                            this.LinkTel = this.LinkTel + "-" + euid.LinkCard.ToString();
                        }
                        if (euid.LinkFenJiHao.ToString() != "")
                        {
                            this.LinkTel = this.LinkTel + "-" + euid.LinkFenJiHao.ToString();
                        }
                        Supply si = new Supply();

                        // The supply record is fetched by the order's SD_ID.
                        es = si.GetDataReader(euid.SD_ID);
                        #endregion

                        #region 卖家
                        UserInfo u = new UserInfo();
                        // The seller profile is loaded by OF_UID whoever is viewing, and its phone
                        // pieces are joined in the same way as LinkTel.
                        euii = u.GetEUserInfo(euid.OF_UID);
                        if (euii.UI_LinkTelephone.ToString() != "")
                        {
                            this.tephone = euii.UI_LinkTelephone.ToString();
                        }
                        if (euii.UI_LinkQuHao.ToString() != "")
                        {
                            this.tephone = this.tephone + "-" + euii.UI_LinkQuHao.ToString();
                        }
                        if (euii.UI_LinkCard.ToString() != "")
                        {
                            this.tephone = this.tephone + "-" + euii.UI_LinkCard.ToString();
                        }
                        if (euii.UI_LinkFenJiHao.ToString() != "")
                        {
                            this.tephone = this.tephone + "-" + euii.UI_LinkFenJiHao.ToString();
                        }
                        #endregion

                        #region 买家
                        UserReg ur = new UserReg();
                        // The buyer account is loaded by Customer_ID.
                        eu = ur.Getuser(euid.Customer_ID);
                        #endregion
                        #endregion
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Any exception from the steps above is written to the "user" error file; no error
                // message is set here.
                ErrMessage.WriteErrFile(ex, "user");
            }
        }
        #endregion




    }
}
