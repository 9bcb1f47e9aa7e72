// Part of the head-office server stand-in: transfer bills (stock in and out), purchase receipts and
// returns, sales returns, their boxes, stock and month-close dates.
using System;
using System.Collections.Specialized;
using System.Data;
using Mono.Data.Sqlite;

namespace PosServer
{
    public partial class PosMethods
    {
        private const string BillColumns =
            "SELECT b.ref_no AS Ref_no, b.bill_table AS BillTable, b.bill_type AS BillType, b.bill_type_new AS BillTypeNew, " +
            "b.bill_date AS BillDate, IFNULL(b.charge_date, '') AS ChargeDate, IFNULL(b.accept_date, '') AS AcceptDate, " +
            "b.orig_id AS OrigID, IFNULL(os.store_name, op.supplier_name) AS Orig, b.dest_id AS DestID, IFNULL(ds.store_name, dp.supplier_name) AS Dest, " +
            "IFNULL(b.remark, '') AS Remark, IFNULL(b.opr, '') AS Opr, " +
            "(SELECT IFNULL(SUM(qty), 0) FROM bill_lines l WHERE l.ref_no = b.ref_no) AS Qty, " +
            "(SELECT IFNULL(SUM(send_qty), 0) FROM bill_lines l WHERE l.ref_no = b.ref_no) AS QtyOut, " +
            "(SELECT IFNULL(SUM(receive_qty), 0) FROM bill_lines l WHERE l.ref_no = b.ref_no) AS QtyIn " +
            "FROM bills b LEFT JOIN stores os ON os.store_id = b.orig_id LEFT JOIN suppliers op ON op.supplier_id = b.orig_id " +
            "LEFT JOIN stores ds ON ds.store_id = b.dest_id LEFT JOIN suppliers dp ON dp.supplier_id = b.dest_id " +
            // @p0..@p4: from, to, sending store, receiving store, supplier ("$ALL" or empty = any)
            "WHERE b.bill_date BETWEEN @p0 AND @p1 AND (@p2 IN ('$ALL', '') OR b.orig_id = @p2) " +
            "AND (@p3 IN ('$ALL', '') OR b.dest_id = @p3) AND (@p4 IN ('$ALL', '') OR b.supplier_id = @p4) ";

        public string GetStoreAll(NameValueCollection form)
        {
            return Xml(db.Query("tc_store",
                "SELECT s.store_id AS StoreID, s.store_name AS Storename FROM user_store u JOIN stores s ON s.store_id = u.store_id " +
                "WHERE u.user_id = @p0 AND u.kind = @p1 ORDER BY s.store_id", form["userId"], int.Parse(form["kind"])));
        }

        public string GetProvideByUser(NameValueCollection form)
        {
            return Xml(db.Query("tc_store",
                "SELECT p.supplier_id AS StoreID, p.supplier_name AS Storename FROM user_supplier u JOIN suppliers p ON p.supplier_id = u.supplier_id " +
                "WHERE u.user_id = @p0 ORDER BY p.supplier_id", form["userId"]));
        }

        /// <summary>Stock in (isOut false): bills into the user's stores, pending 已记账 or finished 已验收.
        /// Stock out: bills out of the user's stores, pending 已审核 or finished (posted).</summary>
        public string DownLoadSheet(NameValueCollection form)
        {
            bool isOut = form["isOut"] == "true";
            bool isFinished = form["isFinished"] == "true";
            string where = isOut
                ? "AND b.bill_table IN ('TBusTransfer', 'TBuspurret') AND b.orig_id IN (SELECT store_id FROM user_store WHERE user_id = @p5 AND kind = 2) "
                    + (isFinished ? "AND b.state IN (2, 3) " : "AND b.state = 1 ")
                : "AND b.bill_table IN ('TBusTransfer', 'TBusPurchase') AND b.dest_id IN (SELECT store_id FROM user_store WHERE user_id = @p5 AND kind = 2) "
                    + (isFinished ? "AND b.state = 3 " : "AND b.state = 2 ");
            return Xml(db.Query("tc_transfer", BillColumns + where + "ORDER BY b.ref_no",
                form["begin"], form["end"], form["sendStore"], form["reciveStore"], form["provide"], form["userId"]));
        }

