/*
 * Handles orders placed on supply listings. Insert, read, update and expiry go through the order
 * data-access object, while status changes and paged lists go to the shared Function helpers.
 * Those helpers take caller-supplied table names and SQL fragments.
 */
using System.Data;
using draleviaCommon;

namespace BLL
{
    /// <summary>
    /// 对供应信息的订单（o_OrderForm）。
    /// </summary>
    public class OrderForm
    {
        private readonly IDAL.IOrderForm dal = DALFactory.DataAccess.CreateOrderForm();

        /// <summary>
        /// 下单，OF_ID 为新订单的编号；成功时返回 1 。
        /// </summary>
        public int Insert(out long OF_ID, Model.o_OrderForm model)
        {
            // Check for a result of 1 before using OF_ID.
            return dal.Insert(out OF_ID, model);
        }

        /// <summary>
        /// 一张订单；没有时为空的订单（OF_ID 为 0），调用者不判断 null 。
        /// </summary>
        public Model.o_OrderForm GetDataReader(long OF_ID)
        {
            // Callers test for OF_ID equal to 0 to detect a missing order.
            return dal.GetDataReader(OF_ID);
        }

        public int Update(Model.o_OrderForm model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 改变订单状态：update tableName set strSet strWhere，返回影响的行数。
        /// </summary>
        public int UpdateType(string strWhere, string tableName, string strSet)
        {
            // The argument order differs: this method takes strWhere first, but
            // Function.UpdateSD_Pause takes the table name first.
            return Function.UpdateSD_Pause(tableName, strWhere, strSet);
        }

        /// <summary>
        /// 分页列表，参数同 Function.GetPages 。
        /// </summary>
        public DataTable GetDataTable(int pageSize, int pageIndex, string strWhere, string strOrder, string tableName, string fields, string key)
        {
            // Bypasses dal, so tableName, fields and key decide what is read. Paging is by
            // pageSize rows per pageIndex.
            return Function.GetPages(pageSize, pageIndex, strWhere, strOrder, tableName, fields, key);
        }

        /// <summary>
        /// 会员登录时刷新订单列表：过期未付款的订单失效。
        /// </summary>
        public int Refresh(long U_ID)
        {
            // Run before listing a member's orders, so that lapsed unpaid orders already show
            // their expired state.
            return dal.Refresh(U_ID);
        }
    }
}
