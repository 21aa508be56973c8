/*
 * On a first (non-post) request, adds one or more favorites for the user in the U_ID cookie and
 * writes a status word to the response: nologin, nomessage, ok, exis or err. When the cookie
 * matches the U_ID query value nothing is added and the reply is nomessage. Table_ID is a
 * comma-separated list, and each item becomes an EFavorite tagged with the type query value.
 * Postbacks and logged exceptions leave an empty reply.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using draleviaFactory;

namespace talveTro
{
    public class SetFavorite : BasePage
    {
        public SetFavorite()
        {
            iscopyright = true;
            string foodlx = "";
            if (!draleviaCommon.XYRequest.IsPost())
            {
                try
                {
                    if (draleviaCommon.Utils.GetCookie("U_ID").ToString() != "")
                    {

                        if (draleviaCommon.Utils.GetCookie("U_ID") == draleviaCommon.XYRequest.GetQueryString("U_ID"))
                        {
                            foodlx = "nomessage";
                        }
                        else
                        {
                            Favorite favorite = new Favorite();
                            EFavorite ef = new EFavorite();
                            if (draleviaCommon.XYRequest.GetQueryString("Table_ID") != "")
                            {
                                string[] Table_ID = draleviaCommon.XYRequest.GetQueryString("Table_ID").Split(',');
                                // Example: Table_ID "5,7,9" adds 5 and 7 inside the loop, and 9 is
                                // left in ef for the Add after the loop.
                                for(int i=0;i<Table_ID.Length;i++)
                                {
                                    // A non-numeric item throws a FormatException, which is caught
                                    // below; items added before it stay added and the reply is
                                    // empty.
                                    ef.DescTabID = Convert.ToInt64(Table_ID[i].ToString());
                                    if (draleviaCommon.Utils.GetCookie("U_ID") != "")
                                    {
                                        ef.U_ID = Convert.ToInt64(draleviaCommon.Utils.GetCookie("U_ID"));
                                    }
                                    ef.DescTabName = draleviaCommon.XYRequest.GetQueryString("type");
                                    if (i < Table_ID.Length - 1)
                                    {
                                        favorite.Add(ef);
                                        // A fresh instance is needed so the next item does not
                                        // overwrite the object just passed to Add.
                                        ef = new EFavorite();
                                    }
                                }
                            }
                            int count = 0;
                            // Only this last Add's return value decides the reply. The return
                            // values from the loop are discarded. This Add also runs when Table_ID
                            // is empty, with an EFavorite whose fields were not set here.
                            count = favorite.Add(ef);
                            // Any non-negative count gives ok, -1 gives exis, and any other
                            // negative value gives err.
                            if (count >= 0)
                            {
                                foodlx = "ok";
                            }
                            else if (count == -1)
                            {
                                foodlx = "exis";
                            }
                            else
                            {
                                foodlx = "err";
                            }
                        }
                    }
                    else
                    {
                        foodlx = "nologin";
                    }
                }
                catch (Exception ex)
                {
                    BLL.ErrMessage.WriteErrFile(ex, "user");
                }
            }
            HttpContext.Current.Response.Write(foodlx);
        }
    }
}
