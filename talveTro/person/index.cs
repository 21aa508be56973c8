/*
 * Builds the data for a signed-in user's control panel home page, all in the constructor. A
 * non-empty U_ID cookie is required; without it, the page gets an error message and a meta refresh
 * that sends the browser to the login page after 5 seconds. On a non-post request, the cookie's
 * numeric user ID drives every lookup: avatar image, unreplied message count, resume counts, site
 * notices, name and registration date, real and fictitious balances, and a forum link. Each result
 * lands in a public field; fields whose lookup finds no row keep their empty or zero defaults. Any
 * exception is logged under "person" and stops the remaining steps.
 */
using System;
using System.Data;
using System.Data.OleDb;

using lanriLia;
using System.Web.UI.HtmlControls;
namespace talveTro.person
{
  public class index : draleviaFactory.BasePage
  {
    public string starttime;
    public int messagecount = 0;
    public int resumecounts = 0;
    /// <summary>
    /// Counts only the user's resumes whose RE_Estate is 4; resumecounts counts all of them.
    /// </summary>
    public int resumecount = 0;
   
    public string WI_WebMoney = "";
    public string WI_UserHortation = "";
    public string WI_LoginHortation = "";
    public string WI_RefurbishInfo = "";
    public string u_flag = "";
    public string ui_name = "";
    public string dummymoney = "";
    public string cash="";
    public string imgurl = "";
    public string kurl = "";
    /// <summary>
    /// Stays empty when the forum is switched off, so no forum link is shown.
    /// </summary>
    public string bbs = "";
    public string WI_AddInfo = "";
    public index()
    {//个人管理主页
      try
      {
        if (draleviaCommon.Utils.GetCookie("U_ID") != "")
        {
          pagetitle = "控制面板";
          if (!draleviaCommon.XYRequest.IsPost())
          {
                draleviaFactory.Attachment attachment = new draleviaFactory.Attachment();
                int s_id = draleviaFactory.Server.GetCurrentServerID();
                draleviaFactory.Server server = new draleviaFactory.Server();
                draleviaFactory.EServer eserver = new draleviaFactory.EServer();
                eserver = server.GetDataReader(s_id);
                // Avatar paths are relative to the current server's URL, so this value must be set
                // before imgurl is built.
                kurl = eserver.S_URL.ToString();
                setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                DataTable dt = attachment.GetDatalist(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID").ToString()), "u_Individual");
                // Only the attachment marked At_Index=1 counts; if none is marked, the template's
                // default welcome image is used instead.
                dt.DefaultView.RowFilter = "At_Index=1";
                if (dt.DefaultView.Count > 0)
                {
                    imgurl = kurl + dt.Rows[0]["At_Path"].ToString();
                }
                else
                {
                    imgurl = WebURL + "templates/" + templatepath + "/images/WelcomeInfro_32.gif";
                }
                
            Onloadevents = "setuiname();";
            setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
            // The cookie is parsed with Convert.ToInt64 before being joined into the filter text.
            // A non-numeric cookie therefore throws here and ends in the catch block instead of
            // reaching the query.
            messagecount = draleviaCommon.Function.GetRows("uv_RecverManage", "M_ID", " where M_HasReply=0 and "
            + " R_ID=" + Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")).ToString());
            resumecounts = draleviaCommon.Function.GetRows("u_JobResume", "ER_ID", "  where U_ID=" +
            Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")).ToString());
            resumecount = draleviaCommon.Function.GetRows("u_JobResume", "ER_ID", "  where RE_Estate=4 and U_ID=" +
            Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")).ToString());
  
            DataTable web = draleviaFactory.WebInfoFactory.GetWebInfo();
            if (web.Rows.Count > 0)
            {
              WI_WebMoney = web.Rows[0]["WI_WebMoney"].ToString();
              WI_UserHortation = web.Rows[0]["WI_UserHortation"].ToString();
              WI_LoginHortation = web.Rows[0]["WI_LoginHortation"].ToString();
              WI_RefurbishInfo = web.Rows[0]["WI_RefurbishInfo"].ToString();
              WI_AddInfo = web.Rows[0]["WI_AddInfo"].ToString();
            }
            draleviaFactory.UserReg ureg = new draleviaFactory.UserReg();
            DataTable rs = ureg.getdatatable(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
            // Name and registration date are set only when exactly one row matches; zero or
            // several rows leave them unchanged.
            if (rs.Rows.Count == 1)
            {
              username = rs.Rows[0]["U_Name"].ToString();
              starttime = rs.Rows[0]["U_RegDate"].ToString();
            }
            //real cash
            
            DataTable rs2 = draleviaFactory.userAccount.gettable(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
            if (rs2.Rows.Count > 0)
            {
              // The stored balance text is passed through GetMoney for display.
              cash = draleviaCommon.Utils.GetMoney(rs2.Rows[0]["UGR_LeftMoney"].ToString());
            }
                // Fictitious money 
                DataTable rs3 = draleviaFactory.UserFictitiouCount.gettable(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                  if (rs3.Rows.Count > 0)
                  {
                      dummymoney = draleviaCommon.Utils.GetMoney(rs3.Rows[0]["C_LeftMoney"].ToString());
                  }
            lanriLia.BBS.bbsconfig oBBSC = new lanriLia.BBS.bbsconfig();
            lanriLia.BBS.Ebbsconfig eBBSC = oBBSC.GetInfo();
            if (eBBSC.State)
            {
              // Depends on username having been filled in above. A user already known to the forum
              // gets a direct link, while anyone else gets a link that calls activebbs().
              if (lanriLia.BBS.userinfo.GetUserIDbyUserName(username)>0)
              {
                bbs = "<a href=\"" + eBBSC.URL + "\" target=\"_blank\" >论坛</a>";
              }else bbs = "<a href=\"javascript:activebbs();\">激活论坛</a>";
            }
          }
        }
        else
        {
          // Marks the page as an error so it shows msgbox_text, and the meta tag is appended to
          // any existing meta content.
          page_err = 1;
          msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
          meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
        }
      }
      catch (Exception err)
      {
        BLL.ErrMessage.WriteErrFile(err, "person");
      }
    }


  }
}
