/*
 * Looks up file servers in b_Server: the id of the server flagged current, and a full record whose
 * S_Path is made absolute when it is stored relative to the site.
 */
using System;
using System.IO;
using draleviaCommon;

namespace draleviaFactory
{
    /// <summary>
    /// 文件服务器（b_Server）。S_Path 可以是相对站点根目录的路径。
    /// </summary>
    public class Server
    {
        /// <summary>
        /// 当前使用的文件服务器编号；没有时为 0 。
        /// </summary>
        public static int GetCurrentServerID()
        {
            object o = DbPublic.ExecuteScalar("select S_ID from b_Server where S_IsCurrent=1 order by S_ID limit 1");
            // No flagged row gives null and so 0; when several rows are flagged, the order by and
            // limit 1 pick the lowest S_ID.
            return o == null ? 0 : Convert.ToInt32(o);
        }

        public EServer GetDataReader(int S_ID)
        {
            // A missing server yields an empty EServer instead of null. For example, S_Path
            // "upload" becomes the base directory joined with "upload", while a rooted path is
            // left as it is.
            EServer model = DbEntity.Get<EServer>("select * from b_Server where S_ID=@id", "@id", S_ID) ?? new EServer();
            if (model.S_Path != null && !Path.IsPathRooted(model.S_Path))
                model.S_Path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, model.S_Path);
            return model;
        }
    }
}
