/*
 * Edits a recruitment post for the logged-in user. EI_ID is read from the query string when the
 * page object is created, so the GET that shows the form and the POST that saves it work on the
 * same row. A GET builds display strings for the user's phone and fax and calls Getengage to load
 * the post, its location and post-type values, and the user records. A POST calls Edit, which
 * copies form fields into an Eengageinfo and passes it to Update. On success Edit reloads the post
 * through Getengage so the same response shows the stored values. Without the U_ID cookie only a
 * login message and a refresh are set.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draleviaFactory;

namespace talveTro.user
{
    public class engageedit : draleviaFactory.BasePage
    {
        /// <summary>
        /// This runs as a field initialiser before the constructor. Edit writes this id into the
        /// update, so the save targets the row named in the query string.
        /// </summary>
        public long EI_ID = Convert.ToInt64(draleviaCommon.XYRequest.GetQueryString("EI_ID"));

        protected Eengageinfo ei = new Eengageinfo();

        protected EUserInfo eu = new EUserInfo();
        protected EUser ur = new EUser();
        public string dtime = "";
        public string ui_name = "";


        public string tephone = "";
        public string fax = "";
        public engageedit()
        {

            pagetitle = "修改招聘信息";
            if (draleviaCommon.Utils.GetCookie("U_ID") != "")
            {
                // On a POST the phone and fax strings are not built, so tephone and fax stay empty
                // in that response.
                if (draleviaCommon.XYRequest.IsPost())
                {
                    base.setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    Edit();
                }
                else
                {
                    draleviaFactory.UserInfo ufu = new draleviaFactory.UserInfo();
                    draleviaFactory.EUserInfo euu = new draleviaFactory.EUserInfo();
                    euu = ufu.GetEUserInfo(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    if (euu.UI_Name.ToString() == "")
                    {
                        ui_name = "1";
                    }
                    //固定电话
                    if (euu.UI_LinkTelephone.ToString() != "")
                    {
                        // tephone joins up to four parts in a fixed order: LinkTelephone,
                        // LinkQuHao, LinkCard, then LinkFenJiHao. Each later part is appended with
                        // a leading dash and empty parts are skipped. For example, "86", "",
                        // "5551234" and "8" give "86-5551234-8". If the first part is empty and
                        // later parts are not, the result starts with a dash, as in "-5551234".
                        tephone = euu.UI_LinkTelephone.ToString();
                    }
                    if (euu.UI_LinkQuHao.ToString() != "")
                    {

                        tephone = tephone + "-" + euu.UI_LinkQuHao.ToString();
                    }
                    if (euu.UI_LinkCard.ToString() != "")
                    {
                        tephone = tephone + "-" + euu.UI_LinkCard.ToString();
                    }
                    if (euu.UI_LinkFenJiHao.ToString() != "")
                    {
                        tephone = tephone + "-" + euu.UI_LinkFenJiHao.ToString();
                    }
                    //传真
                    if (euu.UI_FaxGuoBao.ToString() != "")
                    {
                        // fax follows the same rule using FaxGuoBao, Fax, FHaoMa and FJiHao, in
                        // that order.
                        fax = euu.UI_FaxGuoBao.ToString();
                    }

                    if (euu.UI_Fax.ToString() != "")
                    {
                        fax = fax + "-" + euu.UI_Fax.ToString();
                    }
                    if (euu.UI_FHaoMa.ToString() != "")
                    {

                        fax = fax + "-" + euu.UI_FHaoMa.ToString();
                    }
                    if (euu.UI_FJiHao.ToString() != "")
                    {
                        fax = fax + "-" + euu.UI_FJiHao.ToString();
                    }
                    base.setinfovalue(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
                    Getengage(EI_ID);
                }
            }

            else
            {
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";
                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "Login." + Suffix + "\"> ";
            }
        }
        /// <summary>
        /// Loads the post from the view uv_engage_city_post into ei and turns its end date into a
        /// short date string for the form. It then reads the location and post-type row and builds
        /// an Onloadevents call to loadpostcity. That call takes eight single-quoted arguments, in
        /// this order: the province, city and area ids, their three names, and the post-type id and
        /// name.
        /// </summary>
        public void Getengage(long EI_ID)
        {
            try
            {
                draleviaFactory.Engageinfo info = new draleviaFactory.Engageinfo();
                draleviaFactory.UserInfo userinfo = new draleviaFactory.UserInfo();
                ei = info.GetDataReaderInfo(EI_ID, "uv_engage_city_post");
                dtime = ei.EI_EndDate.ToShortDateString();
                draleviaFactory.Engageinfo info1 = new draleviaFactory.Engageinfo();
                DataTable dtguige = info1.GetDatatable(EI_ID);
                // The code needs at least one row here. An empty table makes Rows[0] throw
                // IndexOutOfRangeException, which the catch below logs. In that case Onloadevents
                // is not set and eu and ur keep their empty defaults.
                Onloadevents = "loadpostcity('" + dtguige.Rows[0]["Province_ID"].ToString()
                    + "','"
                     + dtguige.Rows[0]["C_ID"].ToString()
                      + "','"
                       + dtguige.Rows[0]["Area_ID"].ToString()
                        + "','"
                        + dtguige.Rows[0]["Province_Name"].ToString()
                        + "','"
                         + dtguige.Rows[0]["C_Name"].ToString()
                          + "','"
                          + dtguige.Rows[0]["Area_Name"].ToString()
                        + "','"
                        + dtguige.Rows[0]["P_ID"].ToString()
                        + "','"
                        + dtguige.Rows[0]["P_Name"].ToString()
                        + "')"
                    ;
                // eu and ur are refilled from the cookie id, so the page has the current user's
                // profile and registration records alongside the post.
                eu = userinfo.GetEUserInfo(int.Parse(draleviaCommon.Utils.GetCookie("U_ID")));
                draleviaFactory.UserReg user = new draleviaFactory.UserReg();
                ur = user.Getuser(Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID")));
            }
            catch (Exception e)
            {
                BLL.ErrMessage.WriteErrFile(e, "user");
            }
        }

        /// <summary>
        /// Builds an Eengageinfo from the form and passes it to Update. The post type, city,
        /// province and area ids are set only when their fields are non-empty; otherwise they keep
        /// the Eengageinfo defaults. EI_Number falls back to 1 through GetFormInt. U_ID comes from
        /// the cookie and EI_ID from the query string, never from the form.
        /// </summary>
        public void Edit()
        {
            try
            {
                draleviaFactory.Eengageinfo engageinfo = new draleviaFactory.Eengageinfo();
                if (draleviaCommon.XYRequest.GetFormString("engageaid") != "")
                {
                    engageinfo.P_ID = Convert.ToInt32(draleviaCommon.XYRequest.GetFormString("engageaid"));
                }
                engageinfo.EI_Job = draleviaCommon.XYRequest.GetFormString("EI_Job");
                engageinfo.EI_Branch = draleviaCommon.XYRequest.GetFormString("EI_Branch");
                // An end date that cannot be parsed throws here. The catch then reports failure
                // without Update being called.
                engageinfo.EI_EndDate = Convert.ToDateTime(draleviaCommon.XYRequest.GetFormString("EI_EndDate"));
                engageinfo.EI_Type = draleviaCommon.XYRequest.GetFormString("EI_Type");
                if (draleviaCommon.XYRequest.GetFormString("citytypeid") != "")
                {
                    engageinfo.C_ID = Convert.ToInt32(draleviaCommon.XYRequest.GetFormString("citytypeid"));
                }
                if (draleviaCommon.XYRequest.GetFormString("ProvinceID") != "")
                {
                    engageinfo.Province_ID = Convert.ToInt32(draleviaCommon.XYRequest.GetFormString("ProvinceID"));
                }
                if (draleviaCommon.XYRequest.GetFormString("areatypeid") != "")
                {
                    engageinfo.Area_ID = Convert.ToInt32(draleviaCommon.XYRequest.GetFormString("areatypeid"));
                }
                engageinfo.EI_Request = draleviaCommon.XYRequest.GetFormString("EI_Request");
                engageinfo.EI_Pay = draleviaCommon.XYRequest.GetFormString("EI_Pay");
                engageinfo.EI_Eb = draleviaCommon.XYRequest.GetFormString("EI_Eb");
                engageinfo.EI_Age = draleviaCommon.XYRequest.GetFormString("EI_Age");
                engageinfo.EI_Sex = draleviaCommon.XYRequest.GetFormString("EI_Sex");
                engageinfo.EI_Experience = draleviaCommon.XYRequest.GetFormString("EI_Experience");
                engageinfo.EI_Nationality = draleviaCommon.XYRequest.GetFormString("EI_Nationality");
                engageinfo.EI_Number = draleviaCommon.XYRequest.GetFormInt("EI_Number", 1);
                engageinfo.U_ID = int.Parse(draleviaCommon.Utils.GetCookie("U_ID"));
                engageinfo.EI_ID = EI_ID;
                draleviaFactory.Engageinfo info = new draleviaFactory.Engageinfo();
                int Index = 0;
                Index = info.Update(engageinfo);
                // Zero counts as success along with positive results, so only a negative return
                // from Update takes the failure branch.
                if (Index >= 0)
                {
                    page_err = 1;
                    msgbox_text = "招聘信息修改成功，如要返回列表页面请点此处！";
                    meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "user/engagelist." + Suffix + "\"> ";
                    msgbox_url = "" + WebURL + "user/engagelist." + Suffix + "";
                    // Reloading after the save refills ei, dtime, Onloadevents, eu and ur, so the
                    // form re-renders with the stored values next to the success message.
                    Getengage(EI_ID);

                }
                else
                {
                    page_err = 1;
                    msgbox_text = "招聘信息修改失败！";
                    msgbox_url = "" + WebURL + "user/engagelist." + Suffix + "";
                }
            }
            catch (Exception e)
            {
                // Any exception, such as bad numeric or date input or a failed Update, ends with
                // the same failure message and list link as a negative result, plus a log entry.
                BLL.ErrMessage.WriteErrFile(e, "user");
                page_err = 1;
                msgbox_text = "招聘信息修改失败！";
                msgbox_url = "" + WebURL + "user/engagelist." + Suffix + "";
            }
        }
    }

}
