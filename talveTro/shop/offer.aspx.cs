/*
 * When u_name is in the query string, loads that member's user and company details, the grade
 * image and the years since registration. It then loads one page of the member's audited supply
 * entries with script paging. Without u_name every field keeps its empty default, and any failure
 * is logged under "index" while the page renders with whatever was loaded.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using draleviaFactory;
using draleviaCommon;
using BLL;

namespace talveTro.shop
{
    /// <summary>
    /// 供应商报价单
    /// </summary>
    public class offer : BasePage
    {
        public EUserInfo eui = new EUserInfo();              //公司基本信息
        public EUser eu = new EUser();                  //用户信息
        public DataTable dt = new DataTable();          //供应信息
        public string year = "";                        //注册时间
        public string isshop = "";                      //是否开通的商铺
        public string linktype = "";                    //链接路径
        public string gradeimgurl = "";
        public string sItems = "";
        /// <summary>
        /// 构造函数
        /// </summary>
        public offer()
        {
            try
            {
                if (XYRequest.GetQueryString("u_name") != "")
                {
                    ModuleConfig mc = new ModuleConfig();
                    sItems = mc.GetInfo("offer").Items;
                    //获取用户类型。供应商
                    UserReg ur = new UserReg();
                    UserInfo ui = new UserInfo();
                    eu = ur.Getuser(XYRequest.GetQueryString("u_name"));            // 会员信息
                    eui = ui.GetEUserInfo(eu.U_ID);                                 //获取厂商基本信息
                    if (eu != null)
                    {
                        //访问量加载
                        Onloadevents = "GetClickNum();";
                        //会员等级
                        DataTable grade = draleviaFactory.UserGreadFactory.GetDataTable(" where UG_ID=" + eu.UG_ID , "");
                        // The grade image URL is S_URL plus At_Path of the first row for the
                        // member's UG_ID; with no row it stays empty.
                        if (grade.Rows.Count > 0)
                        {
                            gradeimgurl = grade.Rows[0]["S_URL"].ToString() + grade.Rows[0]["At_Path"].ToString();
                        }
                        year = Utils.GetYear(eu.U_RegDate, System.DateTime.Now);//时间
                        //开始分页=================================================
                        BPageIndex = XYRequest.GetInt("pageindex", 1);//指定页码
                        // Only rows for this U_ID that are marked as supply and audited are
                        // counted and listed, and the count and the page use the same condition.
                        string sWhere = " where U_ID=" + eu.U_ID + " and SD_IsSupply=1 and A_IsAudited=1 " ;       //设置查询条件
                        BPageSize = 10;//指定每页显示数量 							
                        BPageCount = draleviaCommon.Function.GetRows(" uv_Supply_UserInfo_City_Province ", "SD_ID", sWhere);				//指定数据集总数				
                        //1.js分页			
                        listnonumpage(BPageIndex, "offer", BPageCount, BPageSize); 		//列表显示JS分页
                        //=======================================================
                        //列表数据
                        dt = draleviaCommon.Function.GetPages(BPageSize, BPageIndex, sWhere, " order by SD_PublishDate DESC ", "uv_Supply_UserInfo_City_Province", " SD_ID,SD_Title,SD_HTMLPage,S_URL,At_Path,SD_Flag,SD_PublishDate,SD_Description ", "SD_ID");
                        //==================================================================
                    }
                }
            }
            catch (Exception err)
            {
                ErrMessage.WriteErrFile(err, "index");
            }
        }
    }
}