        /// <summary>Sales returns into the user's return-taking stores, pending 待记账 or charged 已记账.</summary>
        public string DownLoadSalesReturn(NameValueCollection form)
        {
            string where = "AND b.bill_table = 'TBusSalRet' AND b.dest_id IN (SELECT store_id FROM user_store WHERE user_id = @p5 AND kind = 6) "
                + (form["isCharged"] == "true" ? "AND b.state = 2 " : "AND b.state = 0 ");
            return Xml(db.Query("tc_transfer", BillColumns + where + "ORDER BY b.ref_no",
                form["begin"], form["end"], form["sendStore"], form["reciveStore"], form["provide"], form["userId"]));
        }

        /// <summary>A bill's lines: Sku is the barcode, Attrib the shelf location and StockQty the stock of
        /// the store the bill takes goods from or brings them to; Orig carries the bill's remark, and
        /// Line is 1 when the bill has boxes.</summary>
        public string GetBillDtById(NameValueCollection form)
        {
            return Xml(db.Query("tc_transferDt",
                "SELECT k.barcode AS Sku, k.style_no AS StyleNo, k.pname AS Pname, IFNULL(c.attrib_name, '') AS ColorName, " +
                "IFNULL(z.attrib_name, '') AS SizeName, IFNULL(s.location, '') AS Attrib, IFNULL(b.remark, '') AS Orig, " +
                "l.qty AS Qty, l.send_qty AS Sendqty, l.receive_qty AS Receiveqty, IFNULL(s.qty, 0) AS StockQty, " +
                "CASE WHEN EXISTS (SELECT 1 FROM bill_boxes x WHERE x.ref_no = b.ref_no) THEN 1 ELSE 0 END AS Line " +
                "FROM bill_lines l JOIN bills b ON b.ref_no = l.ref_no JOIN skus k ON k.sku = l.sku " +
                "LEFT JOIN attribs c ON c.attrib_type = 'C' AND c.attrib_id = k.color_id " +
                "LEFT JOIN attribs z ON z.attrib_type = 'S' AND z.attrib_id = k.size_id " +
                "LEFT JOIN stock s ON s.sku = l.sku AND s.store_id = CASE WHEN b.bill_table = 'TBuspurret' " +
                "OR (b.bill_table = 'TBusTransfer' AND b.state = 1) THEN b.orig_id ELSE b.dest_id END " +
                "WHERE l.ref_no = @p0 AND b.bill_table = @p1 ORDER BY l.line_no", form["refNo"], form["billTable"]));
        }

        /// <summary>op 0 saves shipped quantities, 2 posts the bill out (已记账, stock leaves the sending
        /// store); op 1 saves received quantities, 3 accepts it (已验收, stock enters the receiving store).</summary>
        public string UpdateBill(NameValueCollection form)
        {
            int op = int.Parse(form["opType"]);
            if (op < 0 || op > 3)
                throw new ArgumentException("未知的操作类型: " + op);
            bool isOut = op == 0 || op == 2;
            DataRow bill = Bill(form["refNo"], form["billTable"], isOut ? 1 : 2);
            bool isPurchase = (string)bill["bill_table"] == "TBusPurchase";
            using (SqliteTransaction tx = db.Begin())
            {
                foreach (DataRow line in Lines(form["lines"]))
                {
                    string sku = BillSku(form["refNo"], (string)line["Sku"]);
                    if (isOut)
                        SetLineQty(form["refNo"], sku, "send_qty", Num(line, "Sendqty"), "qty");
                    else
                        SetLineQty(form["refNo"], sku, "receive_qty", Num(line, "Receiveqty"), isPurchase ? "qty" : "send_qty");
                }
                db.Execute("UPDATE bills SET remark = @p1 WHERE ref_no = @p0", form["refNo"], form["remark"]);
                if (op == 2)
                    Post(form["refNo"], "charge_date", form["date"], 2, "orig_id", "send_qty", -1);
                else if (op == 3)
                    Post(form["refNo"], "accept_date", form["date"], 3, "dest_id", "receive_qty", 1);
                tx.Commit();
            }
            return "true";
        }

