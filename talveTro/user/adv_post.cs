/*
 * Lets a logged-in member edit one item they posted earlier. The item is one of five kinds, chosen
 * by the num query value (1 supply, 2 demand, 3 invitation, 4 service, 5 show), and info_ID names
 * the record. A GET fills the public fields that the page template reads, builds the category's
 * extra-attribute inputs with initFiled, and prepares an Onloadevents script call that lists the
 * attachments. A POST hands the form to the matching update method. Each update method loads the
 * stored record, builds a fresh entity from form values, rewrites the attribute row through
 * UpdateFiled before saving the entity, then resets auditing, rebinds attachments and queues a
 * redirect in meta.
 */
using System;
using System.Data;
using System.Text;
using draleviaFactory;
using draleviaCommon;
using BLL;
using Model;

namespace talveTro.user
{
    /// <summary>
    /// All work runs in the constructor. It writes the public fields below and the inherited
    /// TabName, meta, Onloadevents, page_err and msgbox_text values. Within this class, the five
    /// update methods and the two private attribute helpers are only called from the constructor.
    /// </summary>
    public class adv_post:BasePage
    {

        protected EUserInfo eu = new EUserInfo();
        /// <summary>
        /// ei starts as an empty entity. For num 3 on a GET it is replaced by the result of
        /// InviteBusinessmanInfo.GetEntity, and that branch reads it only after a null check.
        /// </summary>
        protected EInviteBusinessmanInfo ei = new EInviteBusinessmanInfo();
        protected EUser ur = new EUser();

        /// <summary>
        /// ui_name is set to "1" only when the member's profile UI_Name is blank, and stays empty
        /// otherwise, so it acts as a flag rather than holding a name. UI_Name below holds the
        /// actual name.
        /// </summary>
        public string ui_name = "";
        /// <summary>
        /// tephone joins the non-empty profile phone parts with "-" between them. fax is built the
        /// same way from the four fax parts.
        /// </summary>
        public string tephone = "";
        public string fax = "";
        public string linkman = "";
        public string Email = "";
        public string UI_Name = "";

        /// <summary>
        /// title starts as the stored item title. It can then gain a prefix and suffix from the
        /// module configuration when the flag query value matches one of its entries.
        /// </summary>
        public string title = "";
        /// <summary>
        /// content holds the stored description with a backslash put in front of every double
        /// quote.
        /// </summary>
        public string content = "";
        public string ptname = "";
        public string homepage = "";

        /// <summary>
        /// The SHI_ fields, bdate and edate are filled only for show items (num 5) on a GET. bdate
        /// and edate are the stored begin and end times, cut to short-date text in the current
        /// culture.
        /// </summary>
        public string SHI_Landmeasure = "";
        public string SHI_Unitprice = "";
        public string SHI_Minration = "";
        public string SHI_TotalArea = "";
        public string SHI_Place = "";
        public string SHI_Stadiums = "";
        public string SHI_Sponsor = "";
        public string SHI_Undertake = "";
        public string SHI_Coorganizor = "";
        public string SHI_Sustain = "";
        public string edate = "";
        public string bdate = "";

        /// <summary>
        /// showtype and showdate are also show-only, taken from SHI_ShowCharacter and
        /// SHI_ShowSycle.
        /// </summary>
        public string showtype = "";
        public string showdate="";

        /// <summary>
        /// filedinnerhtml receives initFiled's output: either the table rows of extra-attribute
        /// inputs or its fixed plain-text message when the category has none.
        /// </summary>
        public string filedinnerhtml = "";
        public string price = "";
        public string unit = "";
        public string smallnum = "";
        public string sumnum = "";
        /// <summary>
        /// beginname and the txt fields are filled only for invitation items (num 3), from S_Name
        /// and the IBI_Description, IBI_Support, IBI_Demand and IBI_URL columns.
        /// </summary>
        public string beginname="";
        public string txtproductdescription="";
        public string txtsupport="";
        public string txtdemand="";
        public string txtUR="";
        /// <summary>
        /// ispayment, like price, unit, smallnum and sumnum, is filled only for supply and demand
        /// items, as the ToString text of the stored value.
        /// </summary>
        public string ispayment = "";
        /// <summary>
        /// provincelist holds the stored A_Area text of an invitation item. provincedt is loaded
        /// with Province.GetProvince(-1) in that same branch only, so for other kinds it stays an
        /// empty table.
        /// </summary>
        public string provincelist = "";
        public DataTable provincedt = new DataTable();

        /// <summary>
        /// module is set to the same value as num once a record has been loaded (1 to 5). It stays
        /// 0, and mci stays null, when no info_ID is given.
        /// </summary>
        public int module = 0;
        /// <summary>
        /// Infotype is the fourth $-separated part of the configuration entry whose first part
        /// equals the flag query value. It stays empty when no entry matches.
        /// </summary>
        public string Infotype = "";
        public string flag ="";

        /// <summary>
        /// sItems copies mci.Items, the &amp;-separated entry list that the constructor also parses
        /// to adjust title and set Infotype.
        /// </summary>
        public string sItems = "";
        public Model.ModuleConfigInfo mci = null;

