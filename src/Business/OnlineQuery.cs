/*
 * Wraps the server calls for transfer bills, sales returns, stores and box packing, turning each
 * returned table into entity lists through Bills, Lines and Stores. Dates go up as yyyy-MM-dd text
 * and flags as the words true or false. Calls that change data succeed only when the server
 * replies with exactly true. UpdateBill and UpdateSale go through Upload, which keeps the bill on
 * the device through Keep when the server could not be reached; LocalQuery.Upload later resends
 * those saved bills through Send and deletes them on success.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using Zenbenia.DAL;
using Zenbenia.Entity;

namespace Zenbenia.Business
{
    /// <summary>
    /// 服务器上的单据：出入库单、销售退货单、装箱单
    /// </summary>
    public class OnlineQuery
    {
        public List<tc_transfer> DownLoadSheet(DateTime begin, DateTime end, string sendStore, string reciveStore, string provide, bool isFinished, bool isOut, string userId)
        {
            // Day drops the time of day, so the range is sent as whole days; both flags are sent
            // as the words true or false.
            return Bills(new spWebService().CallDataSet("DownLoadSheet", "begin", Day(begin), "end", Day(end), "sendStore", sendStore,
                "reciveStore", reciveStore, "provide", provide, "isFinished", isFinished ? "true" : "false",
                "isOut", isOut ? "true" : "false", "userId", userId));
        }

        public List<tc_transfer> DownLoadSalesReturn(DateTime begin, DateTime end, string sendStore, string reciveStore, string provide, bool isFinished, bool isOut, string userId, string isCharged)
        {
            // Sends the date range, the stores, isCharged as the caller's text and the user; the
            // rows are read with the same mapping as transfer bills.
            return Bills(new spWebService().CallDataSet("DownLoadSalesReturn", "begin", Day(begin), "end", Day(end), "sendStore", sendStore,
                "reciveStore", reciveStore, "provide", provide, "isCharged", isCharged, "userId", userId));
        }

        public List<tc_store> GetStoreAll(string userId, int storeType)
        {
            // The store type goes up as its decimal text under the name kind.
            return Stores(new spWebService().CallDataSet("GetStoreAll", "userId", userId, "kind", storeType.ToString()));
        }

        public List<tc_store> GetProvideByUser(string userId)
        {
            return Stores(new spWebService().CallDataSet("GetProvideByUser", "userId", userId));
        }

        /// <summary>
        /// 条码对应的商品条码（款色码等外部码转换），没有则为空
        /// </summary>
        public string GetBarcodeWithSkuout(string barcode)
        {
            // The server's text is passed back unchanged.
            return new spWebService().Call("GetBarcodeWithSkuout", "barcode", barcode);
        }

        public List<tc_transferDt> GetBillDtById(string refNo, string billTable)
        {
            return Lines(new spWebService().CallDataSet("GetBillDtById", "refNo", refNo, "billTable", billTable), "tc_transferDt");
        }

        public List<tc_transferDt> GetBillSalesDtById(string refNo, string billTable)
        {
            // Sales-return lines come from the same server method and mapping as transfer lines.
            return GetBillDtById(refNo, billTable);
        }

        public bool UpdateBill(List<tc_transferDt> list, string refNo, int opType, string billTable, string remark, DateTime date)
        {
            // Formats the date with Day, then takes the text-date path.
            return UpdateBill(list, refNo, opType, billTable, remark, Day(date));
        }

        /// <summary>
        /// 上传出入库单；服务器连不上时单据保存在终端上，返回false
        /// </summary>
        public bool UpdateBill(List<tc_transferDt> list, string refNo, int opType, string billTable, string remark, string date)
        {
            // Local copies go to tc_transfer and tc_transferDt.
            return Upload("UpdateBill", "tc_transfer", list, refNo, opType, billTable, remark, date);
        }

        /// <summary>
        /// 上传销售退货单；服务器连不上时单据保存在终端上，返回false
        /// </summary>
        public bool UpdateSale(List<tc_transferDt> list, string refNo, int opType, string billTable, string remark, DateTime date)
        {
            // Local copies go to tc_salret and tc_salretDt.
            return Upload("UpdateSale", "tc_salret", list, refNo, opType, billTable, remark, Day(date));
        }

        /// <summary>
        /// 单据的装箱明细（BoxNo, Sku, Qty）
        /// </summary>
        public List<tc_transferDt> GetBillBox(string refNo, string billTable)
        {
            // Read with the same mapping as bill lines, which also takes BoxNo.
            return Lines(new spWebService().CallDataSet("GetBillBox", "refNo", refNo, "billTable", billTable), "Boxes");
        }

        /// <summary>
        /// 保存单据的装箱明细，替换原有的装箱
        /// </summary>
        public bool SaveBillBox(List<tc_transferDt> boxes, string refNo, string billTable)
        {
            // Only box number, SKU and quantity are sent; any other field of the entries is
            // dropped.
            DataTable table = new DataTable("Boxes");
            table.Columns.Add("BoxNo");
            table.Columns.Add("Sku");
            table.Columns.Add("Qty", typeof(int));
            foreach (tc_transferDt box in boxes)
                table.Rows.Add(box.BoxNo, box.Sku, box.Qty);
            // Any reply other than exactly true is a failure, and nothing is kept on the device.
            return new spWebService().Call("SaveBillBox", "refNo", refNo, "billTable", billTable, "boxes", spWebService.ToXml(table)) == "true";
        }

        /// <summary>
        /// 上传单据到服务器（不保存到终端），服务器拒绝时抛出异常
        /// </summary>
        internal bool Send(string method, List<tc_transferDt> list, string refNo, int opType, string billTable, string remark, string date)
        {
            // Only the SKU and the three quantities of each line are sent; style, names,
            // attribute, stock and line number are not.
            DataTable table = new DataTable("Lines");
            table.Columns.Add("Sku");
            table.Columns.Add("Qty", typeof(int));
            table.Columns.Add("Sendqty", typeof(int));
            table.Columns.Add("Receiveqty", typeof(int));
            foreach (tc_transferDt dt in list)
                table.Rows.Add(dt.Sku, dt.Qty, dt.Sendqty, dt.Receiveqty);
            // Numbers go up as decimal text. An exception from the call is not caught here, so
            // callers see it.
            return new spWebService().Call(method, "refNo", refNo, "opType", opType.ToString(), "billTable", billTable,
                "remark", remark, "date", date, "lines", spWebService.ToXml(table)) == "true";
        }

        /// <summary>
        /// Decides whether a failed send leaves a copy on the device. A reply that is not true
        /// returns false without keeping anything.
        /// </summary>
        private bool Upload(string method, string localTable, List<tc_transferDt> list, string refNo, int opType, string billTable, string remark, string date)
        {
            try
            {
                return Send(method, list, refNo, opType, billTable, remark, date);
            }
            catch (WebException ex)
            {
                // 服务器已应答（拒绝）时不保存
                WebException answered = ex.InnerException as WebException;
                // The call counts as answered only when the caught WebException wraps another
                // WebException that carries a Response; then the error is rethrown and nothing is
                // kept. Any other WebException, such as one with no inner exception, is taken as
                // the server being out of reach. Exceptions of other types pass up unhandled.
                if (answered != null && answered.Response != null) throw;
                // The bill is kept on the device for LocalQuery.Upload to resend; false tells the
                // caller it is not on the server yet.
                Keep(localTable, list, refNo, opType, billTable, remark, date);
                return false;
            }
        }

        /// <summary>
        /// 保存到终端（tc_transfer / tc_salret 及其明细表），等待上传
        /// </summary>
        private static void Keep(string localTable, List<tc_transferDt> list, string refNo, int opType, string billTable, string remark, string date)
        {
            IDALayer dal = DalFactory.SqlCeDAL();
            // Clearing the reference first makes a second failed send of the same bill replace the
            // saved copy instead of adding to it.
            dal.Execute("DELETE FROM " + localTable + "Dt WHERE ref_no = @p0", refNo);
            dal.Execute("DELETE FROM " + localTable + " WHERE ref_no = @p0", refNo);
            // orig_id and dest_id are stored empty, so a bill read back through LocalQuery.GetBill
            // has empty OrigID and DestID.
            dal.Execute("INSERT INTO " + localTable + " (ref_no, bill_table, op_type, remark, bill_date, orig_id, dest_id) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                refNo, billTable, opType, remark, date, "", "");
            foreach (tc_transferDt dt in list)
            {
                dal.Execute("INSERT INTO " + localTable + "Dt (ref_no, sku, style_no, pname, color_name, size_name, attrib, qty, sendqty, receiveqty, stockqty, line) " +
                    "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11)",
                    refNo, dt.Sku, dt.StyleNo, dt.Pname, dt.ColorName, dt.SizeName, dt.Attrib, dt.Qty, dt.Sendqty, dt.Receiveqty, dt.StockQty, dt.Line);
            }
        }

        private static string Day(DateTime date)
        {
            // Month and day are zero-padded to two digits, so the text sorts in date order.
            return date.ToString("yyyy-MM-dd");
        }

        private static int Number(DataRow row, string column)
        {
            string text = spWebService.Field(row, column);
            // Empty text reads as 0, so "" gives 0 and "12" gives 12; any other non-numeric text
            // makes int.Parse throw FormatException.
            return text.Length == 0 ? 0 : int.Parse(text);
        }

        private static List<tc_transfer> Bills(DataSet ds)
        {
            List<tc_transfer> list = new List<tc_transfer>();
            // Reads rows from the reply table named tc_transfer, using the server's Pascal-case
            // column names.
            foreach (DataRow row in spWebService.Rows(ds, "tc_transfer"))
            {
                tc_transfer tc = new tc_transfer();
                tc.Ref_no = spWebService.Field(row, "Ref_no");
                tc.BillTable = spWebService.Field(row, "BillTable");
                tc.BillType = spWebService.Field(row, "BillType");
                tc.BillTypeNew = spWebService.Field(row, "BillTypeNew");
                tc.BillDate = spWebService.Field(row, "BillDate");
                tc.ChargeDate = spWebService.Field(row, "ChargeDate");
                tc.AcceptDate = spWebService.Field(row, "AcceptDate");
                tc.Orig = spWebService.Field(row, "Orig");
                tc.OrigID = spWebService.Field(row, "OrigID");
                tc.Dest = spWebService.Field(row, "Dest");
                tc.DestID = spWebService.Field(row, "DestID");
                tc.Remark = spWebService.Field(row, "Remark");
                tc.Opr = spWebService.Field(row, "Opr");
                tc.Qty = Number(row, "Qty");
                tc.QtyOut = Number(row, "QtyOut");
                tc.QtyIn = Number(row, "QtyIn");
                list.Add(tc);
            }
            return list;
        }

        private static List<tc_transferDt> Lines(DataSet ds, string tableName)
        {
            List<tc_transferDt> list = new List<tc_transferDt>();
            // tableName picks the reply table: tc_transferDt for bill lines, Boxes for box
            // packing.
            foreach (DataRow row in spWebService.Rows(ds, tableName))
            {
                tc_transferDt dt = new tc_transferDt();
                dt.Sku = spWebService.Field(row, "Sku");
                dt.StyleNo = spWebService.Field(row, "StyleNo");
                dt.Pname = spWebService.Field(row, "Pname");
                dt.ColorName = spWebService.Field(row, "ColorName");
                dt.SizeName = spWebService.Field(row, "SizeName");
                dt.Attrib = spWebService.Field(row, "Attrib");
                dt.Orig = spWebService.Field(row, "Orig");
                dt.Qty = Number(row, "Qty");
                dt.Sendqty = Number(row, "Sendqty");
                dt.Receiveqty = Number(row, "Receiveqty");
                dt.StockQty = Number(row, "StockQty");
                dt.Line = Number(row, "Line");
                dt.BoxNo = spWebService.Field(row, "BoxNo");
                list.Add(dt);
            }
            return list;
        }

        private static List<tc_store> Stores(DataSet ds)
        {
            List<tc_store> list = new List<tc_store>();
            // Only the id and name of each store are taken.
            foreach (DataRow row in spWebService.Rows(ds, "tc_store"))
            {
                tc_store store = new tc_store();
                store.StoreID = spWebService.Field(row, "StoreID");
                store.Storename = spWebService.Field(row, "Storename");
                list.Add(store);
            }
            return list;
        }
    }
}
