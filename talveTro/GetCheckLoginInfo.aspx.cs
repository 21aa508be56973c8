/*
 * Handles a request entirely inside the page constructor and writes a plain-text status string to
 * the response. When the query value type is "register", it creates a user from query and form
 * fields. It then applies site configuration from WebInfoFactory: starting funds, an audit row, a
 * grade relation, a welcome message, a company or individual profile, an optional BBS account and
 * an optional activation email sent by Emaleactivationcode. When type is empty, it checks the user
 * name, the captcha cookie and the password. On success it writes login cookies, logs into the
 * BBS, grants once-a-day points and funds, records the login and refreshes order counts. The
 * caller reads the written string to decide what to show next; any exception is logged and its
 * message is written instead.
 */
using System;
using System.Data;
using System.Web;
using draleviaFactory;
using BLL;
using Model;
using lanriLia;
namespace talveTro
{
    /// <summary>
    /// All work happens in the constructor, so it runs when the page object is created for the
    /// request, before any page event.
    /// </summary>
    public class GetCheckLoginInfo : draleviaFactory.BasePage
    {
        public GetCheckLoginInfo()
        {
            this.iscopyright = true;
            // result is written unchanged when type holds a value other than "register", or when
            // UserName, Pwd or Code is empty at login, so the client then receives an empty body.
            string result = "";
            try
            {
                // Any non-empty type enters this branch, but only "register" does any work; an
                // empty type means a login attempt.
                if (draleviaCommon.XYRequest.GetQueryString("type") != "")
                {
                    // 验证用户注册
                    if (draleviaCommon.XYRequest.GetQueryString("type") == "register")
                    {
                        #region 验证用户注册
                        //把信息存放在实例里面
                        draleviaFactory.EUser eu = new draleviaFactory.EUser();
                        // Name, answer, question and email come from the query string, while the
                        // password is read from the form and kept only as its MD5 hash; the same
                        // hash is later given to the BBS when creating its account.
                        eu.U_Name = draleviaCommon.XYRequest.GetQueryString("UserName");
                        eu.U_PassWord = draleviaCommon.Utils.MD5(draleviaCommon.XYRequest.GetFormString("Pwd"));
                        eu.U_Answer = draleviaCommon.XYRequest.GetQueryString("txtwenti");
                        eu.U_Question = draleviaCommon.XYRequest.GetQueryString("txtKey");
                        // ToShortDateString followed by Convert.ToDateTime drops the time of day,
                        // so the registration date is midnight of today; both steps use the
                        // current culture's date format.
                        eu.U_RegDate = Convert.ToDateTime(DateTime.Now.ToShortDateString());
                        eu.U_Email = draleviaCommon.XYRequest.GetQueryString("txtEmail");
                        // Only the exact query value "1" makes U_Flag true; any other value,
                        // including a missing one, leaves it false. The profile branch below and
                        // the login result "company" or "individual" both follow this flag.
                        if (draleviaCommon.XYRequest.GetQueryString("uflag") == "1")
                            eu.U_Flag = true;
                        else
                            eu.U_Flag = false;
                        // The user group comes from the first configuration row; if the table has
                        // no rows, UG_ID keeps whatever value EUser starts with.
                        DataTable dt = draleviaFactory.WebInfoFactory.GetWebInfo();
                        if (dt.Rows.Count > 0)
                        {
                            eu.UG_ID = Convert.ToInt32(dt.Rows[0]["UG_ID"].ToString());
                        }
                        int i = 0;

                        draleviaFactory.UserReg bllu = new draleviaFactory.UserReg();

                        long userID = 0;

                        // Add returns a status into i and fills userID by reference; only i >= 0
                        // counts as success below, and every later record is keyed by this userID.
                        i = bllu.Add(eu, ref userID);



                        // tb is the configuration used by all the optional steps that follow.
                        DataTable tb = draleviaFactory.WebInfoFactory.GetWebInfo();//获取系统配置信息
                        int back = 0;
                        // x ends up false if Add fails, or if email verification is on and either
                        // no email was given or sending failed; it is set true when email
                        // verification is off.
                        bool x = false;

                        // bbs stays empty unless the BBS already has this user name, in which case
                        // the warning text becomes the last part of the result.
                        string bbs = "";



                        //添加用户成功后写cookie
                        if (i >= 0)
                        {
                            //写用户COOKIE
                            draleviaCommon.Utils.WriteCookie("U_ID", userID.ToString());
                            //设置用户资金
                            if (tb.Rows.Count > 0)
                            {
                                // Starting funds are granted only when WI_UserHortation is
                                // non-empty; the text must parse as a decimal, otherwise Convert
                                // throws and the catch block writes the error message.
                                if (tb.Rows[0]["WI_UserHortation"].ToString() != "")
                                {
                                    draleviaFactory.UserFictitiouCount.updateUserFictitiouCount(userID, Convert.ToDecimal(tb.Rows[0]["WI_UserHortation"].ToString()));
                                }
                            }
                            //如果要审核的话执行审核程序

                            if (tb.Rows[0]["WI_MsAdtType"].ToString().ToLower() == "true")
                            {
                                draleviaFactory.EAuditing eau = new draleviaFactory.EAuditing();
                                draleviaFactory.Auditing au = new draleviaFactory.Auditing();
                                eau.DescTabName = "u_User";
                                eau.DescTabID = userID;
                                eau.A_IsAudited = true;
                                au.Add(eau);
                            }

                            // Called with the new userID and 5 whatever the configuration says.
                            draleviaFactory.UserReg.editConsumate(userID, 5);

                            draleviaFactory.UserGradeRelationFactory ugrfac = new draleviaFactory.UserGradeRelationFactory();



                            // Each successfully added user gets a grade relation with UGR_ID 1, a
                            // start of today at midnight, an empty end time and zero money.
                            draleviaFactory.EUserGradeRelationFactory eugr = new draleviaFactory.EUserGradeRelationFactory();
                            eugr.UGR_ID = (short)1;
                            eugr.U_ID = userID;
                            eugr.U_BeginTime = Convert.ToDateTime(DateTime.Now.ToShortDateString());
                            eugr.U_EndTime = "";
                            eugr._U_Money = 0;
                            ugrfac.add(eugr);


                            // 判断是否向用户发送信息，发送信息
                            if (tb.Rows[0]["WI_IsNote"].ToString().ToLower() == "true")
                            {
                                int backMesage = 0;

                                draleviaFactory.EUser eus = new draleviaFactory.EUser();
                                draleviaFactory.UserReg bllus = new draleviaFactory.UserReg();

                                //发送信息 

                                draleviaFactory.EMessage emsg = new draleviaFactory.EMessage();
                                draleviaFactory.Message bllm = new draleviaFactory.Message();
                                // C_ID, Province_ID and U_ID get -1 while UR_ID gets the new
                                // userID; the email is the only contact field taken from the
                                // request, and the rest are empty strings.
                                emsg.C_ID = -1;
                                emsg.Province_ID = -1;
                                emsg.M_Email = draleviaCommon.XYRequest.GetQueryString("txtEmail");
                                emsg.M_CompanyName = "";
                                emsg.M_FFHM = "";
                                emsg.M_FGH = "";
                                emsg.M_FHM = "";
                                emsg.M_FQH = "";
                                emsg.M_Moblie = "";
                                emsg.M_PFHao = "";
                                emsg.M_PHMa = "";
                                emsg.M_Phone = "";
                                emsg.M_PQHao = "";
                                emsg.M_SenderType = "user";
                                emsg.M_Title = tb.Rows[0]["WI_NoteTitle"].ToString();
                                emsg.M_Content = tb.Rows[0]["WI_NoteText"].ToString();
                                emsg.U_ID = -1;
                                emsg.UR_ID = userID;
                                emsg.M_UserName = "";
                                emsg.M_RecverType = "";
                                emsg.M_Adress = "";
                                // backMesage receives the status from Add but nothing below checks
                                // it.
                                bllm.Add(emsg, ref backMesage);
                            }

                            //判断是什么用户，公司是个人，分别添加进数据库!

                            if (eu.U_Flag == true)
                            {

                                // Company profile: every field is set to a placeholder (an empty
                                // string, 0 or -1), leaving the real details to be filled in
                                // later.
                                draleviaFactory.EUserInfo eui = new draleviaFactory.EUserInfo();
                                draleviaFactory.UserInfo blli = new draleviaFactory.UserInfo();

                                eui.U_ID = userID;
                                eui.C_ID = -1;
                                eui.Province_ID = -1;
                                eui.UI_Area = "";
                                eui.UI_Character = "";
                                eui.UI_Fax = "";
                                eui.UI_HomePage = "";
                                eui.UI_License = "";
                                eui.UI_LinkMan = "";
                                eui.UI_LinkTelephone = "";
                                eui.UI_Mobil = "";
                                eui.UI_Name = "";
                                eui.UI_Number = "";
                                eui.UI_Postcode = "";
                                eui.UI_Synopsis = "";
                                eui.UT_ID = 0;
                                eui.UI_FaxGuoBao = "";
                                eui.UI_FHaoMa = "";
                                eui.UI_FJiHao = "";
                                eui.UI_LinkCard = "";
                                eui.UI_LinkFenJiHao = "";
                                eui.UI_LinkQuHao = "";
                                eui.U_Type = 0;
                                eui.U_BuyProduct = "";
                                eui.U_Post = "";
                                eui.U_Section = "";
                                eui.U_SupplyProduct = "";
                                eui.U_Way = 0;
                                eui.P_ID = -1;
                                eui.U_Mode = "";
                                eui.U_Money = 0;
                                eui.U_Year = 0;
                                eui.UC_ID = -1;
                                eui.UT_Type = "";
                                eui.U_Address = "";
                                eui.U_Mode = "";
                                eui.U_PType = "";
                                eui.U_MoneyType = "";
                                // i is reassigned here, and the result string does not depend on
                                // it.
                                i = blli.Add(eui);
                                //性别
                                draleviaFactory.UserInfo.editsex(userID);
                            }
                            else
                            {
                                // Individual profile through the BLL and Model layer; the
                                // registration email is copied, UI_Flag is 1 and the other fields
                                // are placeholders.
                                BLL.Individual identity = new BLL.Individual();
                                Model.Individual ui = new Model.Individual();
                                ui.U_ID = userID;
                                ui.UI_Address = "";
                                ui.UI_Name = "";
                                ui.UI_Sex = true;
                                ui.UI_Code = "";
                                ui.A_ID = 0;
                                ui.C_ID = 0;
                                ui.Province_ID = 0;
                                ui.U_Email = eu.U_Email;
                                ui.UI_Flag = 1;
                                //固定电话
                                ui.UI_Guohao = "";
                                ui.UI_Quhao = "";
                                ui.UI_Fenjihao = "";
                                ui.UI_LinkTelephone = "";

                                ui.UI_Postcode = "";
                                ui.UI_Mobil = "";
                                identity.Insert(ui);
                            }

                            //同步插入bbs的User库.

                            lanriLia.BBS.bbsconfig BbsConfig = new lanriLia.BBS.bbsconfig();
                            // BBS sync runs only when the BBS configuration State is true. An
                            // existing BBS user with the same name is left untouched and reported
                            // through bbs; otherwise a BBS user is created with the same MD5
                            // password hash and email.
                            if (BbsConfig.GetInfo().State == true)
                            {
                                if (lanriLia.BBS.userinfo.GetUserIDbyUserName(draleviaCommon.XYRequest.GetQueryString("UserName")) > 0)
                                {
                                    bbs = "BBS中已经存在您的用户名！相关事项请联系管理员！";
                                }
                                else
                                    lanriLia.BBS.userinfo.CreateUser(draleviaCommon.XYRequest.GetQueryString("UserName"), draleviaCommon.Utils.MD5(draleviaCommon.XYRequest.GetFormString("Pwd")), draleviaCommon.XYRequest.GetQueryString("txtEmail"));
                            }

                            // 是否向用户注册邮箱发送Email验证
                            if (tb.Rows[0]["WI_IsEmail"].ToString().ToLower() == "true")
                            {

                                // Emaleactivationcode runs only when WI_IsEmail is "true" and an
                                // email was supplied. Its return value becomes x, so a failed send
                                // reports False without undoing the registration.
                                if (draleviaCommon.XYRequest.GetQueryString("txtEmail") != "")
                                {

                                    x = Emaleactivationcode(userID);

                                }
                            }
                            else
                            {
                                x = true;
                            }
                        }
                        // Example: a successful registration with email verification off and no
                        // BBS clash gives "index,True,"; bool formats as True or False. When Add
                        // failed, the string is still written, as "index,False,".
                        result = "index," + x + "," + bbs;

                        #endregion
                    }
                }
                else
                {
                    // Login continues only when UserName, Pwd and Code are all non-empty;
                    // otherwise result stays empty.
                    if (draleviaCommon.XYRequest.GetQueryString("UserName") != "" && draleviaCommon.XYRequest.GetFormString("Pwd") != "" && draleviaCommon.XYRequest.GetQueryString("Code") != "")
                    {
                        #region 检测登陆状态
                        #region 获取名称
                        draleviaFactory.UserReg bluser = new draleviaFactory.UserReg();
                        int userSum = 0;
                        // isExistTheUserName returns a count; zero yields "noname" before the
                        // captcha or password is checked.
                        userSum = bluser.isExistTheUserName(draleviaCommon.XYRequest.GetQueryString("UserName"));
                        if (userSum > 0)
                        {
                            #region 检测验证码
                            // A missing VNum cookie also yields "CodeErr", so a captcha must have
                            // been issued before login. The supplied Code must equal what TakeCode
                            // returns for VNum, compared with ordinary case-sensitive string
                            // inequality.
                            if (draleviaCommon.Utils.GetCookie("VNum") != null)
                            {
                                if (draleviaCommon.XYRequest.GetQueryString("Code").ToString() != draleviaCommon.Utils.TakeCode("VNum"))
                                {
                                    result = "CodeErr";
                                }
                                else
                                {

                                    #endregion
                                    #region 登录UserReg
                                    draleviaFactory.UserReg bllu = new draleviaFactory.UserReg();
                                    int u = 0;

                                    // isMyUser gets the name and the MD5 of the form password; a
                                    // positive value means the pair matched, and anything else
                                    // yields "Err".
                                    u = bllu.isMyUser(draleviaCommon.XYRequest.GetQueryString("UserName"), draleviaCommon.Utils.MD5(draleviaCommon.XYRequest.GetFormString("Pwd")));

                                    if (u > 0)
                                    {

                                        draleviaFactory.EUser eu = new draleviaFactory.EUser();
                                        // userLogin loads the record by name, supplying the U_ID
                                        // and U_Flag used for cookies, rewards and the result.
                                        eu = bllu.userLogin(draleviaCommon.XYRequest.GetQueryString("UserName"));


                                        //把用户的信息写进cookie
                                        draleviaCommon.Utils.WriteCookie("U_ID", eu.U_ID.ToString());

                                        // Any non-empty save value writes U_Name through the
                                        // three-argument WriteCookie with 1; otherwise the
                                        // two-argument form is used.
                                        if (draleviaCommon.XYRequest.GetQueryString("save") != "")
                                        {
                                            draleviaCommon.Utils.WriteCookie("U_Name", eu.U_Name.ToString(), 1);
                                        }
                                        else
                                        {
                                            draleviaCommon.Utils.WriteCookie("U_Name", eu.U_Name.ToString());
                                        }
                                        lanriLia.BBS.bbsconfig bbsconfig = new lanriLia.BBS.bbsconfig();

                                        // BBS login happens only when the BBS is enabled and
                                        // already knows the name; the password hash here comes
                                        // from Md5hash_String rather than Utils.MD5.
                                        if (bbsconfig.GetInfo().State == true)
                                        {
                                            int UserID = lanriLia.BBS.userinfo.GetUserIDbyUserName(eu.U_Name);
                                            if (UserID > 0)
                                                lanriLia.BBS.userinfo.IsLogin(UserID, lanriLia.BBS.userinfo.Md5hash_String(draleviaCommon.XYRequest.GetFormString("Pwd")));//bbs登录
                                        }

                                        #region 更改统计次数和余额
                                        #region 判断该用户上次登录时间是否是今天，如果是，不做任何操作，如果不是，按初始标记数和积分值更改统计和余额

                                        draleviaFactory.UserLogin userLogin = new draleviaFactory.UserLogin();
                                        DataTable tb;
                                        DataTable tb1 = draleviaFactory.WebInfoFactory.GetWebInfo();//获取系统数据
                                        // The login history is read before this login's row is
                                        // added below. If that order were reversed, the latest row
                                        // would be the current moment and the daily rewards would
                                        // never be granted. The first row returned is treated as
                                        // the previous login.
                                        tb = userLogin.GetDataTable(eu.U_ID);
                                        if (tb.Rows.Count > 0)
                                        {
                                            if (tb.Rows[0]["UL_AddDate"].ToString() != "") //上次登录时间
                                            {

                                                // ts.Days counts whole 24-hour spans, not calendar
                                                // days. For example, a last login yesterday at 20:00
                                                // and a login now at 19:00 differ by 23 hours, so
                                                // Days is 0 and no reward is given; from 20:00
                                                // onward Days is 1.
                                                TimeSpan ts =DateTime.Now - Convert.ToDateTime(tb.Rows[0]["UL_AddDate"].ToString());

                                                int cha = 0;
                                                cha = ts.Days;
                                                if (cha >= 1) //如果上次登录时间跟当前时间相差一天以上，就更改资金和积分
                                                {


                                                    // WI_Count must parse as Int64 and WI_LoginHortation
                                                    // as decimal; an empty value skips that grant, and
                                                    // unparsable text throws into the catch block.
                                                    if (tb1.Rows[0]["WI_Count"].ToString() != "")//实际用户
                                                    {
                                                        draleviaFactory.UserReg.updatemark(eu.U_ID, Convert.ToInt64(tb1.Rows[0]["WI_Count"].ToString()));//设置用户积分
                                                    }

                                                    if (tb1.Rows[0]["WI_LoginHortation"].ToString() != "")
                                                    {
                                                        draleviaFactory.UserFictitiouCount.updateUserFictitiouCount(eu.U_ID, Convert.ToDecimal(tb1.Rows[0]["WI_LoginHortation"].ToString()));//设置用户资金
                                                    }
                                                }
                                            }
                                        }
                                        else //第一次登陆
                                        {
                                            // A user with no login history rows receives the same
                                            // two grants on this first login.
                                            if (tb1.Rows[0]["WI_Count"].ToString() != "")//实际用户
                                            {
                                                draleviaFactory.UserReg.updatemark(eu.U_ID, Convert.ToInt64(tb1.Rows[0]["WI_Count"].ToString()));//设置用户积分
                                            }

                                            if (tb1.Rows[0]["WI_LoginHortation"].ToString() != "")
                                            {
                                                draleviaFactory.UserFictitiouCount.updateUserFictitiouCount(eu.U_ID, Convert.ToDecimal(tb1.Rows[0]["WI_LoginHortation"].ToString()));//设置用户资金
                                            }
                                        }


                                        #endregion

                                        #region 更改用户登录

                                        // Each successful login stores U_ID, the client IP from
                                        // GetRealIP and the current time; this row is what the
                                        // next login compares against for rewards.
                                        draleviaFactory.EUserLogin eul = new draleviaFactory.EUserLogin();
                                        eul.U_ID = eu.U_ID;//用户ID
                                        eul.UL_IP = draleviaCommon.Utils.GetRealIP();//IPv4地址
                                        eul.UL_AddDate = DateTime.Now;//当前时间
                                        int back = 0;
                                        back = userLogin.Add(eul); //将登录时间和IP插入到 UserLogin表

                                        #endregion

                                        #endregion

                                        //刷新用户未读订单的条数
                                        BLL.OrderForm Order = new BLL.OrderForm();
                                        //先刷新列表的条数
                                        Order.Refresh(eu.U_ID);


                                        #region 跳转到指定的页面
                                        // flag=infologin yields "ok"; otherwise the account type
                                        // picks "company" (U_Flag true) or "individual".
                                        if (draleviaCommon.XYRequest.GetQueryString("flag") == "infologin")
                                        {
                                            result = "ok";
                                        }
                                        else
                                        {
                                            if (eu.U_Flag == true)
                                            {

                                                result = "company";

                                            }
                                            else
                                            {

                                                result = "individual";

                                            }
                                        }
                                        #endregion
                                    }
                                    else
                                    {
                                        result = "Err";
                                    }
                                    #endregion
                                    bllu = null;
                                }
                            }
                            else
                            {
                                result = "CodeErr";
                            }
                        }
                        else
                        {
                            result = "noname";
                        }
                        #endregion
                        #endregion
                    }
                }
                // Reached only when no exception occurred, so each request writes exactly one of
                // the status strings.
                HttpContext.Current.Response.Write(result);
            }
            catch (System.Exception err)
            {
                BLL.ErrMessage.WriteErrFile(err);
                // The exception is logged first, then its message is written with CRLF pairs
                // removed, so the client gets single-line text instead of a status code.
                HttpContext.Current.Response.Write(err.Message.Replace("\r\n", ""));
            }

        }
        //激活码