        /// <summary>op 3 saves the counted quantities of a pending sales return, 1 charges it
        /// (已记账, the goods enter the receiving store).</summary>
        public string UpdateSale(NameValueCollection form)
        {
            int op = int.Parse(form["opType"]);
            if (op != 1 && op != 3)
                throw new ArgumentException("未知的操作类型: " + op);
            Bill(form["refNo"], form["billTable"], 0);
            using (SqliteTransaction tx = db.Begin())
            {
                foreach (DataRow line in Lines(form["lines"]))
                    SetLineQty(form["refNo"], BillSku(form["refNo"], (string)line["Sku"]), "send_qty", Num(line, "Sendqty"), "qty");
                db.Execute("UPDATE bills SET remark = @p1 WHERE ref_no = @p0", form["refNo"], form["remark"]);
                if (op == 1)
                    Post(form["refNo"], "charge_date", form["date"], 2, "dest_id", "send_qty", 1);
                tx.Commit();
            }
            return "true";
        }

        /// <summary>The barcode of the SKU whose code or barcode is given; empty when there is none.</summary>
        public string GetBarcodeWithSkuout(NameValueCollection form)
        {
            object barcode = db.Scalar("SELECT barcode FROM skus WHERE UPPER(sku) = UPPER(@p0) OR barcode = @p0 LIMIT 1", form["barcode"]);
            return barcode == null ? "" : (string)barcode;
        }

        /// <summary>The month-close dates of the sending and the receiving store, those that have one.</summary>
        public string GetBillMonthDate(NameValueCollection form)
        {
            return Xml(db.Query("MonthDate",
                "SELECT close_date AS CloseDate FROM month_close WHERE store_id IN (@p0, @p1) ORDER BY store_id = @p1",
                form["origId"], form["destId"]));
        }

        public string GetBillBox(NameValueCollection form)
        {
            return Xml(db.Query("Boxes",
                "SELECT x.box_no AS BoxNo, k.barcode AS Sku, k.pname AS Pname, IFNULL(c.attrib_name, '') AS ColorName, " +
                "IFNULL(z.attrib_name, '') AS SizeName, x.qty AS Qty " +
                "FROM bill_boxes x JOIN bills b ON b.ref_no = x.ref_no JOIN skus k ON k.sku = x.sku " +
                "LEFT JOIN attribs c ON c.attrib_type = 'C' AND c.attrib_id = k.color_id " +
                "LEFT JOIN attribs z ON z.attrib_type = 'S' AND z.attrib_id = k.size_id " +
                "WHERE x.ref_no = @p0 AND b.bill_table = @p1 ORDER BY x.box_no, x.rowid", form["refNo"], form["billTable"]));
        }

        /// <summary>Replaces the boxes of a pending stock-out bill; each line's shipped quantity becomes
        /// what its boxes hold.</summary>
        public string SaveBillBox(NameValueCollection form)
        {
            string refNo = form["refNo"];
            DataRow bill = Bill(refNo, form["billTable"], 1);
            if ((string)bill["bill_table"] == "TBuspurret")
                throw new InvalidOperationException("采购退货出库没有装箱");
            using (SqliteTransaction tx = db.Begin())
            {
                db.Execute("DELETE FROM bill_boxes WHERE ref_no = @p0", refNo);
                foreach (DataRow box in Received(form["boxes"], "Boxes").Rows)
                {
                    string boxNo = box["BoxNo"] as string;
                    int qty = Num(box, "Qty");
                    if (string.IsNullOrEmpty(boxNo) || qty <= 0)
                        throw new ArgumentException("箱号或数量不正确");
                    db.Execute("INSERT INTO bill_boxes VALUES (@p0, @p1, @p2, @p3)", refNo, boxNo, BillSku(refNo, (string)box["Sku"]), qty);
                }
                db.Execute("UPDATE bill_lines SET send_qty = (SELECT IFNULL(SUM(x.qty), 0) FROM bill_boxes x " +
                    "WHERE x.ref_no = bill_lines.ref_no AND x.sku = bill_lines.sku) WHERE ref_no = @p0", refNo);
                object over = db.Scalar("SELECT k.barcode FROM bill_lines l JOIN skus k ON k.sku = l.sku WHERE l.ref_no = @p0 AND l.send_qty > l.qty LIMIT 1", refNo);
                if (over != null)
                    throw new InvalidOperationException("商品 " + over + " 装箱数量大于调拨数量");
                tx.Commit();
            }
            return "true";
        }

