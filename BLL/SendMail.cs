/*
 * Sends an HTML mail through the data-access object. Any exception is logged under the "mail"
 * source and turned into a false result.
 */
using System;

namespace BLL
{
    /// <summary>
    /// 发送邮件。
    /// </summary>
    public class SendMail
    {
        private readonly IDAL.ISendMail dal = DALFactory.DataAccess.CreateSendMail();

        /// <summary>
        /// 发送 HTML 邮件；发不出时记下错误并返回 false 。
        /// </summary>
        public bool SendEnail(string toEmail, string subject, string body)
        {
            try
            {
                dal.SendEnail(toEmail, subject, body);
                // true only means the data layer returned without throwing.
                return true;
            }
            catch (Exception ex)
            {
                // The exception stops here, so callers see nothing but false.
                ErrMessage.WriteErrFile(ex, "mail");
                return false;
            }
        }
    }
}
