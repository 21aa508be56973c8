/*
 * A plain record for one row of u_Message, filled by Message.Add on write and by
 * Message.GetDataReader on read. Every string starts as "", so unset text fields reach the insert
 * as empty strings, never null. The phone and fax are each split over four fields in the order
 * their summaries give.
 */
using System;

namespace draleviaFactory
{
    /// <summary>
    /// 留言（u_Message）。U_ID 为发送会员（0 游客，-1 系统），UR_ID 为接收会员或所留言的信息（0 管理员）。
    /// </summary>
    public class EMessage
    {
        /// <summary>
        /// Message.GetDataReader overwrites this value on read, so it can differ from what Add
        /// stored.
        /// </summary>
        public long U_ID { get; set; }
        /// <summary>
        /// For a message left on a listing, the value read back is the listing's owner, or 0 once
        /// the listing is gone.
        /// </summary>
        public long UR_ID { get; set; }
        public string M_Title { get; set; } = "";
        public string M_Content { get; set; } = "";
        public string M_UserName { get; set; } = "";
        public string M_CompanyName { get; set; } = "";
        public bool M_Sex { get; set; }
        public string M_Email { get; set; } = "";
        /// <summary>电话：国家号、区号、号码、分机号。</summary>
        public string M_Phone { get; set; } = "";
        /// <summary>
        /// With M_Phone and the two fields below, this holds one part of the phone number, in the
        /// order the summary above lists.
        /// </summary>
        public string M_PQHao { get; set; } = "";
        public string M_PHMa { get; set; } = "";
        public string M_PFHao { get; set; } = "";
        /// <summary>传真：国家号、区号、号码、分机号。</summary>
        public string M_FGH { get; set; } = "";
        public string M_FQH { get; set; } = "";
        public string M_FHM { get; set; } = "";
        public string M_FFHM { get; set; } = "";
        public string M_Moblie { get; set; } = "";
        public string M_Adress { get; set; } = "";
        public int Province_ID { get; set; }
        public int C_ID { get; set; }
        public int Area_ID { get; set; }
        public string M_SenderType { get; set; } = "";
        public string M_RecverType { get; set; } = "";
        public bool M_UserType { get; set; }
        /// <summary>接收者已查看。</summary>
        public bool M_HasReply { get; set; }
        /// <summary>已回复。</summary>
        public bool M_Restore { get; set; }
        public int ClickNum { get; set; }
        public string M_RTitle { get; set; } = "";
        public string M_RContent { get; set; } = "";
        /// <summary>
        /// Not in Message.Add's column list, so Add never writes the value held here.
        /// </summary>
        public DateTime M_AddTime { get; set; }
    }
}
