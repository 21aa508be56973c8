/*
 * Adds, deletes and reads invoice requests in u_Invoice with bound parameters, and also deletes
 * several at once from a comma list of ids.
 */
using System;
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 发票申请（u_Invoice）。
    /// </summary>
    public class UserInvoice
    {
        public int add(EUserInvoice model)
        {
            return DbPublic.ExecuteSqlNoneQuery("insert into u_Invoice (I_Name, I_Address, I_Card, I_Money, I_Title, I_Product, I_Content) values (@name, @address, @card, @money, @title, @product, @content)",
                "@name", model.I_Name, "@address", model.I_Address, "@card", model.I_PostCode, "@money", model.I_Money,
                "@title", model.I_Title, "@product", model.I_Product, "@content", model.I_Content);
        }

        public int delete(int I_ID)
        {
            // Returns the number of rows removed, which is 0 when I_ID does not exist.
            return DbPublic.ExecuteSqlNoneQuery("delete from u_Invoice where I_ID=@id", "@id", I_ID);
        }

        /// <summary>
        /// 删除 "1,2,3" 这样的一串编号。
        /// </summary>
        public static int Deletes(string ids)
        {
            // ids, such as "1,2,3", goes through DbEntity.IdList before it is placed inside the in
            // list.
            return DbPublic.ExecuteSqlNoneQuery("delete from u_Invoice where I_ID in (" + DbEntity.IdList(ids) + ")");
        }

        public IDataReader getreader(int I_ID)
        {
            // The returned reader keeps its connection until the caller closes it.
            return DbPublic.ExecuteReader("select * from u_Invoice where I_ID=@id", "@id", I_ID);
        }
    }
}
