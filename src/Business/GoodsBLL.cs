/*
 * Looks up goods in the downloaded local tables and reads one downloaded system flag; nothing here
 * calls the server.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Zenbenia.DAL;
using Zenbenia.Entity;

namespace Zenbenia.Business
{
    public static class GoodsBLL
    {
        /// <summary>The downloaded SKUs whose barcode or style number is code, with colour and size names.</summary>
        public static List<goods> getGoodsInfo(string barcode)
        {
            // The parameter is matched against both barcode and style number, so one scanned code
            // can yield a single SKU or every SKU of a style. The left joins keep an SKU whose
            // colour or size id has no attribute row of type C or S, and that name then comes back
            // empty.
            DataTable dt = DalFactory.SqlCeDAL().ExecuteDataTable(
                "select s.barcode, s.pname, s.style_no, c.attrib_name as color_name, z.attrib_name as size_name from tc_sku s" +
                " left join TDefAttribDef c on c.attrib_type = 'C' and c.attrib_id = s.color_id" +
                " left join TDefAttribDef z on z.attrib_type = 'S' and z.attrib_id = s.size_id" +
                " where s.barcode = @p0 or s.style_no = @p0 order by s.sku", barcode);
            List<goods> list = new List<goods>();
            foreach (DataRow row in dt.Rows)
            {
                goods g = new goods();
                g.BarCode = Convert.ToString(row["barcode"]);
                g.GoodsName = Convert.ToString(row["pname"]);
                g.StyleNo = Convert.ToString(row["style_no"]);
                g.ColorName = Convert.ToString(row["color_name"]);
                g.SizeName = Convert.ToString(row["size_name"]);
                list.Add(g);
            }
            return list;
        }

        /// <summary>Whether the downloaded system parameter IsUseSkuOut is on.</summary>
        public static bool IsUseSkuOut()
        {
            // A missing parameter reads as "", so only the stored text 1 turns this on.
            return new LocalQuery().GetSysParm("IsUseSkuOut") == "1";
        }
    }
}
