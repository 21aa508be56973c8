/*
 * Certificate image page. On a GET with ce_id it reads the certificate record and sets imgurl to
 * the row's S_URL followed by At_Path. When no row is found, imgurl is set to the raw ce_id text
 * instead. A non-numeric ce_id throws in Convert.ToInt64 and is only logged, leaving imgurl empty.
 */
using System;
namespace talveTro.shop
{
    public class certificateinfo : draleviaFactory.BasePage
    {
        public string imgurl = "";
        public certificateinfo()
        {
            try
            {
                if (!ispost)
                {
                    if (draleviaCommon.XYRequest.GetQueryString("ce_id") != "")
                    {
                        BLL.Certificate ce = new BLL.Certificate();
                        System.Data.IDataReader sdr = ce.GetDReader(Convert.ToInt64(draleviaCommon.XYRequest.GetQueryString("ce_id")));
                        if (sdr.Read())
                        {
                            imgurl = sdr["S_URL"].ToString() + sdr["At_Path"].ToString();
                        }else{
                            imgurl = draleviaCommon.XYRequest.GetQueryString("ce_id");
                        }
                        sdr.Close();
                    }
                    
                }
            }
            catch (Exception exc)
            {
                BLL.ErrMessage.WriteErrFile(exc, "index");
            }
        }
    }
}
