/*
 * Sends a single HTML email with a UTF-8 subject and body through SmtpClient.
 */
using System.Net.Mail;
using System.Text;

namespace SQLServerDAL
{
    /// <summary>
    /// 发送 HTML 邮件。邮件服务器与发件人取自 web.config 的 system.net/mailSettings/smtp 。
    /// </summary>
    public class SendMail : IDAL.ISendMail
    {
        public void SendEnail(string toEmail, string subject, string body)
        {
            MailMessage mail = new MailMessage();
            // The From address is never set here; it comes from the mail settings. Any send error
            // reaches the caller.
            mail.To.Add(toEmail);
            mail.Subject = subject;
            mail.Body = body;
            mail.IsBodyHtml = true;
            mail.SubjectEncoding = mail.BodyEncoding = Encoding.UTF8;
            // The default SmtpClient constructor reads the host and sender from configuration, and
            // disposing it after the send closes the connection.
            using (SmtpClient client = new SmtpClient())
                client.Send(mail);
        }
    }
}
