/*
 * Appends exception text to a daily file under the application's log folder. Any failure while
 * writing is swallowed, so logging never throws to the caller.
 */
using System;
using System.IO;
using System.Text;

namespace BLL
{
    /// <summary>
    /// 把异常写进站点 log 目录下当天的错误日志。
    /// </summary>
    public class ErrMessage
    {
        public static void WriteErrFile(Exception ex)
        {
            // Same as the two-argument form, with an empty source label.
            WriteErrFile(ex, "");
        }

        public static void WriteErrFile(Exception ex, string source)
        {
            // A full disk or a missing write permission is swallowed by the empty catch below, so
            // the caller's own error handling carries on.
            try
            {
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log");
                // Does nothing when the folder already exists, so it can run before every write.
                Directory.CreateDirectory(dir);
                // There is one file per day, named yyyyMMdd.txt. Each entry is a timestamp, the
                // source label, the exception's full text and a blank line.
                File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".txt"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + source + "\r\n" + ex + "\r\n\r\n", Encoding.UTF8);
            }
            catch
            {
            }
        }
    }
}
