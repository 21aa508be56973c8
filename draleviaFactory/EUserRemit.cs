/*
 * A member's remittance notice, holding amount, bank, accounts, date and a split phone number for
 * checking the payment.
 */
using System;

namespace draleviaFactory
{
    /// <summary>
    /// 会员的汇款确认（u_Remit）。R_Name 汇款人，R_RName 收款人，R_Time 汇款日期；
    /// 电话分为国号 R_GB、区号 R_QH、号码 R_Tephone、分机号 R_FJH 。
    /// </summary>
    public class EUserRemit
    {
        public long U_ID { get; set; }
        public string R_Name { get; set; } = "";
        public string R_RName { get; set; } = "";
        public string R_Email { get; set; } = "";
        public string R_Bank { get; set; } = "";
        public string R_Account { get; set; } = "";
        /// <summary>
        /// R_Account and R_CAccount are two separate account fields alongside R_Bank.
        /// </summary>
        public string R_CAccount { get; set; } = "";
        public decimal R_Money { get; set; }
        /// <summary>
        /// Defaults to the moment the object is built, not to the date the money was sent.
        /// </summary>
        public DateTime R_Time { get; set; } = DateTime.Now;
        public string R_GB { get; set; } = "";
        public string R_QH { get; set; } = "";
        public string R_Tephone { get; set; } = "";
        public string R_FJH { get; set; } = "";
    }
}