        /// <summary>The bill refNo of billTable, which must be in state.</summary>
        private DataRow Bill(string refNo, string billTable, int state)
        {
            DataTable t = db.Query("bill", "SELECT b.*, st.state_name FROM bills b JOIN bill_states st ON st.state = b.state " +
                "WHERE b.ref_no = @p0 AND b.bill_table = @p1", refNo, billTable);
            if (t.Rows.Count == 0)
                throw new InvalidOperationException("单据 " + refNo + " 不存在");
            DataRow bill = t.Rows[0];
            if (Convert.ToInt32(bill["state"]) != state)
                throw new InvalidOperationException("单据 " + refNo + " 当前为" + bill["state_name"] + "状态，不能执行此操作");
            return bill;
        }

        /// <summary>The SKU of the bill's line with that barcode.</summary>
        private string BillSku(string refNo, string barcode)
        {
            object sku = db.Scalar("SELECT l.sku FROM bill_lines l JOIN skus k ON k.sku = l.sku WHERE l.ref_no = @p0 AND UPPER(k.barcode) = UPPER(@p1)", refNo, barcode);
            if (sku == null)
                throw new InvalidOperationException("商品 " + barcode + " 不在单据 " + refNo + " 中");
            return (string)sku;
        }

        /// <summary>Sets column of a line to qty, which must lie between 0 and the line's limit column.</summary>
        private void SetLineQty(string refNo, string sku, string column, int qty, string limit)
        {
            int max = Convert.ToInt32(db.Scalar("SELECT " + limit + " FROM bill_lines WHERE ref_no = @p0 AND sku = @p1", refNo, sku));
            if (qty < 0 || qty > max)
                throw new InvalidOperationException("商品 " + sku + " 数量 " + qty + " 超出范围 0-" + max);
            db.Execute("UPDATE bill_lines SET " + column + " = @p2 WHERE ref_no = @p0 AND sku = @p1", refNo, sku, qty);
        }

        /// <summary>Moves the bill to state with its date, and each line's qtyColumn into (sign 1) or out
        /// of (sign -1) the stock of the bill's store column; suppliers keep no stock.</summary>
        private void Post(string refNo, string dateColumn, string date, int state, string storeColumn, string qtyColumn, int sign)
        {
            db.Execute("UPDATE bills SET state = @p1, " + dateColumn + " = @p2 WHERE ref_no = @p0", refNo, state, date);
            string store = (string)db.Scalar("SELECT " + storeColumn + " FROM bills WHERE ref_no = @p0", refNo);
            if (db.Scalar("SELECT 1 FROM stores WHERE store_id = @p0", store) == null)
                return;
            db.Execute("INSERT OR IGNORE INTO stock (store_id, sku, qty, location) SELECT @p1, sku, 0, '' FROM bill_lines WHERE ref_no = @p0", refNo, store);
            db.Execute("UPDATE stock SET qty = qty + @p2 * (SELECT SUM(l." + qtyColumn + ") FROM bill_lines l WHERE l.ref_no = @p0 AND l.sku = stock.sku) " +
                "WHERE store_id = @p1 AND sku IN (SELECT sku FROM bill_lines WHERE ref_no = @p0)", refNo, store, sign);
        }

        /// <summary>The rows of the bill lines sent up.</summary>
        private static DataRowCollection Lines(string xml)
        {
            return Received(xml, "Lines").Rows;
        }

        private static int Num(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column) || row.IsNull(column))
                return 0;
            return int.Parse((string)row[column]);
        }
    }
}
