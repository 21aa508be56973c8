namespace IDAL
{
    /// <summary>
    /// Data access for SendMail, created by DALFactory.DataAccess.
    /// </summary>
    public interface ISendMail
    {
        void SendEnail(string toEmail, string subject, string body);
    }
}