        /// <summary>
        /// 邮箱激活
        /// </summary>
        public bool Emaleactivationcode(long U_ID)
        {
            // Generates an activation code, stores it for U_ID and mails the user an HTML message
            // with activation and login links. It returns the mail sender's result, or false after
            // logging any exception. The recipient and user name are read from the current
            // request's query string, so it depends on being called during the registration
            // request.
            try
            {
                //获取系统配置信息
                DataTable dt1 = draleviaFactory.WebInfoFactory.GetWebInfo();

                //把随机生成的值进行MD5加密为一个激活码，并且存到数据库
                string msg = draleviaCommon.Utils.MD5(Guid.NewGuid().ToString("N"));
                // The code is two MD5 hashes of fresh GUIDs joined together. It is saved before
                // sending so that the link works once the mail arrives, and it stays stored even
                // if sending fails.
                msg += draleviaCommon.Utils.MD5(Guid.NewGuid().ToString("N"));
                string strmg = msg;

                draleviaFactory.UserReg user = new draleviaFactory.UserReg();
                user.addactivation(msg, U_ID);
                #region  发送Email
                //收件人地址
                string toaddress = draleviaCommon.XYRequest.GetQueryString("txtEmail");

                //邮件标题
                string title = "恭喜您注册成为" + dt1.Rows[0]["WI_Name"].ToString() + "会员";

                //给用户发送的邮件信息一个是用户注册信息，一个证通过此邮件激活该用户
                System.Text.StringBuilder context = new System.Text.StringBuilder();
                // The body is built as HTML: the user name, a greeting with a site link, the login
                // name, an activation link formed as WI_DomanName + "activation." + WI_Suffix +
                // "?code=" + code, a login link, the same activation address as plain text,
                // today's date and a site-name link. WI_DomanName is concatenated directly, so its
                // own ending decides how the paths join.
                context.Append(draleviaCommon.XYRequest.GetQueryString("UserName"));
                context.Append("<br/>您好，感谢注册 <a href='");
                context.Append(dt1.Rows[0]["WI_DomanName"].ToString());
                context.Append("'>");
                context.Append(dt1.Rows[0]["WI_DomanName"].ToString());
                context.Append("</a><br/>");
                context.Append("您的注册信息为：<br/>");
                context.Append("登录名：<br/>");
                context.Append(draleviaCommon.XYRequest.GetQueryString("UserName"));
                context.Append(" <br/><a href='");
                context.Append(dt1.Rows[0]["WI_DomanName"].ToString());
                context.Append("activation.");
                context.Append(dt1.Rows[0]["WI_Suffix"].ToString());
                context.Append("?code=");
                context.Append(strmg);
                context.Append("'>点此激活</a><br/>");
                context.Append("</br> <a href='");
                context.Append(dt1.Rows[0]["WI_DomanName"].ToString());
                // The login link takes its extension from Suffix, while both activation addresses
                // use WI_Suffix from configuration.
                context.Append("login." + Suffix + "'> 点此登陆</a>");
                context.Append("看不到或者无法点击以上按钮？</br> 您可以将以下链接复制到浏览器中访问，同样能完成验证！");
                context.Append(dt1.Rows[0]["WI_DomanName"].ToString());
                context.Append("activation.");
                context.Append(dt1.Rows[0]["WI_Suffix"].ToString());
                context.Append("?code=");
                context.Append(strmg);
                context.Append("<br/>");
                // ToLongDateString formats the date with the server's current culture.
                context.Append(DateTime.Now.ToLongDateString());
                context.Append("</br><a href='");
                context.Append(dt1.Rows[0]["WI_DomanName"].ToString());
                context.Append("'>");
                context.Append(dt1.Rows[0]["WI_Name"].ToString());
                context.Append("</a><br/>");

                BLL.SendMail sm = new BLL.SendMail();


                // SendEnail's boolean result is passed straight back and becomes x in the
                // registration result.
                return sm.SendEnail(toaddress, title, context.ToString());
                #endregion
            }
            catch (System.Exception err)
            {
                // Any failure, such as an empty configuration table or a send error, is logged and
                // reported as false, so registration still completes and returns "index,False,".
                BLL.ErrMessage.WriteErrFile(err);
                return false;
            }
        }
    }
}
