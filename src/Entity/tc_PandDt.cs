using System;

namespace Zenbenia.Entity
{
    public class tc_PandDt
    {
        // The query screen's shelf and subtotal rows set only some fields: the rest show empty.
        public tc_PandDt()
        {
            Refno = string.Empty;
            Shelf = string.Empty;
            Sku = string.Empty;
            Pname = string.Empty;
            Qty = string.Empty;
        }

        public string Refno { get; set; }
        public string Shelf { get; set; }
        public string Sku { get; set; }
        public string Pname { get; set; }
        public string Qty { get; set; }
    }
}
