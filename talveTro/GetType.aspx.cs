/*
 * Answers script requests for category pickers: the query parameter "type" picks one builder,
 * which reads rows through the data classes and writes one text reply with Response.Write. All of
 * the work runs in the page constructor. Conversion errors and anything else thrown while
 * dispatching are caught there and logged through ErrMessage.WriteErrFile. Tree builders reply
 * with three fields separated by "$": a caption, one selectable anchor per child, and the tree
 * HTML. First-level builders reply with two fields, and the flat list builders with plain markup.
 * Selected id lists pass through GetIdList before they go into an IN clause, and message text
 * passes through JsAttrString before it goes into an onclick string.
 */
using System;
using draleviaFactory;
using draleviaCommon;
using System.Data;
using ErrMessage = BLL.ErrMessage;

namespace talveTro
{
	/// <summary>
	/// 返回产品类型
	/// </summary>
	public class GetType : BasePage
	{
		/// <summary>
		/// Handles the whole request while the page is being built: it reads "type" and calls at
		/// most one builder, and each builder writes its own reply. Numeric parameters are
		/// converted with Convert.ToInt32 or Convert.ToInt64 as call arguments, before the
		/// builder's own try block is entered. A non-numeric or out-of-range value therefore throws
		/// here and reaches the catch at the end, which leaves the response body empty.
		/// </summary>
		public GetType()
		{
			try
			{
				// The flag is set on the base page before any dispatch and is not read anywhere in
				// the code shown here.
				iscopyright = true;

				// The switch runs only when "type" is non-empty; an empty type, or one that
				// matches no case, writes nothing at all.
				if (XYRequest.GetQueryString("type") != "")
				{
					// Cases match by exact, case-sensitive string comparison. The default label
					// sits among the other cases, but its position does not change which case
					// runs, because C# cases never fall through.
					switch (XYRequest.GetQueryString("type"))
					{
                        // Needs a channel manager id m_id. The nested if has no braces, so the
                        // else belongs to the PT_ID test, and both branches run only when m_id is
                        // non-empty. Without m_id nothing is written.
                        case "productlist"://商品列表
                            //返回产品类型tree
                            if (XYRequest.GetQueryString("m_id") != "") //频道管理员ID
                                if (XYRequest.GetQueryString("PT_ID") != "")
                                {
                                    // With PT_ID, the three-field tree below that product type is
                                    // built. For example, PT_ID=12&m_id=3 passes 12 as Int64 and 3
                                    // as Int32.
                                    createProductTypeListHTML(Convert.ToInt64(XYRequest.GetQueryString("PT_ID")), Convert.ToInt32(XYRequest.GetQueryString("m_id")));
                                }
                                else
                                {
                                    // Without PT_ID, the first level for the manager is built, and
                                    // that reply has two "$"-separated fields instead of three.
                                    initProductTypeInnerHTML(Convert.ToInt32(XYRequest.GetQueryString("m_id")));
                                }
                            break;
                        // Label tree: it is built below LT_ID only when LT_ID is present. LT_ID=0
                        // asks for the root level.
                        case "label":  //信息标签库
                            // 返回当前标签类别及子级返回类型
                            if (XYRequest.GetQueryString("LT_ID") != "")
                                CreateLabelTypeHTML(Convert.ToInt32(XYRequest.GetQueryString("LT_ID")));
                            break;
                        case "selectlabel":  //选择标签库
                            // The raw id list is passed on unparsed. createselectlabelTypeHTML
                            // reduces it with GetIdList before it reaches the query.
                            if (XYRequest.GetQueryString("LT_IDS") != "")
                                createselectlabelTypeHTML(XYRequest.GetQueryString("LT_IDs"));
                            break;
                        // News title tree below NT_ID. An NT_ID of 0 gives the prompt caption and
                        // the titles whose parent is 0.
                        case "newtitles": //新闻主题
                            // 返回新闻分类及子级返回类型
                            if (XYRequest.GetQueryString("NT_ID") != "")
                                createNewTitlesHTML(Convert.ToInt32(XYRequest.GetQueryString("NT_ID")));
                            break;
                        // Renders the chosen news titles as removable result links. The text list
                        // is filtered inside the builder.
                        case "selectnewstitles": //选择新闻主题
                            //绑定选择的新闻主题标题
                            if (XYRequest.GetQueryString("NT_IDs") != "")
                                createselectnewstitlesHTML(XYRequest.GetQueryString("NT_IDs"));
                            break;
                        // Ad place type tree below AT_ID, built the same way as the news tree.
                        case "adtype":
                            // 返回广告类别分类及子级返回类型
                            if (XYRequest.GetQueryString("AT_ID") != "")
                                createAdPlaceTypeHTML(Convert.ToInt32(XYRequest.GetQueryString("AT_ID")));
                            break;
                        // Renders the chosen ad place types from a comma-separated id list.
                        case "selectadtype":
                            //绑定广告类别
                            if (XYRequest.GetQueryString("AT_IDs") != "")
                                createselectadtypeHTML(XYRequest.GetQueryString("AT_IDs"));
                            break;
                        // Friend link category tree below FS_ID.
                        case "FriendLinkType":
                            // 返回友情链接类别及子级返回类型
                            if (XYRequest.GetQueryString("FS_ID") != "")
                                createfriendlinksortHTML(Convert.ToInt32(XYRequest.GetQueryString("FS_ID")));
                            break;
                        // Renders the chosen friend link categories from a comma-separated id
                        // list.
                        case "selectflType":
                            //绑定友情链接类别
                            if (XYRequest.GetQueryString("FS_IDs") != "")
                                createselectflsortHTML(XYRequest.GetQueryString("FS_IDs"));
                            break;
                        // Needs no parameter: it writes every row that Post.GetDataTable(-1)
                        // returns, as list items.
                        case "jobtype"://岗位列表
                            createpostTypeListHTML();
                            break;
                        // Children of one post, which requires P_ID. Without it nothing is
                        // written.
                        case "postlist": //岗位列表
                            if (XYRequest.GetQueryString("P_ID") != "")
                            {
                                createselectpostTypeHTML(Convert.ToInt32(XYRequest.GetQueryString("P_ID")));
                            }
                            break;
                        // First level of company types; it needs no parameter and replies
                        // "anchors$items".
                        case "companytypelist"://企业类别列表
                            creatCompanyTypeListHTML();
                            break;
                        // Company type tree below UT_ID, converted to Int64 like the product tree
                        // id.
                        case "companylist": //企业类别列表
                            if (XYRequest.GetQueryString("UT_ID") != "")
                            {
                                CreateCompanyTypeHTML(Convert.ToInt64(XYRequest.GetQueryString("UT_ID")));
                            }
                            break;
                        // Message list filtered by sm_typeid. getmessagelist has no try block of
                        // its own, so its errors are caught by this constructor.
                        case "messagetype"://资讯模板
                            if (XYRequest.GetQueryString("sm_typeid") != "")
                            {
                                getmessagelist(Convert.ToInt32(XYRequest.GetQueryString("sm_typeid")));
                            }
                            break;
                        // First step of the province, city, area chain, whose ids are passed back
                        // as Province_ID and City_ID in the next requests.
                        case "province":
                            GetProvinceHTML();
                            break;
                        case "city":
                            if (XYRequest.GetQueryString("Province_ID") != "")
                            {
                                GetCityHTML(Convert.ToInt32(XYRequest.GetQueryString("Province_ID")));
                            }
                            break;
                        case "area":
                            if (XYRequest.GetQueryString("City_ID") != "")
                            {
                                GetAreaHTML(Convert.ToInt32(XYRequest.GetQueryString("City_ID")));
                            }
                            break;
                        // Sub-dispatch for the search lists on "flag". The city and cpost flags
                        // also need their parent id. Any other flag, or a missing id, writes
                        // nothing.
                        case "selectlist": //搜索列表类别
                            if (XYRequest.GetQueryString("flag") == "province")
                            {
                                initsearchprovincehtml();
                            }
                            else if (XYRequest.GetQueryString("flag") == "city" && XYRequest.GetQueryString("Province_ID") != "")
                            {
                                getsearchcityhtml(Convert.ToInt32(XYRequest.GetQueryString("Province_ID")));
                            }
                            else if (XYRequest.GetQueryString("flag") == "ppost")
                            {
                                initsearchpostlisthtml();
                            }
                            else if (XYRequest.GetQueryString("flag") == "cpost" && XYRequest.GetQueryString("pid") != "")
                            {
                                getcpostlisthtml(Convert.ToInt32(XYRequest.GetQueryString("pid")));
                            }
                            break;
                        // Unknown types end here without writing anything.
                        default:
                            break;
                        // The exhibition, processing, service and agency trees below follow the
                        // product pattern. m_id is required, and a type id selects the subtree
                        // while its absence selects the first level.
                        case "cooperatelist"://展会类别列表
                            if (XYRequest.GetQueryString("m_id") != "") //频道管理员ID
                                if (XYRequest.GetQueryString("CT_ID") != "")
                                {
                                    createCooperateTypeoddListHTML(Convert.ToInt64(XYRequest.GetQueryString("CT_ID")), Convert.ToInt32(XYRequest.GetQueryString("m_id")));
                                }
                                else
                                {
                                    initCooperateTypeInnerHTML(Convert.ToInt32(XYRequest.GetQueryString("m_id")));
                                }
                            break;
                        case "processlist"://加工类别列表
                            if (XYRequest.GetQueryString("m_id") != "") //频道管理员ID
                                if (XYRequest.GetQueryString("MT_ID") != "")
                                {
                                    createProcessTypeoddListHTML(Convert.ToInt64(XYRequest.GetQueryString("MT_ID")), Convert.ToInt32(XYRequest.GetQueryString("m_id")));
                                }
                                else
                                {
                                    initProcessTypeInnerHTML(Convert.ToInt32(XYRequest.GetQueryString("m_id")));
                                }
                            break;
                        case "serverlist":
                            if (XYRequest.GetQueryString("m_id") != "") //频道管理员ID
                                if (XYRequest.GetQueryString("ST_ID") != "")
                                {
                                    createServerTypeoddListHTML(Convert.ToInt64(XYRequest.GetQueryString("ST_ID")), Convert.ToInt32(XYRequest.GetQueryString("m_id")));
                                }
                                else
                                {
                                    initServerTypeInnerHTML(Convert.ToInt32(XYRequest.GetQueryString("m_id")));
                                }
                            break;
                        case "suogateselist"://代理招商
                            if (XYRequest.GetQueryString("m_id") != "") //频道管理员ID
                                if (XYRequest.GetQueryString("IT_ID") != "")
                                {
                                    createSurrogateTypeoddListHTML(Convert.ToInt64(XYRequest.GetQueryString("IT_ID")), Convert.ToInt32(XYRequest.GetQueryString("m_id")));
                                }
                                else
                                {
                                    initSurrogateTypeInnerHTML(Convert.ToInt32(XYRequest.GetQueryString("m_id")));
                                }
                            break;


					}
				}
			}
			catch(Exception ex)
			{
				// Logs under the "user" tag and writes nothing. A malformed numeric parameter, or
				// an exception from a builder without its own try block, therefore yields an empty
				// body.
				ErrMessage.WriteErrFile(ex, "user");
			}
		}


