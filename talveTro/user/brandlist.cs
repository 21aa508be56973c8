/*
 * Lists the logged-in member's audited brands 20 per page, with counts per audit state. On a post
 * whose barnd value is "删除", it deletes the brands named in sd_id after checking that each one
 * belongs to the member. Deletion first removes the files of those brands' u_Barnd attachments
 * under the current server's S_Path, then calls Deletes, sets a result message and reloads the
 * list. Requests without the U_ID cookie get a login link and a five-second redirect.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using draleviaFactory;	
using draleviaCommon;	
using System.IO;
using BLL;
namespace talveTro.user
{
    public class brandlist : BasePage
    {
        public DataTable dt;
        public int AuditedCount = 0;
        public int IsNotAuditedCount = 0;
        public int IsAuditedCount = 0;
        public int summessage = 0;
        public string ui_name="";
		/// <summary>
		/// 品牌列表
		/// </summary>
        public brandlist()
		{
            Onloadevents = "businessinfo();";
			pagetitle = "品牌信息管理";
            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                if (!XYRequest.IsPost())
                {
                    
                    UserInfo userinfo = new UserInfo();
                    EUserInfo euserinfo = new EUserInfo();
                    euserinfo = userinfo.GetEUserInfo(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (euserinfo.UI_Name.ToString() == "")
                    {
                        ui_name = "1";
                    }
                    setinfovalue(System.Convert.ToInt64(Utils.GetCookie("U_ID")));

                    initbarndlist(System.Convert.ToInt32(Utils.GetCookie("U_ID").ToString()));

                    
                }
                else
                {
                   //删除


                    if (XYRequest.GetFormString("barnd") == "删除")
                    {
                        try
                        {

                        Brand B_1 = new Brand();
                        string xs_id = "";
                        int k = 0;
                        xs_id = XYRequest.GetFormString("sd_id");

                        // Both checks must pass: sd_id is non-empty, and IsOwnBrands confirms
                        // every listed id belongs to this member. Otherwise nothing is deleted and
                        // the list is simply reloaded below.
                        if (xs_id.ToString() != "" && IsOwnBrands(xs_id, System.Convert.ToInt32(Utils.GetCookie("U_ID").ToString())))
                        {
                            draleviaFactory.Attachment sat = new draleviaFactory.Attachment();
                            Server serv = new Server();
                            EServer es = new EServer();
                            // Attachment paths are resolved against the S_Path of the current
                            // server.
                            es = serv.GetDataReader(draleviaFactory.Server.GetCurrentServerID());
                            // This local dt hides the dt field, so the listed brands are left as
                            // they are until initbarndlist reloads them.
                            DataTable dt = sat.getlist(xs_id, "u_Barnd");
                            if (dt.Rows.Count > 0)
                            {
                                for (int i = 0; i < dt.Rows.Count; i++)
                                {
                                    string lc = dt.Rows[i]["At_Path"].ToString().Substring(13);
                                    // The first 13 characters of At_Path are dropped before
                                    // appending it to S_Path; a stored path shorter than that
                                    // makes Substring throw, and the catch logs it with no brand
                                    // deleted.
                                    if (System.IO.File.Exists(es.S_Path.ToString() + dt.Rows[i]["At_Path"].ToString().Substring(13)) == true)
                                    {
                                        System.IO.File.Delete(es.S_Path.ToString() + dt.Rows[i]["At_Path"].ToString().Substring(13));
                                    }
                                }
                            }
                        // Deletes receives the same comma-separated id text that IsOwnBrands
                        // checked.
                        k = B_1.Deletes(xs_id);
                        if (k >= 0)
                        {
                            page_err = 1;
                            msgbox_text = "删除成功\n 系统会在5秒后自动跳转到指定页面！";
                            meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/brandlist." + Suffix + "\"> ";
                            msgbox_url = "" + WebURL + "user/brandlist." + Suffix + "";
                            initbarndlist(System.Convert.ToInt32(Utils.GetCookie("U_ID").ToString()));
                        }

                        else
                        {
                            msgbox_text = "删除失败";
                            msgbox_url = "" + WebURL + "user/brandlist." + Suffix + "";
                        }
                        

                           
                        }
                        // The list is reloaded after every delete attempt, so it also refreshes
                        // when the ids failed the checks.
                        initbarndlist(System.Convert.ToInt32(Utils.GetCookie("U_ID").ToString()));

                        }
                        catch (Exception err)
                        {
                            BLL.ErrMessage.WriteErrFile(err, "user");
                            
                        }
                      
                    }
                   
                }
            }
            else
            {
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                meta += "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";
            }
		}

        /// <summary>
        /// 获取品牌信息
        /// </summary>
        public void initbarndlist(int U_ID)
        {
            try
            {
                // PageIndex comes from the query string and defaults to 1; a non-numeric value
                // makes Convert throw, and the catch logs it, leaving dt unchanged.
                if (XYRequest.GetQueryString("PageIndex").ToString() != "")
                {
                    BPageIndex = System.Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
                }
                else
                {
                    BPageIndex = 1;
                }
                // Three counts by audit state: A_IsAudited 1 goes to AuditedCount, null to
                // IsAuditedCount, and 0 to IsNotAuditedCount.
                AuditedCount = draleviaCommon.Function.GetRows(" uv_barnd ", "B_ID", " where A_IsAudited=1 and U_ID=" + U_ID.ToString() + "");
                IsAuditedCount = draleviaCommon.Function.GetRows(" uv_barnd ", "B_ID", " where A_IsAudited is null and U_ID=" + U_ID.ToString() + "");
                IsNotAuditedCount = draleviaCommon.Function.GetRows(" uv_barnd ", "B_ID", " where A_IsAudited=0 and U_ID=" + U_ID.ToString() + "");
                //总记录数
                BPageSize = 20;
                // Only audited brands are listed, 20 per page with the newest addtime first, so
                // page 2 shows rows 21 to 40 of Count.
                string sWhere = " where A_IsAudited=1  and  U_ID=" + U_ID.ToString() + "";
                Count = draleviaCommon.Function.GetRows(" uv_barnd ", "B_ID", sWhere);
                FPage(BPageIndex, "" + WebURL + "user/brandlist." + Suffix + "", Count, BPageSize);
                dt = draleviaCommon.Function.GetPages(BPageSize, BPageIndex, sWhere, " order by addtime desc ", " uv_barnd ", "*", " B_ID ");
            }
            catch (Exception err)
            {
                BLL.ErrMessage.WriteErrFile(err, "user");
            }

        }

        /// <summary>
        /// Returns true only when every non-blank comma-separated id parses as a long and has a
        /// uv_barnd row with this U_ID. For example, "3, ,7" checks 3 and 7, and "3,x" fails at x.
        /// Each id is parsed before it goes into the query text, so that text holds only the parsed
        /// number; a list of only blanks returns true.
        /// </summary>
        private bool IsOwnBrands(string ids, int U_ID)
        {
            foreach (string p in ids.Split(','))
            {
                if (p.Trim() == "") continue;
                long id;
                if (!long.TryParse(p.Trim(), out id)) return false;
                if (draleviaCommon.Function.GetRows(" uv_barnd ", "B_ID", " where B_ID=" + id.ToString() + " and U_ID=" + U_ID.ToString() + "") < 1) return false;
            }
            return true;
        }
	}
}
