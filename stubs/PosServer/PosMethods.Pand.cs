// Part of the head-office server stand-in: stocktaking orders, the shelves counted on them and
// their lines.
using System;
using System.Collections.Specialized;
using System.Data;
using Mono.Data.Sqlite;

namespace PosServer
{
    public partial class PosMethods
    {
        /// <summary>The orders of a store dated from dateBeg to dateEnd (yyyy-MM-dd).</summary>
        public string QuerypandOrder(NameValueCollection form)
        {
            return Xml(db.Query("PandOrder",
                "select o.ref_no Refno, o.store_id StoreID, ifnull(s.store_name, '') StoreName, o.pand_type PandType, " +
                "ifnull(t.type_name, '') PandtypeName, o.biller Biller, ifnull(u.user_name, '') BillerName, o.bill_date BillDate " +
                "from pand_orders o left join stores s on s.store_id = o.store_id left join pand_types t on t.pand_type = o.pand_type " +
                "left join users u on u.user_id = o.biller where o.store_id = @p0 and o.bill_date >= @p1 and o.bill_date <= @p2 " +
                "order by o.bill_date, o.ref_no", form["store"], form["dateBeg"], form["dateEnd"]));
        }

        /// <summary>The shelves of an order already on the server.</summary>
        public string GetBoxByMasterId(NameValueCollection form)
        {
            return Xml(db.Query("Box", "select ref_no Refno, shelf Shelf from pand_shelves where ref_no = @p0 order by shelf", form["refNo"]));
        }

        /// <summary>The style numbers a style-limited order is held to.</summary>
        public string GetPandStyle(NameValueCollection form)
        {
            return Xml(db.Query("Style", "select style_no StyleNo from pand_styles where ref_no = @p0 order by style_no", form["refNo"]));
        }

        public string DeletePandBox(NameValueCollection form)
        {
            db.Execute("delete from pand_lines where ref_no = @p0 and shelf = @p1", form["refNo"], form["boxNo"]);
            int rows = db.Execute("delete from pand_shelves where ref_no = @p0 and shelf = @p1", form["refNo"], form["boxNo"]);
            return rows > 0 ? "true" : "false";
        }

        /// <summary>
        /// Stores the lines sent up (Refno, Shelf, Sku, Pname, Qty), each shelf's lines replacing what
        /// the server held for it. The orders must exist and belong to the store storeId.
        /// </summary>
        public string InsertPand(NameValueCollection form)
        {
            DataTable lines = Received(form["lines"], "Line");
            using (SqliteTransaction tran = db.Begin())
            {
                // Each shelf sent loses its old lines first
                foreach (DataRow row in lines.Rows)
                {
                    string refNo = (string)row["Refno"];
                    object store = db.Scalar("select store_id from pand_orders where ref_no = @p0", refNo);
                    if (store == null)
                        throw new InvalidOperationException("没有盘点单 " + refNo);
                    if ((string)store != form["storeId"])
                        throw new InvalidOperationException("盘点单 " + refNo + " 不属于店仓 " + form["storeId"]);
                    db.Execute("insert or ignore into pand_shelves (ref_no, shelf, store_id) values (@p0, @p1, @p2)", refNo, row["Shelf"], store);
                    db.Execute("delete from pand_lines where ref_no = @p0 and shelf = @p1", refNo, row["Shelf"]);
                }
                foreach (DataRow row in lines.Rows)
                    db.Execute("insert into pand_lines (ref_no, shelf, sku, pname, qty) values (@p0, @p1, @p2, @p3, @p4)",
                        row["Refno"], row["Shelf"], row["Sku"], lines.Columns.Contains("Pname") ? row["Pname"] : "", int.Parse((string)row["Qty"]));
                tran.Commit();
            }
            return "true";
        }

        /// <summary>An order's lines on the server, shelf by shelf.</summary>
        public string GetPandOrderDt(NameValueCollection form)
        {
            return Xml(db.Query("PandDt", "select ref_no Refno, shelf Shelf, sku Sku, pname Pname, qty Qty from pand_lines " +
                "where ref_no = @p0 order by shelf, rowid", form["refNo"]));
        }

        /// <summary>A shelf's lines as the terminal reads them: a TBusPandData root, one child a line.</summary>
        public string GetDataDtByMasterIdBoxId(NameValueCollection form)
        {
            DataSet ds = new DataSet("TBusPandData");
            ds.Tables.Add(db.Query("PandData", "select ref_no MasterId, shelf BoxNo, sku Sku, pname StyleName, qty Qty from pand_lines " +
                "where ref_no = @p0 and shelf = @p1 order by rowid", form["masterId"], form["boxId"]));
            return ds.GetXml();
        }
    }
}