        public adv_post()
        {
            // The U_ID cookie is the only login check here. When it is empty nothing is loaded or
            // saved, and the member is sent to the login page. Every later Convert.ToInt64 of this
            // cookie relies on it holding a whole number.
            if (Utils.GetCookie("U_ID").ToString() != "")
            {

                // A POST means the edit form was submitted. num picks the table name and the
                // update method, and a non-empty info_ID must parse as a long or Convert.ToInt64
                // throws before anything is saved.
                if (XYRequest.IsPost())
                {
                    // TabName is set before the update runs, so the inherited page state names the
                    // table being edited. With info_ID empty, nothing is saved and only the lines
                    // after the branch run.
                    if (XYRequest.GetQueryString("num") == "1")
                    {
                        TabName = "i_Supply";
                        if (XYRequest.GetQueryString("info_ID") != "")
                        {
                            updatesupplybuy(Convert.ToInt64(XYRequest.GetQueryString("info_ID")));
                        }
                    }
                    else if (XYRequest.GetQueryString("num") == "2")
                    {
                        TabName = "i_Demand";
                        if (XYRequest.GetQueryString("info_ID") != "")
                        {
                            updateprocess(Convert.ToInt64(XYRequest.GetQueryString("info_ID")));
                        }
                    }
                    else if (XYRequest.GetQueryString("num") == "3")
                    {
                        TabName = "i_InviteBusinessmaninfo";
                        if (XYRequest.GetQueryString("info_ID") != "")
                        {
                            updatesurrogate(Convert.ToInt64(XYRequest.GetQueryString("info_ID")));
                        }
                    }
                    else if (XYRequest.GetQueryString("num") == "4")
                    {
                        TabName = "i_ServiceInfo";
                        if (XYRequest.GetQueryString("info_ID") != "")
                        {
                            updateserver(Convert.ToInt64(XYRequest.GetQueryString("info_ID")));
                        }
                    }
                    else
                    {
                        // On a POST, any num other than 1 to 4, including an empty one, falls
                        // through to the show table and updateshow. The GET branch below loads a
                        // show only for num exactly 5.
                        TabName = "i_ShowInfo";
                        if (XYRequest.GetQueryString("info_ID") != "")
                        {
                            updateshow(Convert.ToInt64(XYRequest.GetQueryString("info_ID")));
                        }
                    }

                    // setinfovalue receives the cookie's member id on both the POST and the GET
                    // path. After a POST, page_err is set to 1, the same value the not-logged-in
                    // branch uses.
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    page_err = 1;
                }
                else
                {
                
                  
                    // One ModuleConfig instance serves whichever GET branch runs. Each branch that
                    // loads its record sets module to the num value and reads that module's
                    // configuration into mci.
                    BLL.ModuleConfig mc = new BLL.ModuleConfig();
                    if (XYRequest.GetQueryString("num") == "1")
                    {
                        TabName = "i_Supply";
                        ESupply sp = new ESupply();
                        Supply s = new Supply();


                        // Supply records come from Supply.GetDataReader. When it returns null the
                        // branch does nothing, so every public field keeps its empty default and
                        // mci stays null.
                        if (XYRequest.GetQueryString("info_ID") != "")
                        {
                            sp = s.GetDataReader(Convert.ToInt64(XYRequest.GetQueryString("info_ID")));
                            if (sp != null)
                            {
                                ptname = sp.SD_Title.ToString();
                                // Backslash-escaping double quotes lets the template place the
                                // description inside a double-quoted string without ending that
                                // string early. The same escaping is applied to content in every
                                // branch.
                                content = sp.SD_Description.ToString().Replace("\"", "\\\"");
                                price = sp.SD_Price.ToString();
                                unit = sp.SD_Unit.ToString();
                                smallnum = sp.SD_SmallNum.ToString();
                                sumnum = sp.SD_CountNum.ToString();
                                ispayment = sp.SD_IsPayMent.ToString();
                                flag = XYRequest.GetQueryString("flag");
                                title = sp.SD_Title.ToString();
                                // The attribute inputs are keyed by the item's category PT_ID,
                                // module 1 and the item's P_ID. updatesupplybuy later passes the
                                // same three values to UpdateFiled, so reading and writing meet on
                                // the same attribute row.
                                filedinnerhtml = initFiled(sp.PT_ID, 1, sp.P_ID);
                                module = 1;
                                mci = mc.GetInfo(module);
                                sItems = mci.Items;
                                string AT_ID = "";
                                string AT_IDS = "";
                                Attachment a = new Attachment();
                                // The attachment whose At_Index is 1 becomes AT_ID, and every
                                // other attachment is appended to AT_IDS after a comma. If several
                                // rows carry index 1, the last one wins. Example: rows (At_ID 7,
                                // index 1), (8, 0) and (9, 2) give AT_ID "7" and AT_IDS ",8,9".
                                DataTable dt = a.GetDatalist(Convert.ToInt64(XYRequest.GetQueryString("info_ID")), "i_Supply");
                                for (int i = 0; i < dt.Rows.Count; i++)
                                {
                                    if (Convert.ToInt32(dt.Rows[i]["At_Index"].ToString()) == 1)
                                    {
                                        AT_ID = dt.Rows[i]["At_ID"].ToString();
                                    }
                                    else
                                    {
                                        AT_IDS = AT_IDS + "," + dt.Rows[i]["At_ID"].ToString();
                                    }
                                }
                                // Substring(1) removes the leading comma that the loop always
                                // adds, so ",8,9" becomes "8,9". An empty list stays empty.
                                if (AT_IDS.Length > 0)
                                    AT_IDS = AT_IDS.Substring(1);
                                // Builds the script call run on page load. Text arguments are
                                // wrapped in single quotes, and SD_Date is written bare as a
                                // number. Example: category 12 named Steel, the attachments above
                                // and SD_Date 30 give
                                // getsupplybuyproductname('12','Steel','7','8,9','<short end
                                // date>',30).
                                Onloadevents = "getsupplybuyproductname('" + sp.PT_ID.ToString() + "','" + sp.PT_Name.ToString() +
                                    "','" + AT_ID + "','" + AT_IDS + "','" + sp.SD_EndDate.ToShortDateString() + "'," + sp.SD_Date + ")";
                            }
                        }
                    }
                    else if (XYRequest.GetQueryString("num") == "2")
                    {
                        // The demand branch mirrors supply but uses MT_ID and MT_Name for the
                        // category, module 2, the i_Demand attachments and getprocessproductname.
                        TabName = "i_Demand";
                        Demand md = new Demand();
                        EDemand ed = new EDemand();
                        if (XYRequest.GetQueryString("info_ID") != "")
                        {
                            ed = md.GetDataReader(Convert.ToInt64(XYRequest.GetQueryString("info_ID")));
                            if (ed != null)
                            {
                                ptname = ed.SD_Title.ToString();
                                content = ed.SD_Description.ToString().Replace("\"", "\\\"");
                                price = ed.SD_Price.ToString();
                                unit = ed.SD_Unit.ToString();
                                smallnum = ed.SD_SmallNum.ToString();
                                sumnum = ed.SD_CountNum.ToString();
                                ispayment = ed.SD_IsPayMent.ToString();
                                flag = XYRequest.GetQueryString("flag");
                                title = ed.SD_Title.ToString();
                                filedinnerhtml = initFiled(ed.MT_ID, 2, ed.P_ID);
                                module = 2;
                                mci = mc.GetInfo(module);
                                sItems = mci.Items;
                                string AT_ID = "";
                                string AT_IDS = "";
                                Attachment a = new Attachment();
                                DataTable dt = a.GetDatalist(Convert.ToInt64(XYRequest.GetQueryString("info_ID")), "i_Demand");
                                for (int i = 0; i < dt.Rows.Count; i++)
                                {
                                    if (Convert.ToInt32(dt.Rows[i]["At_Index"].ToString()) == 1)
                                    {
                                        AT_ID = dt.Rows[i]["At_ID"].ToString();
                                    }
                                    else
                                    {
                                        AT_IDS = AT_IDS + "," + dt.Rows[i]["At_ID"].ToString();
                                    }
                                }
                                if (AT_IDS.Length > 0)
                                    AT_IDS = AT_IDS.Substring(1);
                                Onloadevents = "getprocessproductname('" + ed.MT_ID.ToString() + "','" + ed.MT_Name.ToString() +
                                    "','" + AT_ID + "','" + AT_IDS + "','" + ed.SD_EndDate.ToShortDateString() + "'," + ed.SD_Date + ")";
                            }
                        }
                    }
                    else if (XYRequest.GetQueryString("num") == "3")
                    {
                        TabName = "i_InviteBusinessmaninfo";
                        if (XYRequest.GetQueryString("info_ID") != "")
                        {
                            // The invitation branch copies more text fields than the others. It
                            // also loads the full province table, so the template can list areas
                            // next to the saved provincelist text.
                            ei = InviteBusinessmanInfo.GetEntity(Convert.ToInt64(XYRequest.GetQueryString("info_ID")));
                            if (ei != null)
                            {

                                ptname = ei.IBI_Title.ToString();
                                content = ei.IBI_Content.ToString().Replace("\"", "\\\"");

                                beginname = ei.S_Name.ToString();
                                txtproductdescription = ei.IBI_Description.ToString();
                                txtsupport = ei.IBI_Support.ToString();
                                txtdemand = ei.IBI_Demand.ToString();
                                txtUR = ei.IBI_URL.ToString();
                                provincelist = ei.A_Area;
                                Province p = new Province();

                                flag = XYRequest.GetQueryString("flag");
                                provincedt = p.GetProvince(-1);
                                title = ei.IBI_Title.ToString();
                                module = 3;
                                filedinnerhtml = initFiled(ei.IT_ID, 3, ei.P_ID);
                                mci = mc.GetInfo(module);
                                sItems = mci.Items;
                                string AT_ID = "";
                                string AT_IDS = "";
                                Attachment a = new Attachment();
                                // As in the other branches, attachments are looked up by the item
                                // id together with the table name, so each kind of item keeps its
                                // own attachment list.
                                DataTable dt = a.GetDatalist(Convert.ToInt64(XYRequest.GetQueryString("info_ID")), "i_InviteBusinessmanInfo");
                                for (int i = 0; i < dt.Rows.Count; i++)
                                {
                                    if (Convert.ToInt32(dt.Rows[i]["At_Index"].ToString()) == 1)
                                    {
                                        AT_ID = dt.Rows[i]["At_ID"].ToString();
                                    }
                                    else
                                    {
                                        AT_IDS = AT_IDS + "," + dt.Rows[i]["At_ID"].ToString();
                                    }
                                }
                                if (AT_IDS.Length > 0)
                                    AT_IDS = AT_IDS.Substring(1);
                                // The invitation call adds two more quoted arguments, IBI_Sign and
                                // A_Area, after the bare IBI_EndDate number. The end-time argument
                                // comes from IBI_EndTime.
                                Onloadevents = "getsurrogateproductname('" + ei.IT_ID.ToString() + "','" + ei.IT_Name.ToString() + "','" + AT_ID + "','" +
                                    AT_IDS + "','" + ei.IBI_EndTime.ToShortDateString() + "'," + ei.IBI_EndDate + ",'" + ei.IBI_Sign + "','" +
                                    ei.A_Area + "')";
                            }
                        }
                    }
                    else if (XYRequest.GetQueryString("num") == "4")
                    {
                        TabName = "i_ServiceInfo";
                        // Service items are read through the static ServiceInfo.getdatareader.
                        // They use ST_ID and ST_Name for the category, module 4 and
                        // getserverproductname.
                        EsrviecInfo s = new EsrviecInfo();
                        if (XYRequest.GetQueryString("info_ID") != "")
                        {
                            s = ServiceInfo.getdatareader(Convert.ToInt64(XYRequest.GetQueryString("info_ID")));
                            if (s != null)
                            {

                                ptname = s.S_Title.ToString();
                                content = s.S_Content.ToString().Replace("\"", "\\\"");
                                flag = XYRequest.GetQueryString("flag");
                                title = s.S_Title.ToString();
                            }
                            filedinnerhtml = initFiled(s.ST_ID, 4, s.P_ID);
                            module = 4;
                            mci = mc.GetInfo(module);
                            sItems = mci.Items;
                            string AT_ID = "";
                            string AT_IDS = "";
                            Attachment a = new Attachment();
                            DataTable dt = a.GetDatalist(Convert.ToInt64(XYRequest.GetQueryString("info_ID")), "i_ServiceInfo");
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                if (Convert.ToInt32(dt.Rows[i]["At_Index"].ToString()) == 1)
                                {
                                    AT_ID = dt.Rows[i]["At_ID"].ToString();
                                }
                                else
                                {
                                    AT_IDS = AT_IDS + "," + dt.Rows[i]["At_ID"].ToString();
                                }
                            }
                            if (AT_IDS.Length > 0)
                                AT_IDS = AT_IDS.Substring(1);
                            // S_EndDate is written bare as a number, in the slot the other kinds
                            // fill with their own day count.
                            Onloadevents = "getserverproductname('" + s.ST_ID.ToString() + "','" + s.ST_Name.ToString() + "','" + AT_ID + "','" +
                                AT_IDS + "','" + s.S_EndTime.ToShortDateString() + "'," + s.S_EndDate + ")";
                        }
                    }
                    else if (XYRequest.GetQueryString("num") == "5")
                    {
                        TabName = "i_ShowInfo";
                        BLL.Show show = new BLL.Show();
                        if (XYRequest.GetQueryString("info_ID") != "")
                        {
                            // info_ID is parsed as a long and turned back into text before it goes
                            // into the where clause, so a non-numeric value throws here instead of
                            // reaching the filter.
                            DataTable dt = show.GetDataTable(" where SHI_ID=" + Convert.ToInt64(XYRequest.GetQueryString("info_ID")).ToString(), "");
                            // When no row matches, nothing below runs and every show field keeps
                            // its empty default.
                            if (dt.Rows.Count > 0)
                            {
                                ptname = dt.Rows[0]["SHI_Title"].ToString();
                                content = dt.Rows[0]["SHI_Content"].ToString().Replace("\"", "\\\"");
                                title = dt.Rows[0]["SHI_Title"].ToString();
                                SHI_Landmeasure = dt.Rows[0]["SHI_Landmeasure"].ToString();
                                SHI_Unitprice = dt.Rows[0]["SHI_Unitprice"].ToString();
                                SHI_Minration = dt.Rows[0]["SHI_Minration"].ToString();
                                SHI_TotalArea = dt.Rows[0]["SHI_TotalArea"].ToString();
                                SHI_Place = dt.Rows[0]["SHI_Place"].ToString();
                                SHI_Stadiums = dt.Rows[0]["SHI_Stadiums"].ToString();
                                SHI_Sponsor = dt.Rows[0]["SHI_Sponsor"].ToString();
                                SHI_Undertake = dt.Rows[0]["SHI_Undertake"].ToString();
                                SHI_Coorganizor = dt.Rows[0]["SHI_Coorganizor"].ToString();
                                SHI_Sustain = dt.Rows[0]["SHI_Sustain"].ToString();
                                // An empty date column prints as empty text, which
                                // Convert.ToDateTime rejects with a FormatException. Both begin
                                // and end times must therefore be stored for the page to load.
                                edate = Convert.ToDateTime(dt.Rows[0]["SHI_EndTime"].ToString()).ToShortDateString();
                                bdate = Convert.ToDateTime(dt.Rows[0]["SHI_BeginTime"].ToString()).ToShortDateString();
                                homepage = dt.Rows[0]["SHI_ShowURL"].ToString();
                                showtype = dt.Rows[0]["SHI_ShowCharacter"].ToString();
                                showdate = dt.Rows[0]["SHI_ShowSycle"].ToString();
                                filedinnerhtml = initFiled(Convert.ToInt64(dt.Rows[0]["SHT_ID"].ToString()), 5, Convert.ToInt32(dt.Rows[0]["P_ID"].ToString()));

                                module = 5;
                                mci = mc.GetInfo(module);
                                sItems = mci.Items;
                                string AT_ID = "";
                                string AT_IDS = "";
                                Attachment a = new Attachment();
                                DataTable dtd = a.GetDatalist(Convert.ToInt64(XYRequest.GetQueryString("info_ID")), "i_ShowInfo");
                                for (int i = 0; i < dtd.Rows.Count; i++)
                                {
                                    if (Convert.ToInt32(dtd.Rows[i]["At_Index"].ToString()) == 1)
                                    {
                                        AT_ID = dtd.Rows[i]["At_ID"].ToString();
                                    }
                                    else
                                    {
                                        AT_IDS = AT_IDS + "," + dtd.Rows[i]["At_ID"].ToString();
                                    }
                                }
                                if (AT_IDS.Length > 0)
                                    AT_IDS = AT_IDS.Substring(1);
                                // The show call quotes SHT_ID, SHT_Name and the short date of
                                // SHI_InfoEndTime, then writes SHI_EndDate bare. The edate field
                                // above comes from SHI_EndTime, a different column.
                                Onloadevents = "getshowproductname('" + dt.Rows[0]["SHT_ID"].ToString() + "','" + dt.Rows[0]["SHT_Name"].ToString() +
                                    "','" + AT_ID + "','" + AT_IDS + "','" + Convert.ToDateTime(dt.Rows[0]["SHI_InfoEndTime"].ToString()).ToShortDateString() +
                                    "'," + dt.Rows[0]["SHI_EndDate"].ToString() + ")";
                            }
                        }
                    }

                    // mci.Items lists entries joined by '&', and each entry splits on '$' into
                    // flag key, title prefix, title suffix and Infotype. Example: Items
                    // "1$[$]$sale&2$($)$buy" with flag 2 turns title Steel into (Steel) and sets
                    // Infotype to buy. Every entry is checked, so a later matching entry wraps the
                    // title again. A matching entry needs at least four parts.
                    if (mci != null)
                    {
                        string s = mci.Items;
                        string[] tmpdata = s.Split('&');
                        for (int i = 0; i < tmpdata.Length; i++)
                        {
                            if (XYRequest.GetQueryString("flag") == tmpdata[i].Split('$')[0].ToString())
                            {
                                title = tmpdata[i].Split('$')[1].ToString() + title + tmpdata[i].Split('$')[2].ToString();
                                Infotype = tmpdata[i].Split('$')[3].ToString();
                            }
                        }
                    }
                    int c_id = draleviaFactory.Server.GetCurrentServerID();
                    draleviaFactory.Server ser = new draleviaFactory.Server();
                    EServer es = new EServer();
                    es = ser.GetDataReader(c_id);
                    UserInfo u = new UserInfo();
                    EUserInfo uinfo = new EUserInfo();
                    // The member profile is loaded by the cookie id. Each UI_ value below is read
                    // with ToString, so each must be non-null.
                    uinfo = u.GetEUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));

