/*
 * Calls the server for stocktaking. It sends a shelf's counted lines, reads orders, their style
 * limits, shelves and lines, and deletes a shelf. Each call builds a new web service object, and
 * replies are read table by table through spWebService.Rows and Field. Calls that change data
 * succeed only when the reply is exactly true. Every field, quantities included, is carried as
 * text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Zenbenia.Entity;

namespace Zenbenia.Business
{
    public partial class PandBLL
    {
        /// <summary>Sends a shelf's lines up; they replace what the server held for that shelf.</summary>
        public bool Online_InsertPand(List<tc_PandDt> list, string storeId)
        {
            // All five columns are untyped, matching the text fields of tc_PandDt. Each line
            // carries its own Refno and Shelf.
            DataTable lines = new DataTable("Line");
            lines.Columns.Add("Refno");
            lines.Columns.Add("Shelf");
            lines.Columns.Add("Sku");
            lines.Columns.Add("Pname");
            lines.Columns.Add("Qty");
            foreach (tc_PandDt dt in list)
                lines.Rows.Add(dt.Refno, dt.Shelf, dt.Sku, dt.Pname, dt.Qty);
            // The store goes up beside the lines, which are serialized by ToXml; any reply but
            // true gives false.
            return new spWebService().Call("InsertPand", "storeId", storeId, "lines", spWebService.ToXml(lines)) == "true";
        }

        /// <summary>The style numbers a style-limited order (type 2 or 6) is held to.</summary>
        public string[] Online_GetPandStyle(string refNo)
        {
            DataRow[] rows = spWebService.Rows(new spWebService().CallDataSet("GetPandStyle", "refNo", refNo), "Style");
            // One entry per Style row, in the order the server sent them; no rows give an empty
            // array.
            string[] styles = new string[rows.Length];
            for (int i = 0; i < rows.Length; i++)
                styles[i] = spWebService.Field(rows[i], "StyleNo");
            return styles;
        }

        /// <summary>An order's lines on the server, shelf by shelf.</summary>
        public List<tc_PandDt> Online_GetPandOrderDt(string refNo)
        {
            List<tc_PandDt> list = new List<tc_PandDt>();
            foreach (DataRow row in spWebService.Rows(new spWebService().CallDataSet("GetPandOrderDt", "refNo", refNo), "PandDt"))
            {
                tc_PandDt dt = new tc_PandDt();
                dt.Refno = spWebService.Field(row, "Refno");
                dt.Shelf = spWebService.Field(row, "Shelf");
                dt.Sku = spWebService.Field(row, "Sku");
                dt.Pname = spWebService.Field(row, "Pname");
                // Qty stays the server's text. ToPandDt gives "0" for a missing local quantity,
                // but nothing is substituted here.
                dt.Qty = spWebService.Field(row, "Qty");
                list.Add(dt);
            }
            return list;
        }

        /// <summary>The stocktaking orders of a store dated from dateBeg to dateEnd (yyyy-MM-dd).</summary>
        public List<tc_Pand> Online_QuerypandOrder(string store, string dateBeg, string dateEnd)
        {
            List<tc_Pand> list = new List<tc_Pand>();
            // The dates go up exactly as given, so the caller must format them; no check is made
            // here.
            DataSet ds = new spWebService().CallDataSet("QuerypandOrder", "store", store, "dateBeg", dateBeg, "dateEnd", dateEnd);
            foreach (DataRow row in spWebService.Rows(ds, "PandOrder"))
            {
                tc_Pand pand = new tc_Pand();
                pand.Refno = spWebService.Field(row, "Refno");
                pand.StoreID = spWebService.Field(row, "StoreID");
                pand.StoreName = spWebService.Field(row, "StoreName");
                pand.PandType = spWebService.Field(row, "PandType");
                pand.PandtypeName = spWebService.Field(row, "PandtypeName");
                pand.Biller = spWebService.Field(row, "Biller");
                pand.BillerName = spWebService.Field(row, "BillerName");
                pand.BillDate = spWebService.Field(row, "BillDate");
                list.Add(pand);
            }
            return list;
        }

        /// <summary>The shelves of an order already on the server.</summary>
        public List<tc_Pand> Online_GetBoxByMasterId(string refNo)
        {
            List<tc_Pand> list = new List<tc_Pand>();
            // Only Refno and Shelf are read from each Box row.
            foreach (DataRow row in spWebService.Rows(new spWebService().CallDataSet("GetBoxByMasterId", "refNo", refNo), "Box"))
            {
                tc_Pand pand = new tc_Pand();
                pand.Refno = spWebService.Field(row, "Refno");
                pand.Shelf = spWebService.Field(row, "Shelf");
                // The fixed remark marks these shelves as known from the server, unlike the local
                // ones from GetPand, whose Remark QueryPand never sets.
                pand.Remark = "服务器";
                list.Add(pand);
            }
            return list;
        }

        /// <summary>Deletes a shelf and its lines on the server; false when it had no such shelf.</summary>
        public bool Online_DeletePandBox(string refNo, string boxNo)
        {
            // boxNo names the shelf on the server side.
            return new spWebService().Call("DeletePandBox", "refNo", refNo, "boxNo", boxNo) == "true";
        }
    }
}