		#region 生成返回类型HTML

		/// <summary>
		/// 创建供求类别树json格式1
		/// </summary>
		/// <param name="PT_ID"></param>
		private void createProductTypeListHTML(Int64 PT_ID, int m_id)
		{
			// Builds "caption$anchors$tree". Worked example: PT_ID=5 is named A and has children 7
			// (B, which has children) and 8 (C, which has none). The reply is "A$", then one
			// selecttypeinfo anchor each for B and C, then "$", then a selecttypelist link for A
			// followed by a subset list. That list holds a shrink item linking 7 and a sublast
			// item with the plain text C.
			try
			{
				string returnval = "";

				string html = "";
				ProductType ptype = new ProductType();
				EProductType ept = new EProductType();
				
				// Zero stands for the root. The caption becomes a prompt, and the header is a
				// clickable item that selects 0 instead of a link to a named type.
				if (PT_ID == 0)
				{
					returnval += "请选择供求类别";
					html += "<li onclick=\"selecttypeinfo(0,this);\">请选择供求类别</li>";
				}
				else
				{
					// Loads the current type so that its name can head both the caption field and
					// the tree header link.
					ept = ptype.GetDataReader(PT_ID);
					returnval += ept.PT_Name.ToString();
					html += "<a href=\"javascript:;\" onclick=\"selecttypelist(" + ept.PT_ID.ToString() + ",this);\">" + ept.PT_Name.ToString() + "</a>";
				}
				// This "$" closes the caption field. Every path through the method adds exactly
				// two separators, so a successful reply always has three fields.
				returnval += "$";

				// dt holds the direct children that are listed. dt1 is only read through its
				// default view, to learn whether each child has children of its own.
				DataTable dt = ptype.GetDataTable(PT_ID, m_id);
				DataTable dt1 = ptype.GetDataTable( -1);

				// With no children, the anchors field is a single space and the tree is only the
				// header, for example "A$ $" followed by the link for A.
				if (dt.Rows.Count > 0)
				{
					html += " <ul class=\"subset\">";
					for (int i = 0; i < dt.Rows.Count; i++)
					{
						// The anchor passes the child's id and name to selecttypeinfo, which picks
						// the type. The tree item built below calls selecttypelist instead, which
						// asks for that child's subtree.
						returnval += "    <a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selecttypeinfo(" + dt.Rows[i]["PT_ID"].ToString() + ",'" + dt.Rows[i]["PT_Name"].ToString() + "');\">" + dt.Rows[i]["PT_Name"].ToString() + "</a>";
						// The li tag is left open after class=" so that the branch below can add
						// the class name and finish the tag.
						html += "<li class=\"";
						// Each pass overwrites the RowFilter on the one default view, and dvAd
						// refers to that same view. Its Count must therefore be read before the
						// next pass changes the filter.
						dt1.DefaultView.RowFilter = "PT_ParentID=" + dt.Rows[i]["PT_ID"].ToString();
						DataView dvAd = dt1.DefaultView;
						// A child that some row names as PT_ParentID gets class shrink and a
						// drill-down link. A leaf gets class sublast and plain text, so it cannot
						// be opened further.
						if (dvAd.Count > 0)
						{
							html += "shrink\" ><a href=\"javascript:;\" onclick=\"selecttypelist(" + dt.Rows[i]["PT_ID"].ToString() + ",this);\">" + dt.Rows[i]["PT_Name"].ToString() + "</a></li>";
						}
						else
						{
							html += "sublast\" >" + dt.Rows[i]["PT_Name"].ToString() + "</li>";
						}
					}
					html += "</ul>";
				}
				else
				{
					returnval += " ";
				}

				// The second separator divides the anchors from the tree HTML, which is always the
				// last field.
				returnval += "$";
				returnval += html;

				// The reply goes straight to the current response; nothing is returned to the
				// constructor.
				System.Web.HttpContext.Current.Response.Write(returnval);

			}
			catch(Exception ex)
			{
				// On failure the error is logged, and a fixed busy message is written in place of
				// the reply, as a single field.
				ErrMessage.WriteErrFile(ex);
				System.Web.HttpContext.Current.Response.Write("系统繁忙！请稍候再试！");
			}
		}


		/// <summary>
		/// 创建供求类别树未选中时的初始化字符串
		/// </summary>
		/// <param name="m_id"></param>
		private void initProductTypeInnerHTML(int m_id)
		{
			// Builds the two-field first-level reply "anchors$items". Compared with
			// createProductTypeListHTML, the variable roles are swapped here: html collects the
			// selecttypeinfo anchors and returnval collects the li items.
			try
			{
				string returnval = "";
				string html = "";
				ProductType ptype = new ProductType();

				// Parent 0 together with m_id gives the first-level types. dt1 serves only the
				// has-children lookup.
				DataTable dt = ptype.GetDataTable( 0,m_id);
				DataTable dt1 = ptype.GetDataTable( -1);
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					// The li opened here is finished by one of the two branches below, which add
					// the class name, the content and the closing tag.
					returnval += " <li class=\"";
					html += "    <a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selecttypeinfo(" + dt.Rows[i]["PT_ID"].ToString() + ",'" + dt.Rows[i]["PT_Name"].ToString() + "');\">" + dt.Rows[i]["PT_Name"].ToString() + "</a>";

					// The shared default view is refiltered for each row, as in the tree builder,
					// so the count read below always belongs to the current row.
					dt1.DefaultView.RowFilter = "PT_ParentID=" + dt.Rows[i]["PT_ID"].ToString();
					DataView dvAd = dt1.DefaultView;
					if (dvAd.Count > 0)
					{
						returnval += "shrink\" ><a href=\"javascript:;\" onclick=\"selecttypelist(" + dt.Rows[i]["PT_ID"].ToString() + ",this);\">" + dt.Rows[i]["PT_Name"].ToString() + "</a></li>";
					}
					else
					{
						returnval += "sublast\" >" + dt.Rows[i]["PT_Name"].ToString() + "</li>";
					}
				}

				// Inserting html followed by "$" at position 0 puts the anchors first. For roots X
				// (with children) and Y (without), the reply is two anchors, "$", a shrink item
				// for X and a sublast item for Y. With no roots the reply is just "$".
				returnval = returnval.Insert(0, html + "$");
				System.Web.HttpContext.Current.Response.Write(returnval);
			}
			catch(Exception ex)
			{
				ErrMessage.WriteErrFile(ex);
				// Logs, then writes the exception message with each "\n\r" pair removed in place
				// of the reply.
				System.Web.HttpContext.Current.Response.Write(ex.Message.Replace("\n\r", ""));
			}
		}