                    if (uinfo.UI_Name.ToString() == "")
                    {
                        ui_name = "1";
                    }

                    // Parts are joined in a fixed order, each preceded by "-" except the first.
                    // Example: UI_LinkTelephone 86, UI_LinkQuHao 10, UI_LinkCard 5550000 and an
                    // empty UI_LinkFenJiHao give 86-10-5550000. An empty first part leaves a
                    // leading dash, as in -10-5550000.
                    if (uinfo.UI_LinkTelephone.ToString() != "")
                    {
                        tephone = uinfo.UI_LinkTelephone.ToString();
                    }
                    if (uinfo.UI_LinkQuHao.ToString() != "")
                    {
                        tephone = tephone + "-" + uinfo.UI_LinkQuHao.ToString();
                    }
                    if (uinfo.UI_LinkCard.ToString() != "")
                    {
                        tephone = tephone + "-" + uinfo.UI_LinkCard.ToString();
                    }
                    if (uinfo.UI_LinkFenJiHao.ToString() != "")
                    {
                        tephone = tephone + "-" + uinfo.UI_LinkFenJiHao.ToString();
                    }
                    // The fax text is joined the same way, in the order UI_FaxGuoBao, UI_Fax,
                    // UI_FHaoMa, UI_FJiHao.
                    if (uinfo.UI_FaxGuoBao.ToString() != "")
                    {
                        fax = uinfo.UI_FaxGuoBao.ToString();
                    }
                    if (uinfo.UI_Fax.ToString() != "")
                    {
                        fax = fax + "-" + uinfo.UI_Fax.ToString();
                    }
                    if (uinfo.UI_FHaoMa.ToString() != "")
                    {
                        fax = fax + "-" + uinfo.UI_FHaoMa.ToString();
                    }
                    if (uinfo.UI_FJiHao.ToString() != "")
                    {
                        fax = fax + "-" + uinfo.UI_FJiHao.ToString();
                    }
                    linkman = uinfo.UI_LinkMan.ToString();
                    Email = uinfo.UI_Email.ToString();
                    UI_Name = uinfo.UI_Name.ToString();
                    // On the GET path setinfovalue runs last, after every item and profile field
                    // has been set.
                    setinfovalue(Convert.ToInt64(Utils.GetCookie("U_ID")));
                }
            }
      
            else
            {
                // When the member is not logged in, page_err is set, msgbox_text links to the
                // login page, and a meta tag refreshes to that page after five seconds. meta is
                // appended to, so any earlier tags stay.
                page_err = 1;
                msgbox_text = "<a href=\"" + WebURL + "login." + Suffix + "\">您还没有登录，5秒钟自动跳转如果没有跳转请点此处！</a>";

                meta = meta + "<meta http-equiv=refresh content=\"5; url=" + WebURL + "login." + Suffix + "\"> ";

            }
        }

        /// <summary>
        /// Saves an edited supply item. esp is built only from the form, the id and the cookie
        /// user. sps is the stored record and supplies the base end date, plus the category PT_ID
        /// and P_ID used for the attribute row and written back. Form fields left empty keep esp's
        /// defaults, not the stored values.
        /// </summary>
        public void updatesupplybuy(long SD_ID)
        {
            ESupply esp = new ESupply();

            Supply sp = new Supply();
            ESupply sps = new ESupply();
            sps = sp.GetDataReader(SD_ID);
            if (XYRequest.GetFormString("supplyid") != "")
            {
                esp.PT_ID = Convert.ToInt64(XYRequest.GetFormString("supplyid"));
            }
            if (XYRequest.GetFormString("dralevia") != "")
            {
                // The editor text is stored only when the dralevia field is non-empty, and it
                // passes through Utils.RemoveHTMLForEditor first.
                esp.SD_Description = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));

            }
            if (XYRequest.GetFormString("items") != "")
            {
                // items carries a numeric flag that is stored in SD_Flag. A non-numeric value
                // throws from Convert.ToInt32.
                esp.SD_Flag = Convert.ToInt32(XYRequest.GetFormString("items"));

            }
            esp.SD_ID = SD_ID;
            esp.SD_Title = XYRequest.GetFormString("infotitle");
            if (Utils.GetCookie("U_ID") != "")
            {
                esp.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));

            }
            // SD_IsPayMent is always saved as false for supply items, whatever the form sent.
            esp.SD_IsPayMent = false;
            #region 校验
            if (XYRequest.GetFormString("txtsprice") != "")
            {
                esp.SD_Price = Convert.ToDecimal(XYRequest.GetFormString("txtsprice"));
            }
            if (XYRequest.GetFormString("txtsunit") != "")
            {
                esp.SD_Unit = XYRequest.GetFormString("txtsunit");
            }
            if (XYRequest.GetFormString("txtssmallnum") != "")
            {
                esp.SD_SmallNum = Convert.ToInt32(XYRequest.GetFormString("txtssmallnum"));
            }

            if (XYRequest.GetFormString("txtscountnum") != "")
            {
                esp.SD_CountNum = Convert.ToInt32(XYRequest.GetFormString("txtscountnum"));
            }
            // datetype chooses how the listing end is set. When true, rad is a day count added to
            // the stored SD_EndDate and kept in SD_Date; for example rad 30 gives the stored end
            // plus 30 days. When false, EndDate is parsed as a date and SD_Date becomes 0. With
            // datetype true and rad empty, both keep their defaults.
            if (datetype)
            {
                if (XYRequest.GetFormString("rad") != "")
                {
                    esp.SD_EndDate = Convert.ToDateTime(sps.SD_EndDate.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad"))));
                    esp.SD_Date = Convert.ToInt32(XYRequest.GetFormString("rad"));
                }
            }
            else
            {
                esp.SD_EndDate = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
                esp.SD_Date = 0;
            }
            #endregion
            int returnvalue = 0;
            // num must be present because it doubles as the module id that UpdateFiled needs.
            // Without it nothing is saved and the redirect reports editdefeate.
            if (XYRequest.GetQueryString("num") != "")
            {
                // The attribute row is written first, using the stored PT_ID and P_ID rather than
                // a category chosen in the form. Only a positive result lets the main update run.
                // If that main update then fails, the attribute change has already been made.
                returnvalue = UpdateFiled(sps.PT_ID, Convert.ToInt32(XYRequest.GetQueryString("num")), sps.P_ID);
                if (returnvalue > 0)
                {
                    esp.P_ID = sps.P_ID;
                    // Supply.Update counts as success for any result of zero or more. Only a
                    // negative value leads to editdefeate.
                    returnvalue = sp.Update(esp);
                    if (returnvalue >= 0)
                    {
                        // Auditing is reset only after a successful save, with the item id and the
                        // table name i_Supply.
                        Auditing.updateAuditing(SD_ID, "i_Supply");
                        string attachmentAT_ID = "";

                        // The main attachment id and the comma list of the others are merged into
                        // one list for Attachment.Update. Example: AT_ID 7 with AT_IDs 8,9 gives
                        // 7,8,9; an empty AT_ID with AT_IDs 8 gives 8; both empty skips the call.
                        attachmentAT_ID = XYRequest.GetFormString("AT_ID");
                        if (attachmentAT_ID.Length > 0)
                        {
                            if (XYRequest.GetFormString("AT_IDs") != "")
                                attachmentAT_ID = attachmentAT_ID + "," + XYRequest.GetFormString("AT_IDs");
                        }
                        else
                            attachmentAT_ID += XYRequest.GetFormString("AT_IDs");
                        if (attachmentAT_ID.Length > 0)
                        {
                            Attachment.Update(attachmentAT_ID, SD_ID);
                        }
                        // Every outcome redirects at once to dis_post_step_3, with type
                        // editsuccess or editdefeate as the only difference.
                        meta = meta + "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3."
                + Suffix + "?type=editsuccess\">";
                    }
                    else
                    {

                        meta = meta + "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3."
                        + Suffix + "?type=editdefeate\">";
                    }
                }
                else
                {
                    meta = meta + "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3."
                  + Suffix + "?type=editdefeate\">";
                }
            }
            else
            {
                meta = meta + "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3."
               + Suffix + "?type=editdefeate\">";
            }
        }

        /// <summary>
        /// Saves an edited invitation item. ese is the stored record, read for its end time, IT_ID
        /// and P_ID. es is built from the form. Unlike supply, the title, content and text fields
        /// are copied even when empty.
        /// </summary>
        public void updatesurrogate(long IBI_ID)
        {
            EInviteBusinessmanInfo es = new EInviteBusinessmanInfo();
            EInviteBusinessmanInfo ese = new EInviteBusinessmanInfo();
            ese = InviteBusinessmanInfo.GetEntity(IBI_ID);
            es.IBI_ID = IBI_ID;

            if (Utils.GetCookie("U_ID") != "")
            {
                es.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
            }
            es.IBI_Title = XYRequest.GetFormString("infotitle");
            es.IBI_Content = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
            if (XYRequest.GetFormString("surogateid") != "")
            {
                es.IT_ID = Convert.ToInt64(XYRequest.GetFormString("surogateid"));
            }
            // The area comes from city when that is filled, else from ckarea, else it is set to an
            // empty string. Leaving both blank therefore clears a saved area.
            if (XYRequest.GetFormString("city") != "")
            {
                es.A_Area = XYRequest.GetFormString("city");
            }
            else if (XYRequest.GetFormString("ckarea") != "")
            {
                es.A_Area = XYRequest.GetFormString("ckarea");
            }
            else
            {
                es.A_Area = "";
            }
            if (XYRequest.GetFormString("items") != "")
                es.IBI_Sign = Convert.ToInt32(XYRequest.GetFormString("items"));
            es.IBI_Description = XYRequest.GetFormString("txtproductdescription");
            es.S_Name = XYRequest.GetFormString("txtbrand");
            es.IBI_Support = XYRequest.GetFormString("txtsupport");
            es.IBI_Demand = XYRequest.GetFormString("txtdemand");
            es.IBI_URL = XYRequest.GetFormString("pageurl");
            // IBI_EndDate takes the rad day count whenever rad is sent, in both date modes. Supply
            // and service instead reset their day count to 0 when datetype is false.
            if (XYRequest.GetFormString("rad") != "")
            {
                es.IBI_EndDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
            }
            if (datetype)
            {
                if (XYRequest.GetFormString("rad") != "")
                {
                    // The stored end time is used only when the record was found. Otherwise
                    // IBI_EndTime keeps the new entity's default.
                    if (ese != null)
                    {
                        es.IBI_EndTime = Convert.ToDateTime(ese.IBI_EndTime.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad"))));
                    }
                }
            }
            else
            {
                es.IBI_EndTime = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
            }
            int returnvalue = 0;
            if (XYRequest.GetQueryString("num") != "")
            {
                // This step needs the stored record, because its IT_ID and P_ID select the
                // attribute row for module 3.
                returnvalue = UpdateFiled(ese.IT_ID, Convert.ToInt32(XYRequest.GetQueryString("num")), ese.P_ID);
                if (returnvalue > 0)
                {
                    es.P_ID = ese.P_ID;
                    returnvalue = InviteBusinessmanInfo.Update(es);
                    if (returnvalue >= 0)
                    {
                        Auditing.updateAuditing(IBI_ID, "i_InviteBusinessmanInfo");
                        string attachmentAT_ID = "";
                        attachmentAT_ID = XYRequest.GetFormString("AT_ID");
                        if (attachmentAT_ID.Length > 0)
                        {
                            if (XYRequest.GetFormString("AT_IDs") != "")
                                attachmentAT_ID = attachmentAT_ID + "," + XYRequest.GetFormString("AT_IDs");
                        }
                        else
                            attachmentAT_ID += XYRequest.GetFormString("AT_IDs");
                        if (attachmentAT_ID.Length > 0)
                        {
                            Attachment.Update(attachmentAT_ID, IBI_ID);
                        }
                        meta = meta + "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3."
                + Suffix + "?type=editsuccess\">";
                    }
                    else
                    {

                        meta = meta + "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3."
                        + Suffix + "?type=editdefeate\">";
                    }
                }
                else
                {
                    meta = meta + "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3."
                  + Suffix + "?type=editdefeate\">";
                }
            }
            else
            {
                meta = meta + "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3."
               + Suffix + "?type=editdefeate\">";
            }
        }
        /// <summary>
        /// Saves an edited demand item from the txtc form fields. ed is built from the form, and
        /// edd is the stored record whose end date, MT_ID and P_ID are reused.
        /// </summary>
        public void updateprocess(long SD_ID)
        {
            Demand d = new Demand();
            EDemand ed = new EDemand();
            EDemand edd = new EDemand();
            edd = d.GetDataReader(SD_ID);
            if (Utils.GetCookie("U_ID") != "")
            {
                ed.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
            }
            if (XYRequest.GetFormString("processid") != "")
            {
                ed.MT_ID = Convert.ToInt64(XYRequest.GetFormString("processid"));
            }
            ed.SD_ID = SD_ID;
            ed.SD_Title = XYRequest.GetFormString("infotitle");
            ed.SD_Description = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
            if (XYRequest.GetFormString("items") != "")
            {
                ed.SD_Flag = Convert.ToInt32(XYRequest.GetFormString("items"));
            }
            // P_ID starts at 0 and is replaced by the stored P_ID just before Demand.Update, so
            // the form never chooses it.
            ed.P_ID = 0;
            // SD_Date takes rad whenever it is sent, in both date modes.
            if (XYRequest.GetFormString("rad") != "")
            {
                ed.SD_Date = Convert.ToInt32(XYRequest.GetFormString("rad"));
            }

            if (XYRequest.GetFormString("txtcprice") != "")
            {
                ed.SD_Price = Convert.ToDecimal(XYRequest.GetFormString("txtcprice"));
            }
            if (XYRequest.GetFormString("txtcunit") != "")
            {
                ed.SD_Unit = XYRequest.GetFormString("txtcunit");
            }
            if (XYRequest.GetFormString("txtcsmallnum") != "")
            {
                ed.SD_SmallNum = Convert.ToInt32(XYRequest.GetFormString("txtcsmallnum"));
            }
            if (XYRequest.GetFormString("txtccountnum") != "")
            {
                ed.SD_CountNum = Convert.ToInt32(XYRequest.GetFormString("txtccountnum"));
            }
            // SD_IsPayMent is true only when rbcIsPayMent is exactly "1". Any other value, or an
            // absent field, saves false.
            if (XYRequest.GetFormString("rbcIsPayMent") == "1")
            {
                ed.SD_IsPayMent = true;
            }
            else
            {
                ed.SD_IsPayMent = false;
            }
            // Same end-date rule as supply, except that the stored end date is used only when edd
            // was found.
            if (datetype)
            {
                if (XYRequest.GetFormString("rad") != "")
                {
                    if (edd != null)
                    {
                        ed.SD_EndDate = Convert.ToDateTime(edd.SD_EndDate.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad"))));
                    }
                }
            }
            else
            {
                ed.SD_EndDate = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
            }

            int returnvalue = 0;
            if (XYRequest.GetQueryString("num") != "")
            {
                // The stored MT_ID and P_ID select the attribute row for module 2, so a category
                // change in the form does not move which attribute row is written.
                returnvalue = UpdateFiled(edd.MT_ID, Convert.ToInt32(XYRequest.GetQueryString("num")), edd.P_ID);
                if (returnvalue > 0)
                {
                    ed.P_ID = edd.P_ID;
                    returnvalue = d.Update(ed);
                    if (returnvalue >= 0)
                    {
                        Auditing.updateAuditing(SD_ID, "i_Demand");
                        string attachmentAT_ID = "";

                        attachmentAT_ID = XYRequest.GetFormString("AT_ID");
                        if (attachmentAT_ID.Length > 0)
                        {
                            if (XYRequest.GetFormString("AT_IDs") != "")
                                attachmentAT_ID = attachmentAT_ID + "," + XYRequest.GetFormString("AT_IDs");
                        }
                        else
                            attachmentAT_ID += XYRequest.GetFormString("AT_IDs");
                        if (attachmentAT_ID.Length > 0)
                        {
                            Attachment.Update(attachmentAT_ID, SD_ID);
                        }
                        meta = meta + "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3."
                + Suffix + "?type=editsuccess\">";
                    }
                    else
                    {
                        meta = meta + "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3."
                        + Suffix + "?type=editdefeate\">";
                    }
                }
                else
                {
                    meta = meta + "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3."
                  + Suffix + "?type=editdefeate\">";
                }
            }
                else
                {
                    meta = meta + "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3."
                    + Suffix + "?type=editdefeate\">";
                }
        }
        /// <summary>
        /// Saves an edited service item. The day count S_EndDate is written only when datetype is
        /// true, rad is sent and the stored record was found. It is reset to 0 when datetype is
        /// false.
        /// </summary>
        public void updateserver(long S_ID)
        {
            EsrviecInfo es = new EsrviecInfo();
            EsrviecInfo ese = new EsrviecInfo();
            ese = ServiceInfo.getdatareader(S_ID);
            es.S_ID = S_ID;
            if (Utils.GetCookie("U_ID") != "")
            {
                es.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
            }
            es.S_Title = XYRequest.GetFormString("infotitle");
            if (XYRequest.GetFormString("serverid") != "")
            {
                es.ST_ID = Convert.ToInt64(XYRequest.GetFormString("serverid"));
            }
            if (XYRequest.GetFormString("items") != "")
            {
                es.S_Flag = Convert.ToInt32(XYRequest.GetFormString("items"));
            }
            // As with demand, P_ID is a placeholder here and is overwritten with the stored P_ID
            // before ServiceInfo.Update.
            es.P_ID = 0;
            es.S_Content = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
            if (datetype)
            {
                if (XYRequest.GetFormString("rad") != "")
                {
                    if (ese != null)
                    {
                        es.S_EndTime = Convert.ToDateTime(ese.S_EndTime.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad"))));
                        es.S_EndDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
                    }
                }
            }
            else
            {
                es.S_EndTime = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
                es.S_EndDate = 0;
            }
            int returnvalue = 0;
            if (XYRequest.GetQueryString("num") != "")
            {
                // The stored ST_ID and P_ID select the attribute row for module 4.
                returnvalue = UpdateFiled(ese.ST_ID, Convert.ToInt32(XYRequest.GetQueryString("num")), ese.P_ID);
                if (returnvalue > 0)
                {
                    es.P_ID = ese.P_ID;
                    returnvalue = ServiceInfo.Update(es);
                    if (returnvalue >= 0)
                    {
                        Auditing.updateAuditing(S_ID, "i_ServiceInfo");
                        string attachmentAT_ID = "";
                        attachmentAT_ID = XYRequest.GetFormString("AT_ID");
                        if (attachmentAT_ID.Length > 0)
                        {
                            if (XYRequest.GetFormString("AT_IDs") != "")
                                attachmentAT_ID = attachmentAT_ID + "," + XYRequest.GetFormString("AT_IDs");
                        }
                        else
                            attachmentAT_ID += XYRequest.GetFormString("AT_IDs");
                        if (attachmentAT_ID.Length > 0)
                        {
                            Attachment.Update(attachmentAT_ID, S_ID);
                        }
                        meta = meta + "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3."
                + Suffix + "?type=editsuccess\">";
                    }
                    else
                    {

                        meta = meta + "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3."
                        + Suffix + "?type=editdefeate\">";
                    }
                }
                else
                {
                    meta = meta + "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3."
                  + Suffix + "?type=editdefeate\">";
                }
            }
            else
            {
                meta = meta + "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3."
               + Suffix + "?type=editdefeate\">";
            }
        }

        /// <summary>
        /// Saves an edited show item. The stored row comes from BLL.Show.GetDataTable filtered by
        /// SHI_ID. Its first row supplies SHI_IsCommend, SHI_Pause, SHT_ID and P_ID, so the code
        /// expects the row to exist.
        /// </summary>
        public void updateshow(long SHI_ID)
        {
            BLL.Show show = new BLL.Show();
            Model.ShowInfo si = new Model.ShowInfo();
            DataTable dt = show.GetDataTable(" where SHI_ID=" + SHI_ID.ToString(), ""); 

            if (Utils.GetCookie("U_ID") != "")
            {
                si.U_ID = Convert.ToInt64(Utils.GetCookie("U_ID"));
            }

            si.SHI_ID = SHI_ID;

            if (XYRequest.GetFormString("cooperateid") != "")
            {
                si.SHT_ID = Convert.ToInt64(XYRequest.GetFormString("cooperateid"));
            }
            si.SHI_Title = XYRequest.GetFormString("infotitle");
            si.SHI_Content = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));

             // The begin time is replaced only when bgdate is given. egdate is always parsed, so
             // it must hold a date.
             if (XYRequest.GetFormString("bgdate") != "")
            {
                si.SHI_Begintime = Convert.ToDateTime(XYRequest.GetFormString("bgdate"));
            }
             si.SHI_Endtime = Convert.ToDateTime(XYRequest.GetFormString("egdate"));
            si.SHI_Place = XYRequest.GetFormString("showaddress");
            si.SHI_Stadiums = XYRequest.GetFormString("showchang");
            si.SHI_Sponsor = XYRequest.GetFormString("danwei");
            si.SHI_Undertake = XYRequest.GetFormString("undertakepost");
            si.SHI_Coorganizor = XYRequest.GetFormString("xieban");
            si.SHI_Sustain = XYRequest.GetFormString("showsuoppt");
            si.SHI_ShowSycle = XYRequest.GetFormString("showzhouqi");
            si.SHI_ShowURL = XYRequest.GetFormString("showhomepage");
            si.SHI_Landmeasure = XYRequest.GetFormString("showareaunit");
            // Price, minimum and total area are parsed as whole numbers when given, so a value
            // such as 12.5 throws from Convert.ToInt32.
            if (XYRequest.GetFormString("showprice") != "")
            {
                si.SHI_Unitprice = Convert.ToInt32(XYRequest.GetFormString("showprice"));
            }
            if (XYRequest.GetFormString("showunit") != "")
            {
                si.SHI_Minration = Convert.ToInt32(XYRequest.GetFormString("showunit"));
            }
            if (XYRequest.GetFormString("showarea") != "")
            {
                si.SHI_TotalArea = Convert.ToInt32(XYRequest.GetFormString("showarea"));
            }
            si.SHI_ShowCharacter = XYRequest.GetFormString("showtype");
            // These two flags are copied from the stored row and never read from the form, so an
            // edit keeps their saved values.
            si.SHI_IsCommend = Convert.ToBoolean(dt.Rows[0]["SHI_IsCommend"].ToString()); 
            si.SHI_Pause = Convert.ToBoolean(dt.Rows[0]["SHI_Pause"].ToString());

            if (datetype)
            {
                if (XYRequest.GetFormString("rad") != "")
                {
                    // For shows, the day count is added to the stored SHI_Endtime column. For
                    // example, rad 30 sets SHI_InfoEndTime to that time plus 30 days and
                    // SHI_EndDate to 30.
                    if (dt.Rows.Count>0)
                    {
                        si.SHI_InfoEndTime = Convert.ToDateTime(dt.Rows[0]["SHI_Endtime"].ToString()).AddDays(Convert.ToInt32(XYRequest.GetFormString("rad")));
                        si.SHI_EndDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
                    }
                }
            }
            else
            {
                si.SHI_InfoEndTime = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
                si.SHI_EndDate = 0;
            }
            int returnvalue = 0;
            if (XYRequest.GetQueryString("num") != "")
            {
                // SHT_ID and P_ID come back as column objects and are parsed from their text. P_ID
                // is read with Convert.ToInt32 and widened to long for the call.
                returnvalue = UpdateFiled(Convert.ToInt64(dt.Rows[0]["SHT_ID"].ToString()), Convert.ToInt32(XYRequest.GetQueryString("num")), Convert.ToInt32(dt.Rows[0]["P_ID"].ToString()));
                if (returnvalue >0)
                {
                    si.P_ID = Convert.ToInt32(dt.Rows[0]["P_ID"].ToString()); 
                    returnvalue = show.Update(si);
                    if (returnvalue >= 0)
                    {
                        Auditing.updateAuditing(SHI_ID, "i_ShowInfo");
                        string attachmentAT_ID = "";

                        attachmentAT_ID = XYRequest.GetFormString("At_ID");
                        if (attachmentAT_ID.Length > 0)
                        {
                            if (XYRequest.GetFormString("AT_IDs") != "")
                                attachmentAT_ID = attachmentAT_ID + "," + XYRequest.GetFormString("AT_IDs");
                        }
                        else
                            attachmentAT_ID += XYRequest.GetFormString("AT_IDs");
                        if (attachmentAT_ID.Length > 0)
                        {
                            Attachment.Update(attachmentAT_ID, SHI_ID);
                        }
                        meta = meta + "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3."
                + Suffix + "?type=editsuccess\">";
                    }
                    else
                    {
                        meta = meta + "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3."
                        + Suffix + "?type=editdefeate\">";
                    }
                }
                else
                {
                    meta = meta + "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3."
                  + Suffix + "?type=editdefeate\">";
                }
            }
            else
            {
                meta = meta + "<meta http-equiv=refresh content=\"0; url=" + WebURL + "user/dis_post_step_3."
               + Suffix + "?type=editdefeate\">";
            }
        }
        #region 初始化企业特色表
        /// <summary>
        /// 初始化企业特色表
        /// </summary>
        /// <param name="pt_id">分类编号</param>
        /// <param name="m_id">模块编号</param>
        /// <returns>企业特色的html</returns>
        private string initFiled(long pt_id, int m_id, long infoid)
        {
            // Builds one table row for each attribute defined for category pt_id in module m_id,
            // filled with the values saved under C_ID = infoid. Callers pass the item's P_ID as
            // infoid, which is the same key UpdateFiled writes to. Each input is named by a type
            // prefix (tb, sel, ta, rd, cb) plus F_EName, exactly the names UpdateFiled reads back,
            // so the two must change together.
            try
            {
                StringBuilder sb = new StringBuilder("");

                StringBuilder sbSql = new StringBuilder("");
                // When no field definitions exist, the result is the fixed message instead of
                // markup. Definitions without a table name return the same message early.
                System.Data.DataTable dtField = FieldFactory.GetDataTable(pt_id, m_id);
                if (dtField.Rows.Count > 0)
                {
                    sbSql.Append(" select * from ");
                    string ftable = FieldFactory.GetFieldTableName(pt_id, m_id);
                    if (ftable != "") sbSql.Append(ftable);
                    else return "该分类下没有相关属性信息";
                    sbSql.Append(" where C_ID=");
                    sbSql.Append(infoid);
                    // Every input reads dtF.Rows[0], so the attribute table must already hold a
                    // row for this C_ID whenever fields are defined. Otherwise the index fails and
                    // the exception is rethrown to the caller.
                    System.Data.DataTable dtF = DbPublic.ExecuteSqlQuery(sbSql.ToString());
                    for (int i = 0; i < dtField.Rows.Count; i++)
                    {
                        sb.Append("         <tr>");
                        sb.Append("             <td width=\"60\">");
                        sb.Append(dtField.Rows[i]["F_CName"].ToString());
                        sb.Append("：");
                        // F_IsNotNull is compared with the text "True", which is how a boolean
                        // column prints. The red star only marks the field; nothing in this method
                        // enforces it.
                        if (dtField.Rows[i]["F_IsNotNull"].ToString() == "True") sb.Append("<em class=\"red\">*</em>");
                        sb.Append("             </td>");
                        sb.Append("             <td>");
                        string[] data = null;
                        // An F_Type that matches none of the five cases gives a row with only its
                        // label, an empty cell and any F_Desp note.
                        switch (dtField.Rows[i]["F_Type"].ToString())
                        {
                            case "Text":
                                sb.Append("<input name=\"tb");
                                sb.Append(dtField.Rows[i]["F_EName"].ToString());
                                sb.Append("\" type=\"text\"  value=\"");
                                sb.Append(dtF.Rows[0][dtField.Rows[i]["F_EName"].ToString()].ToString());
                                sb.Append("\" size=\"30\" maxlength=\"50\" />");
                                break;
                            case "Select":
                                sb.Append("<select name=\"sel");
                                sb.Append(dtField.Rows[i]["F_EName"].ToString());
                                sb.Append("\">");
                                // Options come from F_Select, where both line breaks and commas
                                // separate choices. For example, Red, a CRLF, then Blue,Green
                                // gives Red, Blue and Green. Each option is trimmed for its value
                                // and label, and it is marked selected when the trimmed saved
                                // value equals it.
                                data = dtField.Rows[i]["F_Select"].ToString().Replace("\r\n", ",").Split(',');

                                for (int j = 0; j < data.Length; j++)
                                {
                                    sb.Append("<option value=\"");
                                    sb.Append(data[j].ToString().Trim());
                                    sb.Append("\" ");
                                    if (dtF.Rows[0][dtField.Rows[i]["F_EName"].ToString()].ToString().Trim() == data[j].ToString().Trim()) sb.Append(" selected=\"selected\" ");
                                    sb.Append(" >");
                                    sb.Append(data[j].ToString().Trim());
                                    sb.Append("</option>");
                                }
                                sb.Append("</select>");
                                break;
                            case "Textarea":
                                sb.Append("<textarea class=\"itextarea02\" name=\"ta");
                                sb.Append(dtField.Rows[i]["F_EName"].ToString());
                                sb.Append("\" cols=\"60\" rows=\"5\">");
                                sb.Append(dtF.Rows[0][dtField.Rows[i]["F_EName"].ToString()].ToString());
                                sb.Append("</textarea>");
                                break;
                            case "Radio":
                                // Radio buttons split F_Select the same way but keep options
                                // untrimmed in value and label, trimming only for the checked
                                // test. All buttons share one name, so only one can be chosen.
                                data = dtField.Rows[i]["F_Select"].ToString().Replace("\r\n", ",").Split(',');
                                for (int j = 0; j < data.Length; j++)
                                {
                                    sb.Append("<input name=\"rd");
                                    sb.Append(dtField.Rows[i]["F_EName"].ToString());
                                    sb.Append("\" type=\"radio\" value=\"");
                                    sb.Append(data[j].ToString());
                                    sb.Append("\" ");
                                    if (dtF.Rows[0][dtField.Rows[i]["F_EName"].ToString()].ToString().Trim() == data[j].ToString().Trim()) sb.Append(" checked=\"checked\"");
                                    sb.Append(" />");
                                    sb.Append(data[j].ToString());
                                }
                                break;
                            case "Checkbox":
                                data = dtField.Rows[i]["F_Select"].ToString().Replace("\r\n", ",").Split(',');

                                // The saved checkbox text is trimmed as a whole and then split on
                                // commas, without trimming the parts. Each option is trimmed
                                // before comparing. Saved "red,blue" checks red and blue, but
                                // saved "red, blue" checks only red.
                                string[] data0 = (dtF.Rows[0][dtField.Rows[i]["F_EName"].ToString()].ToString().Trim()).Split(',');
                                for (int j = 0; j < data.Length; j++)
                                {
                                    sb.Append("<input name=\"cb");
                                    sb.Append(dtField.Rows[i]["F_EName"].ToString());
                                    sb.Append("\" type=\"checkbox\" value=\"");
                                    sb.Append(data[j].ToString());
                                    sb.Append("\" ");
                                    for (int k = 0; k < data0.Length; k++)
                                    {
                                        if (data0[k].ToString() == data[j].ToString().Trim()) sb.Append(" checked=\"checked\"");
                                    }

                                    sb.Append(" />");
                                    sb.Append(data[j].ToString());
                                }
                                break;
                        }
                        // An F_Desp note, when present, follows the input inside a span in the
                        // same cell.
                        if (dtField.Rows[i]["F_Desp"].ToString() != "")
                        {
                            sb.Append("<span>");
                            sb.Append(dtField.Rows[i]["F_Desp"].ToString());
                            sb.Append("</span>");
                        }
                        sb.Append("</td>");
                        sb.Append("         </tr>");
                    }
                }
                else
                {
                    sb.Append("该分类下没有相关属性信息");
                }
                return sb.ToString();
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion

        #region 修改字段属性信息
        /// <summary>
        /// 修改企业特色属性
        /// </summary>
        private int UpdateFiled(long pt_id, int m_id, long P_ID)
        {
            // Writes the submitted attribute values back as one UPDATE on the category's attribute
            // table. Each defined column is set from the form field named by its type prefix and
            // F_EName, for the row where C_ID equals P_ID. Returns 1 without writing when there
            // are no fields or no table, so callers' greater-than-zero check still passes.
            // Otherwise returns DbPublic.ExecuteSqlNoneQuery's result.
            try
            {
                StringBuilder sb = new StringBuilder("");

                DataTable dtField = FieldFactory.GetDataTable(pt_id, m_id);
                if (dtField.Rows.Count > 0)
                {
                    sb.Append(" update ");
                    string tablename = FieldFactory.GetFieldTableName(pt_id, m_id);
                    // A missing table name also returns 1, so an item whose category has
                    // definitions but no table is saved as if it had no attributes.
                    if (tablename != "")
                        sb.Append(tablename);
                    else
                        return 1;
                    sb.Append(" set ");
                    for (int i = 0; i < dtField.Rows.Count; i++)
                    {
                        // The first column is written without a leading comma and every later one
                        // with one. Example: fields a (Text) and b (Select) with tba=x, selb=L and
                        // P_ID 42 give: update T set a='x',b='L' where C_ID=42.
                        if (i == 0)
                        {
                            sb.Append(dtField.Rows[i]["F_EName"].ToString());
                            switch (dtField.Rows[i]["F_Type"].ToString())
                            {
                                case "Text":
                                    sb.Append("='");
                                    // Single quotes in the form value are doubled, so it's is
                                    // written as it''s inside the quoted value.
                                    sb.Append(XYRequest.GetFormString("tb" + dtField.Rows[i]["F_EName"].ToString()).Replace("'", "''"));
                                    sb.Append("'");
                                    break;
                                case "Radio":
                                    sb.Append("='");
                                    sb.Append(XYRequest.GetFormString("rd" + dtField.Rows[i]["F_EName"].ToString()).Replace("'", "''"));
                                    sb.Append("'");
                                    break;
                                case "Select":
                                    sb.Append("='");
                                    sb.Append(XYRequest.GetFormString("sel" + dtField.Rows[i]["F_EName"].ToString()).Replace("'", "''"));
                                    sb.Append("'");
                                    break;
                                case "Textarea":
                                    sb.Append("='");
                                    sb.Append(XYRequest.GetFormString("ta" + dtField.Rows[i]["F_EName"].ToString()).Replace("'", "''"));
                                    sb.Append("'");
                                    break;
                                case "Checkbox":
                                    sb.Append("='");
                                    // Checkbox columns store whatever text the cb field yields.
                                    // initFiled later splits that text on commas to decide which
                                    // boxes to check.
                                    sb.Append(XYRequest.GetFormString("cb" + dtField.Rows[i]["F_EName"].ToString()).Replace("'", "''"));
                                    sb.Append("'");
                                    break;
                            }
                        }
                        else
                        {
                            sb.Append(",");
                            sb.Append(dtField.Rows[i]["F_EName"].ToString());
                            switch (dtField.Rows[i]["F_Type"].ToString())
                            {
                                case "Text":
                                    sb.Append("='");
                                    sb.Append(XYRequest.GetFormString("tb" + dtField.Rows[i]["F_EName"].ToString()).Replace("'", "''"));
                                    sb.Append("'");
                                    break;
                                case "Radio":
                                    sb.Append("='");
                                    sb.Append(XYRequest.GetFormString("rd" + dtField.Rows[i]["F_EName"].ToString()).Replace("'", "''"));
                                    sb.Append("'");
                                    break;
                                case "Select":
                                    sb.Append("='");
                                    sb.Append(XYRequest.GetFormString("sel" + dtField.Rows[i]["F_EName"].ToString()).Replace("'", "''"));
                                    sb.Append("'");
                                    break;
                                case "Textarea":
                                    sb.Append("='");
                                    sb.Append(XYRequest.GetFormString("ta" + dtField.Rows[i]["F_EName"].ToString()).Replace("'", "''"));
                                    sb.Append("'");
                                    break;
                                case "Checkbox":
                                    sb.Append("='");
                                    sb.Append(XYRequest.GetFormString("cb" + dtField.Rows[i]["F_EName"].ToString()).Replace("'", "''"));
                                    sb.Append("'");
                                    break;
                            }
                        }
                    }
                    // P_ID is appended as a number, matching the C_ID key that initFiled reads
                    // with.
                    sb.Append(" where C_ID=");
                    sb.Append(P_ID);
                    // The execution result is returned unchanged. Callers save the main record
                    // only when it is greater than zero.
                    return DbPublic.ExecuteSqlNoneQuery(sb.ToString());
                }
                else
                {
                    return 1;
                }
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion
    }


}
