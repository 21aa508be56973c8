/*
 * Stores file attachments for records in other tables. Each one is tied to its owner by
 * DescTabName (the table) and DescTabID (the row). The list queries share one select that adds the
 * file server's S_URL. Comma-separated id lists are matched with MySQL's find_in_set, and Update
 * later moves attachments onto a saved record.
 */
using System.Data;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 附件（b_Attachment）。列表带所在文件服务器的访问地址 S_URL 。
    /// </summary>
    public class Attachment
    {
        /// <summary>
        /// The left join keeps attachments that have no server row; for those, S_URL is null.
        /// </summary>
        const string Select = "select a.*, s.S_URL from b_Attachment a left join b_Server s on s.S_ID=a.S_ID ";

        /// <summary>
        /// 添加附件，id 为新附件的编号。
        /// </summary>
        public int Add(EAttachment model, ref long id)
        {
            id = DbEntity.Insert("b_Attachment", model, "At_Path,At_FileType,At_FileFormat,At_Index,At_Remark,At_PulishDate,DescTabName,DescTabID,S_ID");
            // The result is always 1. The real outcome is the new id written into id.
            return 1;
        }

        public int Delete(long At_ID)
        {
            return DbPublic.ExecuteSqlNoneQuery("delete from b_Attachment where At_ID=@id", "@id", At_ID);
        }

        public IDataReader GetDataReader(long At_ID)
        {
            return DbPublic.ExecuteReader("select * from b_Attachment where At_ID=@id", "@id", At_ID);
        }

        /// <summary>
        /// 表 DescTabName 的附件中最大的 At_Index（一行）；还没有附件时没有行。
        /// </summary>
        public DataTable GetMaxIndex(string DescTabName)
        {
            // The having clause turns "no attachments" into zero rows instead of one row holding
            // null, so callers test Rows.Count before reading the value.
            return DbPublic.ExecuteSqlQuery("select max(At_Index) from b_Attachment where DescTabName=@tab having max(At_Index) is not null", "@tab", DescTabName);
        }

        /// <summary>
        /// 一条信息的附件，按 At_Index 排列。
        /// </summary>
        public DataTable GetDatalist(long DescTabID, string DescTabName)
        {
            // At_ID is the tie-breaker, so attachments with equal At_Index keep a stable upload
            // order.
            return DbPublic.ExecuteSqlQuery(Select + "where a.DescTabID=@tabid and a.DescTabName=@tab order by a.At_Index, a.At_ID",
                "@tabid", DescTabID, "@tab", DescTabName);
        }

        /// <summary>
        /// 一个附件。
        /// </summary>
        public DataTable getlist(long At_ID)
        {
            return DbPublic.ExecuteSqlQuery(Select + "where a.At_ID=@id", "@id", At_ID);
        }

        /// <summary>
        /// 编号在 At_IDs（如 "1,2,3"）中的附件。
        /// </summary>
        public DataTable getlist(string At_IDs)
        {
            // find_in_set compares whole items of the list. Spaces are removed because with "1, 2"
            // the item " 2" would never match 2. A null At_IDs throws on Replace.
            return DbPublic.ExecuteSqlQuery(Select + "where find_in_set(a.At_ID, @ids) order by a.At_Index, a.At_ID", "@ids", At_IDs.Replace(" ", ""));
        }

        /// <summary>
        /// 表 DescTabName 中编号在 DescTabIDs（如 "1,2,3"）中的信息的附件。
        /// </summary>
        public DataTable getlist(string DescTabIDs, string DescTabName)
        {
            return DbPublic.ExecuteSqlQuery(Select + "where find_in_set(a.DescTabID, @ids) and a.DescTabName=@tab",
                "@ids", DescTabIDs.Replace(" ", ""), "@tab", DescTabName);
        }

        /// <summary>
        /// 把附件 At_IDs（如 "1,2,3"）关联到保存好的信息 DescTabID 。
        /// </summary>
        public static int Update(string At_IDs, long DescTabID)
        {
            // The spaces are stripped for the same reason as in getlist. Each listed attachment
            // gets DescTabID overwritten, whatever owner it had before.
            return DbPublic.ExecuteSqlNoneQuery("update b_Attachment set DescTabID=@tabid where find_in_set(At_ID, @ids)",
                "@tabid", DescTabID, "@ids", At_IDs.Replace(" ", ""));
        }
    }
}
