using System;
using System.Data;
using System.Text;
using System.Web.UI.WebControls;
using BLL;
using draleviaCommon;
using draleviaFactory;

public partial class fenvatia_Supply_list : System.Web.UI.Page
{
    public long A_ID;

    #region 分页信息

    /// <summary> 
    /// 获取页面信息 
    /// </summary> 
    private void GetDemandPage()
    {
        lblMessage.Text = "";
        //构造查询条件
        string str_where = " where 1=1";
        if (txtname.Text != "")
        {
            str_where += " and SD_Title  like '%" + txtname.Text.Replace("'", "''") + "%'";
        }
        if (ddlType.SelectedValue != "-1")
        {
            str_where += " and " + ddlType.SelectedValue;
        }
        if (DropDownList1.SelectedValue.ToString() != "-1")
        {

            str_where += " and M_ID=" + DropDownList1.SelectedValue + "";
        }

        //获取条目总数
        Page1.RecTotal = Function.GetRows(" uv_Demand_UserInfo_City_Province ", "SD_ID", str_where);
        DataTable dt = Function.GetPages(Page1.PageSize, Page1.CurPage, str_where, " order by SD_ID desc ", " uv_Demand_UserInfo_City_Province ", " * ", " SD_ID ");

        if (dt.Rows.Count > 0)
        {
            //绑定数据表
            this.GV1.DataSource = dt;
            this.GV1.DataBind();
        }
        else
        {
            this.lblMessage.Text = "没有相关信息";
            GV1.DataBind();
        }
    }

    #endregion

    #region 发送站内短信息
    #endregion
    #region 发送邮件
    #endregion
}
