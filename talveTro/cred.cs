/*
 * Loads a member's public credential profile from the u_name query value: grade image, profile
 * completeness, years since registration, detailed user info and four certificate tables split by
 * CE_Type 1 to 4. All results go into public fields for the page. With no u_name or an unknown
 * user they keep their defaults, and any failure is only logged.
 */
using System;
using draleviaFactory;
using draleviaCommon;
using System.Data;
using BLL;

namespace talveTro
{
    namespace shop
    {
        public class cred : BasePage
        {
            public EUserInfo eui = new EUserInfo();
            public EUser eu = new EUser();

            public string year = "";//入录网站年限
            public string isshop = "";
            public string linktype = "";
            public int formation = 0;
            public string gradeimgurl = "";//等级图片路径

            public DataTable dts = null;//实名认证资质
            public DataTable dtj = null;//机构认证资质
            public DataTable dtc = null;//许可认证资质
            public DataTable dtq = null;//其它认证资质

            public cred()
            {
                try
                {
                    if (XYRequest.GetQueryString("u_name") != "")
                    {
                        UserReg uregs = new UserReg();
                        eu = uregs.Getuser(XYRequest.GetQueryString("u_name"));
                        // eu is reassigned by Getuser, so a null result replaces the initial empty
                        // EUser and every other field keeps its default.
                        if (eu != null)
                        {
                            Onloadevents = "GetClickNum();";
                            DataTable dt = UserGreadFactory.GetDataTable(" where UG_ID=" + eu.UG_ID, "");
                            if (dt.Rows.Count > 0)
                            {
                                // The picture URL is S_URL plus At_Path of the first matching
                                // grade row; it stays empty when the grade has no row.
                                gradeimgurl = dt.Rows[0]["S_URL"].ToString() + dt.Rows[0]["At_Path"].ToString();
                            }
                            // U_InFormation is doubled, so a stored 30 becomes 60.
                            formation = eu.U_InFormation * 2;//计算资料的完整度
                            UserInfo uinf = new UserInfo();
                            eui = uinf.GetEUserInfo(eu.U_ID);
                            year = Utils.GetYear(eu.U_RegDate, DateTime.Now);

                            Certificate cbll = new Certificate();
                            // Each certificate table uses the same user filter and differs only in
                            // CE_Type.
                            dts = cbll.GetDataTable(" where U_ID=" + eu.U_ID + " and CE_Type=1 ", "");
                            dtj = cbll.GetDataTable(" where U_ID=" + eu.U_ID + " and CE_Type=2 ", "");
                            dtc = cbll.GetDataTable(" where U_ID=" + eu.U_ID + " and CE_Type=3 ", "");
                            dtq = cbll.GetDataTable(" where U_ID=" + eu.U_ID + " and CE_Type=4 ", "");
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrMessage.WriteErrFile(ex, "index");
                }
            }
        }
    }
}
