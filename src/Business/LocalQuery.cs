/*
 * Reads and deletes the bills kept on the device when their upload failed, and reads downloaded
 * system parameters, all through the one data-access object held by each instance. A bill is a
 * header row in a base table, with its lines in the table of the same name with Dt appended.
 * GetBill and DeleteBill build both statements from that base name, so the transfer and
 * sales-return methods differ only in the name they pass. Upload reads each bill through
 * GetTctransfer or GetSalesReturn and removes it through DeleteTctransfer or DeleteSaleReturn once
 * the server accepted it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Zenbenia.DAL;
using Zenbenia.Entity;

namespace Zenbenia.Business
{
    /// <summary>
    /// The device's own data: system parameters, and the bills kept when their upload failed
    /// (transfers in tc_transfer/tc_transferDt, sales returns in tc_salret/tc_salretDt).
    /// </summary>
    public partial class LocalQuery
    {
        private IDALayer _da = DalFactory.SqlCeDAL();

        /// <summary>The downloaded value of a system parameter, "" when there is none.</summary>
        public string GetSysParm(string parmId)
        {
            return Convert.ToString(_da.ExecuteScalar("select parm_value from tc_sysparm where parm_id = @p0", parmId));
        }

        public int GetTctransferCount(string refNo)
        {
            // Zero when no transfer with this reference is kept on the device.
            return Convert.ToInt32(_da.ExecuteScalar("select count(*) from tc_transfer where ref_no = @p0", refNo));
        }

        public void GetTctransfer(string refNo, tc_transfer master, List<tc_transferDt> details)
        {
            GetBill("tc_transfer", refNo, master, details);
        }

        public void DeleteTctransfer(string refNo)
        {
            DeleteBill("tc_transfer", refNo);
        }

        public int GetSalesReturnCount(string refNo)
        {
            return Convert.ToInt32(_da.ExecuteScalar("select count(*) from tc_salret where ref_no = @p0", refNo));
        }

        public void GetSalesReturn(string refNo, tc_transfer master, List<tc_transferDt> details)
        {
            GetBill("tc_salret", refNo, master, details);
        }

        public void DeleteSaleReturn(string refNo)
        {
            DeleteBill("tc_salret", refNo);
        }

        /// <summary>
        /// Fills the caller's objects rather than returning new ones. The master is left untouched
        /// when no header row exists, and lines are appended to details without clearing it.
        /// </summary>
        private void GetBill(string table, string refNo, tc_transfer master, List<tc_transferDt> details)
        {
            DataTable dt = _da.ExecuteDataTable("select ref_no, bill_table, remark, bill_date, orig_id, dest_id from " + table + " where ref_no = @p0", refNo);
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                master.Ref_no = Convert.ToString(row["ref_no"]);
                master.BillTable = Convert.ToString(row["bill_table"]);
                master.Remark = Convert.ToString(row["remark"]);
                master.BillDate = Convert.ToString(row["bill_date"]);
                master.OrigID = Convert.ToString(row["orig_id"]);
                master.DestID = Convert.ToString(row["dest_id"]);
            }
            // Lines are read even when the header is missing, in rowid order.
            dt = _da.ExecuteDataTable("select sku, style_no, pname, color_name, size_name, attrib, qty, sendqty, receiveqty, stockqty, line from " + table + "Dt where ref_no = @p0 order by rowid", refNo);
            foreach (DataRow row in dt.Rows)
            {
                tc_transferDt d = new tc_transferDt();
                d.Sku = Convert.ToString(row["sku"]);
                d.StyleNo = Convert.ToString(row["style_no"]);
                d.Pname = Convert.ToString(row["pname"]);
                d.ColorName = Convert.ToString(row["color_name"]);
                d.SizeName = Convert.ToString(row["size_name"]);
                d.Attrib = Convert.ToString(row["attrib"]);
                d.Qty = ToInt(row["qty"]);
                d.Sendqty = ToInt(row["sendqty"]);
                d.Receiveqty = ToInt(row["receiveqty"]);
                d.StockQty = ToInt(row["stockqty"]);
                d.Line = ToInt(row["line"]);
                details.Add(d);
            }
        }

        /// <summary>
        /// Empty quantity columns read as 0.
        /// </summary>
        private static int ToInt(object value)
        {
            return value == DBNull.Value ? 0 : Convert.ToInt32(value);
        }

        private void DeleteBill(string table, string refNo)
        {
            // Removes the lines and then the header, each matched by ref_no alone, so every row of
            // the bill goes.
            _da.Execute("delete from " + table + "Dt where ref_no = @p0", refNo);
            _da.Execute("delete from " + table + " where ref_no = @p0", refNo);
        }
    }
}
