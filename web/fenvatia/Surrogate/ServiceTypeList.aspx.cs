/*
 * Shows service types as a paged grid and deletes them, either all checked rows at once or one row
 * from its own command button. Each request checks the session login, an optional licence and the
 * "i_ServiceType" permission before any data work. BindData reads the optional ST_ParentID query
 * value to choose between top-level types and the children of one type, then asks Function for the
 * row total and one page of rows from uv_i_ServiceTypeInfo. Both delete paths refuse when
 * IsHaveSonType reports child types, log success or failure, and register a script that shows a
 * message and reloads the list at the same parent level.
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

using BLL;
using Model;

public partial class fenvatia_Surrogate_ServiceTypeList : System.Web.UI.Page
{
    /// <summary>
    /// On the first request the page checks access and binds page one; postbacks rebuild the grid
    /// from view state, and only re-run the access check once the login has left the session.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            IsUse();
            // The delete link posts back only when the client-side del() function returns true.
            lnkDel.Attributes.Add("onclick", "javascript:return del();");
            // The page size must be set before BindData, because both the pager total and GetPages
            // read it.
            page1.PageSize = 10;
            BindData();
        }
        else if (Session["A_Name"] == null)
        {
            IsUse();
        }
    }

    /// <summary>
    /// Runs the checks in a fixed order: login, then licence, then permission. Response.End and
    /// Response.Redirect(..., true) end the request, so the first failing check decides the
    /// outcome.
    /// </summary>
    private void IsUse()
    {
        if (Session["A_Name"] == null)
        {
            // Clearing first means the browser gets only the script, which moves the parent frame,
            // not just this page, to the logout page.
            Response.Clear();
            Response.Write("<script>window.parent.location.href='../outlogin.aspx'</script>");
            Response.End();
        }
        else
        {
            // The licence check runs only when the product name of draleviaFactory.dll contains
            // "BUSINESS". Result 0 goes to error key 004, 1 or 2 to key 005, and -1 to key 006.
            // Any other result lets the request through to the permission check.
            if (System.Diagnostics.FileVersionInfo.GetVersionInfo(this.Page.Server.MapPath("/bin/draleviaFactory.dll")).ProductName.IndexOf("BUSINESS") != -1)
            {
                int intTemp = Function.IsLicenceExist(this.Page.Server.MapPath("/licence"));
                if (intTemp == 0)
                {
                    Response.Redirect("../err.aspx?key=004", true);
                }
                else
                    if (intTemp == 1 || intTemp == 2)
                    {
                        Response.Redirect("../err.aspx?key=005", true);
                    }
                    else
                        if (intTemp == -1)
                        {
                            Response.Redirect("../err.aspx?key=006", true);
                        }

            }
            // The user id in Session["UM_ID"] is looked up against the i_ServiceType right, and a
            // user without it goes to error key 001.
            if (!UserPopedom.isuser("i_ServiceType", Convert.ToInt64(Session["UM_ID"].ToString())))
            {
                string url = "../err.aspx?key=001";
                Response.Redirect(url, true);
            }
        }
    }
	
	
	/// <summary>
	/// Builds the row filter from the query string and binds one page. For example, with
	/// ST_ParentID=15 the filter is " where ST_ParentID=15". Without the value it is " where
	/// ST_ParentID = 0", which lists top-level types.
	/// </summary>
	protected void  BindData()
	{
        ServiceType afticletypebll = new ServiceType();
		String StrDep = " where ST_ParentID = 0 ";
        if (Request.QueryString["ST_ParentID"] != null)
		{
            StrDep = " where ST_ParentID=" + Int64.Parse(Request.QueryString["ST_ParentID"].ToString());
			
			ServiceTypeInfo afticletypeentity1;
            afticletypeentity1 = afticletypebll.GetServiceType(Int64.Parse(Request.QueryString["ST_ParentID"].ToString()));
			// Only a parent whose ST_BID is 0 stores its id in Session["ST_BID"]. Otherwise the
			// value left from an earlier request stays.
			if(afticletypeentity1.ST_BID==0)
				Session["ST_BID"]=Request.QueryString["ST_ParentID"].ToString();
            caption.InnerHtml = afticletypeentity1.ST_Name + "服务类别列表";
			// Inside a parent, lnkAdd turns into the return link and lnkA, which adds under that
			// parent, is shown.
			lnkAdd.Text="返回";
			lnkA.Visible=true;			
		}
        // The total is set before the page is fetched so the pager can work out the page count for
        // CurPage.
        page1.RecTotal = Function.GetRows("uv_i_ServiceTypeInfo", "ST_ID", StrDep);

        DataTable dt;

        // Rows come newest first by ST_ID.
        dt = Function.GetPages(page1.PageSize, page1.CurPage, StrDep, " order by ST_ID desc", " uv_i_ServiceTypeInfo ", " * ", " ST_ID ");
		
		if(dt.Rows.Count > 0)
		{
			gvlist.DataSource =dt;
			gvlist.DataBind();
		}
		else
		{
			lblMessage.Text="没有相关信息";
			// An empty table still gets one blank row so the grid renders. Its cells are then
			// replaced by a single empty cell, and RowDataBound runs for this blank row as well.
			dt.Rows.Add(dt.NewRow());
			gvlist.DataSource = dt;
			gvlist.DataBind();
			gvlist.Rows[0].Cells.Clear();
            gvlist.Rows[0].Cells.Add(new TableCell());
		}		
	}
	
	private void Page1_PageChanged(object sender, EventArgs e)
	{
		BindData();
	}	
	
	/// <summary>
	/// The pager handler is attached on every request, before load, so a page change posted back
	/// reaches Page1_PageChanged.
	/// </summary>
	override protected void OnInit(EventArgs e)
	{
		InitializeCulture();
		page1.PageChanged += new fenvatia_UserControl_page.EventHandler(Page1_PageChanged);
		base.OnInit(e);
	}
		
	/// <summary>
	///		Designer support - do not modify
	///		the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{    
		this.Load += new System.EventHandler(this.Page_Load);
		page1.PageChanged += new fenvatia_UserControl_page.EventHandler(this.Page1_PageChanged);

	}
	
	protected void lnkA_Click(object sender, EventArgs e)
	{
		// Reads ST_ParentID, which is present whenever lnkAdd_Click or BindData has made lnkA
		// visible. It opens ServiceTypeInfo.aspx for that parent with Type=0.
		ClientScript.RegisterClientScriptBlock(this.GetType(), "01","<script>window.location.href = \"ServiceTypeInfo.aspx?ST_ID="+Int64.Parse(Request.QueryString["ST_ParentID"].ToString())+"&Type=0\";</script>");
	}

	protected void lnkAdd_Click(object sender, EventArgs e)
	{
		// With a parent this acts as the return link. It passes ST_ID, and BindData reads only
		// ST_ParentID, so the list opens at the top level. Without a parent it opens the add form.
		if(Request.QueryString["ST_ParentID"] != null)
		{
			ClientScript.RegisterClientScriptBlock(this.GetType(), "01","<script>window.location.href = \"ServiceTypeList.aspx?ST_ID="+Int64.Parse(Request.QueryString["ST_ParentID"].ToString())+"\";</script>");
		}
		else Response.Redirect("ServiceTypeInfo.aspx");
	}	
	
	/// <summary>
	/// Joins the keys of the checked rows into one comma list. For example, keys 7 and 9 become
	/// ",7,9", and the leading comma is cut to give "7,9". With nothing checked, an empty string is
	/// passed to the checks below.
	/// </summary>
	protected void lnkDel_Click(object sender, EventArgs e)
	{
        try
        {
            ServiceType afticletypebll = new ServiceType();
            string aftTypeID = "";
			foreach(GridViewRow i in gvlist.Rows)
			{	
				if(((CheckBox)i.FindControl("chkExport")).Checked == true)
					aftTypeID = aftTypeID +","+ gvlist.DataKeys[i.DataItemIndex].Value.ToString();
			}
			
			if(aftTypeID.IndexOf(",")==0)
				aftTypeID = aftTypeID.Substring(1);
			int sontype;
			//判断是否有子类别
			sontype = afticletypebll.IsHaveSonType(aftTypeID);
			
			// A result of zero or less means no child types, and any positive result blocks the
			// delete.
			if(sontype<=0)
			{
				int intTemp = afticletypebll.Delete(aftTypeID);
				// Any Delete result of zero or more, including 0, is reported as success.
				if(intTemp >=0)
				{
					Log log= new Log();
					ELog logio= new ELog();
					logio.L_Title="服务类别管理";
					logio.L_Content="管理服务类别信息";
					logio.L_MF="删除服务类别信息成功";
					// When the session user id is empty, the log entry keeps ELog's default UM_ID.
					if(Session["UM_ID"].ToString()!="")
						logio.UM_ID=Convert.ToInt32(Session["UM_ID"].ToString());
					log.add(logio);
						
					if(Request.QueryString["ST_ParentID"] != null)
					{
						long fatherid;
						fatherid = long.Parse(Request.QueryString["ST_ParentID"]);
						// The parent id is put back into the reload URL so the user stays on the
						// same level after the message.
						ClientScript.RegisterClientScriptBlock(this.GetType(), "01","<script>alertmsg(\"删除服务类别信息成功.\",\"ServiceTypeList.aspx?ST_ParentID="+fatherid+"\");</script>");
					}
					else
						ClientScript.RegisterClientScriptBlock(this.GetType(), "01","<script>alertmsg(\"删除服务类别信息成功.\",\"ServiceTypeList.aspx\");</script>");
				}
				else
				{	
					Log log= new Log();
					ELog logio= new ELog();
					logio.L_Title="服务类别管理";
					logio.L_Content="管理服务类别信息";
					logio.L_MF="删除服务类别信息失败";
					if(Session["UM_ID"].ToString()!="")
						logio.UM_ID=Convert.ToInt32(Session["UM_ID"].ToString());
					log.add(logio);
						
					if(Request.QueryString["ST_ParentID"] != null)
					{
						long fatherid;
						fatherid = long.Parse(Request.QueryString["ST_ParentID"]);
						ClientScript.RegisterClientScriptBlock(this.GetType(), "01","<script>alertmsg(\"删除服务类别信息失败,可重新操作\",\"ServiceTypeList.aspx?ST_ParentID="+fatherid+"\");</script>");
					}
					else
						ClientScript.RegisterClientScriptBlock(this.GetType(), "01","<script>alertmsg(\"删除服务类别信息失败,可重新操作.\",\"ServiceTypeList.aspx\");</script>");
				}
			}
			else
			{
				if(Request.QueryString["ST_ParentID"] != null)
				{
					long fatherid;
					fatherid = long.Parse(Request.QueryString["ST_ParentID"]);
					ClientScript.RegisterClientScriptBlock(this.GetType(), "01","<script>alertmsg(\"你选择的类别下还有子类别,请先删除子类别.\",\"ServiceTypeList.aspx?ST_ParentID="+fatherid+"\");</script>");
				}
				else
					ClientScript.RegisterClientScriptBlock(this.GetType(), "01","<script>alertmsg(\"你选择的类别下还有子类别,请先删除子类别.\",\"ServiceTypeList.aspx\");</script>");
			}
		}
		catch(Exception ex)
		{
			// Any exception goes only to the error file under "xyecom". No message or reload is
			// registered, so the page is rendered as it stands.
			ErrMessage.WriteErrFile(ex, "xyecom");
        }
	}

	/// <summary>
	/// Handles only the "del" command. Its CommandArgument is the row index used to read the key
	/// from DataKeys.
	/// </summary>
	protected void gvlist_RowCommand(object sender, GridViewCommandEventArgs e)
	{
        try
        {
            if (e.CommandName == "del")
            {
                ServiceType afticletypebll = new ServiceType();
                string aftTypeID = gvlist.DataKeys[Convert.ToInt32(e.CommandArgument)].Value.ToString();


                int sontype;
                //判断是否有子类别
                sontype = afticletypebll.IsHaveSonType(aftTypeID);

                if (sontype <= 0)
                {
                    int intTemp;
                    intTemp = afticletypebll.Delete(aftTypeID);
                    if (intTemp >= 0)
                    {
                        Log log = new Log();
                        ELog logio = new ELog();
                        logio.L_Title = "服务类别管理";
                        logio.L_Content = "管理服务类别信息";
                        logio.L_MF = "删除服务类别信息成功";
                        if (Session["UM_ID"].ToString() != "")
                            logio.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        log.add(logio);

                        if (Request.QueryString["ST_ParentID"] != null)
                        {
                            // The same logio object is changed and added again, so each outcome
                            // here writes two log entries: one with the general content and one
                            // with the delete-specific content.
                            logio.L_Content = "删除管理服务类别信息成功";
                            log.add(logio);

                            long fatherid;
                            fatherid = long.Parse(Request.QueryString["ST_ParentID"]);
                            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除服务类别信息成功.\",\"ServiceTypeList.aspx?ST_ParentID=" + fatherid + "\");</script>");
                        }
                        else
                        {
                            logio.L_Content = "删除管理服务类别信息成功";
                            log.add(logio);

                            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除服务类别信息成功.\",\"ServiceTypeList.aspx\");</script>");
                        }
                    }
                    else
                    {
                        Log log = new Log();
                        ELog logio = new ELog();
                        logio.L_Title = "服务类别管理";
                        logio.L_Content = "管理服务类别信息";
                        logio.L_MF = "删除服务类别信息失败";
                        if (Session["UM_ID"].ToString() != "")
                            logio.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                        log.add(logio);

                        if (Request.QueryString["ST_ParentID"] != null)
                        {
                            logio.L_Content = "删除管理服务类别信息失败";
                            log.add(logio);

                            long fatherid;
                            fatherid = long.Parse(Request.QueryString["ST_ParentID"]);
                            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除服务类别信息失败,可重新操作\",\"ServiceTypeList.aspx?ST_ParentID=" + fatherid + "\");</script>");
                        }
                        else
                        {
                            logio.L_Content = "删除管理服务类别信息失败";
                            log.add(logio);
                            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除服务类别信息失败,可重新操作.\",\"ServiceTypeList.aspx\");</script>");
                        }
                    }
                }
                else
                {
                    if (Request.QueryString["ST_ParentID"] != null)
                    {
                        long fatherid;
                        fatherid = long.Parse(Request.QueryString["ST_ParentID"]);
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"你选择的类别下还有子类别,请先删除子类别.\",\"ServiceTypeList.aspx?ST_ParentID=" + fatherid + "\");</script>");
                    }
                    else
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"你选择的类别下还有子类别,请先删除子类别.\",\"ServiceTypeList.aspx\");</script>");
                }
            }
		}
		catch(Exception ex)
		{
			ErrMessage.WriteErrFile(ex, "xyecom");
        }
	}

	/// <summary>
	/// Depends on a fixed column layout. Cell 1 gets a row number from 1 that restarts on each
	/// page, since RowIndex 0 becomes "1". The cell 3 link text is passed through
	/// Utils.IsLength(20, ...), and the cell 7 delete button asks for confirmation first.
	/// </summary>
	protected void gvlist_RowDataBound(object sender, GridViewRowEventArgs e)
	{
		if(e.Row.RowType == DataControlRowType.DataRow)
		{	

			e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex+1);
			HyperLink hlEdit = (HyperLink)e.Row.Cells[3].Controls[0];
			hlEdit.Text = Utils.IsLength(20, hlEdit.Text);
			
			LinkButton isDel = (LinkButton)e.Row.Cells[7].Controls[0];
			isDel.Attributes.Add("onclick","return confirm('确定删除吗?')");			
		    
		    // An empty BoundField cell renders as "&nbsp;", and it is shown with the default label
		    // instead.
		    if(e.Row.Cells[5].Text=="&nbsp;")
				e.Row.Cells[5].Text="服务信息";
			
		    	
		}
	}
}