        /// <summary>
        /// 创建标签类别树json格式
        /// </summary>
        /// <param name="LT_ID"></param>
        private void CreateLabelTypeHTML(int LT_ID)
        {
            // Label type tree with the same "caption$anchors$tree" reply as the product tree. It
            // is keyed by LT_ID and LT_ParentID and loaded through LabelTypeFactory.
            try
            {
                string returnval = "";

                string html = "";
                ELabelType ept;
                
                // Zero is the root, shown as a prompt link that calls selecttypelist with 0.
                if(LT_ID==0)
                {
                    returnval +="请选择标签分类";
                    html += "<a href=\"#\" onclick=\"selecttypelist(0,this);\">请选择标签分类</a>";
                }
                else
                {
                    // GetInfo supplies the id and name of the current label type for the caption
                    // and the header link.
                    ept = LabelTypeFactory.GetInfo(LT_ID);
                    returnval +=ept.LT_Name;
                    html += "<a href=\"#\" onclick=\"selecttypelist(" + ept.LT_ID + ",this);\">" + ept.LT_Name + "</a>";
                }
                returnval += "$";
				// The children query embeds the integer LT_ID in the where text. The second table,
				// read with an always-true condition, serves only the has-children lookup.
				DataTable dt = LabelTypeFactory.GetDataTable("where LT_ParentID=" + LT_ID);
                DataTable dt1 = LabelTypeFactory.GetDataTable(" where 1=1 ");

                if (dt.Rows.Count > 0)
                {
                    html += " <ul class=\"subset\">";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        returnval += "    <a href=\"#\" title=\"点击选择此项\" onclick=\"selecttypeinfo(" + dt.Rows[i]["LT_ID"].ToString() + ",'" + dt.Rows[i]["LT_Name"].ToString() + "');\">" + dt.Rows[i]["LT_Name"].ToString() + "</a>";

                        html += "<li class=\"";
                        // Refilters the shared default view per child, so dvAd.Count is the number
                        // of label types whose parent is this child.
                        dt1.DefaultView.RowFilter = "LT_ParentID=" + dt.Rows[i]["LT_ID"].ToString();
                        DataView dvAd = dt1.DefaultView;
                        if (dvAd.Count > 0)
                        {
                            html += "shrink\" ><a href=\"#\" onclick=\"selecttypelist(" + dt.Rows[i]["LT_ID"].ToString() + ",this);\">" + dt.Rows[i]["LT_Name"].ToString() + "</a></li>";
                        }
                        else
                        {
                            html += "sublast\" >" + dt.Rows[i]["LT_Name"].ToString() + "</li>";
                        }
                    }
                    html += "</ul>";
                }
                else
                {
                    // No children: the anchors field is a single space, as in the product tree.
                    returnval += " ";
                }

                returnval += "$";
                returnval += html;

                System.Web.HttpContext.Current.Response.Write(returnval);

            }
            catch(Exception ex)
            {
                // Logs under "user" and writes nothing, so a failure reaches the client as an
                // empty body.
                ErrMessage.WriteErrFile(ex, "user");
            }
        }



        /// <summary>
        /// 当选中的时候
        /// </summary>
        /// <param name="LT_IDs"></param>
        private void createselectlabelTypeHTML(string LT_IDs)
        {
            // Writes one canceltype anchor with class result for each selected label type, with no
            // "$" fields. There is no try block, so a failing query propagates to the
            // constructor's catch.
            string html = "";

            // GetIdList turns the raw text into comma-joined integers; for example "4,x, 9"
            // becomes "4,9". The IN clause therefore receives only parsed numbers.
            DataTable dt = LabelTypeFactory.GetDataTable(" where LT_ID in (" + GetIdList(LT_IDs) + ")");

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                html += "<a href=\"#\" onclick=\"canceltype(" + dt.Rows[i]["LT_ID"].ToString() + ");\" class=\"result\">" + dt.Rows[i]["LT_Name"].ToString() + "</a>";
            }

            System.Web.HttpContext.Current.Response.Write(html);
        }

        /// <summary>
        /// 只保留以逗号分隔的数字ID
        /// </summary>
        /// <param name="ids"></param>
        private static string GetIdList(string ids)
        {
            // Builds the result by appending each parsed id, with a comma before every id except
            // the first.
            string list = "";
            // A null list gives "0", which keeps the IN clause non-empty.
            if (ids == null)
                return "0";
            // Each piece is trimmed and parsed as a long. Pieces that are empty, non-numeric or
            // outside the long range are skipped. For example, " 3, x,5 ,,7" gives "3,5,7", and
            // "-2" is kept as "-2".
            foreach (string s in ids.Split(','))
            {
                long id;
                if (long.TryParse(s.Trim(), out id))
                    list += (list == "" ? "" : ",") + id.ToString();
            }
            // When no piece parses, "0" is returned for the same reason as in the null case.
            return list == "" ? "0" : list;
        }


        /// <summary>
        /// 新闻类别类别树json格式
        /// </summary>
        /// <param name="id"></param>
        private void createNewTitlesHTML(int id)
        {
            // News title tree with the "caption$anchors$tree" reply, keyed by NT_ID and the parent
            // column NT_PID, and read through NewsTitlesFactory.
            try
            {
                string returnval = "";

                string html = "";
                string where = "";
                string where1 = "";

                // Zero is the root and gets a prompt caption and a prompt link.
                if (id == 0)
                {
                    returnval += "请选择新闻栏目";
                    html += "<a href=\"#\" onclick=\"selecttypelist(0,this);\">请选择新闻栏目</a>";
                }
                else
                {
                    where = "where NT_ID=" + id;
                    // The current title is looked up as a table. When no row matches, the caption
                    // and header stay empty instead of failing. An unknown id with no children
                    // therefore replies "$$".
                    DataTable dtInfo = NewsTitlesFactory.GetDataTable(where, "");
                    if (dtInfo.Rows.Count > 0)
                    {
                        returnval += dtInfo.Rows[0]["NT_Name"].ToString();
                        html += "<a href=\"#\" onclick=\"selecttypelist(" + dtInfo.Rows[0]["NT_ID"].ToString() + ",this);\">" + dtInfo.Rows[0]["NT_Name"].ToString() + "</a>";
                    }
                }
                returnval += "$";
                // Direct children of the current id; for id 0 these are the titles whose NT_PID is
                // 0.
                where1 = "where NT_PID=" + id;
                string where2="where 1=1 ";
                DataTable dt = NewsTitlesFactory.GetDataTable(where1,"");
				// The whole table, read with an always-true condition, is used only for the
				// per-child has-children test.
				DataTable dt1 = NewsTitlesFactory.GetDataTable(where2, "");

                if (dt.Rows.Count > 0)
                {
                    html += "<ul class=\"subset\">";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        returnval += "   <a href=\"#\" title=\"点击选择此项\" onclick=\"selecttypeinfo(" + dt.Rows[i]["NT_ID"].ToString() + ",'" + dt.Rows[i]["NT_Name"].ToString() + "');\">" + dt.Rows[i]["NT_Name"].ToString() + "</a>";

                        html += "<li class=\"";
                        // Refilters the shared default view by NT_PID for each child before its
                        // count is read.
                        dt1.DefaultView.RowFilter = "NT_PID=" + dt.Rows[i]["NT_ID"].ToString();
                        DataView dvAd = dt1.DefaultView;
                        if (dvAd.Count > 0)
                        {
                            html += "shrink\" ><a href=\"#\" onclick=\"selecttypelist(" + dt.Rows[i]["NT_ID"].ToString() + ",this);\">" + dt.Rows[i]["NT_Name"].ToString() + "</a></li>";
                        }
                        else
                        {
                            html += "sublast\">" + dt.Rows[i]["NT_Name"].ToString() + "</li>";
                        }
                    }
                    html += "</ul>";
                }
                else
                {
                    // Unlike the product tree, an empty child list leaves the anchors field empty
                    // instead of a single space.
                    returnval += "";
                }

                returnval += "$";
                returnval += html;

                System.Web.HttpContext.Current.Response.Write(returnval);

            }
            catch(Exception ex)
            {
                // Logs under "user" and writes nothing.
                ErrMessage.WriteErrFile(ex, "user");
            }
        }


        /// <summary>
        /// 当选中的时候
        /// </summary>
        /// <param name="NT_IDs"></param>
        private void createselectnewstitlesHTML(string NT_IDs)
        {
            // Same pattern as the label selection: one canceltype result anchor per selected news
            // title, from ids filtered by GetIdList.
            string html = "";
            DataTable dt = NewsTitlesFactory.GetDataTable(" where NT_ID in (" + GetIdList(NT_IDs) + ")", "");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                html += "<a href=\"#\" onclick=\"canceltype(" + dt.Rows[i]["NT_ID"].ToString() + ");\" class=\"result\">" + dt.Rows[i]["NT_Name"].ToString() + "</a>";
            }
            System.Web.HttpContext.Current.Response.Write(html);
        }


        /// <summary>
        /// 广告类别类别树json格式
        /// </summary>
        /// <param name="id"></param>
        private void createAdPlaceTypeHTML(int id)
        {
            // Ad place type tree keyed by AT_ID and AT_PID through AdPlaceTypeFactory. The lookup
            // table is named dt2 here but plays the role dt1 plays elsewhere.
            try
            {
                string returnval = "";

                string html = "";
                string where = "";
                string where1 = "";

                if (id == 0)
                {
                    returnval += "请选择广告位类别";
                    html += "<a href=\"#\" onclick=\"selecttypelist(0,this);\">请选择广告位类别</a>";
                }
                else
                {
                    where = "where AT_ID=" + id;
                    // An unknown AT_ID leaves the caption and header empty instead of throwing,
                    // because of the row count check.
                    DataTable dtInfo = AdPlaceTypeFactory.GetDataTable(where, "");
                    if (dtInfo.Rows.Count > 0)
                    {
                        returnval += dtInfo.Rows[0]["AT_Name"].ToString();
						html += "<a href=\"#\" onclick=\"selecttypelist(" + dtInfo.Rows[0]["AT_ID"].ToString() + ",this);\">" + dtInfo.Rows[0]["AT_Name"].ToString() + "</a>";
                    }
                }
                returnval += "$";
                where1 = "where AT_PID=" + id;
                string where2 = "where 1=1";
                DataTable dt = AdPlaceTypeFactory.GetDataTable(where1,"");
				DataTable dt2 = AdPlaceTypeFactory.GetDataTable(where2, "");

                if (dt.Rows.Count > 0)
                {
                    html += "<ul class=\"subset\">";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        returnval += " <a href=\"#\" title=\"点击选择此项\" onclick=\"selecttypeinfo(" + dt.Rows[i]["AT_ID"].ToString() + ",'" + dt.Rows[i]["AT_Name"].ToString() + "');\">" + dt.Rows[i]["AT_Name"].ToString() + "</a>";
                        html += "<li class=\"";
                        // Refilters the shared default view of dt2 by AT_PID for each child.
                        dt2.DefaultView.RowFilter = "AT_PID=" + dt.Rows[i]["AT_ID"].ToString();
                        DataView dvAd = dt2.DefaultView;
                        if (dvAd.Count > 0)
                        {
                            html += "shrink\"><a href=\"#\" onclick=\"selecttypelist(" + dt.Rows[i]["AT_ID"].ToString() + ",this);\">" + dt.Rows[i]["AT_Name"].ToString() + "</a></li>";
                        }
                        else
                        {
                            html += "sublast\">" + dt.Rows[i]["AT_Name"].ToString() + "</li>";
                        }
                    }
                    html += "</ul>";
                }
                else
                {
                    // An empty child list leaves the anchors field empty.
                    returnval += "";
                }

                returnval += "$";
                returnval += html;

                System.Web.HttpContext.Current.Response.Write(returnval);

            }
            catch(Exception ex)
            {
                // Logs under "user" and writes nothing.
                ErrMessage.WriteErrFile(ex, "user");
            }
        }


        /// <summary>
        /// 当选中的时候
        /// </summary>
        /// <param name="st"></param>
        private void createselectadtypeHTML(string st)
        {
            string html = "";
            // The selected ad place types are rendered as removable result links, after GetIdList
            // has reduced the list to integers.
            DataTable dt = AdPlaceTypeFactory.GetDataTable(" where AT_ID in (" + GetIdList(st) + ")", "");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                html += "<a href=\"#\" onclick=\"canceltype(" + dt.Rows[i]["AT_ID"].ToString() + ");\" class=\"result\">" + dt.Rows[i]["AT_Name"].ToString() + "</a>";
            }

            System.Web.HttpContext.Current.Response.Write(html);
        }


        /// <summary>
        /// 友情链接类别类别树json格式
        /// </summary>
        /// <param name="id"></param>
        private void createfriendlinksortHTML(int id)
        {
            // Friend link category tree keyed by FS_ID and FS_PID through FriendLinkSortFactory,
            // with the same three-field reply.
            try
            {
                string returnval = "";

                string html = "";
                string where = "";
                string where1 = "";

                if (id == 0)
                {
                    returnval += "请选择友情链接类别";
                    html += "<a href=\"#\" onclick=\"selecttypelist(0,this);\">请选择友情链接类别</a>";
                }
                else
                {
                    where = "where FS_ID=" + id;
                    // An unknown FS_ID leaves the caption and header empty.
                    DataTable dtInfo = FriendLinkSortFactory.GetDataTable(where, "");
                    if (dtInfo.Rows.Count > 0)
                    {
                        returnval += dtInfo.Rows[0]["FS_Name"].ToString();
						html += "<a href=\"#\" onclick=\"selecttypelist(" + dtInfo.Rows[0]["FS_ID"].ToString() + ",this);\">" + dtInfo.Rows[0]["FS_Name"].ToString() + "</a>";
                    }
                }
                returnval += "$";
                where1 = "where FS_PID=" + id;
                string where2 = "where 1=1";
                DataTable dt = FriendLinkSortFactory.GetDataTable(where1,"");
				DataTable dt2 = FriendLinkSortFactory.GetDataTable(where2, "");

                if (dt.Rows.Count > 0)
                {
                    html += "<ul class=\"subset\">";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        returnval += " <a href=\"#\" title=\"点击选择此项\" onclick=\"selecttypeinfo(" + dt.Rows[i]["FS_ID"].ToString() + ",'" + dt.Rows[i]["FS_Name"].ToString() + "');\">" + dt.Rows[i]["FS_Name"].ToString() + "</a>";
                        html += "<li class=\"";
                        // Refilters the shared default view by FS_PID before the shrink or sublast
                        // choice.
                        dt2.DefaultView.RowFilter = "FS_PID=" + dt.Rows[i]["FS_ID"].ToString();
                        DataView dvAd = dt2.DefaultView;
                        if (dvAd.Count > 0)
                        {

                            html += "shrink\"><a href=\"#\" onclick=\"selecttypelist(" + dt.Rows[i]["FS_ID"].ToString() + ",this);\">" + dt.Rows[i]["FS_Name"].ToString() + "</a></li>";
                        }
                        else
                        {
                            html += "sublast\">" + dt.Rows[i]["FS_Name"].ToString() + "</li>";
                        }
                    }
                    html += "</ul>";
                }
                else
                {
                    returnval += "";
                }

                returnval += "$";
                returnval += html;

                System.Web.HttpContext.Current.Response.Write(returnval);

            }
            catch(Exception ex)
            {
                // This catch does not log. It writes the exception message with line feeds removed
                // in place of the reply.
                System.Web.HttpContext.Current.Response.Write(ex.Message.Replace("\n", ""));
            }
        }


        /// <summary>
        /// 当选中的时候
        /// </summary>
        /// <param name="st"></param>
        private void createselectflsortHTML(string st)
        {
            string html = "";
            // The selected friend link categories are rendered as canceltype result links from the
            // filtered id list.
            DataTable dt = FriendLinkSortFactory.GetDataTable(" where FS_ID in (" + GetIdList(st) + ")", "");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                html += "<a href=\"#\" onclick=\"canceltype(" + dt.Rows[i]["FS_ID"].ToString() + ");\" class=\"result\">" + dt.Rows[i]["FS_Name"].ToString() + "</a>";
            }

            System.Web.HttpContext.Current.Response.Write(html);
        }

        /// <summary>
        /// 创建岗位类别树json格式
        /// </summary>
        private void createpostTypeListHTML()
        {
            // Writes a flat list of li anchors calling selectjoblist, one for each row of
            // Post.GetDataTable(-1), with no "$" fields.
            try
            {
                string html = "";
                Post p = new Post();

                DataTable dt = p.GetDataTable( -1);


                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
						html += "<li><a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selectjoblist(" + dt.Rows[i]["P_ID"].ToString() + ",'" + dt.Rows[i]["P_Name"].ToString() + "');\">" + dt.Rows[i]["P_Name"].ToString() + "</a></li>";
                    }
                }
                else
                {
                    // An empty table is answered with a failure message instead of list items.
                    html = "获取数据失败！请重试！！";
                }

                System.Web.HttpContext.Current.Response.Write(html);

            }
            catch(Exception ex)
            {
                // Logs under "index" and writes nothing.
                ErrMessage.WriteErrFile(ex, "index");
            }
        }

		/// <summary>
		/// Reads the same rows as createpostTypeListHTML but writes bare anchors calling
		/// selectlistppost, without li wrappers, for the search list.
		/// </summary>
		private void initsearchpostlisthtml()
		{
			try
			{
				string returnval = "";
				
				Post p = new Post();
				DataTable dt = p.GetDataTable( -1);

				if (dt.Rows.Count > 0)
				{
					for (int i = 0; i < dt.Rows.Count; i++)
					{
                        returnval += "<a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selectlistppost(" + dt.Rows[i]["P_ID"].ToString() + ",'" + dt.Rows[i]["P_Name"].ToString() + "');\">" + dt.Rows[i]["P_Name"].ToString() + "</a>";
					}
				}
				else
				{
					// An empty table writes the failure message, as in the list version.
					returnval = "获取数据失败！请重试！！";
				}
				System.Web.HttpContext.Current.Response.Write(returnval);
			}
			catch (Exception ex)
			{
				ErrMessage.WriteErrFile(ex, "index");
			}
		}
        /// <summary>
        /// 当替换
        /// </summary>
        /// <param name="P_ParentID"></param>
        private void createselectpostTypeHTML(int P_ParentID)
        {
            // Writes the children of one post as li anchors calling selectjobtypeinfo.
            try
            {
                string html = "";

                DataTable dt;
                Post p = new Post();
                dt = p.GetDataTable(P_ParentID);

                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        html += "<li><a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selectjobtypeinfo(" + dt.Rows[i]["P_ID"].ToString() + ",'" + dt.Rows[i]["P_Name"].ToString() + "');\">" + dt.Rows[i]["P_Name"].ToString() + "</a></li>";
                    }
                }
                else
                {
                    // No children gives a no-data message instead of an empty body.
                    html = "抱歉无数据！！";
                }

                System.Web.HttpContext.Current.Response.Write(html);

            }
            catch(Exception ex)
            {
                // Logs without a tag and writes nothing.
                ErrMessage.WriteErrFile(ex);
            }
        }

		/// <summary>
		/// Search version of the post children: bare selectlistcpost anchors. An empty result
		/// writes an empty body; only a thrown exception writes the no-data message.
		/// </summary>
		private void getcpostlisthtml(int pid)
		{
			try
			{
				string html = "";

                DataTable dt;
				Post p =new Post();
				dt=p.GetDataTable( pid);

				if(dt.Rows.Count>0)
				{
                    for(int i=0;i<dt.Rows.Count;i++)
					{
                        html += "<a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selectlistcpost(" + dt.Rows[i]["P_ID"].ToString() + ",'" + dt.Rows[i]["P_Name"].ToString() + "');\">" + dt.Rows[i]["P_Name"].ToString() + "</a>";
					}
				}
				System.Web.HttpContext.Current.Response.Write(html);
			}
			catch (Exception ex)
			{
				ErrMessage.WriteErrFile(ex);
				System.Web.HttpContext.Current.Response.Write("抱歉无数据！！");
			}
		}




        /// <summary>
        /// 创建企业类型树json格式
        /// </summary>
        /// <param name="UT_ID"></param>
        private void CreateCompanyTypeHTML(Int64 UT_ID)
        {
            // Company type tree with the three-field reply. Names come from UT_Type and parents
            // from UT_PID, and the client calls are selectcompanytype and selectcompanytypeinfo.
            try
            {
                string returnval = "";

                string html = "";
                EUserType euType = new EUserType();
                UserType uType = new UserType();

                if (UT_ID == 0)
                {
                    returnval += "请选择企业类别";
                    html += "<li onclick=\"selectcompanytype(0,this);\">请选择企业类别</li>";
                }
                else
                {
                    // Loads the current company type for the caption and the header link.
                    euType = uType.GetDataReader(UT_ID);
                    returnval += euType.UT_Type.ToString();
                    html += "<a href=\"javascript:;\" onclick=\"selectcompanytype(" + euType.UT_ID.ToString() + ",this);\">" + euType.UT_Type.ToString() + "</a>";
                }
                returnval += "$";

                // GetDataTable with UT_ID gives the listed children. The call with -1 feeds only
                // the has-children lookup.
                DataTable dt = uType.GetDataTable(UT_ID);
                DataTable dt1 = uType.GetDataTable( -1);

                if (dt.Rows.Count > 0)
                {
                    html += " <ul class=\"subset\">";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        returnval += "    <a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selectcompanytypeinfo(" + dt.Rows[i]["UT_ID"].ToString() + ",'" + dt.Rows[i]["UT_Type"].ToString() + "');\">" + dt.Rows[i]["UT_Type"].ToString() + "</a>";
                        html += "<li class=\"";
                        // Refilters the shared default view by UT_PID for each child.
                        dt1.DefaultView.RowFilter = "UT_PID=" + dt.Rows[i]["UT_ID"].ToString();
                        DataView dvAd = dt1.DefaultView;
                        if (dvAd.Count > 0)
                        {
                            html += "shrink\" ><a href=\"javascript:;\" onclick=\"selectcompanytype(" + dt.Rows[i]["UT_ID"].ToString() + ",this);\">" + dt.Rows[i]["UT_Type"].ToString() + "</a></li>";

                        }
                        else
                        {
                            html += "sublast\" >" + dt.Rows[i]["UT_Type"].ToString() + "</li>";
                        }
                    }
                    html += "</ul>";
                }
                else
                {
                    // No children: the anchors field is a single space.
                    returnval += " ";
                }

                returnval += "$";
                returnval += html;

                System.Web.HttpContext.Current.Response.Write(returnval);

            }
            catch(Exception ex)
            {
                ErrMessage.WriteErrFile(ex);
                // Logs, then writes the exception message with each "\n\r" pair removed.
                System.Web.HttpContext.Current.Response.Write(ex.Message.Replace("\n\r", ""));
            }
        }


        /// <summary>
        /// 创建企业类型树未选中时的初始化字符串
        /// </summary>
        private void creatCompanyTypeListHTML()
        {
            try
            {
                // First level of company types as "anchors$items", built like
                // initProductTypeInnerHTML with html holding the anchors and returnval holding the
                // li items.
                string returnval = "";

                string html = "";
                UserType uType = new UserType();

                // GetDataTable(0) gives the first level that is listed; GetDataTable(-1) is used
                // only for the has-children test.
                DataTable dt = uType.GetDataTable( 0);
                DataTable dt1 = uType.GetDataTable( -1);


                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        returnval += "<li class=\"";
                        html += "    <a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selectcompanytypeinfo(" + dt.Rows[i]["UT_ID"].ToString() + ",'" + dt.Rows[i]["UT_Type"].ToString() + "');\">" + dt.Rows[i]["UT_Type"].ToString() + "</a>";

                        dt1.DefaultView.RowFilter = "UT_PID=" + dt.Rows[i]["UT_ID"].ToString();
                        DataView dvAd = dt1.DefaultView;
                        if (dvAd.Count > 0)
                        {
                            returnval += "shrink\" ><a href=\"javascript:;\" onclick=\"selectcompanytype(" + dt.Rows[i]["UT_ID"].ToString() + ",this);\">" + dt.Rows[i]["UT_Type"].ToString() + "</a></li>";
                        }
                        else
                        {
                            returnval += "sublast\" >" + dt.Rows[i]["UT_Type"].ToString() + "</li>";
                        }

                    }
                }

                // Puts the anchors first. With no first-level rows the reply is just "$".
                returnval = returnval.Insert(0, html + "$");
                System.Web.HttpContext.Current.Response.Write(returnval);

            }
            catch(Exception ex)
            {
                ErrMessage.WriteErrFile(ex);
                System.Web.HttpContext.Current.Response.Write(ex.Message.Replace("\n\r", ""));
            }
        }

        /// <summary>
        /// 显示资讯列表
        /// </summary>
        private void getmessagelist(int sm_typeid)
        {
            // Lists up to WI_MessNum messages of one type as li anchors. There is no try block, so
            // errors propagate to the constructor's catch.
            string html = "";
			
			string field = "SM_Type,SM_Title,SM_Content,SM_ID";
			string table = " u_sysmessage ";
            string order = "";
            string where = " where SM_Type=" + sm_typeid.ToString();

			//获取显示的资讯条数
			DataTable dt = WebInfoFactory.GetWebInfo();
			// The count comes from the first row of the site info. With no row nothing is fetched,
			// and an empty body is written.
			if (dt.Rows.Count>0)
			{
				// The text of WI_MessNum goes through Convert.ToInt32, so an empty or non-numeric
				// value throws FormatException. The count is passed with the field list, the
				// table, the type filter and an empty order.
				DataTable dt1 = Function.GetDataTableForTop(Convert.ToInt32(dt.Rows[0]["WI_MessNum"].ToString()), field, table, where, order);
                if (dt1.Rows.Count > 0)
                {
                    for (int i = 0; i < dt1.Rows.Count; i++)
                    {
						// Title and content go through JsAttrString for the two single-quoted
						// onclick arguments. The link text shows the title, a line break and the
						// content.
						html += "<li><a href=\"javascript:;\" title=\"点击选择标题和内容\" onclick=\"selectmsinfo('" + JsAttrString(dt1.Rows[i]["SM_Title"].ToString()) + "','" + JsAttrString(dt1.Rows[i]["SM_Content"].ToString()) + "');\">" + dt1.Rows[i]["SM_Title"].ToString() + "<br>" + dt1.Rows[i]["SM_Content"].ToString() + "</a></li>";
                    }
                }
			}

            System.Web.HttpContext.Current.Response.Write(html);
        }

        /// <summary>
        /// 转换为可放入属性内脚本单引号字符串的文本
        /// </summary>
        /// <param name="s"></param>
        private static string JsAttrString(string s)
        {
            // Backslashes are doubled first, so the backslashes added for quotes and line breaks
            // are not doubled again. For example, a'b becomes a\'b, a\b becomes a\\b, and a
            // newline becomes the two characters \n.
            s = s.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
            // Attribute encoding comes last. The browser undoes it when it reads the onclick
            // value, so the script sees the escaped single-quoted string.
            return System.Web.HttpUtility.HtmlAttributeEncode(s);
        }






        #region 地区搜索


        /// <summary>
        /// Province list as li anchors calling selectprovinceinfo with Province_ID and
        /// Province_Name, read through BLL.Area.
        /// </summary>
        public void GetProvinceHTML()
        {
            try
            {
                string html = "";

                BLL.Area a = new BLL.Area();
                DataTable dt = a.ProvinceTable();

                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
						html += "<li><a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selectprovinceinfo(" + dt.Rows[i]["Province_ID"].ToString() + ",'" + dt.Rows[i]["Province_Name"].ToString() + "');\">" + dt.Rows[i]["Province_Name"].ToString() + "</a></li>";
                    }
                }
                else
                {
                    // An empty province table is answered with a failure message.
                    html = "获取数据失败！请重试！！";
                }

                System.Web.HttpContext.Current.Response.Write(html);

            }
            catch(Exception ex)
            {
                // Logs under "index" and writes nothing.
                ErrMessage.WriteErrFile(ex, "index");
            }
        }


        /// <summary>
        /// Search version built from Province.GetProvince(-1) as bare selectlistprovince anchors.
        /// Unlike the list version, an exception here also writes the failure message.
        /// </summary>
        private void initsearchprovincehtml()
		{
			try
			{
				string returnval = "";	
				Province p = new Province();
				DataTable dt = p.GetProvince( -1);

				if (dt.Rows.Count > 0)
				{
					for (int i = 0; i < dt.Rows.Count; i++)
					{
                        returnval += "<a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selectlistprovince(" + dt.Rows[i]["Province_ID"].ToString() + ",'" + dt.Rows[i]["Province_Name"].ToString() + "');\">" + dt.Rows[i]["Province_Name"].ToString() + "</a>";
					}
				}
				else
				{
					returnval = "获取数据失败！请重试！！";
				}

				System.Web.HttpContext.Current.Response.Write(returnval);

			}
			catch (Exception ex)
			{
				ErrMessage.WriteErrFile(ex);
				System.Web.HttpContext.Current.Response.Write("获取数据失败！请重试！！");
			}
		}


        /// <summary>
        /// Cities of one province as li anchors calling selectcityinfo with C_ID and C_Name. This
        /// is the second step of the province, city, area chain.
        /// </summary>
        public void GetCityHTML(int Province_ID)
        {
            try
            {
                string html = "";

                BLL.Area a = new BLL.Area();
                DataTable dt = a.CityTable(Province_ID);

                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
						html += "<li><a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selectcityinfo(" + dt.Rows[i]["C_ID"].ToString() + ",'" + dt.Rows[i]["C_Name"].ToString() + "');\">" + dt.Rows[i]["C_Name"].ToString() + "</a></li>";
                    }
                }
                else
                {
                    // No cities gives a no-data message.
                    html = "抱歉无数据！！";
                }

                System.Web.HttpContext.Current.Response.Write(html);

            }
            catch(Exception ex)
            {
                ErrMessage.WriteErrFile(ex, "index");
            }
        }

        /// <summary>
        /// Areas of one city as li anchors calling selectareainfo with Area_ID and Area_Name.
        /// </summary>
        public void GetAreaHTML(int City_ID)
        {
            try
            {
                string html = "";

                BLL.Area a = new BLL.Area();
                DataTable dt = a.AreaTable(City_ID);

                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
						html += "<li><a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selectareainfo(" + dt.Rows[i]["Area_ID"].ToString() + ",'" + dt.Rows[i]["Area_Name"].ToString() + "');\">" + dt.Rows[i]["Area_Name"].ToString() + "</a></li>";
                    }
                }
                else
                {
                    // No areas gives the failure message.
                    html = "获取数据失败！请重试！！";
                }

                System.Web.HttpContext.Current.Response.Write(html);

            }
            catch(Exception ex)
            {
                // Logs and writes nothing, so the client receives an empty body.
                ErrMessage.WriteErrFile(ex);
            }
        }


		/// <summary>
		/// Search version of the cities, read through City.Select, as bare selectlistcity anchors.
		/// An empty result or an exception writes the failure message.
		/// </summary>
		private void getsearchcityhtml(int provinceid)
		{
			try
			{
				string returnval = "";
				DataTable dt = City.Select(provinceid);

				if (dt.Rows.Count > 0)
				{
					for (int i = 0; i < dt.Rows.Count; i++)
					{
                        returnval += "<a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selectlistcity(" + dt.Rows[i]["C_ID"].ToString() + ",'" + dt.Rows[i]["C_Name"].ToString() + "');\">" + dt.Rows[i]["C_Name"].ToString() + "</a>";
					}
				}
				else
				{
					returnval = "获取数据失败！请重试！！";
				}

				System.Web.HttpContext.Current.Response.Write(returnval);

			}
			catch (Exception ex)
			{
				ErrMessage.WriteErrFile(ex);
				System.Web.HttpContext.Current.Response.Write("获取数据失败！请重试！！");
			}
		}

		#endregion







        /// <summary>
        /// 创建展会类别树json格式2
        /// </summary>
        /// <param name="SHT_ID"></param>
        private void createCooperateTypeoddListHTML(Int64 SHT_ID, int m_id)
        {
            // Exhibition type tree with the three-field reply, keyed by SHT_ID and SHT_ParentID.
            // Every query is limited to one M_ID.
            try
            {
                string returnval = "";

                string html = "";
                BLL.ShowType ptype = new BLL.ShowType();

                if (SHT_ID == 0)
                {
                    returnval += "请选择展会类别";
                    html += "<li onclick=\"selectcooperatetype(0,this);\">请选择展会类别</li>";
                }
                else
                {
                    // The current type is read from Rows[0]. When no row matches, that access
                    // throws, and the catch writes the exception message instead of the reply.
                    DataTable dt1 = ptype.GetDataTable(" where SHT_ID=" + SHT_ID.ToString(), "");
                    returnval += dt1.Rows[0]["SHT_Name"].ToString();
                    html += "<a href=\"javascript:;\" onclick=\"selectcooperatetype(" + dt1.Rows[0]["SHT_ID"].ToString() + ",this);\">" + dt1.Rows[0]["SHT_Name"].ToString() + "</a>";
                }
                returnval += "$";

                // Children must match both the parent id and m_id. The lookup table is limited to
                // the same m_id, so a child counts as expandable only through rows of that
                // manager.
                DataTable dt = ptype.GetDataTable(" where SHT_ParentID=" + SHT_ID + " and M_ID=" + m_id, "");
                DataTable dt1d = ptype.GetDataTable(" where m_id=" + m_id, "");

                if (dt.Rows.Count > 0)
                {
                    html += " <ul class=\"subset\">";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        returnval += "    <a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selectcooperatetypeinfo(" + dt.Rows[i]["SHT_ID"].ToString() + ",'" + dt.Rows[i]["SHT_Name"].ToString() + "');\">" + dt.Rows[i]["SHT_Name"].ToString() + "</a>";
                        html += "<li class=\"";
                        // Refilters the shared default view by SHT_ParentID for each child.
                        dt1d.DefaultView.RowFilter = "SHT_ParentID=" + dt.Rows[i]["SHT_ID"].ToString();
                        DataView dvAd = dt1d.DefaultView;
                        if (dvAd.Count > 0)
                        {
                            html += "shrink\" ><a href=\"javascript:;\" onclick=\"selectcooperatetype(" + dt.Rows[i]["SHT_ID"].ToString() + ",this);\">" + dt.Rows[i]["SHT_Name"].ToString() + "</a></li>";
                        }
                        else
                        {
                            html += "sublast\" >" + dt.Rows[i]["SHT_Name"].ToString() + "</li>";
                        }
                    }
                    html += "</ul>";
                }
                else
                {
                    returnval += " ";
                }

                returnval += "$";
                returnval += html;

                System.Web.HttpContext.Current.Response.Write(returnval);

            }
            catch(Exception ex)
            {
                ErrMessage.WriteErrFile(ex);
                // Logs, then writes the exception message with each "\n\r" pair removed.
                System.Web.HttpContext.Current.Response.Write(ex.Message.Replace("\n\r", ""));
            }
        }


        /// <summary>
        /// 创建展会类别树未选中时的初始化字符串
        /// </summary>
        /// <param name="m_id"></param>
        private void initCooperateTypeInnerHTML(int m_id)
        {
            try
            {
                string returnval = "";
                string html = "";
                BLL.ShowType ptype = new BLL.ShowType();

                // The first level is the set of rows with SHT_ParentID 0 within this M_ID. The
                // second table is used only for the has-children test.
                DataTable dt = ptype.GetDataTable(" where SHT_ParentID=0 and M_ID=" + m_id, "");
                DataTable dt1 = ptype.GetDataTable(" where m_id=" + m_id, "");
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        returnval += "<li class=\"";
                        html += "    <a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selectcooperatetypeinfo(" + dt.Rows[i]["SHT_ID"].ToString() + ",'" + dt.Rows[i]["SHT_Name"].ToString() + "');\">" + dt.Rows[i]["SHT_Name"].ToString() + "</a>";
                        dt1.DefaultView.RowFilter = "SHT_ParentID=" + dt.Rows[i]["SHT_ID"].ToString();
                        DataView dvAd = dt1.DefaultView;
                        if (dvAd.Count > 0)
                        {
                            returnval += "shrink\" ><a href=\"javascript:;\" onclick=\"selectcooperatetype(" + dt.Rows[i]["SHT_ID"].ToString() + ",this);\">" + dt.Rows[i]["SHT_Name"].ToString() + "</a></li>";
                        }
                        else
                        {
                            returnval += "sublast\" >" + dt.Rows[i]["SHT_Name"].ToString() + "</li>";
                        }
                    }
                }

                // Puts the anchors first, giving "anchors$items", or just "$" when there are no
                // first-level rows.
                returnval = returnval.Insert(0, html + "$");
                System.Web.HttpContext.Current.Response.Write(returnval);

            }
            catch(Exception ex)
            {
                ErrMessage.WriteErrFile(ex);
                System.Web.HttpContext.Current.Response.Write(ex.Message.Replace("\n\r", ""));
            }
        }

        /// <summary>
        /// 创建加工类别类别树json格式2
        /// </summary>
        /// <param name="MT_ID"></param>
        private void createProcessTypeoddListHTML(Int64 MT_ID, int m_id)
        {
            // Processing type tree keyed by MT_ID and MT_ParentID through BLL.MachiningType, built
            // like the exhibition tree and limited to one m_id.
            try
            {
                string returnval = "";

                string html = "";
                BLL.MachiningType ptype = new BLL.MachiningType();

                if (MT_ID == 0)
                {
                    returnval += "请选择加工类别";
                    html += "<li onclick=\"selectprocesstype(0,this);\">请选择加工类别</li>";
                }
                else
                {
                    // When no row matches MT_ID, Rows[0] throws, and the catch writes the
                    // exception message.
                    DataTable dt1 = ptype.GetDataTable(" where MT_ID=" + MT_ID.ToString(), "");
                    returnval += dt1.Rows[0]["MT_Name"].ToString();
                    html += "<a href=\"javascript:;\" onclick=\"selectprocesstype(" + dt1.Rows[0]["MT_ID"].ToString() + ",this);\">" + dt1.Rows[0]["MT_Name"].ToString() + "</a>";
                }
                returnval += "$";

                // Children are filtered by parent and m_id. The second table limits the
                // has-children lookup to the same m_id.
                DataTable dt = ptype.GetDataTable( " where MT_ParentID=" + MT_ID + " and m_id=" + m_id, "");
                DataTable dt1d = ptype.GetDataTable( " where m_id=" + m_id, "");

                if (dt.Rows.Count > 0)
                {
                    html += " <ul class=\"subset\">";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        returnval += "    <a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selectprocesstypeinfo(" + dt.Rows[i]["MT_ID"].ToString() + ",'" + dt.Rows[i]["MT_Name"].ToString() + "');\">" + dt.Rows[i]["MT_Name"].ToString() + "</a>";
                        html += "<li class=\"";
                        // Refilters the shared default view by MT_ParentID before the shrink or
                        // sublast choice.
                        dt1d.DefaultView.RowFilter = "MT_ParentID=" + dt.Rows[i]["MT_ID"].ToString();
                        DataView dvAd = dt1d.DefaultView;
                        if (dvAd.Count > 0)
                        {
                            html += "shrink\" ><a href=\"javascript:;\" onclick=\"selectprocesstype(" + dt.Rows[i]["MT_ID"].ToString() + ",this);\">" + dt.Rows[i]["MT_Name"].ToString() + "</a></li>";
                        }
                        else
                        {
                            html += "sublast\" >" + dt.Rows[i]["MT_Name"].ToString() + "</li>";
                        }
                    }
                    html += "</ul>";
                }
                else
                {
                    returnval += " ";
                }

                returnval += "$";
                returnval += html;

                System.Web.HttpContext.Current.Response.Write(returnval);

            }
            catch(Exception ex)
            {
                ErrMessage.WriteErrFile(ex);
                System.Web.HttpContext.Current.Response.Write(ex.Message.Replace("\n\r", ""));
            }
        }


        /// <summary>
        /// 创建加工类别类别树未选中时的初始化字符串
        /// </summary>
        /// <param name="m_id"></param>
        private void initProcessTypeInnerHTML(int m_id)
        {
            try
            {
                string returnval = "";
                string html = "";
                BLL.MachiningType ptype = new BLL.MachiningType();

                // The first level is the set of rows with MT_ParentID 0 within this M_ID.
                DataTable dt = ptype.GetDataTable(" where MT_ParentID=0 and M_ID=" + m_id, "");
                DataTable dt1 = ptype.GetDataTable( " where m_id=" + m_id, "");

                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        returnval += "<li class=\"";
                        html += "    <a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selectprocesstypeinfo(" + dt.Rows[i]["MT_ID"].ToString() + ",'" + dt.Rows[i]["MT_Name"].ToString() + "');\">" + dt.Rows[i]["MT_Name"].ToString() + "</a>";

                        dt1.DefaultView.RowFilter = "MT_ParentID=" + dt.Rows[i]["MT_ID"].ToString();
                        DataView dvAd = dt1.DefaultView;
                        if (dvAd.Count > 0)
                        {
                            returnval += "shrink\" ><a href=\"javascript:;\" onclick=\"selectprocesstype(" + dt.Rows[i]["MT_ID"].ToString() + ",this);\">" + dt.Rows[i]["MT_Name"].ToString() + "</a></li>";
                        }
                        else
                        {
                            returnval += "sublast\" >" + dt.Rows[i]["MT_Name"].ToString() + "</li>";
                        }
                    }


                    // Unlike the other first-level builders, the reply is written only inside this
                    // block. With no first-level rows the body is empty instead of "$".
                    returnval = returnval.Insert(0, html + "$");
                    System.Web.HttpContext.Current.Response.Write(returnval);
                }

            }
            catch(Exception ex)
            {
                ErrMessage.WriteErrFile(ex);
                System.Web.HttpContext.Current.Response.Write(ex.Message.Replace("\n\r", ""));
            }
        }





        /// <summary>
        /// 创建服务类别树json格式2
        /// </summary>
        /// <param name="ST_ID"></param>
        private void createServerTypeoddListHTML(Int64 ST_ID, int m_id)
        {
            // Service type tree keyed by ST_ID and ST_ParentID through BLL.ServiceType. The client
            // calls are selectserverype and selectserverypeinfo, spelled as shown.
            try
            {
                string returnval = "";

                string html = "";
                BLL.ServiceType ptype = new BLL.ServiceType();

                if (ST_ID == 0)
                {
                    returnval += "请选择服务类别";
                    html += "<li onclick=\"selectserverype(0,this);\">请选择服务类别</li>";
                }
                else
                {
                    // When no row matches ST_ID, Rows[0] throws, and the catch writes the
                    // exception message.
                    DataTable dt1 = ptype.GetDataTable(" where ST_ID=" + ST_ID.ToString(), "");
                    returnval += dt1.Rows[0]["ST_Name"].ToString();
                    html += "<a href=\"javascript:;\" onclick=\"selectserverype(" + dt1.Rows[0]["ST_ID"].ToString() + ",this);\">" + dt1.Rows[0]["ST_Name"].ToString() + "</a>";
                }
                returnval += "$";

                // Children are filtered by parent and m_id. The lookup table covers the same m_id.
                DataTable dt = ptype.GetDataTable( " where ST_ParentID=" + ST_ID + " and m_id=" + m_id, "");
                DataTable dt1d = ptype.GetDataTable( " where m_id=" + m_id, "");

                if (dt.Rows.Count > 0)
                {
                    html += " <ul class=\"subset\">";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        returnval += "    <a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selectserverypeinfo(" + dt.Rows[i]["ST_ID"].ToString() + ",'" + dt.Rows[i]["ST_Name"].ToString() + "');\">" + dt.Rows[i]["ST_Name"].ToString() + "</a>";
                        html += "<li class=\"";
                        // Refilters the shared default view by ST_ParentID for each child.
                        dt1d.DefaultView.RowFilter = "ST_ParentID=" + dt.Rows[i]["ST_ID"].ToString();
                        DataView dvAd = dt1d.DefaultView;
                        if (dvAd.Count > 0)
                        {
                            html += "shrink\" ><a href=\"javascript:;\" onclick=\"selectserverype(" + dt.Rows[i]["ST_ID"].ToString() + ",this);\">" + dt.Rows[i]["ST_Name"].ToString() + "</a></li>";
                        }
                        else
                        {
                            html += "sublast\" >" + dt.Rows[i]["ST_Name"].ToString() + "</li>";
                        }
                    }
                    html += "</ul>";
                }
                else
                {
                    returnval += " ";
                }

                returnval += "$";
                returnval += html;

                System.Web.HttpContext.Current.Response.Write(returnval);

            }
            catch(Exception ex)
            {
                ErrMessage.WriteErrFile(ex);
                System.Web.HttpContext.Current.Response.Write(ex.Message.Replace("\n\r", ""));
            }
        }


        /// <summary>
        /// 创建服务类别树未选中时的初始化字符串
        /// </summary>
        /// <param name="m_id"></param>
        private void initServerTypeInnerHTML(int m_id)
        {
            try
            {
                string returnval = "";
                string html = "";
                BLL.ServiceType ptype = new BLL.ServiceType();

                // The first level is the set of rows with ST_ParentID 0 within this m_id.
                DataTable dt = ptype.GetDataTable( " where ST_ParentID=0 and m_id=" + m_id, "");
                DataTable dt1 = ptype.GetDataTable( " where m_id=" + m_id, "");

                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        returnval += "<li class=\"";
                        html += "    <a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selectserverypeinfo(" + dt.Rows[i]["ST_ID"].ToString() + ",'" + dt.Rows[i]["ST_Name"].ToString() + "');\">" + dt.Rows[i]["ST_Name"].ToString() + "</a>";

                        dt1.DefaultView.RowFilter = "ST_ParentID=" + dt.Rows[i]["ST_ID"].ToString();
                        DataView dvAd = dt1.DefaultView;
                        if (dvAd.Count > 0)
                        {
                            returnval += "shrink\" ><a href=\"javascript:;\" onclick=\"selectserverype(" + dt.Rows[i]["ST_ID"].ToString() + ",this);\">" + dt.Rows[i]["ST_Name"].ToString() + "</a></li>";
                        }
                        else
                        {
                            returnval += "sublast\" >" + dt.Rows[i]["ST_Name"].ToString() + "</li>";
                        }
                    }
                }

                // Puts the anchors first. With no first-level rows the reply is "$".
                returnval = returnval.Insert(0, html + "$");
                System.Web.HttpContext.Current.Response.Write(returnval);
            }
            catch(Exception ex)
            {
                ErrMessage.WriteErrFile(ex);
                System.Web.HttpContext.Current.Response.Write(ex.Message.Replace("\n\r", ""));
            }
        }


        /// <summary>
        /// 创建代理招商类型树json格式2
        /// </summary>
        /// <param name="IT_ID"></param>
        private void createSurrogateTypeoddListHTML(Int64 IT_ID, int m_id)
        {
            // Agency type tree keyed by IT_ID and IT_ParentID through BLL.InviteBusinessType, with
            // selectsuogateype and selectsuogateypeinfo as the client calls.
            try
            {
                string returnval = "";

                string html = "";
                BLL.InviteBusinessType ptype = new BLL.InviteBusinessType();

                if (IT_ID == 0)
                {
                    returnval += "请选择招商代理类别";
                    html += "<li onclick=\"selectsuogateype(0,this);\">请选择招商代理类别</li>";
                }
                else
                {
                    // When no row matches IT_ID, Rows[0] throws, and the catch writes the
                    // exception message.
                    DataTable dt1 = ptype.GetDataTable(" where IT_ID=" + IT_ID.ToString(), "");
                    returnval += dt1.Rows[0]["IT_Name"].ToString();
                    html += "<a href=\"javascript:;\" onclick=\"selectsuogateype(" + dt1.Rows[0]["IT_ID"].ToString() + ",this);\">" + dt1.Rows[0]["IT_Name"].ToString() + "</a>";
                }
                returnval += "$";

                // Children are filtered by parent and m_id. The lookup table covers the same m_id.
                DataTable dt = ptype.GetDataTable(" where IT_ParentID=" + IT_ID + " and m_id=" + m_id, "");
                DataTable dt1d = ptype.GetDataTable( " where m_id=" + m_id, "");

                if (dt.Rows.Count > 0)
                {
                    html += " <ul class=\"subset\">";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        returnval += "    <a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selectsuogateypeinfo(" + dt.Rows[i]["IT_ID"].ToString() + ",'" + dt.Rows[i]["IT_Name"].ToString() + "');\">" + dt.Rows[i]["IT_Name"].ToString() + "</a>";
                        html += "<li class=\"";
                        // Refilters the shared default view by IT_ParentID for each child.
                        dt1d.DefaultView.RowFilter = "IT_ParentID=" + dt.Rows[i]["IT_ID"].ToString();
                        DataView dvAd = dt1d.DefaultView;
                        if (dvAd.Count > 0)
                        {
                            html += "shrink\" ><a href=\"javascript:;\" onclick=\"selectsuogateype(" + dt.Rows[i]["IT_ID"].ToString() + ",this);\">" + dt.Rows[i]["IT_Name"].ToString() + "</a></li>";
                        }
                        else
                        {
                            html += "sublast\" >" + dt.Rows[i]["IT_Name"].ToString() + "</li>";
                        }
                    }
                    html += "</ul>";
                }
                else
                {
                    returnval += " ";
                }

                returnval += "$";
                returnval += html;

                System.Web.HttpContext.Current.Response.Write(returnval);

            }
            catch(Exception ex)
            {
                ErrMessage.WriteErrFile(ex);
                System.Web.HttpContext.Current.Response.Write(ex.Message.Replace("\n\r", ""));
            }
        }


        /// <summary>
        /// 创建代理招商类型树未选中时的初始化字符串
        /// </summary>
        /// <param name="m_id"></param>
        private void initSurrogateTypeInnerHTML(int m_id)
        {
            try
            {
                string returnval = "";
                string html = "";
                BLL.InviteBusinessType ptype = new BLL.InviteBusinessType();

                // The first level is the set of rows with IT_ParentID 0 within this m_id.
                DataTable dt = ptype.GetDataTable(" where IT_ParentID=0 and m_id=" + m_id, "");
                DataTable dt1 = ptype.GetDataTable(" where m_id=" + m_id, "");

                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        returnval += "<li class=\"";
                        html += "    <a href=\"javascript:;\" title=\"点击选择此项\" onclick=\"selectsuogateypeinfo(" + dt.Rows[i]["IT_ID"].ToString() + ",'" + dt.Rows[i]["IT_Name"].ToString() + "');\">" + dt.Rows[i]["IT_Name"].ToString() + "</a>";

                        dt1.DefaultView.RowFilter = "IT_ParentID=" + dt.Rows[i]["IT_ID"].ToString();
                        DataView dvAd = dt1.DefaultView;
                        if (dvAd.Count > 0)
                        {
                            returnval += "shrink\" ><a href=\"javascript:;\" onclick=\"selectsuogateype(" + dt.Rows[i]["IT_ID"].ToString() + ",this);\">" + dt.Rows[i]["IT_Name"].ToString() + "</a></li>";
                        }
                        else
                        {
                            returnval += "sublast\" >" + dt.Rows[i]["IT_Name"].ToString() + "</li>";
                        }
                    }
                }

                // Puts the anchors first, giving "anchors$items", or "$" when there are no
                // first-level rows.
                returnval = returnval.Insert(0, html + "$");
                System.Web.HttpContext.Current.Response.Write(returnval);

            }
            catch(Exception ex)
            {
                ErrMessage.WriteErrFile(ex);
                // Logs, then writes the exception message with each "\n\r" pair removed.
                System.Web.HttpContext.Current.Response.Write(ex.Message.Replace("\n\r", ""));
            }
        }
		#endregion
	}
}
