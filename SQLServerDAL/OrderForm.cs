using System;
using System.Data;
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 订单（o_OrderForm）。
    /// </summary>
    public class OrderForm : IDAL.IOrderForm
    {
        public int Insert(out long OF_ID, Model.o_OrderForm model)
        {
            OF_ID = DbPublic.Insert("insert into o_OrderForm (OF_Code, SD_ID, OF_UID, Customer_ID, OF_Price, OF_Number, OF_Money, OF_Favorable, "
                + "OF_Carriage, OF_CBear, OF_CBegin, OF_Type, OF_Achieye, OF_BeginTime, OF_AdateTime, LinkMan, LinkTel, LinkQuHao, LinkCard, "
                + "LinkFenJiHao, LinkAddress, OF_remark) values (@code, @sdid, @uid, @cid, @price, @number, @money, @favorable, @carriage, "
                + "@cbear, @cbegin, @type, @achieye, @begin, @adate, @man, @tel, @quhao, @card, @fenjihao, @address, @remark)",
                "@code", model.OF_Code, "@sdid", model.SD_ID, "@uid", model.OF_UID, "@cid", model.Customer_ID, "@price", model.OF_Price,
                "@number", model.OF_Number, "@money", model.OF_Money, "@favorable", model.OF_Favorable, "@carriage", model.OF_Carriage,
                "@cbear", model.OF_CBear, "@cbegin", model.OF_CBegin, "@type", model.OF_Type, "@achieye", model.OF_Achieye,
                "@begin", model.OF_BeginTime, "@adate", model.OF_AdateTime, "@man", model.LinkMan, "@tel", model.LinkTel,
                "@quhao", model.LinkQuHao, "@card", model.LinkCard, "@fenjihao", model.LinkFenJiHao, "@address", model.LinkAddress,
                "@remark", model.OF_remark);
            return 1;
        }

        static DateTime Time(object o)
        {
            return o == DBNull.Value ? new DateTime() : Convert.ToDateTime(o);
        }

        public Model.o_OrderForm GetDataReader(long OF_ID)
        {
            DataTable dt = DbPublic.ExecuteSqlQuery("select * from o_OrderForm where OF_ID=@id", "@id", OF_ID);
            Model.o_OrderForm m = new Model.o_OrderForm();
            if (dt.Rows.Count == 0)
                return m;
            DataRow r = dt.Rows[0];
            m.OF_ID = Convert.ToInt64(r["OF_ID"]);
            m.OF_Code = r["OF_Code"].ToString();
            m.SD_ID = Convert.ToInt64(r["SD_ID"]);
            m.OF_UID = Convert.ToInt64(r["OF_UID"]);
            m.Customer_ID = Convert.ToInt64(r["Customer_ID"]);
            m.OF_Price = Convert.ToDecimal(r["OF_Price"]);
            m.OF_Number = Convert.ToInt32(r["OF_Number"]);
            m.OF_Money = Convert.ToDecimal(r["OF_Money"]);
            m.OF_Favorable = Convert.ToDecimal(r["OF_Favorable"]);
            m.OF_Carriage = Convert.ToDecimal(r["OF_Carriage"]);
            m.OF_CBear = Convert.ToBoolean(r["OF_CBear"]);
            m.OF_CBegin = Convert.ToBoolean(r["OF_CBegin"]);
            m.OF_Type = Convert.ToInt32(r["OF_Type"]);
            m.OF_Achieye = Convert.ToBoolean(r["OF_Achieye"]);
            m.OF_BeginTime = Time(r["OF_BeginTime"]);
            m.OF_AdateTime = Time(r["OF_AdateTime"]);
            m.OF_BmoneyTime = Time(r["OF_BmoneyTime"]);
            m.OF_AmoneyTime = Time(r["OF_AmoneyTime"]);
            m.OF_BgoodsTime = Time(r["OF_BgoodsTime"]);
            m.OF_AgoodsTime = Time(r["OF_AgoodsTime"]);
            m.LinkMan = r["LinkMan"].ToString();
            m.LinkTel = r["LinkTel"].ToString();
            m.LinkQuHao = r["LinkQuHao"].ToString();
            m.LinkCard = r["LinkCard"].ToString();
            m.LinkFenJiHao = r["LinkFenJiHao"].ToString();
            m.LinkAddress = r["LinkAddress"].ToString();
            m.OF_remark = r["OF_remark"].ToString();
            return m;
        }

        /// <summary>
        /// 修改订单的数量、金额、运费和收货人；状态与各步时间由 UpdateType 改。
        /// </summary>
        public int Update(Model.o_OrderForm model)
        {
            return DbPublic.ExecuteSqlNoneQuery("update o_OrderForm set OF_Price=@price, OF_Number=@number, OF_Money=@money, "
                + "OF_Favorable=@favorable, OF_Carriage=@carriage, OF_CBear=@cbear, OF_CBegin=@cbegin, LinkMan=@man, LinkTel=@tel, "
                + "LinkQuHao=@quhao, LinkCard=@card, LinkFenJiHao=@fenjihao, LinkAddress=@address, OF_remark=@remark where OF_ID=@id",
                "@price", model.OF_Price, "@number", model.OF_Number, "@money", model.OF_Money, "@favorable", model.OF_Favorable,
                "@carriage", model.OF_Carriage, "@cbear", model.OF_CBear, "@cbegin", model.OF_CBegin, "@man", model.LinkMan,
                "@tel", model.LinkTel, "@quhao", model.LinkQuHao, "@card", model.LinkCard, "@fenjihao", model.LinkFenJiHao,
                "@address", model.LinkAddress, "@remark", model.OF_remark, "@id", model.OF_ID);
        }

        /// <summary>
        /// 会员（买家或卖家）过了失效时间还没付款的订单失效（OF_Type 11），移出进行中的订单列表。
        /// </summary>
        public int Refresh(long U_ID)
        {
            return DbPublic.ExecuteSqlNoneQuery("update o_OrderForm set OF_Type=11, OF_Achieye=0 where OF_Achieye=1 and OF_Type<3 "
                + "and OF_AdateTime<now() and (OF_UID=@uid or Customer_ID=@uid)", "@uid", U_ID);
        }
    }
}
