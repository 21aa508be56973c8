/*
 * One order on a supply listing, holding the seller, buyer, prices, status and the time of each
 * step. OF_Type moves through the numbered states. OF_Achieye marks an order that has neither
 * completed nor lapsed.
 */
using System;

namespace Model
{
    /// <summary>
    /// 对供应信息的订单（o_OrderForm）。OF_UID 为卖家，Customer_ID 为买家。
    /// OF_Type：1 已下单，2 卖家已加运费，3 买家已付款，4 卖家已确认收款，5 已发货，6 已收货，
    /// 7 要求退货，8 同意退货，9 退货成功，10 交易成功，11 过期失效，12 拒绝退货。
    /// OF_Achieye 为订单仍然有效（未完成、未失效）。
    /// </summary>
    public class o_OrderForm
    {
        public long OF_ID { get; set; }
        public string OF_Code { get; set; } = "";
        public long SD_ID { get; set; }
        public long OF_UID { get; set; }
        public long Customer_ID { get; set; }
        /// <summary>
        /// The money fields are decimal, so amounts add up without binary rounding.
        /// </summary>
        public decimal OF_Price { get; set; }
        public int OF_Number { get; set; }
        public decimal OF_Money { get; set; }
        /// <summary>优惠。</summary>
        public decimal OF_Favorable { get; set; }
        /// <summary>运费。</summary>
        public decimal OF_Carriage { get; set; }
        /// <summary>买家承担运费。</summary>
        public bool OF_CBear { get; set; }
        /// <summary>货到付款。</summary>
        public bool OF_CBegin { get; set; }
        /// <summary>
        /// The number codes are the only record of the state, so a new state needs a new number
        /// agreed with every reader.
        /// </summary>
        public int OF_Type { get; set; }
        public bool OF_Achieye { get; set; }
        /// <summary>
        /// OF_BeginTime and OF_AdateTime both start at DateTime's default until set.
        /// </summary>
        public DateTime OF_BeginTime { get; set; }
        /// <summary>失效时间。</summary>
        public DateTime OF_AdateTime { get; set; }
        /// <summary>买家付款、卖家确认收款、卖家发货、买家收货的时间；没有时为 DateTime 的默认值。</summary>
        public DateTime OF_BmoneyTime { get; set; }
        /// <summary>
        /// A step that has not been reached reads as DateTime.MinValue, so test for that value
        /// rather than null.
        /// </summary>
        public DateTime OF_AmoneyTime { get; set; }
        public DateTime OF_BgoodsTime { get; set; }
        public DateTime OF_AgoodsTime { get; set; }
        /// <summary>
        /// The contact and address fields start empty.
        /// </summary>
        public string LinkMan { get; set; } = "";
        public string LinkTel { get; set; } = "";
        public string LinkQuHao { get; set; } = "";
        public string LinkCard { get; set; } = "";
        public string LinkFenJiHao { get; set; } = "";
        public string LinkAddress { get; set; } = "";
        public string OF_remark { get; set; } = "";
    }
}
