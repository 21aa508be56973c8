/*
 * One member certificate row. CE_Isopen starts true, and the three dates start at DateTime's
 * default until they are set.
 */
using System;

namespace Model
{
    /// <summary>
    /// 会员的证书（u_Certificate）。
    /// </summary>
    public class CertificateInfo
    {
        public long CE_ID { get; set; }
        public long U_ID { get; set; }
        public string CE_Name { get; set; } = "";
        /// <summary>发证机构。</summary>
        public string CE_Organ { get; set; } = "";
        public int CE_Type { get; set; }
        public DateTime CE_Begin { get; set; }
        public DateTime CE_Upto { get; set; }
        public bool CE_Isopen { get; set; } = true;
        public DateTime CE_Addtime { get; set; }
    }
}
