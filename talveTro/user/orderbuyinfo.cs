/*
 * Shows one order to the logged-in user and lets them edit it or move it forward, with all work
 * done in the constructor. A GET with OF_ID loads the order and shows it only if its Customer_ID
 * equals the U_ID cookie. It then loads the related supply and the OF_UID user's details and
 * builds the phone string, payment labels and total for the page. A POST without a type query
 * value calls update to overwrite contact and quantity fields. With a type, it calls updatetype,
 * which moves the order 2→3, 5→6 or 6→10. The 2→3 step is followed by EmailRemind and SendMessage.
 * Each of these reads the order again and notifies both the OF_UID and Customer_ID users.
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
    /// orderbuyinfo 的摘要说明
    /// </summary>
    public class orderbuyinfo : BasePage
    {
        //用户供应资料
        public ESupply es = new ESupply();
        //user info
        public EUserInfo euii = new EUserInfo();
        //user
        public EUser eu = new EUser();
        //orderform
        public Model.o_OrderForm euid = new Model.o_OrderForm();
        //付款方式
        public string CBear = "";
        /// <summary>
        /// Filled only when OF_CBear is true, from OF_CBegin; otherwise stays "".
        /// </summary>
        public string CBegin = "";
        //tephone
        public string tephone = "";
        //总值
        public decimal allgoods;
        /// <summary>
        /// Set to "1" when the logged-in user's UI_Name is empty.
        /// </summary>
        public string ui_name = "";

        public orderbuyinfo()
        {
            try
            {
                pagetitle = "查看订单";
                Onloadevents = "orderforminfo();";
                // This block does not return. With an empty cookie, the later Convert.ToInt64 of
                // the cookie throws, and the outer catch then sets page_err and logs the
                // exception.
                if (Utils.GetCookie("U_ID") == "")
                {
                    page_err = 1;
                    msgbox_text = "您没有登录！不能查看交易信息列表！";
                    msgbox_showbacklink = "<a href=\"" + WebURL + "login." + Suffix + "\">立即登录</a>";
                    msgbox_url = "<a href=\"" + WebURL + "login." + Suffix + "\">立即登录</a>";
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
                        // Only the user stored in Customer_ID may view the order. On a mismatch
                        // the loaded order is replaced with an empty model so no data reaches the
                        // page, and return skips the rest of the setup.
                        if (euid.Customer_ID != Convert.ToInt64(Utils.GetCookie("U_ID")))
                        {
                            euid = new Model.o_OrderForm();
                            page_err = 1;
                            msgbox_text = "你没有权限查看此订单！";
                            msgbox_url = "<a href=\"" + WebURL + "user/orderbuylist." + Suffix + "\">返回订单列表</a>";
                            return;
                        }
                        Supply s = new Supply();
                        es = s.GetDataReader(euid.SD_ID);
                        UserInfo ai = new UserInfo();
                        euii = ai.GetEUserInfo(euid.OF_UID);
                        // Joins the OF_UID user's phone parts with "-", adding each part only when
                        // it is non-empty. For example "86", "010", "1234567" and an empty
                        // extension give "86-010-1234567". If the first part is empty the string
                        // starts with "-".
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
                        eu = ar.Getuser(euid.OF_UID);
                        // OF_CBear picks the bearer label. The OF_CBegin choice between the two
                        // payment labels is made only in the true branch.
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

                        if (XYRequest.GetQueryString("Type") != "")
                        {
                            // The call is appended directly to the existing handler. With OF_Type
                            // 3 it becomes "orderforminfo();loadtypebuy('3')", which works because
                            // the first call already ends with a semicolon.
                            Onloadevents += "loadtypebuy('" + euid.OF_Type + "')";
                        }

                        // Total shown on the page, price times quantity; for example 12.50 × 4 =
                        // 50.00.
                        allgoods = euid.OF_Price * euid.OF_Number;
                    }

                }
                else
                {
                    // A post without a type query value edits the order; with one it changes the
                    // order state. A missing or non-numeric OF_ID or type throws and lands in the
                    // catch below.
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
                // Only the flag and back link are set here, so msgbox_text keeps whatever an
                // earlier step put in it.
                page_err = 1;
                msgbox_url = "<a href=\"" + WebURL + "user/orderbuylist." + Suffix + "\">返回订单列表</a>";
                BLL.ErrMessage.WriteErrFile(ex, "user");
            }

        }
        /// <summary>
        /// Loads the order by the OF_ID query value and saves the posted contact details and
        /// quantity, but only for the user whose U_ID cookie equals the order's Customer_ID.
        /// </summary>
        public void update(long OF_ID)
        {
            try
            {
                Model.o_OrderForm euid = new Model.o_OrderForm();
                BLL.OrderForm baf = new BLL.OrderForm();
                euid = baf.GetDataReader(Convert.ToInt64(XYRequest.GetQueryString("OF_ID").ToString()));
                if (euid.Customer_ID == Convert.ToInt64(Utils.GetCookie("U_ID")))
                {

                    // Each form field overwrites its stored value only when non-empty, so a blank
                    // field keeps the old value and a field cannot be cleared here. OF_Money is
                    // recalculated only when a new quantity is posted; with price 20 and txtNumber
                    // "3" it becomes 60.
                    if (XYRequest.GetFormString("txtNumber") != "")
                    {
                        euid.OF_Number = Convert.ToInt32(XYRequest.GetFormString("txtNumber"));
                        euid.OF_Money = euid.OF_Number * euid.OF_Price;
                    }
                    if (XYRequest.GetFormString("txtLinkMan") != "")
                    {
                        euid.LinkMan = XYRequest.GetFormString("txtLinkMan");
                    }
                    if (XYRequest.GetFormString("sfenjihao") != "")
                    {
                        euid.LinkFenJiHao = XYRequest.GetFormString("sfenjihao");
                    }

                    if (XYRequest.GetFormString("sguobie") != "")
                    {
                        // The sguobie field is stored in LinkTel.
                        euid.LinkTel = XYRequest.GetFormString("sguobie");
                    }
                    if (XYRequest.GetFormString("squhao") != "")
                    {
                        euid.LinkQuHao = XYRequest.GetFormString("squhao");
                    }
                    if (XYRequest.GetFormString("shaoma") != "")
                    {
                        euid.LinkCard = XYRequest.GetFormString("shaoma");
                    }

                    if (XYRequest.GetFormString("txtLinkAddress") != "")
                    {
                        euid.LinkAddress = XYRequest.GetFormString("txtLinkAddress");
                    }
                    if (XYRequest.GetFormString("tbOF_remark") != "")
                    {
                        euid.OF_remark = XYRequest.GetFormString("tbOF_remark");
                    }

                    // Update's return value counts as success only when above 0, which shows the
                    // success message and a 5-second refresh to the order list.
                    int eui = baf.Update(euid);

                    if (eui > 0)
                    {
                        page_err = 1;
                        msgbox_text = "订货数量修改成功，<a href=\"" + WebURL + "user/orderbuylist." + Suffix + "\">5秒钟自动跳转如果没有跳转请点此处！</a>";
                        meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/orderbuylist." + Suffix + "\"> ";
                    }
                    else
                    {
                        page_err = 1;
                        msgbox_text = "修改失败！";
                        msgbox_url = "<a href=\"" + WebURL + "user/orderbuylist." + Suffix + "\">返回订单列表</a>";
                    }
                }
                else
                {
                    page_err = 1;
                    msgbox_text = "修改失败！ 你没有权限修改此订单！";
                    msgbox_url = "<a href=\"" + WebURL + "user/orderbuylist." + Suffix + "\">返回交易列表</a>";
                }
            }
            catch (System.Exception ex)
            {
                page_err = 1;
                msgbox_url = "<a href=\"" + WebURL + "user/orderbuylist." + Suffix + "\">返回订单列表</a>";
                BLL.ErrMessage.WriteErrFile(ex, "user");
            }
        }
        /// <summary>
        /// Moves the order one step: 2 to 3, 5 to 6, or 6 to 10. Each UPDATE's WHERE clause
        /// requires the expected current OF_Type and this Customer_ID. A repeated or stale request
        /// therefore matches no rows and reports failure. For example, a second click on an order
        /// already at 3 finds no row with OF_Type 2.
        /// </summary>
        public void updatetype(long OF_ID, int type)
        {
            try
            {
                Model.o_OrderForm euid = new Model.o_OrderForm();
                BLL.OrderForm baf = new BLL.OrderForm();
                euid = baf.GetDataReader(Convert.ToInt64(XYRequest.GetQueryString("OF_ID").ToString()));
                if (euid.Customer_ID == Convert.ToInt64(Utils.GetCookie("U_ID")))
                {
                    // The type argument was parsed from this same query value, so this check is
                    // already met when the method is called from the constructor.
                    if (XYRequest.GetQueryString("type") != "")
                    {

                        switch (type)
                        {
                            case 2:

                                string sqlWhere =
                                                " where  OF_ID =" + OF_ID + " and OF_Type= 2 and Customer_ID=" + euid.Customer_ID + "";
                                // Sets OF_Type to 3 and stamps OF_BmoneyTime with the database
                                // server's current time through the SQL Server getdate() function.
                                int result2 = baf.UpdateType(sqlWhere, "o_OrderForm", " OF_Type=3,OF_BmoneyTime=getdate()");

                                // The notifications run only after a successful update. Both read
                                // the order again, so they see OF_Type 3 and choose the titles for
                                // that state.
                                if (result2 > 0)
                                {
                                    //发送邮件通知
                                    EmailRemind(OF_ID);

                                    //发送信箱通知
                                    SendMessage(OF_ID);

                                    page_err = 1;
                                    msgbox_text = "订单" + euid.OF_Code + "成功确认已经付款！请联系卖家及时确认收款，并发货，<a href=\"/user/orderbuylist." + Suffix + "\">5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/orderbuylist." + Suffix + "\"> ";
                                }
                                else
                                {
                                    page_err = 1;
                                    msgbox_text = "修改失败！";
                                    msgbox_url = "<a href=\"" + WebURL + "user/orderbuylist." + Suffix + "\">返回订单列表</a>";
                                }

                                break;
                            case 5:
                                string sqlWhere1 = "where  OF_ID=" + OF_ID + " and OF_Type= 5 and Customer_ID=" + euid.Customer_ID + "";
                                // Moves 5 to 6 and stamps OF_AgoodsTime. No email or internal
                                // message is sent for this step.
                                int result31 = baf.UpdateType(sqlWhere1, "o_OrderForm", " OF_Type=6 , OF_AgoodsTime=getdate()");

                                if (result31 > 0)
                                {
                                    page_err = 1;
                                    msgbox_text = "订单" + euid.OF_Code + "成功确认已经收货，<a href=\"" + WebURL + "user/orderbuylist." + Suffix + "\">5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/orderbuylist." + Suffix + "\"> ";
                                }
                                else
                                {
                                    page_err = 1;
                                    msgbox_text = "修改失败！";
                                    msgbox_url = "<a href=\"" + WebURL + "user/orderbuylist." + Suffix + "\">返回订单列表</a>";
                                }
                                break;
                            case 6:
                                string sqlWhere3 = "where  OF_ID=" + OF_ID + " and OF_Type= 6 and Customer_ID=" + euid.Customer_ID + "";
                                // Moves 6 to 10 and sets OF_Achieye to 0 in the same statement.
                                int result3 = baf.UpdateType(sqlWhere3, "o_OrderForm", " OF_Type=10 , OF_Achieye=0");

                                if (result3 > 0)
                                {
                                    page_err = 1;
                                    msgbox_text = "订单" + euid.OF_Code + "交易完成，<a href=\"" + WebURL + "user/orderbuylist." + Suffix + "\">5秒钟自动跳转如果没有跳转请点此处！</a>";
                                    meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/orderbuylist." + Suffix + "\"> ";
                                }
                                else
                                {
                                    page_err = 1;
                                    msgbox_text = "修改失败！";
                                    msgbox_url = "<a href=\"" + WebURL + "user/orderbuylist." + Suffix + "\">返回订单列表</a>";
                                }
                                break;
                            // Any other type value changes nothing and sets no message, so the
                            // page renders with no message box from this method.
                            default:
                                break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                page_err = 1;
                msgbox_url = "<a href=\"" + WebURL + "user/orderbuylist." + Suffix + "\">返回订单列表</a>";
                BLL.ErrMessage.WriteErrFile(ex, "user");
            }
        }
        /// <summary>
        /// Emails both parties about the order's current state. It reads the order again, loads the
        /// OF_UID user, the Customer_ID user, the related supply and the site info, then picks the
        /// subject pair from OF_Type. It fills the same template twice with different party details
        /// and sends one mail to each. Exceptions are logged under "index" and not rethrown, so the
        /// caller still shows its success message.
        /// </summary>
        internal static void EmailRemind(long OF_ID)
        {
            try
            {
                Model.o_OrderForm eUserForm = new Model.o_OrderForm();
                BLL.OrderForm bllForm = new BLL.OrderForm();
                eUserForm = bllForm.GetDataReader(OF_ID);

                string UserEmailTitle = "您成功订购货品";
                string SupplyEmailTitle = "您的商品被成功订购";
                UserInfo bllUser = new UserInfo();
                EUserInfo eBuyUser = new EUserInfo();
                EUserInfo eSaleUser = new EUserInfo();
                ESupply eSupply = new ESupply();
                Supply bllSupply = new Supply();
                eBuyUser = bllUser.GetEUserInfo(eUserForm.OF_UID);
                eSaleUser = bllUser.GetEUserInfo(eUserForm.Customer_ID);
                eSupply = bllSupply.GetDataReader(eUserForm.SD_ID);

                System.Data.DataTable dt = WebInfoFactory.GetWebInfo();

                // Values not listed here (0, 11, above 12) keep the default pair set above. Case 1
                // gives the same two texts as the defaults but swapped between the two subject
                // variables.
                switch ((int)eUserForm.OF_Type)
                {
                    case 1:
                        SupplyEmailTitle = "您成功订购货品";
                        UserEmailTitle = "您的商品被成功订购";
                        break;
                    case 2:
                        SupplyEmailTitle = "卖家已经添加运费，等待您确认付款";
                        UserEmailTitle = "您已经确认运费";
                        break;
                    case 3:
                        SupplyEmailTitle = "您已经确认付款";
                        UserEmailTitle = "卖家已经确认付款，等待你发货";
                        break;
                    case 4:
                        SupplyEmailTitle = "卖家已经确认付款";
                        UserEmailTitle = "您已经确认付款，请及时确认发货";
                        break;
                    case 5:
                        SupplyEmailTitle = "卖家已经确认发货，请您及时确认收货";
                        UserEmailTitle = "您已经确认发货";
                        break;
                    case 6:
                        SupplyEmailTitle = "您已经确认收货";
                        UserEmailTitle = "卖家已经确认收货";
                        break;
                    case 7:
                        SupplyEmailTitle = "您要求退货";
                        UserEmailTitle = "买家要求退货";
                        break;
                    case 8:
                        SupplyEmailTitle = "卖家同意退货";
                        UserEmailTitle = "您同意退货";
                        break;
                    case 9:
                        SupplyEmailTitle = "退货成功";
                        UserEmailTitle = "退货成功";
                        break;
                    case 10:
                        SupplyEmailTitle = "交易成功";
                        UserEmailTitle = "交易成功";
                        break;
                    case 12:
                        SupplyEmailTitle = "卖家拒绝退货";
                        UserEmailTitle = "您拒绝退货";
                        break;
                    default:
                        break;
                }

                // The values sit at the same index as their placeholders in Stype, 16 entries
                // each, so the three arrays must be changed together. Both arrays use the
                // Customer_ID user's UI_LinkMan in the username slot. The company, contact, phone
                // and address slots come from the OF_UID user here, and from the Customer_ID user
                // in Ssubject.
                string[] Stitle = new string[] { UserEmailTitle, eSaleUser.UI_LinkMan, eSupply.SD_Title, dt.Rows[0]["WI_Name"].ToString(), dt.Rows[0]["WI_DomanName"].ToString(), eUserForm.OF_Price.ToString(),
                    eSupply.SD_Unit, eUserForm.OF_Number.ToString(), eUserForm.OF_Money.ToString(), eUserForm.OF_BeginTime.ToString(), eBuyUser.UI_Name, eBuyUser.UI_LinkMan,
                eBuyUser.UI_LinkTelephone + "-" + eBuyUser.UI_LinkQuHao + "-" + eBuyUser.UI_LinkCard + "-" + eBuyUser.UI_LinkFenJiHao,
                eBuyUser.U_Address, "送货地址", eUserForm.OF_Code};
                // dt.Rows[0] requires the site info table to have at least one row; an empty table
                // throws and is caught below, so no mail is sent.
                string[] Ssubject = new string[] { SupplyEmailTitle, eSaleUser.UI_LinkMan, eSupply.SD_Title, dt.Rows[0]["WI_Name"].ToString(), dt.Rows[0]["WI_DomanName"].ToString(), eUserForm.OF_Price.ToString(),
                    eSupply.SD_Unit, eUserForm.OF_Number.ToString(), eUserForm.OF_Money.ToString(), eUserForm.OF_BeginTime.ToString(), eSaleUser.UI_Name, eSaleUser.UI_LinkMan,
                eSaleUser.UI_LinkTelephone+ "-" + eSaleUser.UI_LinkQuHao + "-" + eSaleUser.UI_LinkCard + "-" + eSaleUser.UI_LinkFenJiHao, 
                eSaleUser.U_Address, "联系地址", eUserForm.OF_Code };
                string[] Stype = new string[] { "{$type$}", "{$username$}", "{$SD_Title$}", "{$WI_Name$}", "{$SD_url$}", "{$OF_Price$}", "{$SD_Unit$}", "{$OF_Number$}", 
                "{$OF_Money$}", "{$OF_AddDate$}", "{$companyname$}", "{$linkman$}", "{$tephone$}",
                "{$LinkAddress$}", "{$LinkAddtype$}", "{$OFCode$}" };

                string Suserreturn = BLL.TemplateEmail.GetContent(Stitle, Stype, "/templateEmail/EmailRemind.htm");
                string Ssupplyreturn = BLL.TemplateEmail.GetContent(Ssubject, Stype, "/templateEmail/EmailRemind.htm");
                BLL.SendMail bllMail = new BLL.SendMail();
                // The first mail goes to the OF_UID user and the second to the Customer_ID user;
                // if the first send throws, the second is skipped.
                bllMail.SendEnail(eBuyUser.UI_Email, UserEmailTitle, Suserreturn);
                bllMail.SendEnail(eSaleUser.UI_Email, SupplyEmailTitle, Ssupplyreturn);
            }
            catch (Exception ex)
            {
                BLL.ErrMessage.WriteErrFile(ex, "index");
            }
        }
        /// <summary>
        /// Writes the same state notice as two internal message records instead of emails: one
        /// addressed through UR_ID to the OF_UID user and one to the Customer_ID user. Exceptions
        /// are logged under "dralevia" and not rethrown.
        /// </summary>
        internal static void SendMessage(long OF_ID)
        {
            try
            {
                Model.o_OrderForm eUserForm = new Model.o_OrderForm();
                BLL.OrderForm bllForm = new BLL.OrderForm();
                eUserForm = bllForm.GetDataReader(OF_ID);

                // Only these defaults carry the order id, for example "...:42". Every matched case
                // below replaces them with text that ends in a colon and has no id.
                string UserEmailTitle = "您成功订购货品:"+ OF_ID;
                string SupplyEmailTitle = "您的商品被成功订购:" + OF_ID;

                switch ((int)eUserForm.OF_Type)
                {
                    case 1:
                        SupplyEmailTitle = "您成功订购货品:";
                        UserEmailTitle = "您的商品被成功订购:";
                        break;
                    case 2:
                        SupplyEmailTitle = "卖家已经添加运费，等待您确认付款:";
                        UserEmailTitle = "您已经确认运费:";
                        break;
                    case 3:
                        SupplyEmailTitle = "您已经确认付款:";
                        UserEmailTitle = "卖家已经确认付款，等待你发货:";
                        break;
                    case 4:
                        SupplyEmailTitle = "卖家已经确认付款:";
                        UserEmailTitle = "您已经确认付款，请及时确认发货:";
                        break;
                    case 5:
                        SupplyEmailTitle = "卖家已经确认发货，请您及时确认收货:";
                        UserEmailTitle = "您已经确认发货:";
                        break;
                    case 6:
                        SupplyEmailTitle = "您已经确认收货:";
                        UserEmailTitle = "卖家已经确认收货:";
                        break;
                    case 7:
                        SupplyEmailTitle = "您要求退货:";
                        UserEmailTitle = "买家要求退货:";
                        break;
                    case 8:
                        SupplyEmailTitle = "卖家同意退货:";
                        UserEmailTitle = "您同意退货:";
                        break;
                    case 9:
                        SupplyEmailTitle = "退货成功:";
                        UserEmailTitle = "退货成功:";
                        break;
                    case 10:
                        SupplyEmailTitle = "交易成功:";
                        UserEmailTitle = "交易成功:";
                        break;
                    // Here value 11 carries the refuse-return texts, while EmailRemind uses 12 for
                    // them.
                    case 11:
                        SupplyEmailTitle = "卖家拒绝退货:";
                        UserEmailTitle = "您拒绝退货:";
                        break;
                    default:
                        break;
                }
                   
                //发向消息中心
                EMessage emUser = new EMessage();
                Message bmUser = new Message();
                // The two records get identical fixed fields, including C_ID -1, Province_ID -1,
                // U_ID 1, sender type "user" and receiver type "administrator". Only the title,
                // content and UR_ID differ.
                emUser.C_ID = -1;
                emUser.M_Adress = "";
                emUser.M_CompanyName = "";
                emUser.M_Email = "";
                emUser.M_FFHM = "";
                emUser.M_FGH = "";
                emUser.M_FHM = "";
                emUser.M_FQH = "";
                emUser.M_HasReply = false;
                emUser.M_Moblie = "";
                emUser.M_PFHao = "";
                emUser.M_PHMa = "";
                emUser.M_Phone = "";
                emUser.M_PQHao = "";
                emUser.M_RecverType = "administrator";
                emUser.M_Restore = false;
                emUser.M_SenderType = "user";
                emUser.M_Title = UserEmailTitle;
                // Content joins the order code and title; for code "A100" in state 10 it reads
                // "订单：A100----交易成功:".
                emUser.M_Content = "订单："+eUserForm.OF_Code + "----" + UserEmailTitle;
                emUser.M_UserName = "";
                emUser.M_UserType = false;
                emUser.Province_ID = -1;
                emUser.U_ID = 1;
                emUser.UR_ID = eUserForm.OF_UID;
                // The same variable i is passed by ref to both Add calls, so the second call
                // starts with whatever value the first one left in it.
                int i = 0;
                bmUser.Add(emUser, ref i);

                //发向供应商消息中心
                EMessage emSupply = new EMessage();
                Message bmSupply = new Message();
                emSupply.C_ID = -1;
                emSupply.M_Adress = "";
                emSupply.M_CompanyName = "";
                emSupply.M_Email = "";
                emSupply.M_FFHM = "";
                emSupply.M_FGH = "";
                emSupply.M_FHM = "";
                emSupply.M_FQH = "";
                emSupply.M_HasReply = false;
                emSupply.M_Moblie = "";
                emSupply.M_PFHao = "";
                emSupply.M_PHMa = "";
                emSupply.M_Phone = "";
                emSupply.M_PQHao = "";
                emSupply.M_RecverType = "administrator";
                emSupply.M_Restore = false;
                emSupply.M_SenderType = "user";
                emSupply.M_Title = SupplyEmailTitle;
                emSupply.M_Content = "订单：" + eUserForm.OF_Code + "----" + SupplyEmailTitle;
                emSupply.M_UserName = "";
                emSupply.M_UserType = false;
                emSupply.Province_ID = -1;
                emSupply.U_ID = 1;
                // The second record is addressed to the Customer_ID user, using the supplier-side
                // title.
                emSupply.UR_ID = eUserForm.Customer_ID;
                bmSupply.Add(emSupply, ref i);
            }
            catch (Exception ex)
            {
                BLL.ErrMessage.WriteErrFile(ex, "dralevia");
            }
        }
    }
}
