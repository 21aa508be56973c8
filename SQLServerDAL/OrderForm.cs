/*
 * Handles orders in o_OrderForm. Insert writes a new order and hands back its id, Update changes
 * the amounts and contact fields, and Refresh expires unpaid orders for one member.
 */
using draleviaCommon;

namespace SQLServerDAL
{
    /// <summary>
    /// 订单（o_OrderForm）。
    /// </summary>
    public class OrderForm : IDAL.IOrderForm
    {
        /// <summary>
        /// Columns that both insert and update write. The code, the parties, the type and the times
        /// are written only on insert.
        /// </summary>
        const string Cols = "OF_Price,OF_Number,OF_Money,OF_Favorable,OF_Carriage,OF_CBear,OF_CBegin,LinkMan,LinkTel,LinkQuHao,LinkCard,LinkFenJiHao,LinkAddress,OF_remark";

        public int Insert(out long OF_ID, Model.o_OrderForm model)
        {
            OF_ID = DbEntity.Insert("o_OrderForm", model, "OF_Code,SD_ID,OF_UID,Customer_ID,OF_Type,OF_Achieye,OF_BeginTime,OF_AdateTime," + Cols);
            return 1;
        }

        public Model.o_OrderForm GetDataReader(long OF_ID)
        {
            // A missing order gives a fresh empty o_OrderForm rather than null, so callers can
            // read fields without a null check.
            return DbEntity.Get<Model.o_OrderForm>("select * from o_OrderForm where OF_ID=@id", "@id", OF_ID) ?? new Model.o_OrderForm();
        }

        /// <summary>
        /// 修改订单的数量、金额、运费和收货人；状态与各步时间由 UpdateType 改。
        /// </summary>
        public int Update(Model.o_OrderForm model)
        {
            return DbEntity.Update("o_OrderForm", model, Cols, "OF_ID");
        }

        /// <summary>
        /// 会员（买家或卖家）过了失效时间还没付款的订单失效（OF_Type 11），移出进行中的订单列表。
        /// </summary>
        public int Refresh(long U_ID)
        {
            // Matches orders still in progress (OF_Achieye 1) with OF_Type below 3 whose
            // OF_AdateTime has passed, where the member is on either side. It sets OF_Type 11 and
            // OF_Achieye 0 and returns the number expired.
            return DbPublic.ExecuteSqlNoneQuery("update o_OrderForm set OF_Type=11, OF_Achieye=0 where OF_Achieye=1 and OF_Type<3 "
                + "and OF_AdateTime<now() and (OF_UID=@uid or Customer_ID=@uid)", "@uid", U_ID);
        }
    }
}
